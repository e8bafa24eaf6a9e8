// Stand-in for CadLib's math types (namespaces WW.Math, WW.Math.Geometry, WW.Drawing), as far as
// 036_DxfConvert and the drawing pipeline of this stand-in use them.
using System;
using System.Collections.Generic;

namespace WW.Math
{
    public struct Point2D
    {
        public double X;
        public double Y;

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Vector3D
    {
        public double X;
        public double Y;
        public double Z;

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3D operator *(Vector3D v, double factor)
        {
            return new Vector3D(v.X * factor, v.Y * factor, v.Z * factor);
        }

        internal double Length => System.Math.Sqrt(X * X + Y * Y + Z * Z);

        internal static Vector3D Cross(Vector3D a, Vector3D b)
        {
            return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        internal Vector3D Normalized()
        {
            double length = Length;
            return length == 0 ? this : new Vector3D(X / length, Y / length, Z / length);
        }
    }

    public struct Point3D
    {
        public double X;
        public double Y;
        public double Z;

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3D(Vector3D v) : this(v.X, v.Y, v.Z)
        {
        }
    }

    /// <summary>Homogeneous point as the drawing pipeline hands it to a graphics factory.</summary>
    public struct Vector4D
    {
        public double X;
        public double Y;
        public double Z;
        public double W;

        public Vector4D(double x, double y, double z, double w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }

    /// <summary>4x4 matrix, applied to column vectors (p' = M p).</summary>
    public struct Matrix4D
    {
        private double[] m;

        public static Matrix4D Identity => Scaling(1, 1, 1);

        private double this[int row, int col]
        {
            get => m == null ? (row == col ? 1 : 0) : m[row * 4 + col];
            set
            {
                if (m == null)
                    m = Identity4();
                m[row * 4 + col] = value;
            }
        }

        private static double[] Identity4()
        {
            return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        internal static Matrix4D Scaling(double x, double y, double z)
        {
            var r = new Matrix4D { m = Identity4() };
            r[0, 0] = x;
            r[1, 1] = y;
            r[2, 2] = z;
            return r;
        }

        internal static Matrix4D Translation(double x, double y, double z)
        {
            var r = new Matrix4D { m = Identity4() };
            r[0, 3] = x;
            r[1, 3] = y;
            r[2, 3] = z;
            return r;
        }

        internal static Matrix4D RotationZ(double angle)
        {
            var r = new Matrix4D { m = Identity4() };
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle);
            r[0, 0] = c;
            r[0, 1] = -s;
            r[1, 0] = s;
            r[1, 1] = c;
            return r;
        }

        /// <summary>
        /// Object coordinate system of a planar entity with the given extrusion direction (the
        /// DXF arbitrary axis rule): its columns are the OCS axes in world coordinates.
        /// </summary>
        internal static Matrix4D FromNormal(Vector3D normal)
        {
            Vector3D n = normal.Normalized();
            if (n.Length == 0 || (n.X == 0 && n.Y == 0 && n.Z > 0))
                return Identity;
            Vector3D ax = (System.Math.Abs(n.X) < 1.0 / 64 && System.Math.Abs(n.Y) < 1.0 / 64)
                ? Vector3D.Cross(new Vector3D(0, 1, 0), n).Normalized()
                : Vector3D.Cross(new Vector3D(0, 0, 1), n).Normalized();
            Vector3D ay = Vector3D.Cross(n, ax).Normalized();
            var r = new Matrix4D { m = Identity4() };
            r[0, 0] = ax.X; r[1, 0] = ax.Y; r[2, 0] = ax.Z;
            r[0, 1] = ay.X; r[1, 1] = ay.Y; r[2, 1] = ay.Z;
            r[0, 2] = n.X; r[1, 2] = n.Y; r[2, 2] = n.Z;
            return r;
        }

        public static Matrix4D operator *(Matrix4D a, Matrix4D b)
        {
            var r = new Matrix4D { m = new double[16] };
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++)
                        sum += a[i, k] * b[k, j];
                    r.m[i * 4 + j] = sum;
                }
            return r;
        }

        internal Vector4D Transform(double x, double y, double z)
        {
            return new Vector4D(
                this[0, 0] * x + this[0, 1] * y + this[0, 2] * z + this[0, 3],
                this[1, 0] * x + this[1, 1] * y + this[1, 2] * z + this[1, 3],
                this[2, 0] * x + this[2, 1] * y + this[2, 2] * z + this[2, 3],
                this[3, 0] * x + this[3, 1] * y + this[3, 2] * z + this[3, 3]);
        }
    }

    /// <summary>Axis-aligned box; Corner1 is the minimum and Corner2 the maximum corner.</summary>
    public sealed class Bounds3D
    {
        private bool initialized;

        public Point3D Min { get; private set; }
        public Point3D Max { get; private set; }
        public Point3D Corner1 => Min;
        public Point3D Corner2 => Max;
        public Point3D Center => new Point3D((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2, (Min.Z + Max.Z) / 2);

        internal void Update(double x, double y, double z)
        {
            if (!initialized)
            {
                Min = Max = new Point3D(x, y, z);
                initialized = true;
                return;
            }
            Min = new Point3D(System.Math.Min(Min.X, x), System.Math.Min(Min.Y, y), System.Math.Min(Min.Z, z));
            Max = new Point3D(System.Math.Max(Max.X, x), System.Math.Max(Max.Y, y), System.Math.Max(Max.Z, z));
        }
    }
}

namespace WW.Math.Geometry
{
    /// <summary>A drawn polyline in homogeneous coordinates.</summary>
    public class Polyline4D : List<Vector4D>
    {
        public bool Closed { get; set; }

        public Polyline4D(bool closed)
        {
            Closed = closed;
        }
    }

    /// <summary>A drawn shape (text glyphs, fills) that can be flattened to polylines.</summary>
    public interface IShape4D
    {
        IList<Polyline4D> ToPolylines4D(double shapeFlattenEpsilon);
    }

    /// <summary>Segment of an infinite line (XLINE/RAY). This stand-in's pipeline draws none.</summary>
    public struct Segment4D
    {
    }
}

namespace WW.Drawing
{
    /// <summary>32-bit ARGB colour handed to graphics factories.</summary>
    public struct ArgbColor
    {
        public int Argb;

        public ArgbColor(int argb)
        {
            Argb = argb;
        }

        internal int R => (Argb >> 16) & 0xFF;
        internal int G => (Argb >> 8) & 0xFF;
        internal int B => Argb & 0xFF;
    }
}
