using System.Runtime.InteropServices;

using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// Data per every lightinstance
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LightInstSpecificShaderStruct
    {
        /// <summary>
        /// Two Float3 give 24 bytes, not a 16-byte multiple.
        /// </summary>
        public const int SIZE_OF = 24;

        public Float3 positionView; //Position in view/eye space
        public Float3 directionView; //Direction in view/eye space
    }
}
