using System.Collections.Generic;

namespace GalmeRel.Shapes2
{
  public partial class NBezier<TVector>
  {
    /// <summary>
    /// Direction of the curve at t: the derivative is n times the curve of degree n - 1 over the
    /// differences of neighbouring control points (the hodograph), evaluated like the curve
    /// itself. Normalized as in Bezier1 and Bezier3; a curve of one point has no direction and
    /// gives its point's Normalize of zero length.
    /// </summary>
    public TVector CalculateTangent(float t)
    {
      if (_points.Count < 2)
        return _points[0].Subtract(_points[0]).Normalize();

      var differences = new List<TVector>(_points.Count - 1);
      for (var i = 0; i < _points.Count - 1; i++)
        differences.Add(_points[i + 1].Subtract(_points[i]));

      var subs = Deboor(differences, t);
      return subs[subs.Length - 1][0].Normalize();
    }
  }
}
