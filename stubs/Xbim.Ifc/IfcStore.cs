// Stand-in for xbim Essentials' Xbim.Ifc (IfcStore and what goes with it): an IFC model kept in
// memory, opened from and saved to IFC STEP files (ISO 10303-21) of the IFC4 and IFC2x3 schemas.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Common.Step21;
using Xbim.IO;

namespace Xbim.IO
{
    public enum XbimStoreType
    {
        InMemoryModel,
        EsentDatabase,
    }

    public enum StorageType
    {
        Ifc,
        IfcXml,
        IfcZip,
    }
}

namespace Xbim.Ifc
{
    /// <summary>Who and which application edits a model; recorded in the owner history of new entities.</summary>
    public class XbimEditorCredentials
    {
        public string ApplicationDevelopersName { get; set; }
        public string ApplicationFullName { get; set; }
        public string ApplicationIdentifier { get; set; }
        public string ApplicationVersion { get; set; }
        public string EditorsFamilyName { get; set; }
        public string EditorsGivenName { get; set; }
        public string EditorsOrganisationName { get; set; }
    }

    public class IfcStore : IModel, IDisposable
    {
        private readonly EntityCollection instances;
        private readonly XbimEditorCredentials credentials;
        private Transaction currentTransaction;
        private IPersistEntity defaultOwnerHistory;

        private IfcStore(XbimSchemaVersion schema, XbimEditorCredentials credentials)
        {
            SchemaVersion = schema;
            this.credentials = credentials;
            instances = new EntityCollection(this);
        }

        public IEntityCollection Instances => instances;
        public ITransaction CurrentTransaction => currentTransaction;
        public StepFileHeader Header { get; private set; } = new StepFileHeader();
        public XbimSchemaVersion SchemaVersion { get; }
        public IModelFactors ModelFactors => new Factors(this);
        public string FileName { get; private set; }

        /// <summary>Where a geometry engine keeps the shapes it creates for this model.</summary>
        public IGeometryStore GeometryStore { get; } = new ShapeStore();

        public static IfcStore Create(XbimEditorCredentials credentials, XbimSchemaVersion schema, XbimStoreType storeType)
        {
            if (schema != XbimSchemaVersion.Ifc4 && schema != XbimSchemaVersion.Ifc2X3)
                throw new NotSupportedException("Schema " + schema + " is not supported.");
            return new IfcStore(schema, credentials);
        }

        /// <summary>Reads an IFC STEP file (.ifc).</summary>
        public static IfcStore Open(string path, XbimEditorCredentials editorDetails = null, double? ifcDatabaseSizeThreshHold = null, ReportProgressDelegate progDelegate = null)
        {
            // This stub always parses the file as STEP text and ignores ifcDatabaseSizeThreshHold,
            // so every model is kept in memory; xbim also opens .ifcxml and .ifczip files, chosen
            // by the file extension, and may put a large file in an Esent database.
            string text = File.ReadAllText(path);
            StepParser parser = new StepParser(text);
            StepFileHeader header = parser.ReadHeader();
            string schemaName = header.FileSchema.Schemas.FirstOrDefault() ?? string.Empty;
            XbimSchemaVersion schema = schemaName.StartsWith("IFC2X3", StringComparison.OrdinalIgnoreCase) ? XbimSchemaVersion.Ifc2X3
                : schemaName.StartsWith("IFC4", StringComparison.OrdinalIgnoreCase) ? XbimSchemaVersion.Ifc4
                : throw new NotSupportedException("IFC schema '" + schemaName + "' is not supported: " + path);
            var store = new IfcStore(schema, editorDetails) { Header = header, FileName = path };
            Dictionary<string, Type> types = StepValue.SchemaTypes(SchemaAssembly(schema));
            parser.ReadData((label, name, values) =>
            {
                if (types.TryGetValue(name, out Type type) && typeof(PersistEntity).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    var entity = (PersistEntity)Activator.CreateInstance(type);
                    entity.SetValues(values.ToArray());
                    store.instances.Add(entity, label);
                }
            }, progDelegate);
            progDelegate?.Invoke(100, null);
            return store;
        }

        internal static System.Reflection.Assembly SchemaAssembly(XbimSchemaVersion schema)
        {
            return schema == XbimSchemaVersion.Ifc2X3 ? typeof(Ifc2x3.Kernel.IfcProject).Assembly : typeof(Ifc4.Kernel.IfcProject).Assembly;
        }

