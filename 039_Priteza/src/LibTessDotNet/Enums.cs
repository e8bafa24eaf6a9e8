/*
 * Options for the tessellator: contour orientation, winding rule and output element type.
 */
namespace LibTessDotNet
{
  public enum ContourOrientation
  {
    Original,
    Clockwise,
    CounterClockwise
  }

  public enum WindingRule
  {
    EvenOdd,
    NonZero,
    Positive,
    Negative,
    AbsGeqTwo
  }

  public enum ElementType
  {
    Polygons,
    ConnectedPolygons,
    BoundaryContours
  }
}
