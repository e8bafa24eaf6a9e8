/*
 * Two light color multipliers padded by a Float2 to one 16-byte row, matching SIZE_OF.
 */
using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct UE4_LightingConstants
    {
        public const int SIZE_OF = 16;

        public float gInsideLightColorMultiplier;
        public float gSunColorMultiplier;
        public Float2 dummy;
    }
}
