/*
 * Holds two 2D points. The constructor calls this() so that a struct can assign its own
 * auto-properties.
 */
using Priteza.Geom2D;

namespace ApertureCommands
{
  /// <summary>
  /// Пара точек
  /// </summary>
  internal struct PointPair
  {
    public PointPair(Point2D point1, Point2D point2)
      : this()
    {
      Point1 = point1;
      Point2 = point2;
    }

    public Point2D Point1 { get; private set; }

    public Point2D Point2 { get; private set; }
  }
}
