/*
 * Snapping contract: transforms one 2D point into another point.
 */
using Priteza.Datamodel.Architect.Dimensions;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect
{
  public interface ISnap
  {
    Point2D Transform (Point2D p);
  }
}
