/*
 * One uint and four floats take 20 bytes, and dummy3 adds 12 to reach 32, two full 16-byte rows.
 */
using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    /// <summary>
    /// Unique GPU data not bonded with draw calls
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PerStageConstants
    {
        public const int SIZE_OF = 32;

        public uint gActiveLights;

        public float gGlobalAmbientIntensity;
        
        public float g_rShadowMapSize;
        public float gNormalDeviationPmCmMultiplier;
        public float gNumberCubemapMipMaps;

        public Float3 dummy3;
    }
}
