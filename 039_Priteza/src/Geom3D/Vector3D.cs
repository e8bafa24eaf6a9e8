using System;
using System.Diagnostics;
using Priteza.Geom2D;

namespace Priteza.Geom3D
{
    /// <summary>
    /// Representation of 3D vector (double precision).
    /// </summary>
    [Serializable]
    [DebuggerDisplay("({X.ToString(\"F2\")},{Y.ToString(\"F2\")},{Z.ToString(\"F2\")})")]
    public struct Vector3D
    {
        public static readonly Vector3D Zero = new Vector3D();
        public static readonly Vector3D OrtX = new Vector3D(1, 0, 0);
        public static readonly Vector3D OrtY = new Vector3D(0, 1, 0);
        public static readonly Vector3D OrtZ = new Vector3D(0, 0, 1);
        public static readonly Vector3D NaN = new Vector3D(double.NaN, double.NaN, double.NaN);

        /// <summary>
        /// Tolerance used by Normal to decide that a component counts as zero.
        /// </summary>
        public const double EPSELON = 0.00001;

        private double m_x;
        private double m_y;
        private double m_z;

        /// <summary>
        /// Checks that vector components are NaN
        /// </summary>
        public static bool IsNaN(Vector3D p)
        {
            return double.IsNaN(p.X) || double.IsNaN(p.Y) || double.IsNaN(p.Z);
        }

        /// <summary>
        /// Cross product of the two vectors.
        /// </summary>
        public static Vector3D Cross(Vector3D v1, Vector3D v2)
        {
            return v1.VectorProduct(v2);
        }

        /// <summary>
        /// Checks that the two vectors are equal componentwise within epsilon.
        /// </summary>
        public static bool AreVectorsEqual(Vector3D v1, Vector3D v2, double epsilon)
        {
            return v1.Equals(v2, epsilon);
        }

