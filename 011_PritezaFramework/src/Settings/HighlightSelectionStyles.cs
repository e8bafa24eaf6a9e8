/*
 * Selection highlight styles: lines, an outer glow, or a bounding box with a skeleton.
 */
namespace Priteza.Framework.Settings
{
    public enum HighlightSelectionStyles
    {
        Lines,
        OuterGlow,
        BoundingBoxAndSkeleton
    }
}