        public ITransaction BeginTransaction(string name)
        {
            if (currentTransaction != null)
                throw new InvalidOperationException("A transaction is already open: " + currentTransaction.Name);
            currentTransaction = new Transaction(name, t => { if (currentTransaction == t) currentTransaction = null; });
            return currentTransaction;
        }

        /// <summary>Writes the model as an IFC STEP file.</summary>
        public void SaveAs(string path, StorageType? storageType = null, ReportProgressDelegate progDelegate = null)
        {
            // With no storageType given, this stub always writes STEP, even for a path ending in
            // .ifcxml or .ifczip, whereas xbim picks the format from the file extension.
            StorageType type = storageType ?? StorageType.Ifc;
            // IfcXml and IfcZip throw NotSupportedException in this stub, unlike xbim, which
            // writes both formats.
            if (type != StorageType.Ifc)
                throw new NotSupportedException("Only IFC STEP files (.ifc) can be written.");
            Header.FileSchema.Schemas.Clear();
            Header.FileSchema.Schemas.Add(SchemaVersion == XbimSchemaVersion.Ifc2X3 ? "IFC2X3" : "IFC4");
            using (var writer = new StreamWriter(path, false, new System.Text.UTF8Encoding(false)))
                new StepWriter(writer, instances).Write(Header);
            FileName = path;
        }

        public void Close()
        {
            currentTransaction?.RollBack();
            instances.Clear();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>Called for each entity created in this model (within a transaction).</summary>
        internal void Initialise(IPersistEntity entity)
        {
            // IFC2x3 entities also implement the IFC4 interfaces, so they are told apart first.
            if (entity is Ifc2x3.Interfaces.IIfcRoot root2)
            {
                root2.GlobalId = Guid.NewGuid();
                if (credentials != null)
                    root2.OwnerHistory = (Ifc2x3.Interfaces.IIfcOwnerHistory)(defaultOwnerHistory ?? (defaultOwnerHistory = OwnerHistory2x3()));
            }
            else if (entity is Ifc4.Interfaces.IIfcRoot root4)
            {
                root4.GlobalId = Guid.NewGuid();
                if (credentials != null)
                    root4.OwnerHistory = (Ifc4.Interfaces.IIfcOwnerHistory)(defaultOwnerHistory ?? (defaultOwnerHistory = OwnerHistory4()));
            }
        }

        private IPersistEntity OwnerHistory4()
        {
            var person = instances.New<Ifc4.ActorResource.IfcPerson>(p => { p.FamilyName = credentials.EditorsFamilyName; p.GivenName = credentials.EditorsGivenName; });
            var organization = instances.New<Ifc4.ActorResource.IfcOrganization>(o => o.Name = credentials.EditorsOrganisationName ?? string.Empty);
            var developer = instances.New<Ifc4.ActorResource.IfcOrganization>(o => o.Name = credentials.ApplicationDevelopersName ?? string.Empty);
            return instances.New<Ifc4.UtilityResource.IfcOwnerHistory>(h =>
            {
                h.OwningUser = instances.New<Ifc4.ActorResource.IfcPersonAndOrganization>(po => { po.ThePerson = person; po.TheOrganization = organization; });
                h.OwningApplication = instances.New<Ifc4.UtilityResource.IfcApplication>(a =>
                {
                    a.ApplicationDeveloper = developer;
                    a.Version = credentials.ApplicationVersion ?? string.Empty;
                    a.ApplicationFullName = credentials.ApplicationFullName ?? string.Empty;
                    a.ApplicationIdentifier = credentials.ApplicationIdentifier ?? string.Empty;
                });
                h.ChangeAction = Ifc4.Interfaces.IfcChangeActionEnum.ADDED;
                h.CreationDate = DateTime.Now;
            });
        }

        private IPersistEntity OwnerHistory2x3()
        {
            var person = instances.New<Ifc2x3.ActorResource.IfcPerson>(p => { p.FamilyName = credentials.EditorsFamilyName; p.GivenName = credentials.EditorsGivenName; });
            var organization = instances.New<Ifc2x3.ActorResource.IfcOrganization>(o => o.Name = credentials.EditorsOrganisationName ?? string.Empty);
            var developer = instances.New<Ifc2x3.ActorResource.IfcOrganization>(o => o.Name = credentials.ApplicationDevelopersName ?? string.Empty);
            return instances.New<Ifc2x3.UtilityResource.IfcOwnerHistory>(h =>
            {
                h.OwningUser = instances.New<Ifc2x3.ActorResource.IfcPersonAndOrganization>(po => { po.ThePerson = person; po.TheOrganization = organization; });
                h.OwningApplication = instances.New<Ifc2x3.UtilityResource.IfcApplication>(a =>
                {
                    a.ApplicationDeveloper = developer;
                    a.Version = credentials.ApplicationVersion ?? string.Empty;
                    a.ApplicationFullName = credentials.ApplicationFullName ?? string.Empty;
                    a.ApplicationIdentifier = credentials.ApplicationIdentifier ?? string.Empty;
                });
                h.ChangeAction = Ifc2x3.UtilityResource.IfcChangeActionEnum.ADDED;
                h.CreationDate = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            });
        }

        /// <summary>Length unit of the project: model units in a metre.</summary>
        private sealed class Factors : IModelFactors
        {
            private readonly IfcStore store;

            public Factors(IfcStore store)
            {
                this.store = store;
            }

            public double OneMeter
            {
                get
                {
                    if (store.SchemaVersion == XbimSchemaVersion.Ifc4)
                    {
                        var unit = store.instances.FirstOrDefault<Ifc4.Interfaces.IIfcProject>()?.UnitsInContext?.Units
                            .Where<Ifc4.Interfaces.IIfcSIUnit>(u => u.UnitType == Ifc4.Interfaces.IfcUnitEnum.LENGTHUNIT).FirstOrDefault();
                        return unit == null ? 1 : 1 / PrefixFactor(unit.Prefix?.ToString());
                    }
                    var unit2 = store.instances.FirstOrDefault<Ifc2x3.Interfaces.IIfcProject>()?.UnitsInContext?.Units
                        .Where<Ifc2x3.Interfaces.IIfcSIUnit>(u => u.UnitType == Ifc2x3.MeasureResource.IfcUnitEnum.LENGTHUNIT).FirstOrDefault();
                    return unit2 == null ? 1 : 1 / PrefixFactor(unit2.Prefix?.ToString());
                }
            }

            private static double PrefixFactor(string prefix)
            {
                switch (prefix)
                {
                    case "KILO": return 1e3;
                    case "HECTO": return 1e2;
                    case "DECA": return 1e1;
                    case "DECI": return 1e-1;
                    case "CENTI": return 1e-2;
                    case "MILLI": return 1e-3;
                    case "MICRO": return 1e-6;
                    case "NANO": return 1e-9;
                    default: return 1;
                }
            }
        }

        private sealed class ShapeStore : IGeometryStore
        {
            internal readonly List<XbimShapeInstance> Shapes = new List<XbimShapeInstance>();
            public bool IsEmpty => Shapes.Count == 0;
        }
    }

