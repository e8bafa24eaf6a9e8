namespace Priteza.Datamodel.Architect
{
  /// <summary>
  /// Values 4 to 6 are aperture surfaces and 7 to 10 are murals.
  /// </summary>
  public enum SurfaceType
  {
    Undefined = 0,
    Ceil = 1,
    Floor = 2,
    Wall = 3,

    ApertureHorizontal = 4,
    ApertureVertical = 5,
    ApertureDiagonal = 6,

    MuralVertical = 7,
    MuralHorizontal = 8,
    MuralDiagonal = 9,

    GeometryMural = 10,
    
    LandArea = 11,

    RoofBevel = 12,

    RoofSideVertical = 13,

    ConstructionTop = 14, 
    ConstructionBottom = 15,
    ConstructionSide = 16,
    ConstructionAdditional = 17,
  }
}
