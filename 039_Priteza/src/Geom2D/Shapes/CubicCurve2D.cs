namespace Priteza.Geom2D.Shapes
{
    public class CubicCurve2D {}
}
