using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace GalmeRel
{
    /// <summary>
    /// 4x4 float matrix in row-major order for row vectors (v * M), as Direct3D uses it: the
    /// translation is in M41..M43 and A * B applies A first, then B. The camera and projection
    /// builders are left-handed unless the name says RH.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct Float4x4 : IEquatable<Float4x4>
    {
        public static readonly Float4x4 Identity = new Float4x4
        {
            M11 = 1f,
            M22 = 1f,
            M33 = 1f,
            M44 = 1f
        };

        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        /// <summary>
        /// The values row by row.
        /// </summary>
        public Float4x4(float m11, float m12, float m13, float m14,
            float m21, float m22, float m23, float m24,
            float m31, float m32, float m33, float m34,
            float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        public bool IsIdentity => Equals(Identity);

        /// <summary>
        /// The sixteen values row by row: M11, M12, M13, M14, M21, ...
        /// </summary>
        public float[] ToArray()
        {
            return new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        /// <summary>
        /// Replaces this matrix with its inverse. A singular matrix (determinant zero) has none and
        /// becomes the zero matrix.
        /// </summary>
        public void Invert()
        {
            Invert(ref this, out this);
        }

        public static Float4x4 Invert(Float4x4 value)
        {
            Invert(ref value, out Float4x4 result);
            return result;
        }

        public static void Invert(ref Float4x4 value, out Float4x4 result)
        {
            // Cofactor expansion over 2x2 sub-determinants of the lower and upper row pairs.
            float s0 = value.M11 * value.M22 - value.M21 * value.M12;
            float s1 = value.M11 * value.M23 - value.M21 * value.M13;
            float s2 = value.M11 * value.M24 - value.M21 * value.M14;
            float s3 = value.M12 * value.M23 - value.M22 * value.M13;
            float s4 = value.M12 * value.M24 - value.M22 * value.M14;
            float s5 = value.M13 * value.M24 - value.M23 * value.M14;

            float c5 = value.M33 * value.M44 - value.M43 * value.M34;
            float c4 = value.M32 * value.M44 - value.M42 * value.M34;
            float c3 = value.M32 * value.M43 - value.M42 * value.M33;
            float c2 = value.M31 * value.M44 - value.M41 * value.M34;
            float c1 = value.M31 * value.M43 - value.M41 * value.M33;
            float c0 = value.M31 * value.M42 - value.M41 * value.M32;

            float determinant = s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0;
            if (determinant == 0f)
            {
                result = default(Float4x4);
                return;
            }

            float inverse = 1f / determinant;
            Float4x4 m = value;
            result = new Float4x4
            {
                M11 = (m.M22 * c5 - m.M23 * c4 + m.M24 * c3) * inverse,
                M12 = (-m.M12 * c5 + m.M13 * c4 - m.M14 * c3) * inverse,
                M13 = (m.M42 * s5 - m.M43 * s4 + m.M44 * s3) * inverse,
                M14 = (-m.M32 * s5 + m.M33 * s4 - m.M34 * s3) * inverse,

                M21 = (-m.M21 * c5 + m.M23 * c2 - m.M24 * c1) * inverse,
                M22 = (m.M11 * c5 - m.M13 * c2 + m.M14 * c1) * inverse,
                M23 = (-m.M41 * s5 + m.M43 * s2 - m.M44 * s1) * inverse,
                M24 = (m.M31 * s5 - m.M33 * s2 + m.M34 * s1) * inverse,

                M31 = (m.M21 * c4 - m.M22 * c2 + m.M24 * c0) * inverse,
                M32 = (-m.M11 * c4 + m.M12 * c2 - m.M14 * c0) * inverse,
                M33 = (m.M41 * s4 - m.M42 * s2 + m.M44 * s0) * inverse,
                M34 = (-m.M31 * s4 + m.M32 * s2 - m.M34 * s0) * inverse,

                M41 = (-m.M21 * c3 + m.M22 * c1 - m.M23 * c0) * inverse,
                M42 = (m.M11 * c3 - m.M12 * c1 + m.M13 * c0) * inverse,
                M43 = (-m.M41 * s3 + m.M42 * s1 - m.M43 * s0) * inverse,
                M44 = (m.M31 * s3 - m.M32 * s1 + m.M33 * s0) * inverse,
            };
        }

        public static Float4x4 Multiply(Float4x4 left, Float4x4 right)
        {
            Multiply(ref left, ref right, out Float4x4 result);
            return result;
        }

        public static void Multiply(ref Float4x4 left, ref Float4x4 right, out Float4x4 result)
        {
            Float4x4 a = left;
            Float4x4 b = right;
            result = new Float4x4
            {
                M11 = a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31 + a.M14 * b.M41,
                M12 = a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32 + a.M14 * b.M42,
                M13 = a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33 + a.M14 * b.M43,
                M14 = a.M11 * b.M14 + a.M12 * b.M24 + a.M13 * b.M34 + a.M14 * b.M44,

                M21 = a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31 + a.M24 * b.M41,
                M22 = a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32 + a.M24 * b.M42,
                M23 = a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33 + a.M24 * b.M43,
                M24 = a.M21 * b.M14 + a.M22 * b.M24 + a.M23 * b.M34 + a.M24 * b.M44,

                M31 = a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31 + a.M34 * b.M41,
                M32 = a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32 + a.M34 * b.M42,
                M33 = a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33 + a.M34 * b.M43,
                M34 = a.M31 * b.M14 + a.M32 * b.M24 + a.M33 * b.M34 + a.M34 * b.M44,

                M41 = a.M41 * b.M11 + a.M42 * b.M21 + a.M43 * b.M31 + a.M44 * b.M41,
                M42 = a.M41 * b.M12 + a.M42 * b.M22 + a.M43 * b.M32 + a.M44 * b.M42,
                M43 = a.M41 * b.M13 + a.M42 * b.M23 + a.M43 * b.M33 + a.M44 * b.M43,
                M44 = a.M41 * b.M14 + a.M42 * b.M24 + a.M43 * b.M34 + a.M44 * b.M44,
            };
        }

        public static void Transpose(ref Float4x4 value, out Float4x4 result)
        {
            Float4x4 m = value;
            result = new Float4x4
            {
                M11 = m.M11, M12 = m.M21, M13 = m.M31, M14 = m.M41,
                M21 = m.M12, M22 = m.M22, M23 = m.M32, M24 = m.M42,
                M31 = m.M13, M32 = m.M23, M33 = m.M33, M34 = m.M43,
                M41 = m.M14, M42 = m.M24, M43 = m.M34, M44 = m.M44,
            };
        }

        public static Float4x4 Translation(Float3 value) => Translation(value.X, value.Y, value.Z);

        public static Float4x4 Translation(float x, float y, float z)
        {
            Float4x4 result = Identity;
            result.M41 = x;
            result.M42 = y;
            result.M43 = z;
            return result;
        }

        public static Float4x4 Scaling(float x, float y, float z)
        {
            Float4x4 result = Identity;
            result.M11 = x;
            result.M22 = y;
            result.M33 = z;
            return result;
        }

        public static Float4x4 RotationX(float angle)
        {
            float cos = (float)Math.Cos(angle);
            float sin = (float)Math.Sin(angle);
            Float4x4 result = Identity;
            result.M22 = cos;
            result.M23 = sin;
            result.M32 = -sin;
            result.M33 = cos;
            return result;
        }

        public static Float4x4 RotationY(float angle)
        {
            float cos = (float)Math.Cos(angle);
            float sin = (float)Math.Sin(angle);
            Float4x4 result = Identity;
            result.M11 = cos;
            result.M13 = -sin;
            result.M31 = sin;
            result.M33 = cos;
            return result;
        }

        public static void RotationY(float angle, ref Float4x4 result)
        {
            result = RotationY(angle);
        }

        public static Float4x4 RotationZ(float angle)
        {
            float cos = (float)Math.Cos(angle);
            float sin = (float)Math.Sin(angle);
            Float4x4 result = Identity;
            result.M11 = cos;
            result.M12 = sin;
            result.M21 = -sin;
            result.M22 = cos;
            return result;
        }

        /// <summary>
        /// Rotation by angle (radians) about an axis through the origin; the axis is normalized
        /// first. For the unit axes it equals RotationX, RotationY and RotationZ.
        /// </summary>
        public static Float4x4 RotationAxis(Float3 axis, float angle)
        {
            RotationAxis(ref axis, angle, out Float4x4 result);
            return result;
        }

        public static void RotationAxis(ref Float3 axis, float angle, out Float4x4 result)
        {
            Float3 n = axis.Normalize();
            float x = n.X, y = n.Y, z = n.Z;
            float cos = (float)Math.Cos(angle);
            float sin = (float)Math.Sin(angle);
            float xx = x * x, yy = y * y, zz = z * z;
            float xy = x * y, xz = x * z, yz = y * z;

            result = Identity;
            result.M11 = xx + cos * (1f - xx);
            result.M12 = xy - cos * xy + sin * z;
            result.M13 = xz - cos * xz - sin * y;
            result.M21 = xy - cos * xy - sin * z;
            result.M22 = yy + cos * (1f - yy);
            result.M23 = yz - cos * yz + sin * x;
            result.M31 = xz - cos * xz + sin * y;
            result.M32 = yz - cos * yz - sin * x;
            result.M33 = zz + cos * (1f - zz);
        }

        /// <summary>
        /// Left-handed view matrix: the eye goes to the origin looking down +Z, with up along +Y.
        /// </summary>
        public static Float4x4 LookAtLH(Float3 eye, Float3 target, Float3 up)
        {
            LookAtLH(ref eye, ref target, ref up, out Float4x4 result);
            return result;
        }

        public static void LookAtLH(ref Float3 eye, ref Float3 target, ref Float3 up, out Float4x4 result)
        {
            Float3 zAxis = (target - eye).Normalize();
            Float3 xAxis = Float3.Cross(up, zAxis).Normalize();
            Float3 yAxis = Float3.Cross(zAxis, xAxis);

            result = Identity;
            result.M11 = xAxis.X; result.M21 = xAxis.Y; result.M31 = xAxis.Z;
            result.M12 = yAxis.X; result.M22 = yAxis.Y; result.M32 = yAxis.Z;
            result.M13 = zAxis.X; result.M23 = zAxis.Y; result.M33 = zAxis.Z;
            result.M41 = -Float3.Dot(xAxis, eye);
            result.M42 = -Float3.Dot(yAxis, eye);
            result.M43 = -Float3.Dot(zAxis, eye);
        }

        /// <summary>
        /// Left-handed perspective projection; fov is the vertical field of view in radians and
        /// aspect is width / height. View depth znear maps to 0 and zfar to 1.
        /// </summary>
        public static Float4x4 PerspectiveFovLH(float fov, float aspect, float znear, float zfar)
        {
            PerspectiveFovLH(fov, aspect, znear, zfar, out Float4x4 result);
            return result;
        }

        public static void PerspectiveFovLH(float fov, float aspect, float znear, float zfar, out Float4x4 result)
        {
            float yScale = (float)(1.0 / Math.Tan(fov * 0.5));
            float xScale = yScale / aspect;
            float range = zfar / (zfar - znear);

            result = default(Float4x4);
            result.M11 = xScale;
            result.M22 = yScale;
            result.M33 = range;
            result.M34 = 1f;
            result.M43 = -range * znear;
        }

        /// <summary>
        /// Left-handed orthographic projection of a width x height view centred on the axis; view
        /// depth znear maps to 0 and zfar to 1.
        /// </summary>
        public static void OrthoLH(float width, float height, float znear, float zfar, out Float4x4 result)
        {
            float range = 1f / (zfar - znear);
            result = Identity;
            result.M11 = 2f / width;
            result.M22 = 2f / height;
            result.M33 = range;
            result.M43 = -range * znear;
        }

        /// <summary>
        /// Right-handed orthographic projection: view depth -znear maps to 0 and -zfar to 1.
        /// </summary>
        public static void OrthoRH(float width, float height, float znear, float zfar, out Float4x4 result)
        {
            float range = 1f / (znear - zfar);
            result = Identity;
            result.M11 = 2f / width;
            result.M22 = 2f / height;
            result.M33 = range;
            result.M43 = range * znear;
        }

        /// <summary>
        /// World matrix that places an object at objectPosition turned toward the camera: its Z axis
        /// runs along the line from the camera to the object, its Y axis as close to the camera up
        /// vector as that allows. An object at the camera position uses the camera forward vector.
        /// </summary>
        public static Float4x4 Billboard(Float3 objectPosition, Float3 cameraPosition, Float3 cameraUpVector, Float3 cameraForwardVector)
        {
            Float3 zAxis = objectPosition - cameraPosition;
            float lengthSquared = zAxis.LengthSquared();
            zAxis = lengthSquared < 0.0001f ? -cameraForwardVector : zAxis * (float)(1.0 / Math.Sqrt(lengthSquared));

            Float3 xAxis = Float3.Cross(cameraUpVector, zAxis).Normalize();
            Float3 yAxis = Float3.Cross(zAxis, xAxis);

            return FromAxes(xAxis, yAxis, zAxis, objectPosition);
        }

        /// <summary>
        /// World matrix that places an object at objectPosition with its Y axis along rotateAxis
        /// and, with autoRotation, turned about that axis toward the camera (its Z axis runs from
        /// the camera side to the object side); without autoRotation the Z axis stays as close to
        /// world +Z as the axis allows. keepTextRightOrder flips an axis that points against the
        /// camera up vector, so text on the object is not seen upside down.
        /// </summary>
        public static Float4x4 AxisAlignedBillboard(Float3 cameraPosition, Float3 cameraUpVector, Float3 objectPosition, Float3 rotateAxis,
            bool keepTextRightOrder = true, bool autoRotation = true)
        {
            Float3 yAxis = rotateAxis.Normalize();
            if (keepTextRightOrder && Float3.Dot(yAxis, cameraUpVector) < 0f)
                yAxis = -yAxis;

            Float3 direction = autoRotation ? objectPosition - cameraPosition : Float3.UnitZ;
            Float3 xAxis = Float3.Cross(yAxis, direction);
            // A direction along the axis gives no turn; a perpendicular fallback keeps the matrix
            // regular.
            if (xAxis.LengthSquared() < 1e-12f)
            {
                xAxis = Float3.Cross(yAxis, Float3.UnitZ);
                if (xAxis.LengthSquared() < 1e-12f)
                    xAxis = Float3.Cross(yAxis, Float3.UnitX);
            }

            xAxis = xAxis.Normalize();
            Float3 zAxis = Float3.Cross(xAxis, yAxis);

            return FromAxes(xAxis, yAxis, zAxis, objectPosition);
        }

        private static Float4x4 FromAxes(Float3 xAxis, Float3 yAxis, Float3 zAxis, Float3 position)
        {
            return new Float4x4
            {
                M11 = xAxis.X, M12 = xAxis.Y, M13 = xAxis.Z,
                M21 = yAxis.X, M22 = yAxis.Y, M23 = yAxis.Z,
                M31 = zAxis.X, M32 = zAxis.Y, M33 = zAxis.Z,
                M41 = position.X, M42 = position.Y, M43 = position.Z, M44 = 1f
            };
        }

        public static Float4x4 operator *(Float4x4 left, Float4x4 right)
        {
            Multiply(ref left, ref right, out Float4x4 result);
            return result;
        }

        public static bool operator ==(Float4x4 left, Float4x4 right) => left.Equals(right);

        public static bool operator !=(Float4x4 left, Float4x4 right) => !left.Equals(right);

        public bool Equals(Float4x4 other) =>
            M11 == other.M11 && M12 == other.M12 && M13 == other.M13 && M14 == other.M14 &&
            M21 == other.M21 && M22 == other.M22 && M23 == other.M23 && M24 == other.M24 &&
            M31 == other.M31 && M32 == other.M32 && M33 == other.M33 && M34 == other.M34 &&
            M41 == other.M41 && M42 == other.M42 && M43 == other.M43 && M44 == other.M44;

        public override bool Equals(object obj) => obj is Float4x4 other && Equals(other);

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = M11.GetHashCode();
                hash = (hash * 397) ^ M12.GetHashCode();
                hash = (hash * 397) ^ M13.GetHashCode();
                hash = (hash * 397) ^ M14.GetHashCode();
                hash = (hash * 397) ^ M21.GetHashCode();
                hash = (hash * 397) ^ M22.GetHashCode();
                hash = (hash * 397) ^ M23.GetHashCode();
                hash = (hash * 397) ^ M24.GetHashCode();
                hash = (hash * 397) ^ M31.GetHashCode();
                hash = (hash * 397) ^ M32.GetHashCode();
                hash = (hash * 397) ^ M33.GetHashCode();
                hash = (hash * 397) ^ M34.GetHashCode();
                hash = (hash * 397) ^ M41.GetHashCode();
                hash = (hash * 397) ^ M42.GetHashCode();
                hash = (hash * 397) ^ M43.GetHashCode();
                hash = (hash * 397) ^ M44.GetHashCode();
                return hash;
            }
        }

        public override string ToString() =>
            string.Format(CultureInfo.CurrentCulture,
                "[M11:{0} M12:{1} M13:{2} M14:{3}] [M21:{4} M22:{5} M23:{6} M24:{7}] [M31:{8} M32:{9} M33:{10} M34:{11}] [M41:{12} M42:{13} M43:{14} M44:{15}]",
                M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
    }
}
