/*
 * Point collection where membership means being within the set's epsilon of some stored point.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalmeRel.Shapes2
{
  public class PointSet<TEquatable> where TEquatable : IEpsilonEquatable<TEquatable, float>
  {
    private readonly List<TEquatable> _points;
    private readonly float _epsilon;
    
    public PointSet(float epsilon)
    {
      _points = new List<TEquatable>();
      _epsilon = epsilon;
    }

    public void AddPoint(TEquatable point)
    {
      // Adds without checking for close points already stored, so near-duplicates can build up.
      _points.Add(point);
    }

    public bool Contains(TEquatable point)
    {
      // Linear scan that stops at the first stored point within epsilon.
      return _points.Any(a => a.EpsilonEquals(point, _epsilon));
    }
  }
}
