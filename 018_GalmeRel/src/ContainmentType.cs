namespace GalmeRel
{
  /// <summary>
  /// Result of a containment test between two bounding volumes.
  /// </summary>
  public enum ContainmentType
  {
    /// <summary>
    /// Indicates that there is an overlap of the two objects being tested for intersection.
    /// </summary>
    Intersects = 0,

    /// <summary>
    /// Indicates that the object being passed in as a parameter completely encloses the calling object.
    /// </summary>
    Contains = 1,

    /// <summary>
    /// Indicates that the two objects being tested for intersection are completely separate from each other.
    /// </summary>
    Disjoint = 2,
  }
}
