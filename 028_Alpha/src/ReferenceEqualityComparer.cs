/*
 * Compares by object identity. RuntimeHelpers.GetHashCode ignores any overridden GetHashCode,
 * which keeps hashes consistent with ReferenceEquals in hash-based collections.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Alpha
{
    public class ReferenceEqualityComparer<T> : IEqualityComparer<T>
    {
        public static ReferenceEqualityComparer<T> Instance = new ReferenceEqualityComparer<T>();

        public bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
