/*
 * Undefined is 0, so an unset field defaults to it.
 */
namespace Priteza.Geom2D
{
    public enum VectorDirection
    {
        Undefined,
        OrtX,
        MinusOrtX,
        OrtY,
        MinusOrtY
    }
}
