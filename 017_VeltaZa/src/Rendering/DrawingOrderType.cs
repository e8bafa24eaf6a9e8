/*
 * Declares three drawing order values: First, Last and NeverMind.
 */
namespace VeltaZa.Rendering
{
    public enum DrawingOrderType
    {
        First, Last, NeverMind
    }
}
