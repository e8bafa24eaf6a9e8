/*
 * Shape made of a sequence of Bezier segments in one vector space.
 */
using System.Collections.Generic;

namespace GalmeRel.Shapes2
{
  public interface IShape<TVector>
    where TVector : IVector<TVector>
  {
    IEnumerable<IBezier<TVector>> GetSegments();
  }
}
