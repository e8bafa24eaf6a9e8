/*
 * Environment kinds with explicit int values 0 to 4, so their numeric values stay fixed.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Environment
{
    public enum EnvironmentType : int
    {
        SolidColor = 0,
        WorldBox = 1,
        WorldSphere = 2,
        Phisical = 3,
        Partial = 4,
    }
}
