using System.Collections.Generic;
using System.Linq;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Holds references to objects by identity, for debugging purposes.
    /// </summary>
    public static class DebuggingHeap
    {
        /// <summary>
        /// Public and mutable, so callers can enumerate or change the set directly, bypassing Add
        /// and RemoveAt.
        /// </summary>
        public static readonly HashSet<object> s_heap;

        static DebuggingHeap()
        {
            // Compares by reference, so two objects that are Equal but distinct are both kept, and
            // overridden Equals or GetHashCode is ignored.
            s_heap = new HashSet<object>(ReferenceEqualityComparer<object>.Instance);
        }

        /// <summary>
        /// Adds an object to the heap.
        /// </summary>
        public static void Add(object o)
        {
            s_heap.Add(o);
        }

        /// <summary>
        /// Removes the object at the given enumeration index.
        /// </summary>
        public static void RemoveAt(int i)
        {
            // HashSet enumeration order is not defined, so an index only means something against
            // the current contents. ElementAt throws when i is out of range.
            object item = s_heap.ElementAt(i);
            s_heap.Remove(item);
        }
    }
}
