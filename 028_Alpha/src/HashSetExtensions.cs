/*
 * Adds an item, or swaps an equal stored element for the new one.
 */
using System.Collections.Generic;

namespace Alpha
{
  public static class HashSetExtensions
  {
    public static void AddOrReplace<T>(this HashSet<T> set, T item)
    {
      if (set.Add(item) == false)
      {
        set.Remove(item);
        set.Add(item);
      }
    }
  }
}
