/*
 * Names four corner positions, listed clockwise starting from top left.
 */
namespace VeltaZa.Rendering.DrawingEffects
{
    public enum TextPosition
    {
        TopLeft, TopRight, BottomRight, BottomLeft
    }
}
