/*
 * Flag values for a connector's origin. Corners are sums of a side pair, such as TopLeft = 4 + 1 =
 * 5, and the Lower/Upper names are aliases of these sums.
 */
namespace Priteza.Datamodel.Architect.Connectors
{
  [System.Flags]
  public enum UserConnectorOriginTypes
  {
    Center = 0,

    Left = 1,
    Right = 2,
    Top = 4,
    Bottom = 8,

    TopLeft = Top + Left,
    TopRight = Top + Right,
    BottomLeft = Bottom + Left,
    BottomRight = Bottom + Right,

    Manual = 16,
    UsePointIntoIpWallLengthBeginning = 32,

    LowerLeft = BottomLeft,
    LowerRight = BottomRight,
    UpperLeftCorner = TopLeft,
    UpperRightCorner = TopRight,
    CornerInnerUpFace = 64,
    Parametric = 128
  }
}
