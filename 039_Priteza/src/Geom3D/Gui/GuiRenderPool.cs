/*
 * Two rendering options; AntiAliasing is 0 and thus the default.
 */
namespace Priteza.Geom3D.Gui
{
    public enum GuiRenderPool
    {
        AntiAliasing,
        PostAntialising
    }
}
