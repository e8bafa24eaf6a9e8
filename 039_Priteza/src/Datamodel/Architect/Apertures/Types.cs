namespace Priteza.Datamodel.Architect.Apertures
{
  #region Destinations

  public enum ApertureDestination
  {
    Wall,
    Roof
  }

  #endregion Destinations

  #region ApertureTypes

  /// <summary>
  /// Each group shares a kind: plain openings, standard sizes, window shapes, holes and
  /// constructive types.
  /// </summary>
  public enum ApertureTypes
  {
    none,

    Hollow,
    FreeHollow,
    FrameAperture,
    StandardAperture,
    StandardWindow,
    StandardDoor,
    DoubleDoor,

    DinDoor610,
    DinDoor735,
    DinDoor860,
    DinDoor985,

    RoundWindow,
    DoubleWindow,
    TopRoundedWindow,
    TopRoundedWindowEx,
    TopRoundedDoubleWindow,
    TriangularWindow,
    TriangularWindowLeft,
    TriangularWindowRight,
    SemicircleWindow,

    Hole,
    RoomObjectHole,
    PipeShaftHole,

    ConstructiveWindow,
    ConstructiveDoor,
    HiddenDoor
  }
  #endregion ApertureTypes

  #region OpeningType

  public enum OpeningType
  {
    Hole,
    Hollow,
    Door,
    Window,
    Cabinet,
    Custom,
    NoOpening
  }
  #endregion OpeningType

  #region Hinges Directions
  /// <summary>
  /// The values are not consecutive.
  /// </summary>
  public enum HingesDirections
  {
    none = 0,
    Left = 1,
    Right = -2,
  }
  #endregion Hinges Directions

  #region Opening Directions
  public enum OpeningDirections
  {
    none = 0,
    Inside = 1,
    Outside = -2
  }
  #endregion Opening Directions

  #region WindowHandlePosition
  public enum WindowHandlePositions
  {
    Left,
    Bottom,
  }
  #endregion
}
