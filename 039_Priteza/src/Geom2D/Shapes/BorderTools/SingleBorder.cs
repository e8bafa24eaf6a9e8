/*
 * Immutable record of one border: its type, the GeneralPath of its shape, a vector and a starting
 * point, all set once by the constructor and read-only afterwards.
 */
namespace Priteza.Geom2D.Shapes.BorderTools
{
    public class SingleBorder
    {
        public SingleBorder(SingleBorderType type, GeneralPath shape, Vector2D vector, Point2D startingPoint)
        {
            Type = type;
            Shape = shape;
            Vector = vector;
            StartingPoint = startingPoint;
        }

        public SingleBorderType Type { get; private set; }

        public GeneralPath Shape { get; private set; }

        public Vector2D Vector { get; private set; }

        public Point2D StartingPoint { get; private set; }
    }
}
