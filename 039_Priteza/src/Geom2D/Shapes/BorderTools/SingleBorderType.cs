/*
 * Separates border elements into two kinds, Line (0) and Corner (1).
 */
namespace Priteza.Geom2D.Shapes.BorderTools
{
    public enum SingleBorderType
    {
        Line,
        Corner
    }
}
