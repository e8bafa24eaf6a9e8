namespace Priteza.Geom2D.Shapes
{
    public class Rectangle2D : RectangularShape {}
}