    /// <summary>The entities of a model, by label.</summary>
    internal sealed class EntityCollection : IEntityCollection
    {
        private readonly IfcStore model;
        private readonly List<IPersistEntity> entities = new List<IPersistEntity>();
        private readonly Dictionary<int, IPersistEntity> byLabel = new Dictionary<int, IPersistEntity>();
        private int lastLabel;

        public EntityCollection(IfcStore model)
        {
            this.model = model;
        }

        public IPersistEntity this[int label] => byLabel.TryGetValue(label, out IPersistEntity entity) ? entity : null;

        internal void Add(PersistEntity entity, int label)
        {
            entity.EntityLabel = label;
            entity.Model = model;
            entities.Add(entity);
            byLabel[label] = entity;
            lastLabel = Math.Max(lastLabel, label);
        }

        internal void Clear()
        {
            entities.Clear();
            byLabel.Clear();
        }

        public T New<T>() where T : IInstantiableEntity
        {
            return New<T>(null);
        }

        public T New<T>(Action<T> init) where T : IInstantiableEntity
        {
            Transaction transaction = Transaction.Current(model);
            var entity = (PersistEntity)(object)Activator.CreateInstance<T>();
            Add(entity, lastLabel + 1);
            transaction.AddUndo(() =>
            {
                entities.Remove(entity);
                byLabel.Remove(entity.EntityLabel);
            });
            model.Initialise(entity);
            init?.Invoke((T)(object)entity);
            return (T)(object)entity;
        }

        public int CountOf<T>() => entities.OfType<T>().Count();
        public IEnumerable<T> OfType<T>() => entities.OfType<T>();
        public T FirstOrDefault<T>() => entities.OfType<T>().FirstOrDefault();
        public T FirstOrDefault<T>(Func<T, bool> condition) => entities.OfType<T>().FirstOrDefault(condition);
        public IEnumerable<T> Where<T>(Func<T, bool> condition) => entities.OfType<T>().Where(condition);
        public IEnumerator<IPersistEntity> GetEnumerator() => entities.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal IEnumerable<PersistEntity> All => entities.OfType<PersistEntity>();
    }
}
