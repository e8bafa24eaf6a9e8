namespace Priteza.Datamodel.Architect
{
  /// <summary>
  /// 0 means undefined.
  /// </summary>
  public enum SurfaceOrientationType
  {
    Undefined = 0,
    Horizontal = 1,
    Vertical = 2,
    Diagonal = 3,
  }
}
