using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GuiConstants
    {
        /// <summary>
        /// 16 bytes of colour plus a 64-byte matrix gives 80.
        /// </summary>
        public const int SIZE_OF = 80;

        public Float4 gBgColor;
        public Float4x4 gWorldViewProj;             //Used only if bonded with GPU animations
    }
}
