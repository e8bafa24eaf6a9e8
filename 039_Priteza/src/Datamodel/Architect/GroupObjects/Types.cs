using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.GroupObjects
{
  public enum CornerDirections
  {
    Left = 0,
    Right = 1,
  }

  /// <summary>
  /// Powers of two starting at 1.
  /// </summary>
  public enum SaniMuralTypes
  {
    No = 1, 
    BackSide = 2,
    Corner = 4,
    Bottom = 8
  }
}
