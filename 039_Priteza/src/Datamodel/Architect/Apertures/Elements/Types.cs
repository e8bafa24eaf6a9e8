/*
 * Enumerations and one interface shared by aperture elements: element kinds, handle orientation,
 * inner or outer handle position, door frame position, and the horizontal sides that leaf
 * enlargement applies to. Values without an explicit number follow declaration order starting from
 * 0.
 */
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
  #region ElementType

  public enum ElementType
  {
    Unknown,
    Frame,
    Window,
    Hinges,
    DoorFrame,
    Platband,
    Doorleaf,
    DoorWindow,
    SightWindow,
    DoorSill,
    DoorHandle,
    WindowHandle,
    Crossbeams,
    TransformationSchematic,
    DoorLock,
    AperturePartMarker,
    FanBladeOnRotate,
    // Element kinds the level editor's aperture panels and models name.
    Door,
    Fanlight,
    FanlightArch,
    Lunet,
    Setback,
    Arch,
    Transom,
    TransomLeaf,
    TransomFrameLeaf,
    TransomFrameUnderframe,
    TransomFrameOverframe,
    TriangularWindowLeftDoor,
    TriangularWindowRightDoor,
    Trim,
    FrameElement
  }

  #endregion ElementType

  #region HandleOrientation

  public enum HandleOrientation
  {
    Side,
    Bottom,
  }

  #endregion HandleOrientation

  #region HandleDepthPosition

  public enum HandlePositions
  {
    Inner,
    Outer,
  }

  #endregion HandleDepthPosition

  #region DoorFramePosition

  public enum DoorFramePosition
  {
    Inner,
    Center,
    Outer
  }

  #endregion DoorFramePosition

  #region IRootElement

  /// <summary>
  /// Internal contract that lets code in this assembly set a root element's bounding rectangle and
  /// base plane.
  /// </summary>
  internal interface IRootElement
  {
    void SetBoundingBox (Rectangle2D bbox);
    void SetBasePlane (Plane plane);
  }

  #endregion IRootElement

  #region Leaf Enlargement

  /// <summary>
  /// Defines the horizontal sides LIMITATION for object drawing 
  /// </summary>
  [System.Flags]
  public enum LeafEnlargement
  {
    /// <summary>
    /// Flag values, so both sides combine as Left | Right = 3.
    /// </summary>
    Left = 1,
    Right = 2,
  }

  #endregion Leaf Enlargement
}
