/*
 * Surface orientations. Flat, Horisontal, PlaneZX and Top are aliases of Horizontal, Side aliases
 * Vertical, and Unspecified aliases Undefined.
 */
namespace Priteza.Datamodel.Architect
{
  public enum SurfaceOrientationType
  {
    Undefined = 0,
    Horizontal = 1,
    Vertical = 2,
    Diagonal = 3,
    Flat = Horizontal,
    Horisontal = Horizontal,
    Inner = 6,
    Left = 7,
    Normal = 8,
    Plane = 9,
    PlaneZX = Horizontal,
    Side = Vertical,
    Top = Horizontal,
    Unspecified = Undefined,
  }
}
