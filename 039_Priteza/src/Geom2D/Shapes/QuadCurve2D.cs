namespace Priteza.Geom2D.Shapes
{
    public class QuadCurve2D {}
}
