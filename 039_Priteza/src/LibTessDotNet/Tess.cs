namespace LibTessDotNet
{
  /// <summary>
  /// Called when a new vertex is created; it merges the data of the source vertices using the given
  /// weights.
  /// </summary>
  public delegate object CombineCallback(Vec3 position, object[] data, float[] weights);
}
