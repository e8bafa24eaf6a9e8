/*
 * Two orientations; Inside is 0 and therefore the default value.
 */
namespace Priteza.Geom3D
{
    public enum BevelOrientationType
    {
        Inside,
        Outside
    }
}
