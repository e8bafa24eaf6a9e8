using GalmeRel.Shapes2;

namespace GalmeRel
{
  /// <summary>
  /// Ray picking against a mesh; hits is filled with the intersections found.
  /// </summary>
  public interface IPickable
  {
    /// <summary>
    /// Determines if collision between this mesh and the ray
    /// </summary>
    bool TestRayIntersection(Float4x4 transform, Ray<Float3> ray, out IntersectInformation[] hits);
    
    /// <summary>
    /// Determines if collision between the mesh and ray from *x*, *y* screen point
    /// </summary>
    bool TestScreenIntersection(int x, int y, out IntersectInformation[] hits);

    /// <summary>
    /// Determines if polygon is front-facing (with backface culling)
    /// </summary>
    bool CheckPolygonInFront(uint polygonNumber, Float3 rayDirectionInObjectSpace);
  }
}
