/*
 * Two 64-byte matrices plus a Float3 padded by one float make the 144 bytes in SIZE_OF, filling
 * whole 16-byte rows.
 */
using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Diagnostics
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct OutputCubeTextureConstantsShaderStruct
    {
        public const int SIZE_OF = 144;

        public Float4x4 gWorld;
        public Float4x4 gWorldViewProj;
        public Float3 gCameraPosition;
        private float dummy;
    }
}
