/*
 * Fills 32 bytes in two 16-byte rows. In the first, dummy1 pads the Float3 camera position. In the
 * second, a Float2 pads the two uint viewport dimensions.
 */
using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    /// <summary>
    /// Used by ComputeStage
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PerComputeConstants
    {
        public const int SIZE_OF = 32;

        public Float3 gCameraPosition;
        public float dummy1;

        public uint gViewportDimensionsX;
        public uint gViewportDimensionsY;
        public Float2 dummy2;
    }
}
