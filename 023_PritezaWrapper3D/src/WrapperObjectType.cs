/*
 * Kinds of scene object the wrapper tells apart, from room objects and walls to lights and groups,
 * with Unknow as the default zero value.
 */
namespace Priteza.Wrapper3D
{
  public enum WrapperObjectType
  {
    Unknow,
    RoomObject,
    TileRegion,
    HighlitedObject,
    Transformable,
    Coordinate3D,
    Aperture,
    BoundingBox,
    Construction,
    ConstructionFace,
    CornerEdge,
    Edge,
    LandArea,
    Mural,
    RoofBevel,
    Wall,
    LevelBound,
    Axes,
    LightSourceVisualizer,
    SilhouetteObject,
    Light,
    ObjectGroup
  }
}
