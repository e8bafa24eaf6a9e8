/*
 * Transforms double and float points and vectors, builds a Matrix4D, clones, and tests identity.
 */
namespace Priteza.Geom3D
{
    public interface ITransform3D
    {
        Point3D Transform(Point3D p);

        Point3DF Transform(Point3DF p);

        Vector3D Transform(Vector3D v);

        Vector3DF Transform(Vector3DF v);

        Matrix4D BuildMatrix();

        ITransform3D Clone();

        bool IsIdentity();
    }
}
