/*
 * List helpers: adding a Float2 from its coordinates, and membership tests and unique insertion by
 * EpsilonEquals instead of exact equality.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalmeRel
{
    public static class ListExtensions
    {
        public static void Add(this IList<Float2> list, float x, float y)
        {
            list.Add(new Float2(x, y));
        }

        public static bool AddUnique<TItem, TEpsilon>(this IList<TItem> list, TItem item, TEpsilon epsilon)
            where TItem : IEpsilonEquatable<TItem, TEpsilon>
        {
            if (list.Contains(item, epsilon))
                return false;

            list.Add(item);
            return true;
        }

        /// <summary>
        /// A linear scan, so each AddUnique costs O(n); of two items within tolerance, the one
        /// inserted first is kept.
        /// </summary>
        public static bool Contains<TItem, TEpsilon>(this IList<TItem> list, TItem item, TEpsilon epsilon)
            where TItem : IEpsilonEquatable<TItem, TEpsilon> =>
            list.Any(x => x.EpsilonEquals(item, epsilon));
    }
}
