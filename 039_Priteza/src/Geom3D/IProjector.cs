/*
 * Maps 3D points to 2D with Project and back with TransformTo3D.
 */
using Priteza.Geom2D;
namespace Priteza.Geom3D
{
    public interface IProjector
    {
        Point2D Project(Point3D p);

        Point3D TransformTo3D(Point2D p);
    }
}
