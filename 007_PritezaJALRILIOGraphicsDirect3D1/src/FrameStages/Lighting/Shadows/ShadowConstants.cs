/*
 * One 16-byte row holding the rendering type, depth gradient, a padding float and shadow density,
 * in that order.
 */
using System.Runtime.InteropServices;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Shadows
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ShadowConstants
    {
        public const int SIZE_OF = 16;

        public uint gRenderingType;
        public float gDepthGradient;
        public float dummy1;
        public float gShadowDensity;
    };
}
