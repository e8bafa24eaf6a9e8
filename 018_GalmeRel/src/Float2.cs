using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using GalmeRel.Shapes2;

namespace GalmeRel
{
    /// <summary>
    /// Two-component float vector (a 2D point, size or direction). Laid out as two floats so it can
    /// be handed to shaders and native code as is.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct Float2 : IVector<Float2>, IEpsilonEquatable<Float2, float>, IEquatable<Float2>
    {
        public static readonly Float2 Zero = new Float2(0f, 0f);

        /// <summary>
        /// Both components NaN; marks a missing value.
        /// </summary>
        public static readonly Float2 NaN = new Float2(float.NaN, float.NaN);

        public float X;
        public float Y;

        public Float2(float value)
        {
            X = value;
            Y = value;
        }

        public Float2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public int Dimensions => 2;

        public float this[int i]
        {
            get
            {
                switch (i)
                {
                    case 0: return X;
                    case 1: return Y;
                    default: throw new ArgumentOutOfRangeException(nameof(i));
                }
            }
        }

        public string ConstructionString =>
            string.Format(CultureInfo.InvariantCulture, "new Float2({0:R}f, {1:R}f)", X, Y);

        public float Length() => (float)Math.Sqrt(X * X + Y * Y);

        public float LengthSquared() => X * X + Y * Y;

        /// <summary>
        /// Returns the unit vector of the same direction; the zero vector stays zero.
        /// </summary>
        public Float2 Normalize()
        {
            float length = Length();
            if (length == 0f)
                return this;
            return new Float2(X / length, Y / length);
        }

        public Float2 Add(Float2 other) => new Float2(X + other.X, Y + other.Y);

        public Float2 Subtract(Float2 other) => new Float2(X - other.X, Y - other.Y);

        public Float2 Scale(float v) => new Float2(X * v, Y * v);

        public Range<Float2> SortComponents(Float2 other) =>
            new Range<Float2>(
                new Float2(Math.Min(X, other.X), Math.Min(Y, other.Y)),
                new Float2(Math.Max(X, other.X), Math.Max(Y, other.Y)));

        public Float2 Make(IEnumerable<float> components)
        {
            float[] c = components.Take(2).ToArray();
            return new Float2(c[0], c[1]);
        }

        /// <summary>
        /// Angle of the vector from the positive X axis, in radians in -pi..pi.
        /// </summary>
        public float GetPolarAngle() => (float)Math.Atan2(Y, X);

        public bool IsNan() => float.IsNaN(X) || float.IsNaN(Y);

        /// <summary>
        /// The vector turned a quarter turn counter-clockwise (Y up): (x, y) gives (-y, x).
        /// </summary>
        public Float2 CcwOrt() => new Float2(-Y, X);

        /// <summary>
        /// The vector turned a quarter turn clockwise (Y up): (x, y) gives (y, -x).
        /// </summary>
        public Float2 CwOrt() => new Float2(Y, -X);

        public bool EpsilonEquals(Float2 other, float epsilon) =>
            X.EpsilonEquals(other.X, epsilon) && Y.EpsilonEquals(other.Y, epsilon);

        public static Float2 FromPolarCoordinates(float angle, float radius) =>
            new Float2((float)Math.Cos(angle) * radius, (float)Math.Sin(angle) * radius);

        public static float Dot(Float2 left, Float2 right) => left.X * right.X + left.Y * right.Y;

        public static Float2 Subtract(Float2 left, Float2 right) => new Float2(left.X - right.X, left.Y - right.Y);

        /// <summary>
        /// Componentwise product.
        /// </summary>
        public static Float2 Modulate(Float2 left, Float2 right) => new Float2(left.X * right.X, left.Y * right.Y);

        private static readonly Random random = new Random();

        /// <summary>
        /// Each component drawn uniformly from -1 to 1, e.g. for a random ray direction.
        /// </summary>
        public static Float2 MakeRandom()
        {
            lock (random)
            {
                return new Float2((float)random.NextDouble() * 2f - 1f, (float)random.NextDouble() * 2f - 1f);
            }
        }

        public static Float2 operator +(Float2 left, Float2 right) => new Float2(left.X + right.X, left.Y + right.Y);

        public static Float2 operator -(Float2 left, Float2 right) => new Float2(left.X - right.X, left.Y - right.Y);

        public static Float2 operator -(Float2 value) => new Float2(-value.X, -value.Y);

        public static Float2 operator *(Float2 value, float scale) => new Float2(value.X * scale, value.Y * scale);

        public static Float2 operator *(float scale, Float2 value) => new Float2(value.X * scale, value.Y * scale);

        public static Float2 operator *(Float2 left, Float2 right) => Modulate(left, right);

        public static Float2 operator /(Float2 value, float scale) => new Float2(value.X / scale, value.Y / scale);

        /// <summary>
        /// Divides the scalar by each component.
        /// </summary>
        public static Float2 operator /(float value, Float2 vector) => new Float2(value / vector.X, value / vector.Y);

        public static bool operator ==(Float2 left, Float2 right) => left.Equals(right);

        public static bool operator !=(Float2 left, Float2 right) => !left.Equals(right);

        public bool Equals(Float2 other) => X == other.X && Y == other.Y;

        public override bool Equals(object obj) => obj is Float2 other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                return (X.GetHashCode() * 397) ^ Y.GetHashCode();
            }
        }

        public override string ToString() =>
            string.Format(CultureInfo.CurrentCulture, "X:{0} Y:{1}", X, Y);
    }
}
