/*
 * Packed constant data whose field order must match the shader's buffer. SIZE_OF 176 is a 64-byte
 * matrix, three Float4 (48), a Float3 (12), nine floats (36), then three ints and a float (16).
 */
using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Environment
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EnvironmentConstants
    {
        public const int SIZE_OF = 176;

        public Float4x4 gWorldViewProj;

        public Float4 rgb_unit_conversion;
        public Float4 ground_color;
        public Float4 night_color;
        public Float3 sun_direction;

        public float multiplier;
        public float haze;
        public float redblueshift;
        public float saturation;
        public float horizon_height;
        public float horizon_blur;
        public float sun_disk_intensity;
        public float sun_disk_scale;
        public float sun_glow_intensity;

        public int on;
        public int physically_scaled_sun;
        public int y_is_up;
        public float dofDistance;
    }
}
