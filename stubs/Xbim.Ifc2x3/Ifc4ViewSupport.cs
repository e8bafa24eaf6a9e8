// Stand-in for xbim Essentials (Xbim.Ifc2x3): conversions used where IFC2x3 entities are seen
// through the IFC4 interfaces (see Ifc4View.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xbim.Common;

namespace Xbim.Ifc2x3
{
    internal static class Ifc4View
    {
        private static readonly Dictionary<string, Type> definedTypes = new Dictionary<string, Type>();

        /// <summary>
        /// Converts between the schemas: entities stay as they are (they implement both schemas'
        /// interfaces), defined types and enumerations are matched by name.
        /// </summary>
        public static T Convert<T>(object value)
        {
            if (value == null)
                return default;
            if (value is T same)
                return same;
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum)
                return Enum.IsDefined(target, value.ToString()) ? (T)Enum.Parse(target, value.ToString()) : default;
            if (!(value is IExpressValueType expressValue))
                return default;
            Type defined = target.IsInterface || target == typeof(object) ? DefinedType(target.Assembly, value.GetType().Name) : target;
            ConstructorInfo constructor = defined?.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 1);
            if (constructor == null || expressValue.Value == null)
                return default;
            object argument = System.Convert.ChangeType(expressValue.Value, constructor.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
            return constructor.Invoke(new[] { argument }) is T converted ? converted : default;
        }

        private static Type DefinedType(Assembly schema, string name)
        {
            lock (definedTypes)
            {
                string key = schema.GetName().Name + "." + name;
                if (!definedTypes.TryGetValue(key, out Type type))
                {
                    type = schema.GetExportedTypes().FirstOrDefault(t => t.Name == name && t.IsValueType && typeof(IExpressValueType).IsAssignableFrom(t));
                    definedTypes[key] = type;
                }
                return type;
            }
        }

        public static NotSupportedException NotInSchema(string attribute)
        {
            return new NotSupportedException("The attribute " + attribute + " does not exist in IFC2x3.");
        }

        /// <summary>An IFC4 aggregate that IFC2x3 does not have: always empty.</summary>
        public static IItemSet<T4> Missing<T4>(IPersistEntity owner)
        {
            return new ItemSet<T4, T4>(null);
        }

        /// <summary>An IFC2x3 aggregate seen with the IFC4 item type.</summary>
        public sealed class ItemSet<T2, T4> : IItemSet<T4>
        {
            private readonly IItemSet<T2> inner;

            public ItemSet(IItemSet<T2> inner)
            {
                this.inner = inner;
            }

            private IItemSet<T2> Inner => inner ?? throw NotInSchema(typeof(T4).Name + " aggregate");

            public T4 this[int index] { get => Convert<T4>(Inner[index]); set => Inner[index] = Convert<T2>(value); }
            public int Count => inner?.Count ?? 0;
            public bool IsReadOnly => inner == null;
            public void Add(T4 item) => Inner.Add(Convert<T2>(item));
            public void AddRange(IEnumerable<T4> values) => Inner.AddRange(values.Select(v => Convert<T2>(v)));
            public void Insert(int index, T4 item) => Inner.Insert(index, Convert<T2>(item));
            public bool Remove(T4 item) => Inner.Remove(Convert<T2>(item));
            public void RemoveAt(int index) => Inner.RemoveAt(index);
            public void Clear() => Inner.Clear();
            public bool Contains(T4 item) => inner != null && inner.Contains(Convert<T2>(item));
            public int IndexOf(T4 item) => inner?.IndexOf(Convert<T2>(item)) ?? -1;
            public void CopyTo(T4[] array, int arrayIndex) => this.ToList().CopyTo(array, arrayIndex);
            public IEnumerator<T4> GetEnumerator() => (inner ?? Enumerable.Empty<T2>()).Select(v => Convert<T4>(v)).GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
            public IEnumerable<TF> Where<TF>(Func<TF, bool> condition) => this.OfType<TF>().Where(condition);
        }
    }
}
