/*
 * Declares four blur modes: plain, and the 1X, 2X and 8X stencil mirror variants.
 */
namespace VeltaZa.Rendering.ScreenSpace
{
    public enum GaussianBlurMode
    {
        GaussianBlur,

        GaussianBlur1XStencilMirror,

        GaussianBlur2XStencilMirror,

        GaussianBlur8XStencilMirror
    }
}
