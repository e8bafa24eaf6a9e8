/*
 * Extension methods that copy values between the GalmeRel math types and their SlimDX equivalents,
 * field by field. Nothing is scaled, and components are reordered only in the color conversions.
 * Float3 and Float4 also serve as RGB and RGBA colors, with W carrying alpha. The plane and ray
 * conversions call the vector conversions, so the component mapping is written in one place.
 */
using SlimDX;
using SVector3 = GalmeRel.Float3;
using SVector2 = GalmeRel.Float2;
using SVector4 = GalmeRel.Float4;
using SMatrix = GalmeRel.Float4x4;

namespace VeltaZa.Tools
{
    /// <summary>
    /// This class contains the extension methods for Priteza structures to
    /// convert them to <code>SlimDX</code> structures and visaversa.
    /// </summary>
    public static class SlimDXGalmeRelExtensibility
    {
        /// <summary>
        /// Converts <see cref="SVector3"/> to <see cref="Color3"/>.
        /// </summary>
        /// <param name="float3">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static Color3 ToSlimDXColor3(this SVector3 float3)
        {
            // X, Y and Z map to red, green and blue.
            return new Color3(float3.X, float3.Y, float3.Z);
        }

        /// <summary>
        /// Converts <see cref="SVector4"/> to <see cref="Color4"/>.
        /// </summary>
        /// <param name="float4">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static Color4 ToSlimDXColor4(this SVector4 float4)
        {
            // SlimDX's Color4 constructor takes alpha first, so W is passed first. This makes W
            // the alpha channel and X, Y, Z the red, green and blue; for example (1, 0, 0, 0.5)
            // becomes half-transparent red.
            return new Color4(float4.W, float4.X, float4.Y, float4.Z);
        }

        /// <summary>
        /// Converts <see cref="SVector2"/> to <see cref="Vector2"/>.
        /// </summary>
        /// <param name="float2">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static Vector2 ToSlimDXVector2(this SVector2 float2)
        {
            // Copies both components as they are.
            return new Vector2(float2.X, float2.Y);
        }

        /// <summary>
        /// Converts <see cref="SVector3"/> to <see cref="Vector3"/>.
        /// </summary>
        /// <param name="float3">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static Vector3 ToSlimDXVector3(this SVector3 float3)
        {
            // Copies components in the same order, with no normalization.
            return new Vector3(float3.X, float3.Y, float3.Z);
        }

        /// <summary>
        /// Converts <see cref="SVector4"/> to <see cref="Vector4"/>.
        /// </summary>
        /// <param name="float4">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static Vector4 ToSlimDXVector4(this SVector4 float4)
        {
            // Copies all four components in order; W is not divided out.
            return new Vector4(float4.X, float4.Y, float4.Z, float4.W);
        }

        /// <summary>
        /// Converts <see cref="SMatrix"/> to <see cref="Matrix"/>.
        /// </summary>
        /// <param name="float4x4">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static Matrix ToSlimDXMatrix(this SMatrix float4x4)
        {
            // Each element is copied to the element with the same row and column name, so the
            // matrix is not transposed. Both libraries must use the same row and column convention
            // for transforms to come through unchanged.
            return new Matrix
                       {
                           M11 = float4x4.M11,
                           M12 = float4x4.M12,
                           M13 = float4x4.M13,
                           M14 = float4x4.M14,
                           M21 = float4x4.M21,
                           M22 = float4x4.M22,
                           M23 = float4x4.M23,
                           M24 = float4x4.M24,
                           M31 = float4x4.M31,
                           M32 = float4x4.M32,
                           M33 = float4x4.M33,
                           M34 = float4x4.M34,
                           M41 = float4x4.M41,
                           M42 = float4x4.M42,
                           M43 = float4x4.M43,
                           M44 = float4x4.M44
                       };
        }

        /// <summary>
        /// Converts <see cref="GalmeRel.Plane"/> to <see cref="SlimDX.Plane"/>.
        /// </summary>
        /// <param name="plane">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static SlimDX.Plane ToPritezaSlimDXPlane(this GalmeRel.Plane plane)
        {
            // The normal goes through ToSlimDXVector3 and D is copied as it is, so the plane
            // equation stays the same.
            return new SlimDX.Plane
                       {
                           D = plane.D,
                           Normal = plane.Normal.ToSlimDXVector3()
                       };
        }

