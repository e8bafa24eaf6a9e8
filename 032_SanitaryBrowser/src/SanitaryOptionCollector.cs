using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.DB;
using Priteza.Framework.DB.IDM;

namespace SanitaryBrowser
{
    /// <summary>
    /// Provides functions to read the variation IDs of the objects in the working project
    /// </summary>
    public class SanitaryOptionCollector
    {
        #region Fields

        /// <summary>
        /// All lists are static and shared by every caller; Refresh replaces each list with a new
        /// instance, so a list read by a caller before a refresh keeps its old contents.
        /// </summary>
        private static List<IDMOption> _options;
        private static List<uint> _shapeKeys;
        private static List<uint> _materialKeys;
        private static List<uint> _installationKeys;
        private static List<uint> _frontDivisionFlags;
        private static List<string> _carcaseShapeNumbers;
        private static List<uint> _typeClassIds;
        private static List<uint> _frontAppearanceIds;
        private static List<uint> _equipmentNumbers;

        #endregion

        #region Public methods
        /// <summary>
        /// Reads the values of the numeric variation identifiers associated with the sanitary objects specified in the parameter
        /// </summary>
        public static void Refresh(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects)
        {
            // Each reader builds its own list independently, so the call order does not matter.
            // With an empty selection every reader returns before allocating, so the properties
            // keep the results of the previous refresh, or null if none has run.
            ReadAccessoryOptions(sanitaryObjects);
            ReadTypeClassIds(sanitaryObjects);
            ReadFrontAppearanceIds(sanitaryObjects);
            ReadEquipmentNumbers(sanitaryObjects);
            ReadShapeKeys(sanitaryObjects);
            ReadMaterialKeys(sanitaryObjects);
            ReadInstallationKeys(sanitaryObjects);
            ReadFrontDivisionFlags(sanitaryObjects);
            ReadCarcaseShapeNumbers(sanitaryObjects);
        }

        #region Private methods
        /// <summary>
        /// Reads the accessory options
        /// </summary>
        private static void ReadAccessoryOptions(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects)
        {
            // An empty selection leaves the previous options in place. This check comes before the
            // new list is created so that earlier results are not cleared.
            if (sanitaryObjects.Count == 0)
                return;

            // The list is created before the type check. If the first object is not IDMObjectData,
            // Options becomes an empty list rather than null.
            _options = new List<IDMOption>();
            // Only the first selected object picks the manufacturer database, so the options
            // always come from that object's series, whatever the other objects use.
            IDMObjectData objectData = sanitaryObjects.FirstOrDefault() as IDMObjectData;
            if (objectData == null)
                return;
            IDMManufacturerDBManager manager =
                IDMDbManager.Instance.GetManufacturerDBManager(objectData.IDMObject.ProductGroup.Series
                    .DatabaseInfo);
            // Variation data is loaded on demand, so MapFeatures may only be filled after this
            // call.
            manager?.ReadVariationsDataIfNecessary();

            // If the IDMManufacturerDBManager is null
            // Or the Accessory Map Feature is null do nothing.
            if (manager != null && manager.MapFeatures != null &&
                manager.MapFeatures.ContainsKey(1u))
            {
                // It is possible that the IDMMapFeature contains null or missing Options
                // Consider them as empty.
                List<IDMOption> options = manager.MapFeatures[1u].Options;

                // A null options list leaves _options empty, but it is still sorted below.
                if (options != null)
                {
                    foreach (IDMOption option in options)
                    {
                        // Contains relies on IDMOption equality, so only options the type treats
                        // as equal are dropped as duplicates.
                        if (!_options.Contains(option))
                            _options.Add(option);
                    }
                }

                // OrderBy is a stable sort, so options with equal names keep the order they were
                // read in.
                _options = _options.OrderBy(option => option.Name).ToList();
            }
        }

        /// <summary>
        /// The accessory options of the manufacturer database
        /// </summary>
        public static List<IDMOption> Options => _options;

        /// <summary>
        /// Reads the shape IDs
        /// </summary>
        private static void ReadShapeKeys(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects)
        {
            // An empty selection keeps the earlier shape keys rather than clearing them.
            if (sanitaryObjects.Count == 0)
                return;

            _shapeKeys = new List<uint>();
            foreach (var sanitaryObject in sanitaryObjects)
            {
                IDMObjectData objectData = sanitaryObject as IDMObjectData;
                // Objects that are not IDMObjectData, or that have no type key, add nothing.
                if (objectData?.IDMObject.TypeKey == null)
                    continue;

                // Zero is collected like any other key; it is not treated as "no shape".
                uint key = objectData.IDMObject.TypeKey.TK_SHAPE;
                if (!_shapeKeys.Contains(key))
                    _shapeKeys.Add(key);
            }
        }

        /// <summary>
        /// The shape IDs of the IDM TK
        /// </summary>
        public static List<uint> ShapeKeys => _shapeKeys;

        /// <summary>
        /// Reads the material IDs
        /// </summary>
        private static void ReadMaterialKeys(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects)
        {
            if (sanitaryObjects.Count == 0)
                return;

            _materialKeys = new List<uint>();
            foreach (var sanitaryObject in sanitaryObjects)
            {
                IDMObjectData objectData = sanitaryObject as IDMObjectData;
                // The guard checks the type key, although the keys below are read from the IDM
                // object.
                if (objectData?.IDMObject.TypeKey == null)
                    continue;

                uint key = objectData.IDMObject.TypeKey.TK_MATERIAL;
                if (!_materialKeys.Contains(key))
                    _materialKeys.Add(key);
            }
        }

