/*
 * Enumerations for constructive aperture elements: the kinds of element, a depth calculation
 * choice, and the targets a material can be assigned to.
 */
namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
  #region ConstructiveElementType

  public enum ConstructiveElementType
  {
    SingleProfile,
    ProfileFrame,
    DoubleSidedFrame,
    Glass,
    RubberSealant,
    HorizontalProfile,
    Handle,
    Sanitary,
    SanitaryAnimated,
  }
  #endregion ConstructiveElementType

  #region DepthCalculation

  public enum DepthCalculation
  {
    Inside,
    Outside,
    /// <summary>
    /// Default is set to 2 explicitly, which is the value it would get from its position anyway.
    /// </summary>
    Default = 2,
  }
  #endregion DepthCalculation

  #region MaterialDestnation

  public enum MaterialDestination
  {
    Undefined,
    InnerFrame,
    OuterFrame,
    Glass,
    Rubber,
    Handle,
    Profile,
    SanitaryObject,
    Standalone,
    // Destinations the aperture editor's material pictures name.
    AdditionalFrames,
    OutsideWindow,
    InsideWindow,
    OutsideTransom
  }
  #endregion MaterialDestnation
}
