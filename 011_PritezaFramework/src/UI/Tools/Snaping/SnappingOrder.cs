/*
 * Snapping order: First 0 (the default) or All 1.
 */
namespace Priteza.Framework.UI.Tools.Snaping
{
    public enum SnappingOrder
    {
        First,
        All,
    }
}
