/*
 * Gives points read-only through an unsigned index; it declares no setter.
 */
using Priteza.Geom2D;
namespace Priteza.Geom3D.Objects3d.VRML
{
    public interface IPoint2DArray
    {
        Point2D this[uint index]
        {
            get;
        }
    }
}
