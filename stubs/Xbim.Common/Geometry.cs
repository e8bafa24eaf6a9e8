// Stand-in for xbim Essentials (Xbim.Common.Geometry, Xbim.Common.XbimExtensions): the geometry
// value types that 027_BimLibrary computes with, and the shape types a geometry engine fills. No
// geometry engine is here: the stand-in in Xbim.Geometry.Engine.Interop meshes only extruded
// rectangles, and the shape data is read back in that stand-in's own binary form.
using System;
using System.Collections.Generic;
using System.IO;

namespace Xbim.Common.Geometry
{
    public struct XbimVector3D
    {
        public double X;
        public double Y;
        public double Z;

        public XbimVector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static XbimVector3D Zero => new XbimVector3D(0, 0, 0);

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public double Modulus => Length;

        public XbimVector3D Normalized()
        {
            double length = Length;
            return length == 0 ? this : new XbimVector3D(X / length, Y / length, Z / length);
        }

        public XbimVector3D Negated() => new XbimVector3D(-X, -Y, -Z);

        public double DotProduct(XbimVector3D v) => X * v.X + Y * v.Y + Z * v.Z;

        public XbimVector3D CrossProduct(XbimVector3D v) => new XbimVector3D(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);

        public static XbimVector3D operator +(XbimVector3D a, XbimVector3D b) => new XbimVector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XbimVector3D operator -(XbimVector3D a, XbimVector3D b) => new XbimVector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XbimVector3D operator *(XbimVector3D a, double f) => new XbimVector3D(a.X * f, a.Y * f, a.Z * f);
        public static XbimVector3D operator *(double f, XbimVector3D a) => a * f;
        public static bool operator ==(XbimVector3D a, XbimVector3D b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(XbimVector3D a, XbimVector3D b) => !(a == b);
        public override bool Equals(object obj) => obj is XbimVector3D other && this == other;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);

        public override string ToString() => X + "," + Y + "," + Z;
    }

    public struct XbimPoint3D : IEquatable<XbimPoint3D>
    {
        public double X;
        public double Y;
        public double Z;

        public XbimPoint3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static XbimPoint3D operator +(XbimPoint3D p, XbimVector3D v) => new XbimPoint3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static XbimPoint3D operator -(XbimPoint3D p, XbimVector3D v) => new XbimPoint3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static XbimVector3D operator -(XbimPoint3D a, XbimPoint3D b) => new XbimVector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static bool operator ==(XbimPoint3D a, XbimPoint3D b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(XbimPoint3D a, XbimPoint3D b) => !(a == b);
        public bool Equals(XbimPoint3D other) => this == other;
        public override bool Equals(object obj) => obj is XbimPoint3D other && this == other;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => X + "," + Y + "," + Z;
    }

    public struct XbimQuaternion
    {
        public double X;
        public double Y;
        public double Z;
        public double W;

        public XbimQuaternion(double x, double y, double z, double w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }

    /// <summary>
    /// Affine transform for row vectors (p' = p M): the first three rows are the images of the axes
    /// and OffsetX/Y/Z the translation.
    /// </summary>
    public struct XbimMatrix3D
    {
        public double M11, M12, M13, M14;
        public double M21, M22, M23, M24;
        public double M31, M32, M33, M34;
        public double OffsetX, OffsetY, OffsetZ, M44;

        public XbimMatrix3D(double m11, double m12, double m13, double m14, double m21, double m22, double m23, double m24,
            double m31, double m32, double m33, double m34, double offsetX, double offsetY, double offsetZ, double m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            OffsetX = offsetX; OffsetY = offsetY; OffsetZ = offsetZ; M44 = m44;
        }

        public static XbimMatrix3D Identity => new XbimMatrix3D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);

        public XbimVector3D Translation => new XbimVector3D(OffsetX, OffsetY, OffsetZ);

        /// <summary>The transformed X axis.</summary>
        public XbimVector3D Right => new XbimVector3D(M11, M12, M13);