        /// <summary>
        /// Converts <see cref="Color3"/> to <see cref="SVector3"/>.
        /// </summary>
        /// <param name="color3">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static SVector3 ToGalmeRelColor3(this Color3 color3)
        {
            // The reverse of ToSlimDXColor3: red, green and blue become X, Y and Z.
            return new SVector3(color3.Red, color3.Green, color3.Blue);
        }

        /// <summary>
        /// Converts <see cref="Color4"/> to <see cref="SVector4"/>.
        /// </summary>
        /// <param name="float4">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static SVector4 ToGalmeRelFloat4(this Color4 float4)
        {
            // The reverse of ToSlimDXColor4: alpha goes into W, so a round trip through both
            // methods gives back the original components.
            return new SVector4(float4.Red, float4.Green, float4.Blue, float4.Alpha);
        }

        /// <summary>
        /// Converts <see cref="SVector2"/> to <see cref="SlimDX.Vector2"/>.
        /// </summary>
        /// <param name="float2">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static Vector2 ToGalmeRelFloat2(this SVector2 float2)
        {
            // Builds a SlimDX Vector2 from X and Y, the same way ToSlimDXVector2 does.
            return new Vector2(float2.X, float2.Y);
        }

        /// <summary>
        /// Converts <see cref="Vector3"/> to <see cref="SVector3"/>.
        /// </summary>
        /// <param name="float3">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static SVector3 ToGalmeRelFloat3(this Vector3 float3)
        {
            // The reverse of ToSlimDXVector3; components keep their order.
            return new SVector3(float3.X, float3.Y, float3.Z);
        }

        /// <summary>
        /// Converts <see cref="Vector4"/> to <see cref="SVector4"/>.
        /// </summary>
        /// <param name="float4">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static SVector4 ToGalmeRelFloat4(this Vector4 float4)
        {
            // The receiver type picks between the ToGalmeRelFloat4 overloads. This one takes a
            // SlimDX Vector4 and copies X, Y, Z and W in order, while the Color4 overload remaps
            // the color channels.
            return new SVector4(float4.X, float4.Y, float4.Z, float4.W);
        }

        /// <summary>
        /// Converts <see cref="Matrix"/> to <see cref="SMatrix"/>.
        /// </summary>
        /// <param name="matrix">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static SMatrix ToGalmeRelFloat4x4(this Matrix matrix)
        {
            // The same element-by-element copy as ToSlimDXMatrix, in the opposite direction, so a
            // round trip leaves every element in place.
            return new SMatrix
                       {
                           M11 = matrix.M11,
                           M12 = matrix.M12,
                           M13 = matrix.M13,
                           M14 = matrix.M14,
                           M21 = matrix.M21,
                           M22 = matrix.M22,
                           M23 = matrix.M23,
                           M24 = matrix.M24,
                           M31 = matrix.M31,
                           M32 = matrix.M32,
                           M33 = matrix.M33,
                           M34 = matrix.M34,
                           M41 = matrix.M41,
                           M42 = matrix.M42,
                           M43 = matrix.M43,
                           M44 = matrix.M44
                       };
        }

        /// <summary>
        /// Converts <see cref="SlimDX.Plane"/> to <see cref="GalmeRel.Plane"/>.
        /// </summary>
        /// <param name="plane">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static GalmeRel.Plane ToGalmeRelPlane(this SlimDX.Plane plane)
        {
            // The reverse of ToPritezaSlimDXPlane: D is copied and the normal goes through
            // ToGalmeRelFloat3.
            return new GalmeRel.Plane
                       {
                           D = plane.D,
                           Normal = plane.Normal.ToGalmeRelFloat3()
                       };
        }

        /// <summary>
        /// Converts <see cref="GalmeRel.Shapes2.Ray&lt;GalmeRel.Float3&gt;"/> to <see cref="SlimDX.Ray"/>.
        /// </summary>
        /// <param name="ray">The structure to convert.</param>
        /// <returns>The converted structure.</returns>
        public static Ray ToSlimDXRay(this GalmeRel.Shapes2.Ray<SVector3> ray)
        {
            // Origin and direction are converted separately; the direction's length is passed
            // through unchanged, so a direction that is not unit length stays that way.
            return new Ray(ToSlimDXVector3(ray.Origin), ToSlimDXVector3(ray.Direction));
        }
    }
}
