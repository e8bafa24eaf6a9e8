// Stand-in for xbim Essentials (Xbim.Common): the model, entity, collection and transaction
// contracts that 027_BimLibrary uses, and the base of the entity classes of the Xbim.Ifc4 and
// Xbim.Ifc2x3 stand-ins, which keeps each entity's attributes in their STEP order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Collections;
using Xbim.Common.Metadata;
using Xbim.Common.Step21;

namespace Xbim.Common
{
    public delegate void ReportProgressDelegate(int percentProgress, object userState);

    /// <summary>Unit sets a new project can be initialised with.</summary>
    public enum ProjectUnits
    {
        /// <summary>SI units with lengths in millimetres.</summary>
        SIUnitsUK,
    }

    public interface IPersistEntity
    {
        int EntityLabel { get; }
        IModel Model { get; }
    }

    /// <summary>An entity type that can be created in a model (not abstract).</summary>
    public interface IInstantiableEntity : IPersistEntity
    {
    }

    /// <summary>A defined type of the schema (IfcLabel, IfcReal, ...) with its underlying value.</summary>
    public interface IExpressValueType
    {
        object Value { get; }
    }

    public interface ITransaction : IDisposable
    {
        void Commit();
    }

    public interface IModelFactors
    {
        /// <summary>Model length units in one metre.</summary>
        double OneMeter { get; }
    }

    public interface IEntityCollection : IEnumerable<IPersistEntity>
    {
        IPersistEntity this[int label] { get; }
        int CountOf<T>();
        T New<T>() where T : IInstantiableEntity;
        T New<T>(Action<T> init) where T : IInstantiableEntity;
        IEnumerable<T> OfType<T>();
        T FirstOrDefault<T>();
        T FirstOrDefault<T>(Func<T, bool> condition);
        IEnumerable<T> Where<T>(Func<T, bool> condition);
    }

    public interface IModel
    {
        IEntityCollection Instances { get; }
        ITransaction CurrentTransaction { get; }
        ITransaction BeginTransaction(string name);
        StepFileHeader Header { get; }
        XbimSchemaVersion SchemaVersion { get; }
        IModelFactors ModelFactors { get; }
    }

    /// <summary>
    /// Base of all entities. Each attribute sits in a slot at its STEP position; values read from a
    /// file stay in their parsed form until a property reads them as its type.
    /// </summary>
    public abstract class PersistEntity : IPersistEntity
    {
        private object[] values;

        protected PersistEntity()
        {
            values = new object[ExpressTypeAttribute.Of(GetType()).AttributeCount];
        }

        public int EntityLabel { get; internal set; }
        public IModel Model { get; internal set; }

        internal object[] Values => values;

        internal void SetValues(object[] parsed)
        {
            for (int i = 0; i < values.Length && i < parsed.Length; i++)
                values[i] = parsed[i];
        }

        protected T Get<T>(int index)
        {
            object value = values[index];
            if (value == null)
                return default;
            if (value is StepValue.Typed typed && typed.Value is T typedValue)
                return typedValue;
            if (!(value is StepValue) && !(value is List<object>) && value is T direct)
                return direct;
            object converted = StepValue.Convert(value, typeof(T), this);
            if (converted == null)
                return default;
            values[index] = value is StepValue.Typed && converted is IExpressValueType ? new StepValue.Typed(converted) : converted;
            return (T)converted;
        }

        protected void Set<T>(int index, T value)
        {
            Transaction.Current(Model)?.Modified(this, index, values[index]);
            bool select = typeof(T).IsInterface || typeof(T) == typeof(object);
            values[index] = select && value is IExpressValueType ? new StepValue.Typed(value) : (object)value;
        }

        protected IItemSet<T> GetList<T>(int index)
        {
            if (values[index] is ItemSet<T> set)
                return set;
            var created = new ItemSet<T>(this);
            if (values[index] is IEnumerable raw && !(values[index] is string))
                foreach (object item in raw)
                    created.AddParsed(StepValue.Convert(item, typeof(T), this));
            values[index] = created;
            return created;
        }

        /// <summary>Entities of type T in this entity's model that satisfy the condition (inverse attributes).</summary>
        protected IEnumerable<T> Referencing<T>(Func<T, bool> condition)
        {
            return Model == null ? Enumerable.Empty<T>() : Model.Instances.Where(condition);
        }

        internal void RestoreValue(int index, object value)
        {
            values[index] = value;
        }
    }
}

namespace Xbim.Common.Metadata
{
    /// <summary>The number of STEP attributes of an entity type and which of them are derived (written '*').</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ExpressTypeAttribute : Attribute
    {
        private static readonly Dictionary<Type, ExpressTypeAttribute> cache = new Dictionary<Type, ExpressTypeAttribute>();

        public ExpressTypeAttribute(int attributeCount, params int[] derived)
        {
            AttributeCount = attributeCount;
            Derived = derived ?? new int[0];
        }

        public int AttributeCount { get; }
        public int[] Derived { get; }

        internal static ExpressTypeAttribute Of(Type type)
        {
            lock (cache)
            {
                if (!cache.TryGetValue(type, out ExpressTypeAttribute attribute))
                {
                    attribute = (ExpressTypeAttribute)GetCustomAttribute(type, typeof(ExpressTypeAttribute), false)
                                ?? new ExpressTypeAttribute(0);
                    cache[type] = attribute;
                }
                return attribute;
            }
        }
    }
}

namespace Xbim.Common
{
    /// <summary>IFC GlobalId encoding: a GUID's 128 bits as 22 characters of IFC's base-64 alphabet.</summary>
    public static class GlobalIds
    {
        private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";

        public static string Compress(Guid guid)
        {
            byte[] b = guid.ToByteArray();
            // Byte order of the canonical text form (Data1..Data3 little-endian in ToByteArray).
            byte[] n = { b[3], b[2], b[1], b[0], b[5], b[4], b[7], b[6], b[8], b[9], b[10], b[11], b[12], b[13], b[14], b[15] };
            var chars = new char[22];
            // The first character holds the top 2 bits, then 21 characters of 6 bits each.
            System.Numerics.BigInteger value = new System.Numerics.BigInteger(n.Reverse().Concat(new byte[] { 0 }).ToArray());
            for (int i = 21; i >= 0; i--)
            {
                chars[i] = Alphabet[(int)(value % 64)];
                value /= 64;
            }
            return new string(chars);
        }
    }
}
