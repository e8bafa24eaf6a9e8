namespace Priteza.Geom2D.Shapes
{
    public class Dimension2D {}
}
