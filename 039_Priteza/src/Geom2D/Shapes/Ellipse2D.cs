namespace Priteza.Geom2D.Shapes
{
    public class Ellipse2D : RectangularShape {}
}
