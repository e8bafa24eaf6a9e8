/*
 * Extension helpers for sequences, arrays and queues: uniqueness and single-element tests, lazy
 * prepend and append, key-based min and max, cyclic array neighbours, queue draining and
 * combination enumeration. Many helpers drive the enumerator by hand, so the first element can
 * seed a result or an empty input can throw. GetCombinations and GetAllCombinations share the
 * private ForEachCombination, and WithIndices backs IndexOf.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Alpha
{
  public static class EnumerableExtensions
  {
    public struct Indexed<T>
    {
      public readonly int Index;
      public readonly bool IsDefault;
      public readonly T Item;

      public Indexed(int index, T item)
      {
        IsDefault = false;
        Index = index;
        Item = item;
      }
    }

    #region Static methods
		
    /// <summary>
    /// Stops at the first item the set already holds; an empty sequence counts as unique.
    /// </summary>
    public static bool AreUnique<T>(this IEnumerable<T> items, IEqualityComparer<T> comparer = null)
    {
      if (comparer == null)
        comparer = EqualityComparer<T>.Default;
      var set = new HashSet<T>(comparer);

      foreach (var item in items) 
      {
        if (set.Add(item) == false) return false;
      }

      return true;

    }
    public static IEnumerable<T> Concat<T>(this T item, IEnumerable<T> items)
    {
      yield return item;
      foreach (var x in items)
        yield return x;
    }
    /// <summary>
    /// Dequeue Until/While
    /// </summary>
    public static IEnumerable<T> DequeueWhile<T>(
        this Queue<T> queue,
		Func<T, bool> condition)
    {
      // Each item is yielded before it is dequeued, so it leaves the queue only when the consumer
      // asks for the next element; abandoning enumeration right after an item leaves that item
      // queued.
      while(queue.Count != 0)
      {
        var item = queue.Peek();
        if (!condition(item)) break;

        yield return item;
        queue.Dequeue();
      }
    }
	
    public static IEnumerable<T> DequeueUntil<T>(
        this Queue<T> queue,
		Func<T, bool> condition)
    {
        // Dequeues up to the first item that satisfies condition.
        return queue.DequeueWhile(t => !condition(t));
    }
		
    public static Queue<T> ToQueue<T>(this IEnumerable<T> items)
    {
      // Presizes from a non-generic ICollection count when one is available, else 4.
      var capacity = 4;
      var collection = items as ICollection;
      if (collection != null) capacity = collection.Count;

      var queue = new Queue<T>(capacity);
      foreach (var item in items)
        queue.Enqueue(item);

      return queue;
    }
    // Arguments are ordered this way to support Visual Studio C# Type Inference.
    // If you want to write more readable code with explicit types, you can write
    // Aggregate<TInput, TResult>() with adequate specifiers.
    public static TResult Aggregate<TResult, TInput>(
        this IEnumerable<TInput> items,
        Func<TInput, TResult> seed,
        Func<TResult, TInput, TResult> combine)
    {
      // Seeds from the first element and returns default(TResult) when empty: 1, 2, 3 with seed x
      // => x * 10 and combine (r, x) => r + x give 10 + 2 + 3 = 15.
      var result = default(TResult);

      using(var e = items.GetEnumerator())
      {
        if (!e.MoveNext()) return result;

        result = seed(e.Current);
        while(e.MoveNext())
          result = combine(result, e.Current);
      }

      return result;
    }
    [Pure]
    public static IEnumerable<T> Append<T>(this IEnumerable<T> items, T with)
    {
      foreach (var item in items) yield return item;
      yield return with;
    }
    [Pure]
    public static T[] Concat<T>(this T[] first, T[] second)
    {
      var newArray = new T[first.Length + second.Length];
      System.Array.Copy(first, newArray, first.Length);
      System.Array.Copy(second, 0, newArray, first.Length, second.Length);
      return newArray;
    }
    public static bool Empty<T>(this IEnumerable<T> items)
    {
      return items.Any() == false;
    }
    public static IEnumerable<T> Enumerate<T>(this T[] args)
    {
      return args;
    }
    [Pure]
    public static IEnumerable<T> Except<T>(this IEnumerable<T> items, T item)
    {
      // Enumerable.Except has set semantics, so the result also holds each remaining value only
      // once.
      return items.Except(Yield(item));
    }

    public static Tuple<T, T> FirstLast<T>(this IEnumerable<T> items)
    {
      using (var e = items.GetEnumerator())
      {
        // Throws when empty; a single element is both first and last.
        if (!e.MoveNext()) throw new InvalidOperationException();

        var first = e.Current;
        var last = first;

        while(e.MoveNext())
          last = e.Current;

        return new Tuple<T, T>(first, last);
      }
    }
    public static void ForFirstAndOthers<T>(this IEnumerable<T> items, Action<T> first, Action<T> others)
    {
      using (var e = items.GetEnumerator())
      {
        if (!e.MoveNext()) return;
        first(e.Current);
        while(e.MoveNext())
          others(e.Current);
      }
    }
    public static IList<IList<T>> GetAllCombinations<T>(this IList<T> list)
    {
      var result = new List<IList<T>>();
      // Sizes run from 1 to Count, so three items give 3 + 3 + 1 = 7 lists.
      for(var i = 1; i <= list.Count; i++)
        result.AddRange(list.GetCombinations(i));

      return result;
    }
    public static IList<IList<T>> GetCombinations<T>(this IList<T> list, int? resultSize = null)
    {
      var result = new List<IList<T>>();
      // The callback receives one reused buffer, so each combination is copied before it is
      // stored.
      list.ForEachCombination(l => result.Add(new List<T>(l)), resultSize);
      return result;
    }
    /// <summary>
    /// Advances index tuples like an odometer, with ii as the position being worked on. Without
    /// repetitions each index stays strictly below the previous one, so for [a, b, c] and size 2
    /// the action receives [b, a], [c, a], [c, b]. A size above Count yields nothing; no size
    /// yields a non-empty list once, reversed.
    /// </summary>
    private static void ForEachCombination<T>(this IList<T> list, Action<IList<T>> action, int? resultSize = null, bool allowRepetitions = false) {
        if (list == null) throw new ArgumentNullException("list");
        if (action == null) throw new ArgumentNullException("action");

        if (resultSize.HasValue && resultSize.Value <= 0) throw new ArgumentException("resultSize");

        var result = new T[resultSize.HasValue ? resultSize.Value : list.Count];
        var indexes = new int[result.Length];

        for(var i = 0; i < indexes.Length; i++)
          indexes[i] = allowRepetitions ? -1 : indexes.Length - i - 2;

        var ii = indexes.Length == 0 ? -1 : 0;
        while(ii != -1)
        {
          indexes[ii]++;
          // Reaching Count at position 0, or the previous index elsewhere, resets this position
          // and backs up one; backing past 0 ends the loop.
          if (indexes[ii] == (ii == 0 ? list.Count : indexes[ii - 1] + (allowRepetitions ? 1 : 0)))
          {
            indexes[ii] = allowRepetitions ? -1 : indexes.Length - ii - 2;
            ii--;
          }
          else
          {
            result[ii] = list[indexes[ii]];
            if (ii < indexes.Length - 1)
              ii++;
            else
              action(result);
          }
        }
    }
    public static bool HasOne<T>(this IEnumerable<T> items)
    {
      // Reads at most two elements.
      using (var enumerator = items.GetEnumerator())
      {
        if (enumerator.MoveNext() == false) return false;
        if (enumerator.MoveNext()) return false;
        return true;
      }
    }

    public static int IndexOf<T>(this IEnumerable<T> items, T item)
    {
      foreach (var indexed in items.WithIndices())
        if (indexed.Item.Equals(item)) return indexed.Index;
      return -1;
    }
    public static T Max2<T, TComparable>(this IEnumerable<T> items, Func<T, TComparable> selector) 
      where TComparable : IComparable
    {
      using (var e = items.GetEnumerator())
      {
        if (!e.MoveNext()) throw new InvalidOperationException("Collection is empty.");

        var max = e.Current;
        var maxValue = selector(max);

        while (e.MoveNext())
        {
          var value = selector(e.Current);
          // Only a strictly greater key replaces the current one, so ties keep the earliest
          // element.
          if (maxValue.CompareTo(value) >= 0) continue;

          max = e.Current;
          maxValue = value;
        }

        return max;
      }
    }
		
    public static T2 Min<T, T2>(this IEnumerable<T> items, Func<T, T2> select, IComparer<T2> comparer)
    {
      // Empty input returns default(T2); otherwise the first value seeds min, and later values
      // replace it only when strictly smaller.
      var min = default(T2);
      items
        .Select(select)
        .ForFirstAndOthers(
          value => min = value,
          value => 
          {
            if (comparer.Compare(min, value) > 0)
              min = value; 
          });

      return min;
    }
    public static T Min2<T, TComparable>(this IEnumerable<T> items, Func<T, TComparable> selector) 
      where TComparable : IComparable
    {
      using (var e = items.GetEnumerator())
      {
        if (!e.MoveNext()) throw new InvalidOperationException("Collection is empty.");

        var min = e.Current;
        var minValue = selector(min);

        while (e.MoveNext())
        {
          var value = selector(e.Current);
          // Only a strictly smaller key replaces the current one, so ties keep the earliest
          // element.
          if (minValue.CompareTo(value) <= 0) continue;

          min = e.Current;
          minValue = value;
        }

        return min;
      }
    }
    public static IEnumerable<T> MultiMax<T>(this IEnumerable<T> items, Func<T, float> selector, float epsilon)
    {
      // Keeps items within epsilon below the maximum: keys 5, 4.95 and 3 with epsilon 0.1 keep the
      // first two.
      var max = items.Max(selector);
      return items.Where(item => (max - selector(item)) <= epsilon);
    }
    public static T Next<T>(this T[] items, int index)
    {
      int next = index + 1;
      // Wraps past the end: index 2 of a three-element array returns items[0].
      if (next >= items.Length) next = 0;

      return items[next];
    }
    public static IEnumerable<T> NotNull<T>(this IEnumerable<T> items) 
      where T : class
    {
      return items.Where(e => e != null);
    }


    public static T Previous<T>(this T[] items, int index)
    {
      int previous = index - 1;
      // Wraps from index 0 to the last element.
      if (previous < 0) previous = items.Length - 1;

      return items[previous];
    }
    public static IEnumerable<T> PullHead<T>(this IEnumerable<T> items, out T result)
    {
      using (var enumerator = items.GetEnumerator())
      {
        // Throws when empty; the remainder is a lazy Skip(1) over the source, which enumerates it
        // again from the start.
        if (!enumerator.MoveNext()) throw new InvalidOperationException();

        result = enumerator.Current;
        return items.Skip(1);
      }
    }
    public static T SingleOrDefault2<T>(this IEnumerable<T> items) { return items.SingleOrDefault2 (e => true); }
    public static T SingleOrDefault2<T>(this IEnumerable<T> items, Predicate<T> predicate)
    {
      var found = default(T);
      var hasFound = false;

      foreach (var item in items)
      {
        if (predicate(item))
        {
          // Unlike SingleOrDefault, a second match returns default(T) instead of throwing: 1, 2, 2
          // with x => x == 2 give 0.
          if (hasFound) return default(T);
          found = item;
          hasFound = true;
        }
      }

      return found;
    }
		
    public static CircularLinkedList<T> ToCircularList<T>(this IEnumerable<T> items)
    {
        return new CircularLinkedList<T>(items);
    }
    public static IEnumerable<Indexed<T>> WithIndices<T>(
        this IEnumerable<T> items)
    {
      var index = 0;
      foreach(var item in items)
        yield return new Indexed<T>(index++, item);
    }
    public static IEnumerable<T> Yield<T>(this T item)
    {
      yield return item;
    }

    #endregion
  }
}