        /// <summary>The transformed negative X axis.</summary>
        public XbimVector3D Left => Right.Negated();

        public static XbimMatrix3D CreateTranslation(XbimVector3D translation) => CreateTranslation(translation.X, translation.Y, translation.Z);

        public static XbimMatrix3D CreateTranslation(double x, double y, double z)
        {
            XbimMatrix3D m = Identity;
            m.OffsetX = x;
            m.OffsetY = y;
            m.OffsetZ = z;
            return m;
        }

        public static XbimMatrix3D operator *(XbimMatrix3D a, XbimMatrix3D b) => Multiply(a, b);

        /// <summary>a then b.</summary>
        private static XbimMatrix3D Multiply(XbimMatrix3D a, XbimMatrix3D b)
        {
            double[] x = a.ToArray(), y = b.ToArray(), r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
            return FromArray(r);
        }

        public XbimPoint3D Transform(XbimPoint3D p)
        {
            double w = p.X * M14 + p.Y * M24 + p.Z * M34 + M44;
            if (w == 0)
                w = 1;
            return new XbimPoint3D(
                (p.X * M11 + p.Y * M21 + p.Z * M31 + OffsetX) / w,
                (p.X * M12 + p.Y * M22 + p.Z * M32 + OffsetY) / w,
                (p.X * M13 + p.Y * M23 + p.Z * M33 + OffsetZ) / w);
        }

        public XbimVector3D Transform(XbimVector3D v)
        {
            return new XbimVector3D(v.X * M11 + v.Y * M21 + v.Z * M31, v.X * M12 + v.Y * M22 + v.Z * M32, v.X * M13 + v.Y * M23 + v.Z * M33);
        }

        /// <summary>Splits into scale, rotation and translation; false when an axis has no length.</summary>
        public bool Decompose(out XbimVector3D scale, out XbimQuaternion rotation, out XbimVector3D translation)
        {
            translation = Translation;
            var ax = new XbimVector3D(M11, M12, M13);
            var ay = new XbimVector3D(M21, M22, M23);
            var az = new XbimVector3D(M31, M32, M33);
            scale = new XbimVector3D(ax.Length, ay.Length, az.Length);
            if (scale.X == 0 || scale.Y == 0 || scale.Z == 0)
            {
                rotation = new XbimQuaternion(0, 0, 0, 1);
                return false;
            }
            if (ax.CrossProduct(ay).DotProduct(az) < 0)
            {
                scale.X = -scale.X;
                ax = ax.Negated();
            }
            double m00 = ax.X / scale.X * Math.Sign(scale.X), m01 = ax.Y / scale.X * Math.Sign(scale.X), m02 = ax.Z / scale.X * Math.Sign(scale.X);
            double m10 = ay.X / scale.Y, m11 = ay.Y / scale.Y, m12 = ay.Z / scale.Y;
            double m20 = az.X / scale.Z, m21 = az.Y / scale.Z, m22 = az.Z / scale.Z;
            double trace = m00 + m11 + m22;
            if (trace > 0)
            {
                double s = Math.Sqrt(trace + 1) * 2;
                rotation = new XbimQuaternion((m12 - m21) / s, (m20 - m02) / s, (m01 - m10) / s, s / 4);
            }
            else if (m00 > m11 && m00 > m22)
            {
                double s = Math.Sqrt(1 + m00 - m11 - m22) * 2;
                rotation = new XbimQuaternion(s / 4, (m01 + m10) / s, (m20 + m02) / s, (m12 - m21) / s);
            }
            else if (m11 > m22)
            {
                double s = Math.Sqrt(1 + m11 - m00 - m22) * 2;
                rotation = new XbimQuaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m20 - m02) / s);
            }
            else
            {
                double s = Math.Sqrt(1 + m22 - m00 - m11) * 2;
                rotation = new XbimQuaternion((m20 + m02) / s, (m12 + m21) / s, s / 4, (m01 - m10) / s);
            }
            return true;
        }

