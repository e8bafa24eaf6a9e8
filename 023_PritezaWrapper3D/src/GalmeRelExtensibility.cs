namespace Priteza.Wrapper3D
{
    #region Using Directives

    using System;
    using System.Drawing;

    using Geom2D;
    using Geom2D.Shapes;

    using Geom3D;
    using Geom3D.Objects3d;

    using GalmeRel;

    #endregion Using Directives

    /// <summary>
    ///     Extensibility methods for transforming one class to another.
    /// </summary>
    public static class GalmeRelExtensibility
    {
        #region Methods

        #region GalmeRel To System.Drawing

        /// <summary>
        ///     Transforms.
        /// </summary>
        /// <param name="float3"> The float3. </param>
        /// <returns>
        ///     System.Drawing.Color.
        /// </returns>
        public static Color ToSystemDrawingColor(this Float3 float3)
        {
            // Each channel is scaled from the 0..1 range to 0..255 and cast to byte, which drops
            // the fraction: 0.5 gives 127, not 128. Alpha is always set to 255 (opaque).
            var r = (byte)(float3.R * 255);
            var g = (byte)(float3.G * 255);
            var b = (byte)(float3.B * 255);
            return Color.FromArgb(255, r, g, b);
        }

        /// <summary>
        ///     Transforms.
        /// </summary>
        /// <param name="float4"> The float4. </param>
        /// <returns>
        ///     System.Drawing.Color.
        /// </returns>
        public static Color ToSystemDrawingColor(this Float4 float4)
        {
            // Same scaling as the Float3 overload, but alpha comes from the input. For example A =
            // 0.25 gives 63.
            var a = (byte)(float4.A * 255);
            var r = (byte)(float4.R * 255);
            var g = (byte)(float4.G * 255);
            var b = (byte)(float4.B * 255);
            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="float2"> The float2. </param>
        /// <returns>
        ///     Geom2D.Vector2D.
        /// </returns>
        public static Vector2D ToGeom2DVector2D(this Float2 float2)
        {
            return new Vector2D(float2.X, float2.Y);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="float3"> The float3. </param>
        /// <returns>
        ///     Geom3D.Vector3D.
        /// </returns>
        public static Vector3D ToGeom3DVector3DRightBackwardUp(this Float3 float3)
        {
            // Maps right-up-forward to right-backward-up: (x, y, z) becomes (x, -z, y). This
            // undoes ToGalmeRelFloat3RightUpForward, so a round trip returns the same vector.
            return new Vector3D(float3.X, -float3.Z, float3.Y);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="float2"> The float2. </param>
        /// <returns>
        ///     Geom2D.Point2D.
        /// </returns>
        public static Point2D ToGeom2DPoint2D(this Float2 float2)
        {
            return new Point2D(float2.X, float2.Y);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="float3"> The float3. </param>
        /// <returns>
        ///     Geom3D.Point3D.
        /// </returns>
        public static Point3D ToGeom3DPoint3DRightBackwardUp(this Float3 float3)
        {
            // Uses the same axis mapping as the vector overload, so points and vectors stay in one
            // coordinate frame.
            return new Point3D(float3.X, -float3.Z, float3.Y);
        }

        #endregion GalmeRel To System.Drawing

        #region System.Drawing To GalmeRel

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="color">
        ///     The color.
        /// </param>
        /// <returns>
        ///     GalmeRel.Float3.
        /// </returns>
        public static Float3 ToGalmeRelFloat3(this Color color)
        {
            // The inverse of ToSystemDrawingColor. The alpha channel is dropped here.
            return new Float3(color.R / 255f, color.G / 255f, color.B / 255f);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="color">
        ///     The color.
        /// </param>
        /// <returns>
        ///     GalmeRel.Float4.
        /// </returns>
        public static Float4 ToGalmeRelFloat4(this Color color)
        {
            return new Float4(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
        }
        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="vector2D"> The vector2 d. </param>
        /// <returns>
        ///     GalmeRel.Float2.
        /// </returns>
        public static Float2 ToGalmeRelFloat2(this Vector2D vector2D)
        {
            return new Float2((float)vector2D.X, (float)vector2D.Y);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="vector3D">
        ///     The vector 3D.
        /// </param>
        /// <returns>
        ///     GalmeRel.Float3.
        /// </returns>
        public static Float3 ToGalmeRelFloat3RightUpForward(this Vector3D vector3D)
        {
            // Maps right-backward-up to right-up-forward: (x, y, z) becomes (x, z, -y). For
            // example (1, 2, 3) becomes (1, 3, -2).
            return new Float3((float)vector3D.X, (float)vector3D.Z, (float)-vector3D.Y);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="vector2D">
        ///     The vector2 d.
        /// </param>
        /// <returns>
        ///     GalmeRel.Float2.
        /// </returns>
        public static Float2 ToGalmeRelFloat2(this Point2D vector2D)
        {
            return new Float2((float)vector2D.X, (float)vector2D.Y);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="p">
        ///     The point 2D.
        /// </param>
        /// <param name="inversed"> If true, the X coordinate is negated. </param>
        /// <returns>
        ///     GalmeRel.Float2.
        /// </returns>
        public static Float2 ToGalmeRelFloat2(this Point2D p, bool inversed)
        {
            // Negating X mirrors the texture horizontally. Callers use this when a surface is seen
            // from its reverse side.
            if (!inversed)
            {
                return new Float2((float)p.X, (float)p.Y);
            }
            return new Float2(-(float)p.X, (float)p.Y);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="vector3D">
        ///     The vector 3D.
        /// </param>
        /// <returns>
        ///     GalmeRel.Float3.
        /// </returns>
        public static Float3 ToGalmeRelFloat3RightUpForward(this Point3D vector3D)
        {
            return new Float3((float)vector3D.X, (float)vector3D.Z, (float)-vector3D.Y);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="p">
        ///     The point 2D.
        /// </param>
        /// <param name="inversed"> If true, the X coordinate is negated. </param>
        /// <returns>
        ///     GalmeRel.Float2.
        /// </returns>
        public static Float2 ToGalmeRelFloat2(this Point2DF p, bool inversed)
        {
            if (!inversed)
            {
                return new Float2(p.X, p.Y);
            }
            return new Float2(-p.X, p.Y);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="p">
        ///     The point 3D.
        /// </param>
        /// <returns>
        ///     GalmeRel.Float3.
        /// </returns>
        public static Float3 ToGalmeRelFloat3RightUpForward(this Point3DF p)
        {
            // Uses the same axis mapping as the double-precision overloads; no narrowing cast is
            // needed.
            return new Float3(p.X, p.Z, -p.Y);
        }

        /// <summary>
        ///     To the priteza math float3 right up forward.
        /// </summary>
        /// <param name="vector3Df"> The vector3Df. </param>
        /// <returns>
        ///     GalmeRel.Float3.
        /// </returns>
        public static Float3 ToGalmeRelFloat3RightUpForward(this Vector3DF vector3Df)
        {
            return new Float3(vector3Df.X, vector3Df.Z, -vector3Df.Y);
        }

        /// <summary>
        ///     To the priteza math bounding box right up forward.
        /// </summary>
        /// <param name="boundingBox"> The boundingBox to transform. </param>
        /// <returns>
        ///     GalmeRel.BoundingBoxN of Float3.
        /// </returns>
        public static BoundingBoxN<Float3> ToGalmeRelBoundingBoxRightUpForward(this BoundingBox boundingBox)
        {
            // Y is negated, so the old MaxY bounds the new minimum Z and the old MinY bounds the
            // new maximum Z. This keeps Minimum no greater than Maximum on every axis. For example
            // Y in [2, 5] becomes Z in [-5, -2].
            return new BoundingBoxN<Float3>(
                new Float3((float)boundingBox.MinX, (float)boundingBox.MinZ, -(float)boundingBox.MaxY),
                new Float3((float)boundingBox.MaxX, (float)boundingBox.MaxZ, -(float)boundingBox.MinY));
        }

        /// <summary>
        ///     Converts.
        /// </summary>   
        /// <param name="boundingBox"> To bounding box. </param>             
        /// <returns> Geom3D.Objects3d.BoundingBox. </returns>
        public static BoundingBox ToGeom3DBoundingBox(
            this BoundingBoxN<Float3> boundingBox)
        {
            // The reverse of ToGalmeRelBoundingBoxRightUpForward. The argument order is
            // assumed to be min X, Y, Z then max X, Y, Z, with the Y/Z swap applied here.
            return new BoundingBox(
                boundingBox.Minimum.X,
                -boundingBox.Maximum.Z,
                boundingBox.Minimum.Y,
                boundingBox.Maximum.X,
                -boundingBox.Minimum.Z,
                boundingBox.Maximum.Y);
        }

        /// <summary>
        ///     Converts.
        /// </summary>
        /// <param name="matrix">
        ///     The matrix.
        /// </param>
        /// <returns>
        ///     GalmeRel.Matrix4x4.Right.Up.Forward coordinate.
        /// </returns>
        public static Float4x4 ToGalmeRelFloat4x4RightUpForward(this Matrix4D matrix)
        {
            // Conjugates the matrix with a quarter-turn about X so that the transform acts in the
            // right-up-forward frame. The order of the product matters: swapping the two rotations
            // would apply the opposite change of basis.
            matrix = Matrix4D.BuildRotationX(Math.PI / 2) * matrix * Matrix4D.BuildRotationX(-Math.PI / 2);

            // Copies element by element with a narrowing cast to float. The row and column layout
            // is kept as it is.
            return new Float4x4
            {
                M11 = (float)matrix[0, 0],
                M12 = (float)matrix[0, 1],
                M13 = (float)matrix[0, 2],
                M14 = (float)matrix[0, 3],
                M21 = (float)matrix[1, 0],
                M22 = (float)matrix[1, 1],
                M23 = (float)matrix[1, 2],
                M24 = (float)matrix[1, 3],
                M31 = (float)matrix[2, 0],
                M32 = (float)matrix[2, 1],
                M33 = (float)matrix[2, 2],
                M34 = (float)matrix[2, 3],
                M41 = (float)matrix[3, 0],
                M42 = (float)matrix[3, 1],
                M43 = (float)matrix[3, 2],
                M44 = (float)matrix[3, 3]
            };
        }

        #endregion System.Drawing To GalmeRel

        #endregion Methods
    }
}
