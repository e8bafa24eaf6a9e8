/*
 * List helpers. AddRange appends the params values in order, and AddUnique adds an item only when
 * the list's Contains finds no equal item already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alpha
{
    public static class ListExtensions
    {
        public static void AddRange<T>(this IList<T> list, params T[] items)
        {
            foreach (T item in items)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Adds unique elements to the list.
        /// </summary>
        public static void AddUnique<T>(this IList<T> list, T item)
        {
            if (!list.Contains(item))
            {
                list.Add(item);
            }
        }
    }
}