        private double[] ToArray() => new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, OffsetX, OffsetY, OffsetZ, M44 };

        private static XbimMatrix3D FromArray(double[] r) => new XbimMatrix3D(r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7], r[8], r[9], r[10], r[11], r[12], r[13], r[14], r[15]);
    }

    /// <summary>Axis-aligned box from a corner (X, Y, Z) and its sizes; Empty holds nothing.</summary>
    public struct XbimRect3D
    {
        public double X, Y, Z, SizeX, SizeY, SizeZ;

        public XbimRect3D(double x, double y, double z, double sizeX, double sizeY, double sizeZ)
        {
            X = x;
            Y = y;
            Z = z;
            SizeX = sizeX;
            SizeY = sizeY;
            SizeZ = sizeZ;
        }

        public XbimRect3D(XbimPoint3D p1, XbimPoint3D p2)
            : this(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Min(p1.Z, p2.Z), Math.Abs(p2.X - p1.X), Math.Abs(p2.Y - p1.Y), Math.Abs(p2.Z - p1.Z))
        {
        }

        public static XbimRect3D Empty => new XbimRect3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);

        public bool IsEmpty => SizeX < 0;
        public XbimPoint3D Min => new XbimPoint3D(X, Y, Z);
        public XbimPoint3D Max => new XbimPoint3D(X + SizeX, Y + SizeY, Z + SizeZ);
        public XbimPoint3D Location => Min;
        public double Volume => IsEmpty ? 0 : SizeX * SizeY * SizeZ;

        public XbimPoint3D Centroid() => IsEmpty ? new XbimPoint3D() : new XbimPoint3D(X + SizeX / 2, Y + SizeY / 2, Z + SizeZ / 2);

        /// <summary>The box grown by distance on every side.</summary>
        public XbimRect3D Inflate(double distance)
        {
            return IsEmpty ? this : new XbimRect3D(X - distance, Y - distance, Z - distance, SizeX + 2 * distance, SizeY + 2 * distance, SizeZ + 2 * distance);
        }

        /// <summary>Grows this box to hold the other.</summary>
        public void Union(XbimRect3D other)
        {
            if (other.IsEmpty)
                return;
            if (IsEmpty)
            {
                this = other;
                return;
            }
            XbimPoint3D min = new XbimPoint3D(Math.Min(X, other.X), Math.Min(Y, other.Y), Math.Min(Z, other.Z));
            XbimPoint3D max = new XbimPoint3D(Math.Max(Max.X, other.Max.X), Math.Max(Max.Y, other.Max.Y), Math.Max(Max.Z, other.Max.Z));
            this = new XbimRect3D(min, max);
        }

        internal void Union(XbimPoint3D p) => Union(new XbimRect3D(p.X, p.Y, p.Z, 0, 0, 0));

        /// <summary>The box around this box's corners after the transform.</summary>
        public XbimRect3D Transform(XbimMatrix3D matrix)
        {
            if (IsEmpty)
                return this;
            XbimRect3D result = Empty;
            for (int i = 0; i < 8; i++)
                result.Union(matrix.Transform(new XbimPoint3D(X + ((i & 1) != 0 ? SizeX : 0), Y + ((i & 2) != 0 ? SizeY : 0), Z + ((i & 4) != 0 ? SizeZ : 0))));
            return result;
        }
    }

    public enum XbimGeometryRepresentationType
    {
        OpeningsAndAdditionsIncluded,
        OpeningsAndAdditionsExcluded,
        OpeningsAndAdditionsOnly,
    }

    /// <summary>One placed shape of a product, as a geometry engine produces it.</summary>
    public class XbimShapeInstance
    {
        public int IfcProductLabel { get; set; }
        public int StyleLabel { get; set; }
        public XbimGeometryRepresentationType RepresentationType { get; set; }
        public XbimMatrix3D Transformation { get; set; } = XbimMatrix3D.Identity;
        public XbimRect3D BoundingBox { get; set; } = XbimRect3D.Empty;
    }

    public interface IXbimShapeGeometryData
    {
        byte[] ShapeData { get; }
    }

    /// <summary>Tessellated geometry of a shape in the engine's binary form.</summary>
    public class XbimShapeGeometry : IXbimShapeGeometryData
    {
        public byte[] ShapeData { get; set; } = new byte[0];
    }

    /// <summary>The geometry store a geometry engine fills; without an engine it stays empty.</summary>
    public interface IGeometryStore
    {
        bool IsEmpty { get; }
    }

    /// <summary>
    /// Unlike xbim, which packs a normal into two bytes and decodes it with some loss of precision,
    /// this keeps the vector it was given unchanged.
    /// </summary>
    public struct XbimPackedNormal
    {
        public XbimPackedNormal(XbimVector3D normal)
        {
            Normal = normal;
        }

        public XbimVector3D Normal { get; }
    }

    public class XbimFaceTriangulation
    {
        public List<int> Indices { get; } = new List<int>();
        public List<XbimPackedNormal> Normals { get; } = new List<XbimPackedNormal>();
    }

    /// <summary>Triangulated shape: shared vertices and faces of index triples.</summary>
    public class XbimShapeTriangulation
    {
        public XbimShapeTriangulation(IEnumerable<XbimPoint3D> vertices, IEnumerable<XbimFaceTriangulation> faces)
        {
            Vertices = new List<XbimPoint3D>(vertices);
            Faces = new List<XbimFaceTriangulation>(faces);
        }

        public List<XbimPoint3D> Vertices { get; }
        public List<XbimFaceTriangulation> Faces { get; }

        public XbimShapeTriangulation Transform(XbimMatrix3D matrix)
        {
            var faces = new List<XbimFaceTriangulation>();
            foreach (XbimFaceTriangulation face in Faces)
            {
                var transformed = new XbimFaceTriangulation();
                transformed.Indices.AddRange(face.Indices);
                foreach (XbimPackedNormal normal in face.Normals)
                    transformed.Normals.Add(new XbimPackedNormal(matrix.Transform(normal.Normal).Normalized()));
                faces.Add(transformed);
            }
            return new XbimShapeTriangulation(Vertices.ConvertAll(matrix.Transform), faces);
        }
    }
}

