/*
 * Passes the lighting can run for: shadow maps, two cube map qualities, the camera, and two plane
 * reflection levels.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public enum LightingLevel
    {
        GenerateShadowMaps,
        GenerateHqCubeMaps,
        GenerateLqCubeMaps,
        Camera,
        PlaneReflectionLevel1,
        PlaneReflectionLevel2,
    }
}
