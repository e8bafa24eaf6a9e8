namespace Priteza.Geom2D.Shapes
{
    public class AffineTransform {}
}
