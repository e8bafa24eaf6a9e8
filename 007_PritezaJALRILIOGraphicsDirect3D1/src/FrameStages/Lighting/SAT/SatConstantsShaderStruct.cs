using System.Runtime.InteropServices;
using SharpDX;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.SAT
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SatConstantsShaderStruct
    {
        /// <summary>
        /// 4 bytes for the float plus 12 of padding makes 16, the size granularity required for a
        /// D3D11 constant buffer.
        /// </summary>
        public const int SIZE_OF = 4 + 3 * 4; //Must be a multiple of 16

        //The maximum number of pixels taken into account in a summation, and in the same time a cut off value.

        //If only a summation up to this number of ones would be generated inside a pixel, instead of a value (1)
        //the value will consider null.
        public float gMaxValueCutOff;

        /// <summary>
        /// Padding only; it keeps the struct at 16 bytes.
        /// </summary>
        GalmeRel.Float3 dummy;

        public SatConstantsShaderStruct(float maxValueCutOff)
        {
            gMaxValueCutOff = maxValueCutOff;
            dummy = Float3.Zero;
        }
    }
}
