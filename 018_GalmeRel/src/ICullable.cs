/*
 * Interface for objects that give bounding volumes under a transform, for culling.
 */
using GalmeRel.Shapes2;

namespace GalmeRel
{
  public interface ICullable
  {
    /// <summary>
    /// Returns the sphere that bounds the object once the given transform is applied.
    /// </summary>
    BoundingSphere CalculateBoundingSphere(Float4x4 transform);
    /// <summary>
    /// Returns the box that bounds the object once the given transform is applied.
    /// </summary>
    BoundingBoxN<Float3> CalculateBoundingBox(Float4x4 transform);
  }
}
