// Stand-in for xbim Essentials (Xbim.Common): STEP (ISO 10303-21) values as parsed from a file,
// their conversion to the property types of the entity classes, the file header, transactions
// and the attribute lists of entities.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xbim.Common.Collections;

namespace Xbim.Common
{
    /// <summary>Values in the parsed form of a STEP file (lists are List&lt;object&gt;).</summary>
    internal abstract class StepValue
    {
        /// <summary>#label</summary>
        internal sealed class Ref : StepValue
        {
            public readonly int Label;
            public Ref(int label) { Label = label; }
        }

        /// <summary>.NAME.</summary>
        internal sealed class Enumeration : StepValue
        {
            public readonly string Name;
            public Enumeration(string name) { Name = name; }
        }

        /// <summary>NAME(value): a defined type in a select.</summary>
        internal sealed class Typed : StepValue
        {
            public readonly string TypeName;
            public readonly object Value;

            public Typed(object value)
            {
                Value = value;
                TypeName = value.GetType().Name.ToUpperInvariant();
            }

            public Typed(string typeName, object value)
            {
                TypeName = typeName;
                Value = value;
            }
        }

        /// <summary>* : a derived attribute.</summary>
        internal sealed class Derived : StepValue
        {
            public static readonly Derived Instance = new Derived();
        }

        private static readonly Dictionary<Assembly, Dictionary<string, Type>> schemaTypes = new Dictionary<Assembly, Dictionary<string, Type>>();

        /// <summary>Entity and defined types of a schema assembly by their upper-case STEP name.</summary>
        internal static Dictionary<string, Type> SchemaTypes(Assembly schema)
        {
            lock (schemaTypes)
            {
                if (!schemaTypes.TryGetValue(schema, out Dictionary<string, Type> types))
                {
                    types = new Dictionary<string, Type>();
                    foreach (Type type in schema.GetExportedTypes())
                        if (!type.IsInterface && (typeof(PersistEntity).IsAssignableFrom(type) || typeof(IExpressValueType).IsAssignableFrom(type)))
                            types[type.Name.ToUpperInvariant()] = type;
                    schemaTypes[schema] = types;
                }
                return types;
            }
        }

        /// <summary>
        /// Converts a parsed value to a property type; null when it cannot (such as a reference
        /// to an entity the model does not hold).
        /// </summary>
        internal static object Convert(object raw, Type target, PersistEntity owner)
        {
            if (raw == null || raw is Derived)
                return null;
            Type underlying = Nullable.GetUnderlyingType(target);
            if (underlying != null)
                target = underlying;
            if (raw is Ref reference)
            {
                IPersistEntity entity = owner.Model?.Instances[reference.Label];
                return entity != null && target.IsInstanceOfType(entity) ? entity : null;
            }
            if (raw is Typed typed)
            {
                object inner = typed.Value;
                if (!(inner is IExpressValueType) && SchemaTypes(owner.GetType().Assembly).TryGetValue(typed.TypeName, out Type definedType))
                    inner = Convert(inner, definedType, owner);
                return inner != null && target.IsInstanceOfType(inner) ? inner : null;
            }
            if (target.IsInstanceOfType(raw) && !(raw is StepValue) && !(raw is List<object>))
                return raw;
            if (raw is Enumeration enumeration)
            {
                if (target.IsEnum)
                    return Enum.Parse(target, enumeration.Name, true);
                if (target == typeof(bool))
                    return enumeration.Name == "T";
                raw = enumeration.Name == "T" ? (object)true : enumeration.Name == "F" ? (object)false : null;
                if (raw == null)
                    return null;
            }
            if (typeof(IExpressValueType).IsAssignableFrom(target) && target.IsValueType)
            {
                ConstructorInfo constructor = target.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 1);
                if (constructor == null)
                    return null;
                object argument = Convert(raw, constructor.GetParameters()[0].ParameterType, owner);
                return argument == null ? null : constructor.Invoke(new[] { argument });
            }
            if (raw is List<object> && target.IsGenericType)
            {
                Type item = target.GetGenericArguments()[0];
                var set = (IItemSetInternal)Activator.CreateInstance(typeof(ItemSet<>).MakeGenericType(item), owner);
                foreach (object element in (List<object>)raw)
                    set.AddParsed(Convert(element, item, owner));
                return set;
            }
            if (target == typeof(string))
                return raw as string;
            if (raw is IConvertible && (target.IsPrimitive || target == typeof(decimal)))
                return System.Convert.ChangeType(raw, target, CultureInfo.InvariantCulture);
            return null;
        }
    }

    /// <summary>
    /// Changes made within a transaction, undone when it ends without Commit.
    /// </summary>
    internal sealed class Transaction : ITransaction
    {
        private readonly Action<Transaction> ended;
        private readonly List<Action> undo = new List<Action>();
        private bool finished;

        public Transaction(string name, Action<Transaction> ended)
        {
            Name = name;
            this.ended = ended;
        }

        public string Name { get; }

        /// <summary>The open transaction of the model; a change with none open is refused.</summary>
        internal static Transaction Current(IModel model)
        {
            if (model == null)
                return null;
            if (!(model.CurrentTransaction is Transaction transaction))
                throw new InvalidOperationException("The model can only be changed within a transaction.");
            return transaction;
        }

        internal void Modified(PersistEntity entity, int index, object oldValue)
        {
            undo.Add(() => entity.RestoreValue(index, oldValue));
        }

        internal void AddUndo(Action action)
        {
            undo.Add(action);
        }

        public void Commit()
        {
            if (finished)
                throw new InvalidOperationException("The transaction '" + Name + "' has already ended.");
            finished = true;
            undo.Clear();
            ended(this);
        }

        internal void RollBack()
        {
            if (finished)
                return;
            finished = true;
            for (int i = undo.Count - 1; i >= 0; i--)
                undo[i]();
            undo.Clear();
            ended(this);
        }

        public void Dispose()
        {
            RollBack();
        }
    }
}