        /// <summary>
        /// X coordinate.
        /// </summary>
        public double X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        /// <summary>
        /// Y coordinate.
        /// </summary>
        public double Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        /// <summary>
        /// Z coordinate.
        /// </summary>
        public double Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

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
        /// Vector constructor
        /// </summary>
        public Vector3D(double x, double y, double z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        /// <summary>
        /// Vector copy constructor
        /// </summary>
        public Vector3D(Vector3D v)
            : this(v.X, v.Y, v.Z)
        { }

        /// <summary>
        /// Vector from the origin to the point
        /// </summary>
        public Vector3D(Point3D p)
            : this(p.X, p.Y, p.Z)
        { }

        public Vector3D(Vector3DF v)
            : this(v.X, v.Y, v.Z)
        { }

        public Vector3D(Point3DF p)
            : this(p.X, p.Y, p.Z)
        { }

        /// <summary>
        /// Vector from a 2D vector (X, Y) and a Z component.
        /// </summary>
        public Vector3D(Vector2D v, double z)
            : this(v.X, v.Y, z)
        { }

        /// <summary>
        /// Creates a vector connecting the two points
        /// </summary>
        /// <param name="p1">start point</param>
        /// <param name="p2">end point</param>
        public Vector3D(Point3D p1, Point3D p2)
            : this(p2.X - p1.X, p2.Y - p1.Y, p2.Z - p1.Z) { }

        /// <summary>
        /// Creates a new Point3D from this vector
        /// </summary>
        public Point3D GetPoint()
        {
            return new Point3D(X, Y, Z);
        }

        public static Vector3D operator +(Vector3D v1, Vector3D v2)
        {
            return new Vector3D(v1.X + v2.X, v1.Y + v2.Y, v1.Z + v2.Z);
        }

        public static Vector3D operator -(Vector3D v1, Vector3D v2)
        {
            return new Vector3D(v1.X - v2.X, v1.Y - v2.Y, v1.Z - v2.Z);
        }

        public static Vector3D operator -(Vector3D v)
        {
            return new Vector3D(-v.X, -v.Y, -v.Z);
        }

        /// <summary>
        /// Dot product operator
        /// </summary>
        public static double operator *(Vector3D v1, Vector3D v2)
        {
            return v1.X * v2.X + v1.Y * v2.Y + v1.Z * v2.Z;
        }

        public static Vector3D operator *(Vector3D v, double value)
        {
            return new Vector3D(v.X * value, v.Y * value, v.Z * value);
        }

        public static Vector3D operator *(double value, Vector3D v)
        {
            return new Vector3D(v.X * value, v.Y * value, v.Z * value);
        }

        public static Vector3D operator /(Vector3D v, double value)
        {
            return new Vector3D(v.X / value, v.Y / value, v.Z / value);
        }

        /// <summary>
        /// Calculates the vector product (cross product) of this and the specified vector.
        /// </summary>
        public Vector3D VectorProduct(Vector3D v)
        {
            return new Vector3D(Y * v.Z - Z * v.Y, -(X * v.Z - Z * v.X), X * v.Y - Y * v.X);
        }

        /// <summary>
        /// Squared length of vector
        /// </summary>
        public double LengthSqr()
        {
            return X * X + Y * Y + Z * Z;
        }

        /// <summary>
        /// Length of the vector
        /// </summary>
        public double Length()
        {
            return Math.Sqrt(LengthSqr());
        }

        /// <summary>
        /// Returns true if the vector is the zero-vector
        /// </summary>
        public bool IsZero()
        {
            return (X == 0) && (Y == 0) && (Z == 0);
        }

        /// <summary>
        /// Checks that vector components are relative close to zero
        /// </summary>
        public bool IsZero(double epsilon)
        {
            return (Math.Abs(X) < epsilon) && (Math.Abs(Y) < epsilon) && (Math.Abs(Z) < epsilon);
        }

        /// <summary>
        /// Returns true is this vector is colinear with the given vector
        /// </summary>
        public bool IsColinear(Vector3D v)
        {
            return VectorProduct(v).IsZero();
        }

        /// <summary>
        /// Checks if this vector is colinear to a specific vector with epsilon
        /// </summary>
        public bool IsColinear(Vector3D vector, double epsilon)
        {
            return VectorProduct(vector).IsZero(epsilon);
        }

        /// <summary>
        /// Returns a unit vector perpendicular to this one.
        /// </summary>
        public Vector3D Normal()
        {
            Vector3D normal;
            if (Math.Abs(X) < EPSELON && Math.Abs(Y) < EPSELON)
            {
                normal = new Vector3D(1.0, 1.0, 0);
            }
            else if (Math.Abs(X) < EPSELON && Math.Abs(Z) < EPSELON)
            {
                normal = new Vector3D(1.0, 0, 1.0);
            }
            else if (Math.Abs(Y) < EPSELON && Math.Abs(Z) < EPSELON)
            {
                normal = new Vector3D(0, 1.0, 1.0);
            }
            else
            {
                normal = new Vector3D(Y * Z, -2 * X * Z, X * Y);
            }
            normal.Normalize();

            return normal;
        }

        /// <summary>
        /// Builds orts around this orth
        /// </summary>
        public void BuildOrts(out Vector3D ortX, out Vector3D ortY)
        {
            ortX = Normal();
            ortY = VectorProduct(ortX);
        }

        /// <summary>
        /// Normalizes vector; a zero or NaN length leaves it unchanged and gives false.
        /// </summary>
        public bool Normalize()
        {
            double length = Length();
            if ((length == 0) || double.IsNaN(length)) return false;
            this = this / length;

            return true;
        }

        public static bool operator ==(Vector3D v1, Vector3D v2)
        {
            return (v1.X == v2.X) && (v1.Y == v2.Y) && (v1.Z == v2.Z);
        }

        public static bool operator !=(Vector3D v1, Vector3D v2)
        {
            return (v1.X != v2.X) || (v1.Y != v2.Y) || (v1.Z != v2.Z);
        }

        public override bool Equals(object o)
        {
            return o is Vector3D && this == (Vector3D)o;
        }

        /// <summary>
        /// Checks that vector are relative close to each other
        /// </summary>
        public bool Equals(Vector3D p, double epsilon)
        {
            return (Math.Abs(X - p.X) <= epsilon) && (Math.Abs(Y - p.Y) <= epsilon) && (Math.Abs(Z - p.Z) <= epsilon);
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() + Y.GetHashCode() * 2 + Z.GetHashCode() * 3;
        }

        public override string ToString()
        {
            return "(" + X + "; " + Y + "; " + Z + ")";
        }

        /// <summary>
        /// componentwise multiplication
        /// </summary>
        public Vector3D Multiply(Vector3D v)
        {
            return new Vector3D(X * v.X, Y * v.Y, Z * v.Z);
        }

        /// <summary>
        /// Angle in radians between this and a vector, in [0, pi]; negative when the turn from
        /// this to v is clockwise seen from above (the Z component of their cross product is
        /// negative).
        /// </summary>
        public double GetAngle(Vector3D v)
        {
            Vector3D nv1 = this;
            nv1.Normalize();
            Vector3D nv2 = v;
            nv2.Normalize();

            double distanceSqr = nv1.GetPoint().DistanceSqr(nv2.GetPoint());
            // Unit vectors this close point the same way, or opposite ways.
            if (distanceSqr < 0.000001)
                return 0;
            if (distanceSqr > 3.999999)
                return Math.PI;

            Vector3D cross = nv1.VectorProduct(nv2);
            double angle = Math.Atan2(cross.Length(), nv1 * nv2);
            return cross.Z < 0 ? -angle : angle;
        }
    }
}
