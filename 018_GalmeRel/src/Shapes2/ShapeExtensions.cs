/*
 * Bounds a whole shape by merging its segments' bounds.
 */
using Alpha;

namespace GalmeRel.Shapes2
{
  public static class ShapeExtensions
  {
    public static BoundingBoxN<TVector> GetBounds<TVector>(this IShape<TVector> shape)
      where TVector : IVector<TVector>
    {
      // The first segment's bounds seed the fold, and each later segment's bounds are combined
      // into the running box.
      return shape.GetSegments().Aggregate(
        segment => segment.GetBounds(),
        (accumulator, segment) => accumulator.Combine(segment.GetBounds()));
    }
  }
}
