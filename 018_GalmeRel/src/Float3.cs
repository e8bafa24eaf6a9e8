/*
 * Holds three floats as a value type for points, directions and RGB colours, with arithmetic
 * offered both as instance members and as static methods and operators. For transforms, the
 * by-value statics and the instance members forward to the ref/out overloads, which hold the
 * formulas. Other members repeat the same per-component formula. Transforms treat the vector as a
 * row: TransformCoordinate adds the translation row and divides by w, while TransformNormal uses
 * only the 3x3 part. Equality is exact per component, so comparisons with a tolerance go through
 * EpsilonEquals instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using GalmeRel.Shapes2;

namespace GalmeRel
{
    /// <summary>
    /// Three-component float vector: a point, direction, normal or RGB colour. Points are row
    /// vectors: a transform multiplies them from the left, v * M, so a matrix's translation sits in
    /// M41..M43.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct Float3 : IVector<Float3>, IEpsilonEquatable<Float3, float>, IEquatable<Float3>
    {
        public static readonly Float3 Zero = new Float3(0f, 0f, 0f);
        public static readonly Float3 UnitX = new Float3(1f, 0f, 0f);
        public static readonly Float3 UnitY = new Float3(0f, 1f, 0f);
        public static readonly Float3 UnitZ = new Float3(0f, 0f, 1f);

        /// <summary>
        /// All components NaN; marks a missing point, e.g. no intersection.
        /// </summary>
        public static readonly Float3 NaN = new Float3(float.NaN, float.NaN, float.NaN);

        /// <summary>
        /// Public mutable fields in sequential layout with Pack 4: X, Y and Z sit in that order as
        /// 12 contiguous bytes with no padding.
        /// </summary>
        public float X;
        public float Y;
        public float Z;

        public Float3(float value)
        {
            X = value;
            Y = value;
            Z = value;
        }

        public Float3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Float3(Float2 xy, float z)
        {
            X = xy.X;
            Y = xy.Y;
            Z = z;
        }

        /// <summary>
        /// R, G and B are read-only aliases of X, Y and Z; to change a channel, write the field
        /// itself.
        /// </summary>
        public float R => X;

        public float G => Y;

        public float B => Z;

        public int Dimensions => 3;

        /// <summary>
        /// The indexer only reads; it accepts 0 to 2 and throws for any other index, including
        /// negative ones.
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
                    default: throw new ArgumentOutOfRangeException(nameof(i));
                }
            }
        }

        /// <summary>
        /// Invariant culture and the round-trip "R" format give text that reads the same on every
        /// locale and rebuilds the exact float, for example X = 0.5 prints as "0.5f".
        /// </summary>
        public string ConstructionString =>
            string.Format(CultureInfo.InvariantCulture, "new Float3({0:R}f, {1:R}f, {2:R}f)", X, Y, Z);

        /// <summary>
        /// The square root is taken in double and cast back to float.
        /// </summary>
        public float Length() => (float)Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>
        /// This skips the square root, so it is cheaper when only comparing lengths.
        /// </summary>
        public float LengthSquared() => X * X + Y * Y + Z * Z;

        /// <summary>
        /// Returns the unit vector of the same direction; the zero vector stays zero.
        /// </summary>
        public Float3 Normalize()
        {
            // Only an exact zero length is caught; a tiny nonzero length is still divided through.
            // Example: (3, 0, 4) has length 5 and inverse 0.2, which gives (0.6, 0, 0.8).
            float length = Length();
            if (length == 0f)
                return this;
            float inverse = 1f / length;
            return new Float3(X * inverse, Y * inverse, Z * inverse);
        }

        /// <summary>
        /// Like Subtract and Scale, this returns a new value and leaves this struct unchanged.
        /// </summary>
        public Float3 Add(Float3 other) => new Float3(X + other.X, Y + other.Y, Z + other.Z);

        public Float3 Subtract(Float3 other) => new Float3(X - other.X, Y - other.Y, Z - other.Z);

        public Float3 Scale(float v) => new Float3(X * v, Y * v, Z * v);

        /// <summary>
        /// This takes the per-component minimum and maximum, so the two results are the corners of
        /// the box spanned by both points. Example: (1, 5, 2) and (3, 0, 2) give (1, 0, 2) to (3,
        /// 5, 2).
        /// </summary>
        public Range<Float3> SortComponents(Float3 other) =>
            new Range<Float3>(
                new Float3(Math.Min(X, other.X), Math.Min(Y, other.Y), Math.Min(Z, other.Z)),
                new Float3(Math.Max(X, other.X), Math.Max(Y, other.Y), Math.Max(Z, other.Z)));

        /// <summary>
        /// This ignores this instance and reads at most three items because of Take. Fewer than
        /// three items make the indexing throw, and any extra items are never enumerated.
        /// </summary>
        public Float3 Make(IEnumerable<float> components)
        {
            float[] c = components.Take(3).ToArray();
            return new Float3(c[0], c[1], c[2]);
        }

        /// <summary>
        /// True when any component is NaN.
        /// </summary>
        public bool IsNan() => float.IsNaN(X) || float.IsNaN(Y) || float.IsNaN(Z);

        /// <summary>
        /// The same epsilon is applied to each axis separately and all three must pass, so this is
        /// a per-axis test rather than a distance test.
        /// </summary>
        public bool EpsilonEquals(Float3 other, float epsilon) =>
            X.EpsilonEquals(other.X, epsilon) && Y.EpsilonEquals(other.Y, epsilon) && Z.EpsilonEquals(other.Z, epsilon);

        /// <summary>
        /// Drops Z and keeps X and Y.
        /// </summary>
        public Float2 XY() => new Float2(X, Y);

        /// <summary>
        /// The point in homogeneous form, W = 1.
        /// </summary>
        public Float4 ToFloat4() => new Float4(X, Y, Z, 1f);

        /// <summary>
        /// Packed opaque 0xAARRGGBB colour, as <see cref="Float4.ToArgb"/> with alpha 1.
        /// </summary>
        public int ToArgb() => new Float4(this, 1f).ToArgb(false);

        /// <summary>
        /// Both instance transforms copy this value and forward to the static overloads.
        /// </summary>
        public Float3 TransformCoordinate(Float4x4 transform) => TransformCoordinate(this, transform);

        public Float3 TransformNormal(Float4x4 transform) => TransformNormal(this, transform);

        public static Float3 Add(Float3 left, Float3 right) => new Float3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

        /// <summary>
        /// The ref and out parameters pass the structs by reference instead of copying them.
        /// </summary>
        public static void Add(ref Float3 left, ref Float3 right, out Float3 result)
        {
            result = new Float3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
        }

        public static Float3 Subtract(Float3 left, Float3 right) => new Float3(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

        public static Float3 Multiply(Float3 value, float scale) => new Float3(value.X * scale, value.Y * scale, value.Z * scale);

        public static void Multiply(ref Float3 value, float scale, out Float3 result)
        {
            result = new Float3(value.X * scale, value.Y * scale, value.Z * scale);
        }

        /// <summary>
        /// Perpendicular vectors give 0; for unit vectors the result is the cosine of the angle
        /// between them.
        /// </summary>
        public static float Dot(Float3 left, Float3 right) => left.X * right.X + left.Y * right.Y + left.Z * right.Z;

        /// <summary>
        /// The order matters: swapping the arguments negates the result. Example: UnitX x UnitY =
        /// (0*0 - 0*1, 0*0 - 1*0, 1*1 - 0*0) = UnitZ.
        /// </summary>
        public static Float3 Cross(Float3 left, Float3 right) =>
            new Float3(
                left.Y * right.Z - left.Z * right.Y,
                left.Z * right.X - left.X * right.Z,
                left.X * right.Y - left.Y * right.X);

        /// <summary>
        /// Built on DistanceSquared; when only comparing distances, the squared form avoids the
        /// square root.
        /// </summary>
        public static float Distance(Float3 value1, Float3 value2) => (float)Math.Sqrt(DistanceSquared(value1, value2));

        public static float DistanceSquared(Float3 value1, Float3 value2)
        {
            float x = value1.X - value2.X;
            float y = value1.Y - value2.Y;
            float z = value1.Z - value2.Z;
            return x * x + y * y + z * z;
        }

        /// <summary>
        /// Clamps each component into min..max of that component.
        /// </summary>
        public static void Clamp(ref Float3 value, ref Float3 min, ref Float3 max, out Float3 result)
        {
            result = new Float3(
                MathF.Clamp(value.X, min.X, max.X),
                MathF.Clamp(value.Y, min.Y, max.Y),
                MathF.Clamp(value.Z, min.Z, max.Z));
        }

        /// <summary>
        /// Transforms a point: (x, y, z, 1) * M, divided by the resulting w, so translation and
        /// projection apply.
        /// </summary>
        public static Float3 TransformCoordinate(Float3 coordinate, Float4x4 transform)
        {
            // The by-value parameters are locals here, so passing them by ref does not touch the
            // caller's values.
            TransformCoordinate(ref coordinate, ref transform, out Float3 result);
            return result;
        }

        public static void TransformCoordinate(ref Float3 coordinate, ref Float4x4 transform, out Float3 result)
        {
            // Each output is the point (x, y, z, 1) times one matrix column, so row 4 (M41..M44)
            // is added as is. Example: Translation(1, 2, 3) maps (1, 1, 1) to (2, 3, 4) with w =
            // 1.
            float x = coordinate.X * transform.M11 + coordinate.Y * transform.M21 + coordinate.Z * transform.M31 + transform.M41;
            float y = coordinate.X * transform.M12 + coordinate.Y * transform.M22 + coordinate.Z * transform.M32 + transform.M42;
            float z = coordinate.X * transform.M13 + coordinate.Y * transform.M23 + coordinate.Z * transform.M33 + transform.M43;
            // For affine matrices M14, M24 and M34 are 0 and M44 is 1, so w is 1 and the division
            // changes nothing; under a perspective matrix w carries the depth.
            float w = coordinate.X * transform.M14 + coordinate.Y * transform.M24 + coordinate.Z * transform.M34 + transform.M44;
            // A w of 0 gives an infinite inverse, and the components then become infinite or NaN.
            float inverseW = 1f / w;
            result = new Float3(x * inverseW, y * inverseW, z * inverseW);
        }

        /// <summary>
        /// Transforms every point into a new array; a null array gives null.
        /// </summary>
        public static Float3[] TransformCoordinate(Float3[] coordinates, ref Float4x4 transform)
        {
            // An empty array gives an empty result array.
            if (coordinates == null)
                return null;
            var result = new Float3[coordinates.Length];
            for (int i = 0; i < coordinates.Length; i++)
                TransformCoordinate(ref coordinates[i], ref transform, out result[i]);
            return result;
        }

        /// <summary>
        /// Transforms a direction: only the upper 3x3 part applies, no translation and no division.
        /// The result is not renormalized.
        /// </summary>
        public static Float3 TransformNormal(Float3 normal, Float4x4 transform)
        {
            TransformNormal(ref normal, ref transform, out Float3 result);
            return result;
        }

        public static void TransformNormal(ref Float3 normal, ref Float4x4 transform, out Float3 result)
        {
            // The fourth row and column are not read, so a pure translation matrix returns the
            // vector unchanged.
            result = new Float3(
                normal.X * transform.M11 + normal.Y * transform.M21 + normal.Z * transform.M31,
                normal.X * transform.M12 + normal.Y * transform.M22 + normal.Z * transform.M32,
                normal.X * transform.M13 + normal.Y * transform.M23 + normal.Z * transform.M33);
        }

        /// <summary>
        /// Transforms every direction into a new array; a null array gives null.
        /// </summary>
        public static Float3[] TransformNormal(Float3[] normals, ref Float4x4 transform)
        {
            if (normals == null)
                return null;
            var result = new Float3[normals.Length];
            for (int i = 0; i < normals.Length; i++)
                TransformNormal(ref normals[i], ref transform, out result[i]);
            return result;
        }

        public static Float3 operator +(Float3 left, Float3 right) => new Float3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

        public static Float3 operator -(Float3 left, Float3 right) => new Float3(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

        public static Float3 operator -(Float3 value) => new Float3(-value.X, -value.Y, -value.Z);

        /// <summary>
        /// Both operand orders are defined, so 2f * v and v * 2f give the same result.
        /// </summary>
        public static Float3 operator *(Float3 value, float scale) => new Float3(value.X * scale, value.Y * scale, value.Z * scale);

        public static Float3 operator *(float scale, Float3 value) => new Float3(value.X * scale, value.Y * scale, value.Z * scale);

        /// <summary>
        /// Componentwise product.
        /// </summary>
        public static Float3 operator *(Float3 left, Float3 right) => new Float3(left.X * right.X, left.Y * right.Y, left.Z * right.Z);

        /// <summary>
        /// Dividing by zero follows IEEE float rules, giving infinities, or NaN for zero
        /// components.
        /// </summary>
        public static Float3 operator /(Float3 value, float scale) => new Float3(value.X / scale, value.Y / scale, value.Z / scale);

        /// <summary>
        /// Equality uses exact float comparison, so Float3.NaN == Float3.NaN is false; use IsNan to
        /// test for the missing-point marker.
        /// </summary>
        public static bool operator ==(Float3 left, Float3 right) => left.Equals(right);

        public static bool operator !=(Float3 left, Float3 right) => !left.Equals(right);

        public bool Equals(Float3 other) => X == other.X && Y == other.Y && Z == other.Z;

        public override bool Equals(object obj) => obj is Float3 other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 before each XOR makes the order of components count, so (1,
                // 2, 3) and (3, 2, 1) usually hash differently; unchecked lets the product wrap.
                int hash = X.GetHashCode();
                hash = (hash * 397) ^ Y.GetHashCode();
                hash = (hash * 397) ^ Z.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// This uses the current culture, so separators vary by locale; use ConstructionString when
        /// the text must be read back.
        /// </summary>
        public override string ToString() =>
            string.Format(CultureInfo.CurrentCulture, "X:{0} Y:{1} Z:{2}", X, Y, Z);
    }
}
