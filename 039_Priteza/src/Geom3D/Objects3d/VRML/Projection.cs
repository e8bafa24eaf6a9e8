/*
 * Axis choice X, Y or Z; Unknown is 0 and the default.
 */
namespace Priteza.Geom3D.Objects3d.VRML
{
    public enum Projection
    {
        Unknown,
        X,
        Y,
        Z
    }
}
