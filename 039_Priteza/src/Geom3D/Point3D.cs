using System;
using System.Diagnostics;
using Priteza.Geom2D;

namespace Priteza.Geom3D
{
    /// <summary>
    /// Representation of a point in 3D space given by X, Y and Z components (double precision).
    /// </summary>
    [Serializable]
    [DebuggerDisplay("({X.ToString(\"F2\")},{Y.ToString(\"F2\")},{Z.ToString(\"F2\")})")]
    public struct Point3D
    {
        /// <summary>
        /// Point3D.Zero represents the zero coordinates
        /// </summary>
        public static readonly Point3D Zero = new Point3D();

        /// <summary>
        /// Point3D.NaN used as the "not valid point" marker.
        /// </summary>
        public static readonly Point3D NaN = new Point3D(double.NaN, double.NaN, double.NaN);

        private double m_x;
        private double m_y;
        private double m_z;

        /// <summary>
        /// Checks if the point is NaN (if any component is NaN).
        /// </summary>
        public static bool IsNaN(Point3D p)
        {
            return double.IsNaN(p.X) || double.IsNaN(p.Y) || double.IsNaN(p.Z);
        }

        /// <summary>
        /// Checks if the point is NaN (if any component is NaN).
        /// </summary>
        public bool IsNaN()
        {
            return IsNaN(this);
        }

        /// <summary>
        /// Returns the point in the middle between the two points.
        /// </summary>
        public static Point3D GetCenterPoint(Point3D p1, Point3D p2)
        {
            return new Point3D((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2, (p1.Z + p2.Z) / 2);
        }

        /// <summary>
        /// X coordinate
        /// </summary>
        public double X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        /// <summary>
        /// Y coordinate
        /// </summary>
        public double Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        /// <summary>
        /// Z coordinate
        /// </summary>
        public double Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

        /// <summary>
        /// Gets or sets componet by index.
        /// </summary>
        /// <param name="index">Index (Min 0, Max 2)</param>
        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return X;
                    case 1: return Y;
                    case 2: return Z;
                    default: throw new IndexOutOfRangeException("index out of range : " + index);
                }
            }
            set
            {
                switch (index)
                {
                    case 0:
                        X = value; break;
                    case 1:
                        Y = value; break;
                    case 2:
                        Z = value; break;
                    default: throw new IndexOutOfRangeException("index out of range : " + index);
                }
            }
        }

        /// <summary>
        /// Creates a point from three coordinates.
        /// </summary>
        public Point3D(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        /// <summary>
        /// Creates a copy of point
        /// </summary>
        public Point3D(Point3D p)
            : this(p.X, p.Y, p.Z)
        {
        }

        /// <summary>
        /// Creates a point from its single precision form.
        /// </summary>
        public Point3D(Point3DF p)
            : this(p.X, p.Y, p.Z)
        {
        }

        /// <summary>
        /// Creates a point from a 2D point (X, Y) and a height (Z).
        /// </summary>
        public Point3D(Point2D p, double z)
            : this(p.X, p.Y, z)
        {
        }

        /// <summary>
        /// Gets the corresponding vector (from the origin to this point).
        /// </summary>
        public Vector3D GetVector()
        {
            return new Vector3D(X, Y, Z);
        }

        /// <summary>
        /// Drops Z: the projection of the point onto the XY plane.
        /// </summary>
        public Point2D ToPointXY()
        {
            return new Point2D(X, Y);
        }

        /// <summary>
        /// Projects a 3D point to a 2D point using the given axes of the 2D coordinate system.
        /// </summary>
        public Point2D Project(Vector3D ortX, Vector3D ortY)
        {
            return new Point2D(GetVector() * ortX, GetVector() * ortY);
        }

        /// <summary>
        /// Calculates the squared distance between the two points.
        /// </summary>
        public double DistanceSqr(Point3D p)
        {
            double xd = X - p.X;
            double yd = Y - p.Y;
            double zd = Z - p.Z;
            return xd * xd + yd * yd + zd * zd;
        }

        /// <summary>
        /// Calculates the distance between the two points.
        /// </summary>
        public double Distance(Point3D p)
        {
            return Math.Sqrt(DistanceSqr(p));
        }

        /// <summary>
        /// Adds a vector to a point.
        /// </summary>
        public static Point3D operator +(Point3D p, Vector3D v)
        {
            return new Point3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        }

        /// <summary>
        /// Subtracts a vector from a point.
        /// </summary>
        public static Point3D operator -(Point3D p, Vector3D v)
        {
            return new Point3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        }

        /// <summary>
        /// Subtract one point from another and returns the resulting vector.
        /// </summary>
        /// <returns>Vector pointing from <paramref name="p2"/> to <paramref name="p1"/>.</returns>
        public static Vector3D operator -(Point3D p1, Point3D p2)
        {
            return new Vector3D(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);
        }

        /// <summary>
        /// Subtracts a point from a vector componentwise, giving a vector.
        /// </summary>
        public static Vector3D operator -(Vector3D v, Point3D p)
        {
            return new Vector3D(v.X - p.X, v.Y - p.Y, v.Z - p.Z);
        }

        /// <summary>
        /// Checks if the two points are equal
        /// </summary>
        public static bool operator ==(Point3D p1, Point3D p2)
        {
            return p1.X == p2.X && p1.Y == p2.Y && p1.Z == p2.Z;
        }

        /// <summary>
        /// Checks if the two points are not equal
        /// </summary>
        public static bool operator !=(Point3D p1, Point3D p2)
        {
            return p1.X != p2.X || p1.Y != p2.Y || p1.Z != p2.Z;
        }

        /// <summary>
        /// standard override for equality test (same as the == operator)
        /// </summary>
        public override bool Equals(object o)
        {
            return o is Point3D && this == (Point3D)o;
        }

        /// <summary>
        /// Checks if the point p is relatively close to this point (per component).
        /// </summary>
        public bool Equals(Point3D p, double epsilon)
        {
            return (Math.Abs(X - p.X) <= epsilon) && (Math.Abs(Y - p.Y) <= epsilon) && (Math.Abs(Z - p.Z) <= epsilon);
        }

        /// <summary>
        /// returns the hash of this point
        /// </summary>
        public override int GetHashCode()
        {
            return ((unchecked(17 * 23) + X.GetHashCode()) * 23 + Y.GetHashCode()) * 23 + Z.GetHashCode();
        }

        /// <summary>
        /// Override ToString
        /// </summary>
        public override string ToString()
        {
            return "(" + X + "; " + Y + "; " + Z + ")";
        }
    }
}
