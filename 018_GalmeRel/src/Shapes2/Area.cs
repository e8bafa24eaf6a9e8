using System;
using System.Collections.Generic;
using System.Linq;

namespace GalmeRel.Shapes2
{
  /// <summary>
  /// Region bounded by closed outlines of Bezier segments. Each outline runs from segment to segment
  /// and ends where it started; holes are further outlines in the same list.
  /// </summary>
  public class Area<TVector> : IShape<TVector>
    where TVector : IVector<TVector>, IEpsilonEquatable<TVector, float>
  {
    private readonly IBezier<TVector>[] segments;

    /// <summary>
    /// The segments are copied, so later changes to the source do not reach the area.
    /// </summary>
    public Area(IEnumerable<IBezier<TVector>> segments)
    {
      if (segments == null)
        throw new ArgumentNullException(nameof(segments));
      this.segments = segments.ToArray();
    }

    public IEnumerable<IBezier<TVector>> GetSegments()
    {
      return segments;
    }
  }
}
