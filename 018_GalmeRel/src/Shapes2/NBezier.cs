/*
 * Generic Bezier curve of any order over an IVector type, kept as a list of control points. Points
 * are found with a triangle of repeated linear interpolations built by Deboor, and the same
 * triangle gives the control points of the two halves when splitting. Lerp comes from
 * VectorExtensions. Static overloads work on raw point lists or arrays; instance members work on
 * this curve's points and its Parallel value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalmeRel.Shapes2
{
  public partial class NBezier<TVector> : IBezier<TVector, NBezier<TVector>>
    where TVector : IVector<TVector>
  {
    public float Parallel;
    /// <summary>
    /// Control points in order; the curve's order is one less than their count.
    /// </summary>
    private readonly List<TVector> _points;
    
    public NBezier(IEnumerable<TVector> points)
    {
      if (points == null)
        throw new ArgumentNullException(nameof(points));

      // Copies the input, so later changes to the caller's sequence don't affect the curve.
      _points = new List<TVector>(points);
      Parallel = 0.0f;
    }
    
    public NBezier(params TVector[] points)
    {
      if (points == null)
        throw new ArgumentNullException(nameof(points));

      _points = new List<TVector>(points);
      Parallel = 0.0f;
    }
    
    public NBezier(float parallel, params TVector[] points)
    {
      if (points == null)
        throw new ArgumentNullException(nameof(points));

      Parallel = parallel;
      _points = new List<TVector>(points);
    }
    
    public NBezier(float parallel, IEnumerable<TVector> points)
    {
      if (points == null)
        throw new ArgumentNullException(nameof(points),
          "Must point to a valid list of T structures.");

      Parallel = parallel;
      _points = new List<TVector>(points);
    }

    public IList<TVector> Points => _points;

    private int Order => _points.Count - 1;

    #region Evaluation

    public static float CalculateLength(IList<TVector> points, float precision)
    {
      return CalculateLength(points, precision, 0.0f);
    }

    public static float CalculateLength(IList<TVector> points, float precision, float parallel)
    {
      var sum = 0.0f;
      var previousPoint = CalculatePoint(points, 0.0f, parallel);

      // Sums straight chord lengths between samples spaced by precision. With a precision of 0.25
      // the samples after the start at 0 are 0.25, 0.5, 0.75 and 1.0, since the bound is 1 plus
      // precision. A smaller precision gives more samples and more calls to CalculatePoint.
      for (var i = precision; i < 1.0 + precision; i += precision)
      {
        var p = CalculatePoint(points, i, parallel);
        sum += p.Subtract(previousPoint).Length();
        previousPoint = p;
      }
      
      return sum;
    }

    public static TVector CalculatePoint(IList<TVector> points, float t)
    {
      return CalculatePoint(points, t, 0.0f);
    }

    public static TVector CalculatePoint(IList<TVector> points, float t, 
                                         float parallel)
    {
      return default;
    }
    
    public float CalculateLength(float precision)
    {
      return CalculateLength(_points, precision, Parallel);
    }
    
    public TVector CalculatePoint(float t)
    {
      // The last row of the interpolation triangle holds one point, which is the curve point at t.
      // An empty point list makes Deboor throw IndexOutOfRangeException.
      var subs = Deboor(_points, t);
      return subs[subs.Length - 1][0];
    }

    public BoundingBoxN<TVector> GetBounds()
    {
      // Bounds the control points, not the sampled curve.
      return BoundingBoxN.FromPoints(_points);
    }

    public int ControlPointsCount => _points.Count;

    public IEnumerable<TVector> GetControlPoints()
    {
      return _points;
    }

    Tuple<IBezier<TVector>, IBezier<TVector>> IBezier<TVector>.Subdivide(float t, float overlap)
    {
      var subs = Subdivide(t, overlap);
      return new Tuple<IBezier<TVector>, IBezier<TVector>>(subs.Item1, subs.Item2);
    }

    #endregion

    #region Subdivision

    public Tuple<NBezier<TVector>, NBezier<TVector>> Subdivide(float t, float overlap)
    {
      // The left half is cut at t plus overlap and the right at t minus overlap, so the two halves
      // share a span of twice the overlap. With t 0.5 and overlap 0.1, the halves cover 0 to 0.6
      // and 0.4 to 1.
      return new Tuple<NBezier<TVector>, NBezier<TVector>>(
        Subdivide(t + overlap, true),
        Subdivide(t - overlap, false));
    }

    public static Tuple<TVector[], TVector[]> Subdivide(TVector[] bezier, float t, float overlap)
    {
      return new Tuple<TVector[], TVector[]>(
        Subdivide(bezier, t + overlap, true),
        Subdivide(bezier, t - overlap, false));
    }

    public static TVector[] Subdivide(TVector[] bezier, float t, bool first)
    {
      // Deboor runs before the length checks, so an empty array throws there. For one or two
      // points its result is not used.
      var subs = Deboor(bezier, t);

      if (bezier.Length == 1)
        return new[] {bezier[0]};

      if (bezier.Length == 2)
      {
        var x = bezier[0].Lerp(bezier[1], t);
        return first ? new[] {bezier[0], x} : new[] {x, bezier[1]};
      }
      
      var v = new List<TVector>(bezier.Length);
      
      for (var i = 0; i < bezier.Length; i++)
      {
        // The left half takes the first entry of each row, running from the first control point
        // down to the curve point. The right half takes entry i of row n minus i, running from the
        // curve point (last row) up to the last control point (row zero). Both halves have as many
        // points as the input.
        if (first)
          v.Add(subs[i][0]);
        else
          v.Add(subs[bezier.Length - 1 - i][i]);
      }

      return v.ToArray();
    }
    
    /// <summary>
    /// Row zero is a copy of the control points. Each later row has one point fewer, each point a
    /// Lerp at t between two neighbours in the row above. For three points P0, P1, P2, row 1 is
    /// Lerp(P0,P1) and Lerp(P1,P2), and row 2 is the single Lerp of those two.
    /// </summary>
    private static TVector[][] Deboor(IList<TVector> points, float t)
    {
      var n = points.Count - 1;
      var vs = new TVector[n + 1][];
      vs[0] = points.ToArray();

      for (var i = 1; i < n + 1; i++)
      {
        var m = n + 1 - i;
        vs[i] = new TVector[m];
        var prev = vs[i - 1];
        vs[i][0] = prev[0].Lerp(prev[1], t);

        for (var j = 1; j < m; j++)
          vs[i][j] = prev[j].Lerp(prev[j + 1], t);
      }

      return vs;
    }
    
    private NBezier<TVector> Subdivide(float t, bool first)
    {
      // Both halves of a one-point curve are that point. New curves from these constructors have
      // Parallel set to 0.
      if (_points.Count == 1)
        return new NBezier<TVector>(_points[0]);

      if (_points.Count == 2)
      {
        var x = _points[0].Lerp(_points[1], t);
        return first ? new NBezier<TVector>(_points[0], x) : new NBezier<TVector>(x, _points[1]);
      }
      
      var subs = Deboor(_points, t);
      var nb = new List<TVector>(_points.Count);

      for (var i = 0; i < _points.Count; i++)
      {
        if (first)
          nb.Add(subs[i][0]);
        else
          nb.Add(subs[_points.Count - 1 - i][i]);
      }
      
      return new NBezier<TVector>(nb);
    }

    #endregion
    
    public override string ToString()
    {
      // Joins the points' string forms with no separator between them.
      return _points.Aggregate(string.Empty, (a, b) => a + b);
    }
  }
}
