/*
 * Chooses which objects to draw: all of them, only plane-reflection objects, or everything except
 * those.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public enum RenderObjectTypes
    {
        All,
        PlaneReflectionObjects,
        SkipPlaneReflectionObjects,
    }
}
