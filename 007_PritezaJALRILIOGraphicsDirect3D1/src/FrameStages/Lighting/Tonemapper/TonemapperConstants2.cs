/*
 * Holds the tonemapper's viewport size and two mip levels as four uints in sequential layout.
 */
using System.Runtime.InteropServices;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Tonemapper
{
    [StructLayout(LayoutKind.Sequential)]
    public struct TonemapperConstants2
    {
        /// <summary>
        /// 16 bytes, exactly one constant-buffer register.
        /// </summary>
        public const int SIZE_OF = sizeof(uint) * 4;

        public uint viewportWidth;
        public uint viewportHeight;
        public uint mipLevel0;
        public uint mipLevel1;
    }
}
