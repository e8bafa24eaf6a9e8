/*
 * Declares three modes: ambient occlusion, soft shadows, or both combined.
 */
namespace VeltaZa.Rendering.ScreenSpace
{
    public enum SsssMode
    {
        AmbientOcclusion,

        SoftShadows,

        AmbientOcclusionSoftShadows
    }
}