namespace Xbim.Common.Collections
{
    internal interface IItemSetInternal
    {
        Type ItemType { get; }
        void AddParsed(object item);
    }

    /// <summary>An aggregate attribute (SET or LIST) of an entity.</summary>
    public class ItemSet<T> : IItemSet<T>, IItemSetInternal
    {
        private readonly List<T> items = new List<T>();
        private readonly PersistEntity owner;

        public ItemSet(PersistEntity owner)
        {
            this.owner = owner;
        }

        Type IItemSetInternal.ItemType => typeof(T);

        void IItemSetInternal.AddParsed(object item)
        {
            AddParsed(item);
        }

        internal void AddParsed(object item)
        {
            if (item is T typed)
                items.Add(typed);
        }

        private void Changing()
        {
            List<T> copy = items.ToList();
            Transaction.Current(owner?.Model)?.AddUndo(() =>
            {
                items.Clear();
                items.AddRange(copy);
            });
        }

        public T this[int index]
        {
            get => items[index];
            set
            {
                Changing();
                items[index] = value;
            }
        }

        public int Count => items.Count;
        public bool IsReadOnly => false;

        public void Add(T item)
        {
            Changing();
            items.Add(item);
        }

        public void AddRange(IEnumerable<T> values)
        {
            Changing();
            items.AddRange(values);
        }

        public void Insert(int index, T item)
        {
            Changing();
            items.Insert(index, item);
        }

        public bool Remove(T item)
        {
            Changing();
            return items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            Changing();
            items.RemoveAt(index);
        }

        public void Clear()
        {
            Changing();
            items.Clear();
        }

        public bool Contains(T item) => items.Contains(item);
        public int IndexOf(T item) => items.IndexOf(item);
        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>The items that are of type TF and satisfy the condition.</summary>
        public IEnumerable<TF> Where<TF>(Func<TF, bool> condition)
        {
            return items.OfType<TF>().Where(condition);
        }
    }
}

namespace Xbim.Common.Collections
{
    /// <summary>An aggregate seen with another item type (such as a schema's select seen as an interface).</summary>
    public class ProxyItemSet<TInner, TOuter> : IItemSet<TOuter>
    {
        private readonly IItemSet<TInner> inner;

        public ProxyItemSet(IPersistEntity owningEntity, IItemSet<TInner> inner)
        {
            OwningEntity = owningEntity;
            this.inner = inner;
        }

        /// <summary>The entity whose attribute this aggregate is.</summary>
        public IPersistEntity OwningEntity { get; }

        public TOuter this[int index] { get => (TOuter)(object)inner[index]; set => inner[index] = (TInner)(object)value; }
        public int Count => inner.Count;
        public bool IsReadOnly => false;
        public void Add(TOuter item) => inner.Add((TInner)(object)item);
        public void AddRange(IEnumerable<TOuter> values) => inner.AddRange(values.Select(v => (TInner)(object)v));
        public void Insert(int index, TOuter item) => inner.Insert(index, (TInner)(object)item);
        public bool Remove(TOuter item) => item is TInner i && inner.Remove(i);
        public void RemoveAt(int index) => inner.RemoveAt(index);
        public void Clear() => inner.Clear();
        public bool Contains(TOuter item) => item is TInner i && inner.Contains(i);
        public int IndexOf(TOuter item) => item is TInner i ? inner.IndexOf(i) : -1;
        public void CopyTo(TOuter[] array, int arrayIndex) => inner.Cast<TOuter>().ToList().CopyTo(array, arrayIndex);
        public IEnumerator<TOuter> GetEnumerator() => inner.Cast<TOuter>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public IEnumerable<TF> Where<TF>(Func<TF, bool> condition) => inner.OfType<TF>().Where(condition);
    }
}

namespace Xbim.Common
{
    public interface IItemSet<T> : IList<T>
    {
        void AddRange(IEnumerable<T> values);
        IEnumerable<TF> Where<TF>(Func<TF, bool> condition);
    }
}

namespace Xbim.Common.Step21
{
    public enum XbimSchemaVersion
    {
        Ifc4,
        Ifc2X3,
        Unsupported,
    }

    /// <summary>The HEADER section of a STEP file.</summary>
    public class StepFileHeader
    {
        public StepFileDescription FileDescription { get; } = new StepFileDescription();
        public StepFileName FileName { get; } = new StepFileName();
        public StepFileSchema FileSchema { get; } = new StepFileSchema();
    }

    public class StepFileDescription
    {
        public List<string> Description { get; } = new List<string>();
        public string ImplementationLevel { get; set; } = "2;1";
    }

    public class StepFileName
    {
        public string Name { get; set; } = string.Empty;
        public string TimeStamp { get; set; } = string.Empty;
        public List<string> AuthorName { get; } = new List<string>();
        public List<string> Organization { get; } = new List<string>();
        public string PreprocessorVersion { get; set; } = string.Empty;
        public string OriginatingSystem { get; set; } = string.Empty;
        public string AuthorizationName { get; set; } = string.Empty;
    }

    public class StepFileSchema
    {
        public List<string> Schemas { get; } = new List<string>();
    }
}
