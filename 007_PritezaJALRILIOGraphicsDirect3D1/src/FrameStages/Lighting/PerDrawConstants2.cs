/*
 * The 64-byte material struct plus gPmIndex and a Float3 pad form 80 bytes, ending on a full
 * 16-byte row.
 */
using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    /// <summary>
    /// Rarely changed data
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PerDrawConstants2
    {
        public const int SIZE_OF = 80;

        public MaterialShaderStruct gMaterial;
        public uint gPmIndex;
        public Float3 dummy;            //For alignment
    };
}
