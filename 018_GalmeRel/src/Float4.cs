/*
 * Holds four floats, mostly used as an RGBA colour, and converts between that and packed 32-bit
 * ARGB integers. FromArgb takes each byte out by shift and mask and divides it by 255. ToArgb
 * sends each channel through ToByte and shifts the bytes back into place, so a value read by
 * FromArgb comes back unchanged. Arithmetic, equality and hashing work component by component, as
 * in Float3.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace GalmeRel
{
    /// <summary>
    /// Four-component float vector, mostly an RGBA colour with channels in 0..1: R, G, B and A are
    /// X, Y, Z and W.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct Float4 : IEpsilonEquatable<Float4, float>, IEquatable<Float4>
    {
        public static readonly Float4 Zero = new Float4(0f, 0f, 0f, 0f);

        /// <summary>
        /// Sequential layout with Pack 4 puts X, Y, Z and W in order as 16 contiguous bytes.
        /// </summary>
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Float4(float value)
        {
            X = value;
            Y = value;
            Z = value;
            W = value;
        }

        public Float4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public Float4(Float3 xyz, float w)
        {
            X = xyz.X;
            Y = xyz.Y;
            Z = xyz.Z;
            W = w;
        }

        /// <summary>
        /// Unlike Float3, the indexer can also write. Indexes 0 to 3 are accepted and any other
        /// index throws on both get and set.
        /// </summary>
        public float this[int i]
        {
            get
            {
                switch (i)
                {
                    case 0: return X;
                    case 1: return Y;
                    case 2: return Z;
                    case 3: return W;
                    default: throw new ArgumentOutOfRangeException(nameof(i));
                }
            }
            set
            {
                switch (i)
                {
                    case 0: X = value; break;
                    case 1: Y = value; break;
                    case 2: Z = value; break;
                    case 3: W = value; break;
                    default: throw new ArgumentOutOfRangeException(nameof(i));
                }
            }
        }

        /// <summary>
        /// R, G, B and A read and write the same storage as X, Y, Z and W.
        /// </summary>
        public float R
        {
            get { return X; }
            set { X = value; }
        }

        public float G
        {
            get { return Y; }
            set { Y = value; }
        }

        public float B
        {
            get { return Z; }
            set { Z = value; }
        }

        public float A
        {
            get { return W; }
            set { W = value; }
        }

        /// <summary>
        /// Colour from a packed 0xAARRGGBB value, each byte scaled to 0..1.
        /// </summary>
        public static Float4 FromArgb(uint argb)
        {
            // Alpha sits in the top byte but goes to W, the last component. Example: 0xFF804000
            // gives R = 128/255, about 0.502, G = 64/255, about 0.251, B = 0 and A = 1.
            return new Float4(
                ((argb >> 16) & 0xFF) / 255f,
                ((argb >> 8) & 0xFF) / 255f,
                (argb & 0xFF) / 255f,
                ((argb >> 24) & 0xFF) / 255f);
        }

        /// <summary>
        /// Takes the signed value of System.Drawing.Color.ToArgb.
        /// </summary>
        public static Float4 FromArgb(int argb)
        {
            // The unchecked cast keeps the bit pattern, so a negative int, whose alpha is 0x80 or
            // more, still decodes; for example -1 becomes 0xFFFFFFFF, which is opaque white.
            return FromArgb(unchecked((uint)argb));
        }

        /// <summary>
        /// Packs the colour as 0xAARRGGBB (the value System.Drawing.Color.FromArgb takes), each
        /// channel scaled to 0..255 and rounded. With clamp the channels are first limited to
        /// 0..1; without it they must already lie there.
        /// </summary>
        public int ToArgb(bool clamp)
        {
            // Any alpha of 0x80 or more sets the top bit, so opaque colours come out as negative
            // ints. Example: (1, 0.5, 0, 1) packs to 0xFFFF8000.
            return unchecked((int)(
                ((uint)ToByte(W, clamp) << 24) |
                ((uint)ToByte(X, clamp) << 16) |
                ((uint)ToByte(Y, clamp) << 8) |
                ToByte(Z, clamp)));
        }

        private static uint ToByte(float channel, bool clamp)
        {
            if (clamp)
                channel = MathF.Saturate(channel);
            // Adding 0.5 before truncation rounds to the nearest byte, so 0.5 * 255 = 127.5
            // becomes 128. The mask keeps only the low byte, so an unclamped 2.0 gives 510 & 0xFF
            // = 254.
            return (uint)(int)(channel * 255f + 0.5f) & 0xFF;
        }

        public Float3 XYZ() => new Float3(X, Y, Z);

        /// <summary>
        /// This returns the same values as XYZ under the colour name.
        /// </summary>
        public Float3 RGB() => new Float3(X, Y, Z);

        /// <summary>
        /// All four components must pass, each checked separately with the same epsilon.
        /// </summary>
        public bool EpsilonEquals(Float4 other, float epsilon) =>
            X.EpsilonEquals(other.X, epsilon) && Y.EpsilonEquals(other.Y, epsilon) &&
            Z.EpsilonEquals(other.Z, epsilon) && W.EpsilonEquals(other.W, epsilon);

        public static Float4 operator +(Float4 left, Float4 right) => new Float4(left.X + right.X, left.Y + right.Y, left.Z + right.Z, left.W + right.W);

        public static Float4 operator -(Float4 left, Float4 right) => new Float4(left.X - right.X, left.Y - right.Y, left.Z - right.Z, left.W - right.W);

        public static Float4 operator *(Float4 value, float scale) => new Float4(value.X * scale, value.Y * scale, value.Z * scale, value.W * scale);

        /// <summary>
        /// This forwards to the other operand order, so both orders give the same result.
        /// </summary>
        public static Float4 operator *(float scale, Float4 value) => value * scale;

        /// <summary>
        /// Exact float comparison applies, so any NaN component makes two values unequal, even to
        /// themselves.
        /// </summary>
        public static bool operator ==(Float4 left, Float4 right) => left.Equals(right);

        public static bool operator !=(Float4 left, Float4 right) => !left.Equals(right);

        public bool Equals(Float4 other) => X == other.X && Y == other.Y && Z == other.Z && W == other.W;

        public override bool Equals(object obj) => obj is Float4 other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                // The same multiply-by-397 and XOR mixing as Float3, extended to W.
                int hash = X.GetHashCode();
                hash = (hash * 397) ^ Y.GetHashCode();
                hash = (hash * 397) ^ Z.GetHashCode();
                hash = (hash * 397) ^ W.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// This uses the current culture, so the output differs by locale and is meant for display,
        /// not parsing.
        /// </summary>
        public override string ToString() =>
            string.Format(CultureInfo.CurrentCulture, "X:{0} Y:{1} Z:{2} W:{3}", X, Y, Z, W);
    }
}
