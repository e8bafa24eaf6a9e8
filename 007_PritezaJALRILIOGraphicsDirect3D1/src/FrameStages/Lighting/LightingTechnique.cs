/*
 * Selects Forward, Deferred or DeferredPlus lighting, valued 0, 1 and 2.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public enum LightingTechnique
    {
        Forward,
        Deferred,
        DeferredPlus,
    }
}
