/*
 * Declares a read-only GBuffer property for types that hold one.
 */
namespace VeltaZa.Rendering.ScreenSpace
{
    public interface IGBufferHolderable
    {
        GBuffer GBuffer { get; }
    }
}
