/*
 * Enumerations for edges and corners: corner kind, light source, edge object kind, overlap style,
 * placement, profile destinations, inner/outer type and edge profile type. Several names are
 * aliases of a single value, such as Miter = Angle45.
 */
namespace Priteza.Datamodel.Architect.Edges
{
  internal enum CornerType
  {
    Inner,
    Outer,
  }

  public enum EdgeLightSourceType
  {
    None = 0,
    GeometryLight = 10,
  }

  public enum EdgeObjectType
  {
    None = 0,
    EdgeOuter = 1,
    EdgeInner = 2,
    CornerInner = 3,
    CornerOuter = 4,
  }

  public enum EdgeOverlapType
  {
    Left = 2,
    Right = 4,
    Angle45 = 8,
    Empty = 0,
    Miter = Angle45,
    Clip = 16,
    Join = 32
  }

  public enum EdgePlacementTypes 
  {
    Corner = 0, 
    Plane = 1,
    Outer = 2,
 
  }

  /// <summary>
  /// Corner kinds add 1 or 2 to Corner (16), giving OuterCorner 17 and InnerCorner 18, so
  /// PlaneAndCorners is 8 | 19 = 27.
  /// </summary>
  [System.Flags]
  public enum EdgeProfileDestinations
  {
    Undefined = 0, 
    Plane = 8, 
    Corner = 16,
    OuterCorner = Corner +1,
    InnerCorner = Corner + 2 ,
    OuterInnerCorners = OuterCorner | InnerCorner ,
    PlaneAndOuterCorner = Plane + OuterCorner, 
    PlaneAndInnerCorner = Plane + InnerCorner,
    PlaneAndCorners = Plane | OuterInnerCorners,
    FLOOR = 28,
    High = OuterCorner,
    Low = InnerCorner,
    NONE = 31,
    WALL = 32,
  }

  public enum EdgeType
  {
    Inner = 2, 
    Outer = 4, 
  }

  public enum EdgeTypes
  {
    Profile = 0, 
    Overlap = 1, 
    TileCut45 = 2,
    Miter = TileCut45,
    MITER = TileCut45,
    Z1 = 5,
    Z2 = 6,
  }
}
