/*
 * Dimension drawing modes: Building 0 (the default), MetalBuilding 1, Architect 2.
 */
namespace Priteza.Framework.UI.Graphics
{
    public enum DimensionDrawingMode
    {
        Building,
        MetalBuilding,
        Architect
    }
}
