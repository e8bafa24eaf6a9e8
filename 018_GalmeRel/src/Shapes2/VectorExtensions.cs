/*
 * Generic helpers over IVector and IEpsilonEquatable: filtering near-duplicate items,
 * componentwise comparisons, interpolation, dot product, distances and a half-space test.
 * Everything except Inverse works only through the IVector interface, so one implementation serves
 * any dimension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alpha;
using JetBrains.Annotations;

namespace GalmeRel.Shapes2
{
  public static class VectorExtensions
  {
    /// <summary>
    /// Keeps the first item of each group of near-equal vectors, checking each new vector against
    /// every vector already kept. This costs quadratic time. Input order decides which item
    /// survives.
    /// </summary>
    public static IEnumerable<TItem> EliminateClose<TItem, TVector>(this IEnumerable<TItem> items,
      Func<TItem, TVector> selector, float epsilon)
      where TVector : IEpsilonEquatable<TVector, float>
    {
      var vectors = new List<TVector>();
      var returnedItems = new List<TItem>();
      
      foreach (var item in items)
      {
        var vector = selector(item);

        // Compares only with kept vectors; a skipped item's vector is never added, so it can't
        // cause later items to be dropped.
        if (vectors.Any(a => vector.EpsilonEquals(a, epsilon)))
          continue;

        returnedItems.Add(item);
        vectors.Add(vector);
      }
      
      return returnedItems;
    }
    
    /// <summary>
    /// Keeps the first item and then only the items whose vector is within epsilon of the first
    /// item's vector. The output is always a fully built list, never a lazy sequence.
    /// </summary>
    public static IEnumerable<TItem> EliminateNonCloseToFirst<TItem, TVector>(this IEnumerable<TItem> items,
      Func<TItem, TVector> selector, float epsilon)
      where TVector : IEpsilonEquatable<TVector, float>
    {
      var returnedItems = new List<TItem>();
      var first = default(TVector);

      // The first callback captures the reference vector; the second compares each later item
      // against it.
      items.ForFirstAndOthers(a =>
        {
          first = selector(a);
          returnedItems.Add(a);
        },
        a =>
        {
          var vector = selector(a);

          if (!vector.EpsilonEquals(first, epsilon))
            return;

          returnedItems.Add(a);
        });

      return returnedItems;
    }
    /// <summary>
    /// Lazily yields components 0 to Dimensions minus 1.
    /// </summary>
    public static IEnumerable<float> EnumerateComponents<T>(this IVector<T> vector)
      where T : IVector<T>
    {
      for (var i = 0; i < vector.Dimensions; i++)
      {
        yield return vector[i];
      }
    }

    /// <summary>
    /// True only if no component of vector is below the matching one in other; a zero-dimension
    /// vector gives true.
    /// </summary>
    public static bool GreaterEqualByAllComponents<T>(this T vector, T other) where T : IVector<T>
    {
      for (var i = 0; i < vector.Dimensions; i++)
        if (vector[i] < other[i])
          return false;

      return true;
    }

    /// <summary>
    /// Computes vector plus (other minus vector) times t. With 2 and 6, t of 0.25 gives 3; t of 0
    /// gives vector and t of 1 gives other, and t outside 0 to 1 extrapolates.
    /// </summary>
    public static T Lerp<T>(this T vector, T other, float t)
      where T : IVector<T>
    {
      var d = other.Subtract(vector);
      return vector.Add(d.Scale(t));
    }

    public static bool LessEqualByAllComponents<T>(this T vector, T other)
      where T : IVector<T>
    {
      // Returns false at the first component that is larger than the matching one in other.
      for (var i = 0; i < vector.Dimensions; i++)
        if (vector[i] > other[i])
          return false;

      return true;
    }
    
    /// <summary>
    /// Dot product between two vectors <paramref name="vector"/> and <paramref name="other"/>
    /// </summary>
    [Pure]
    public static float Dot<T>(this T vector, T other)
      where T : IVector<T>
    {
      var r = 0f;

      for (var i = 0; i < vector.Dimensions; i++)
        r += vector[i] * other[i];

      return r;
    }
    
    /// <summary>
    /// Determines if two vectors <paramref name="vector"/> and <paramref name="other"/> are in same half space
    /// </summary>
    [Pure]
    public static bool PointInSameHalfSpace<T>(this T vector, T other)
      where T : IVector<T>
    {
      // For unit vectors the dot product is the cosine of the angle between them. A negative dot
      // gives an angle over π/2, so the method returns false.
      if (Math.Acos(Dot(vector, other)) >= Math.PI / 2)
        return false;

      return true;
    }
    
    /// <summary>
    /// Determines distance between two vectors (points)
    /// </summary>
    [Pure]
    public static float DistanceTo<T>(this T vector, T other)
      where T : IVector<T>
    {
      // Length of the difference vector; the order of the two points doesn't change the result.
      return vector.Subtract(other).Length();
    }
    
    /// <summary>
    /// Determines squared distance between two vectors (points)
    /// </summary>
    [Pure]
    public static float DistanceToSquared<T>(this T vector, T other)
      where T : IVector<T>
    {
      // Avoids the square root, which is enough when distances are only compared.
      return vector.Subtract(other).LengthSquared();
    }
    
    /// <summary>
    /// Calculates inverted vector of <paramref name="vector"/>
    /// </summary>
    [Pure]
    public static Float2 Inverse(this Float2 vector)
    {
      // Uses Float2's float-by-vector division operator.
      return 1.0f / vector;
    }
  }
}
