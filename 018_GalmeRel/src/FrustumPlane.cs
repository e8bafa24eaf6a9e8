namespace GalmeRel
{
  /// <summary>
  /// 6 planes of frustum
  /// </summary>
  public enum FrustumPlane
  {
    /// <summary>
    /// The numeric values give each plane's index, and the declaration order does not match that
    /// order.
    /// </summary>
    Near = 5,
    Far = 4,
    Left = 1,
    Right = 0,
    Top = 3,
    Bottom = 2,
  }
}
