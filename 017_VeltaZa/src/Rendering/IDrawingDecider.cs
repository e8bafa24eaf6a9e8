/*
 * Declares one query that returns a nullable bool for a given DrawingObject.
 */
using VeltaZa.Scene;

namespace VeltaZa.Rendering
{
    public interface IDrawingDecider
    {
        bool? CanBeDrawn(DrawingObject drawingObject);
    }
}