        /// <summary>
        /// The material IDs of the IDM TK
        /// </summary>
        public static List<uint> MaterialKeys => _materialKeys;

        /// <summary>
        /// Reads the installation IDs
        /// </summary>
        private static void ReadInstallationKeys(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects)
        {
            if (sanitaryObjects.Count == 0)
                return;

            _installationKeys = new List<uint>();
            foreach (var sanitaryObject in sanitaryObjects)
            {
                IDMObjectData objectData = sanitaryObject as IDMObjectData;
                if (objectData?.IDMObject.TypeKey == null)
                    continue;

                // Each object can add several installation keys; these are cast to uint before the
                // duplicate check.
                foreach (var key in objectData.IDMObject.InstallationInformationKeys)
                {
                    if (!_installationKeys.Contains((uint)key))
                        _installationKeys.Add((uint)key);
                }
            }
        }

        /// <summary>
        /// The installation IDs of the IDM TK
        /// </summary>
        public static List<uint> InstallationKeys => _installationKeys;

        /// <summary>
        /// Reads the dual front IDs
        /// </summary>
        private static void ReadFrontDivisionFlags(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects)
        {
            if (sanitaryObjects.Count == 0)
                return;

            _frontDivisionFlags = new List<uint>();
            foreach (var sanitaryObject in sanitaryObjects)
            {
                // This guard checks only the object type and not the type key, unlike the shape
                // and material readers.
                if (!(sanitaryObject is IDMObjectData objectData))
                    continue;

                // This reduces to a flag: 1 when front divisions exist and 0 when they do not or
                // the IDM object is null. With a mixed selection the list holds both, for example
                // {1, 0}.
                uint key = (uint)(objectData.IDMObject?.FrontDivisions != null ? 1 : 0);
                if (!_frontDivisionFlags.Contains(key))
                    _frontDivisionFlags.Add(key);
            }
        }

        /// <summary>
        /// The dual front IDs of the IDM TK
        /// </summary>
        public static List<uint> FrontDivisionFlags => _frontDivisionFlags;

        /// <summary>
        /// Reads the carcase shape numbers
        /// </summary>
        private static void ReadCarcaseShapeNumbers(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects)
        {
            if (sanitaryObjects.Count == 0)
                return;

            _carcaseShapeNumbers = new List<string>();
            foreach (var sanitaryObject in sanitaryObjects)
            {
                // Non-IDM objects are skipped. There is no null guard on IDMObject here, unlike
                // the front division reader.
                if (!(sanitaryObject is IDMObjectData objectData))
                    continue;

                // A null carcase shape number is collected once, like any other value.
                string key = objectData.IDMObject.CarcaseShapeNumber;
                if (!_carcaseShapeNumbers.Contains(key))
                    _carcaseShapeNumbers.Add(key);
            }
        }

        /// <summary>
        /// The carcase shape numbers of the IDM TK
        /// </summary>
        public static List<string> CarcaseShapeNumbers => _carcaseShapeNumbers;

        /// <summary>
        /// Reads the class IDs
        /// </summary>
        private static void ReadTypeClassIds(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects)
        {
            if (sanitaryObjects.Count == 0)
                return;

            _typeClassIds = new List<uint>();
            foreach (var sanitaryObject in sanitaryObjects)
            {
                // This reads straight from the interface, so every selected object adds a value,
                // including objects that are not IDMObjectData.
                uint key = sanitaryObject.IDM_TypeClassID;
                if (!_typeClassIds.Contains(key))
                    _typeClassIds.Add(key);
            }
        }

        /// <summary>
        /// The class IDs of the IDM TK
        /// </summary>
        public static List<uint> TypeClassIds => _typeClassIds;

        /// <summary>
        /// Reads the front appearance IDs
        /// </summary>
        private static void ReadFrontAppearanceIds(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects)
        {
            if (sanitaryObjects.Count == 0)
                return;

            _frontAppearanceIds = new List<uint>();
            foreach (var sanitaryObject in sanitaryObjects)
            {
                // As with type class IDs, every selected object adds a value.
                uint key = sanitaryObject.IDM_FrontAppearanceID;
                if (!_frontAppearanceIds.Contains(key))
                    _frontAppearanceIds.Add(key);
            }
        }

        /// <summary>
        /// The front IDs of the IDM TK
        /// </summary>
        public static List<uint> FrontAppearanceIds => _frontAppearanceIds;

        /// <summary>
        /// Reads the equipment IDs
        /// </summary>
        private static void ReadEquipmentNumbers(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitary> sanitaryObjects)
        {
            if (sanitaryObjects.Count == 0)
                return;

            _equipmentNumbers = new List<uint>();
            foreach (var sanitaryObject in sanitaryObjects)
            {
                IDMObjectData objectData = sanitaryObject as IDMObjectData;
                if (objectData?.IDMObject.TypeKey == null)
                    continue;

                // Each type key can list several equipment entries, and all of them are merged
                // into one distinct list.
                foreach (Priteza.Datamodel.Priteza.Datamodel.IDM.IDMTkEquipment equipment in
                         objectData.IDMObject.TypeKey.TK_EQUIPMENTS)
                {
                    uint key = equipment.TK_EQUIPMENT_NO;
                    if (!_equipmentNumbers.Contains(key))
                        _equipmentNumbers.Add(key);
                }
            }
        }
        
        /// <summary>
        /// The equipment IDs of the IDM TK
        /// </summary>
        public static List<uint> EquipmentNumbers => _equipmentNumbers;
        #endregion
        #endregion
    }
}
