// Stand-in for SlimDX (SlimDX math and colour types): only the members that VeltaZa (017) calls,
// each doing its real arithmetic.
using System;

namespace SlimDX
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        public override string ToString() => string.Format("X:{0} Y:{1}", this.X, this.Y);
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public override string ToString() => string.Format("X:{0} Y:{1} Z:{2}", this.X, this.Y, this.Z);
    }

    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
            this.W = w;
        }

        public override string ToString() => string.Format("X:{0} Y:{1} Z:{2} W:{3}", this.X, this.Y, this.Z, this.W);
    }

    /// <summary>A row-major 4x4 matrix (row vectors, translation in M41..M43).</summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix Identity => new Matrix { M11 = 1, M22 = 1, M33 = 1, M44 = 1 };
    }

    /// <summary>The plane of the points p with Dot(Normal, p) + D = 0.</summary>
    public struct Plane
    {
        public Vector3 Normal;
        public float D;

        public Plane(Vector3 normal, float d)
        {
            this.Normal = normal;
            this.D = d;
        }
    }

    public struct Ray
    {
        public Vector3 Position;
        public Vector3 Direction;

        public Ray(Vector3 position, Vector3 direction)
        {
            this.Position = position;
            this.Direction = direction;
        }
    }

    /// <summary>A colour with red, green and blue components in 0..1.</summary>
    public struct Color3
    {
        public float Red;
        public float Green;
        public float Blue;

        public Color3(float red, float green, float blue)
        {
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
        }
    }

    /// <summary>A colour with alpha, red, green and blue components in 0..1.</summary>
    public struct Color4
    {
        public float Alpha;
        public float Red;
        public float Green;
        public float Blue;

        public Color4(float alpha, float red, float green, float blue)
        {
            this.Alpha = alpha;
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
        }

        /// <summary>An opaque colour.</summary>
        public Color4(float red, float green, float blue)
            : this(1f, red, green, blue)
        {
        }

        /// <summary>A colour from a packed 0xAARRGGBB value.</summary>
        public Color4(int argb)
            : this(((argb >> 24) & 0xFF) / 255f, ((argb >> 16) & 0xFF) / 255f, ((argb >> 8) & 0xFF) / 255f, (argb & 0xFF) / 255f)
        {
        }

        /// <summary>The packed 0xAARRGGBB value, each component rounded to a byte.</summary>
        public int ToArgb()
        {
            return (ToByte(this.Alpha) << 24) | (ToByte(this.Red) << 16) | (ToByte(this.Green) << 8) | ToByte(this.Blue);
        }

        public static explicit operator Color4(System.Drawing.Color color)
        {
            return new Color4(color.ToArgb());
        }

        private static int ToByte(float component)
        {
            return (int)Math.Round(Math.Max(0f, Math.Min(1f, component)) * 255f);
        }
    }

    /// <summary>A ratio of two integers, such as a refresh rate.</summary>
    public struct Rational
    {
        public Rational(int numerator, int denominator)
        {
            this.Numerator = numerator;
            this.Denominator = denominator;
        }

        public int Numerator { get; }

        public int Denominator { get; }
    }
}

namespace SlimDX.Color
{
    /// <summary>
    /// 017's Util.cs names SlimDX.Color only in an alias it never uses (using DxColor = SlimDX.Color),
    /// in files that also take Color from System.Drawing: a namespace satisfies the alias where a
    /// type would make every plain Color there ambiguous.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