namespace Xbim.Common.XbimExtensions
{
    using Xbim.Common.Geometry;

    public static class BinaryReaderExtensions
    {
        /// <summary>
        /// Reads a triangulation as the geometry engine stand-in writes it: the vertex count and
        /// the vertices (x, y, z), then the face count and per face its index count, its indices
        /// and its normal.
        /// </summary>
        public static XbimShapeTriangulation ReadShapeTriangulation(this BinaryReader reader)
        {
            // Unlike xbim's reader, which starts with a version byte and reads single-precision
            // vertices and packed normals, this reads only doubles and one plain normal per face,
            // so shape data written by the real xbim geometry engine does not parse here.
            var vertices = new List<XbimPoint3D>();
            for (int i = reader.ReadInt32(); i > 0; i--)
                vertices.Add(new XbimPoint3D(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble()));
            var faces = new List<XbimFaceTriangulation>();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                var face = new XbimFaceTriangulation();
                for (int j = reader.ReadInt32(); j > 0; j--)
                    face.Indices.Add(reader.ReadInt32());
                face.Normals.Add(new XbimPackedNormal(new XbimVector3D(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble())));
                faces.Add(face);
            }
            return new XbimShapeTriangulation(vertices, faces);
        }
    }
}

namespace Xbim.Common.ExpressValidation
{
    /// <summary>Raised when a STEP record does not fit the schema's entity definition.</summary>
    public class XbimSchemaException : Exception
    {
        public XbimSchemaException(string message) : base(message)
        {
        }
    }
}
