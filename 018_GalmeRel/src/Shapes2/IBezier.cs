/*
 * Contract for a Bezier curve over any vector type: evaluate points and tangents at parameter t,
 * bound the control points, and split the curve in two.
 */
using System;
using System.Collections.Generic;

namespace GalmeRel.Shapes2
{
  public interface IBezier<TVector>
    where TVector : IVector<TVector>
  {
    TVector CalculateTangent(float t);
    
    TVector CalculatePoint(float t);
    
    BoundingBoxN<TVector> GetBounds();

    Tuple<IBezier<TVector>, IBezier<TVector>> Subdivide(float t, float overlap);

    int ControlPointsCount { get; }
    
    IEnumerable<TVector> GetControlPoints();
  }
  
  public interface IBezier<T, TThis> : IBezier<T>
    where T : IVector<T>
    where TThis : IBezier<T, TThis>
  {
    /// <summary>
    /// Hides the base Subdivide so implementers return their own curve type instead of the
    /// interface.
    /// </summary>
    new Tuple<TThis, TThis> Subdivide(float t, float overlap);
  }
}
