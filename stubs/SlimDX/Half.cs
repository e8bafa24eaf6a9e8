// Stand-in for SlimDX (SlimDX.Half): a 16-bit IEEE 754 floating point number, as VeltaZa (017)
// converts float texels to it before writing them to a half-float texture.
using System;

namespace SlimDX
{
    public struct Half
    {
        public Half(float value)
        {
            this.RawValue = FromSingle(value);
        }

        /// <summary>The 16 bits: sign, 5 exponent bits, 10 mantissa bits.</summary>
        public ushort RawValue { get; }

        public static Half[] ConvertToHalf(float[] values)
        {
            var result = new Half[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                result[i] = new Half(values[i]);
            }
            return result;
        }

        /// <summary>Rounds to nearest even; out of range values become infinity, tiny ones denormals or zero.</summary>
        private static ushort FromSingle(float value)
        {
            uint bits = (uint)BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
            uint sign = (bits >> 16) & 0x8000;
            int exponent = (int)((bits >> 23) & 0xFF);
            uint mantissa = bits & 0x7FFFFF;

            if (exponent == 0xFF)
            {
                // infinity stays infinity, NaN stays a (quiet) NaN
                return (ushort)(sign | 0x7C00 | (mantissa != 0 ? 0x200u : 0u));
            }

            int halfExponent = exponent - 127 + 15;
            if (halfExponent >= 0x1F)
            {
                return (ushort)(sign | 0x7C00);
            }

            if (halfExponent <= 0)
            {
                if (halfExponent < -10)
                {
                    return (ushort)sign;
                }
                // denormal: put back the implicit leading one and shift it into place
                mantissa |= 0x800000;
                int shift = 14 - halfExponent;
                uint halfMantissa = mantissa >> shift;
                uint rest = mantissa & ((1u << shift) - 1);
                uint halfway = 1u << (shift - 1);
                if (rest > halfway || (rest == halfway && (halfMantissa & 1) != 0))
                {
                    halfMantissa++;
                }
                return (ushort)(sign | halfMantissa);
            }

            uint result = (uint)(halfExponent << 10) | (mantissa >> 13);
            uint remainder = mantissa & 0x1FFF;
            if (remainder > 0x1000 || (remainder == 0x1000 && (result & 1) != 0))
            {
                // a carry out of the mantissa correctly raises the exponent (up to infinity)
                result++;
            }
            return (ushort)(sign | result);
        }
    }
}
