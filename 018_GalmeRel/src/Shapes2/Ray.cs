/*
 * Immutable ray defined by an origin point and a direction vector.
 */
namespace GalmeRel.Shapes2
{
  public class Ray<TVector> where TVector : IVector<TVector>
  {
    public readonly TVector Origin;
    public readonly TVector Direction;

    public Ray(TVector origin, TVector direction)
    {
      Origin = origin;
      Direction = direction;
    }
  }
}
