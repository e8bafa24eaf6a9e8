/*
 * Mirrors the screen-space reflection shader's constant buffer in sequential layout: four matrices
 * first, then three 16-byte rows of scalar settings, the last of which the dummy field fills out.
 */
using System.Runtime.InteropServices;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Sslr
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SslrConstants
    {
        /// <summary>
        /// Sums to 304 bytes, a multiple of 16 as Direct3D 11 constant buffers require.
        /// </summary>
        public const int SIZE_OF = 64 * 4 + 8 * 4 + 4 * 1 + 3 * 4;
        public Float4x4 viewToTextureSpaceMatrix;
        public Float4x4 unormWSToNormalWVS;
        public Float4x4 gTexSpaceToScreenSpaceXYProjZW;
        public Float4x4 gProjInv;

        public Float2 cb_depthBufferSize;
        public float cb_nearPlaneZ;
        public float cb_farPlaneZ;

        public float cb_zThickness;
        public float cb_stride;
        public float cb_maxSteps;
        public float cb_maxDistance;

        public float cb_strideZCutoff;
        public Float3 dummy;
	};
}
