/*
 * Corner direction and mural types. SaniMuralTypes is not a flags enum, and values from 10 up are
 * plain codes, although 10 equals BackSide + Bottom.
 */
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.GroupObjects
{
  public enum CornerDirections
  {
    Left = 0,
    Right = 1,
  }

  public enum SaniMuralTypes
  {
    No = 1, 
    BackSide = 2,
    Corner = 4,
    Bottom = 8,
    Backmural = BackSide,
    BasinAndShelf = 10,
    Bathtub = 11,
    Default = 12,
    Floor = 13,
    FullWallUnderMirror = 14,
    InnerObject = 15,
    Interior = 16,
    Mural = 17,
    Mural_Fixed = 18,
    Mural_Original = 19,
    Mural_Try_Fixed = 20,
    Shower = 21,
    Wall = 22,
  }
}
