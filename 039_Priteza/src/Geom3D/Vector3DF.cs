using System;
using System.Diagnostics;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom3D
{
    /// <summary>
    /// Representation of 3D vector using floats
    /// </summary>
    [Serializable]
    [DebuggerDisplay("({X.ToString(\"F2\")},{Y.ToString(\"F2\")},{Z.ToString(\"F2\")})")]
    public struct Vector3DF
    {
        public static readonly Vector3DF Zero = new Vector3DF();
        public static readonly Vector3DF OrtX = new Vector3DF(1, 0, 0);
        public static readonly Vector3DF OrtY = new Vector3DF(0, 1, 0);
        public static readonly Vector3DF OrtZ = new Vector3DF(0, 0, 1);
        public static readonly Vector3DF NaN = new Vector3DF(float.NaN, float.NaN, float.NaN);

        /// <summary>
        /// Tolerance used by Normal to decide that a component counts as zero.
        /// </summary>
        public const float EPSELON = 0.00001f;

        private float m_x;
        private float m_y;
        private float m_z;


        /// <summary>
        /// Checks that vector components are NaN
        /// </summary>
        public static bool IsNaN(Vector3DF p)
        {
            return float.IsNaN(p.X) || float.IsNaN(p.Y) || float.IsNaN(p.Z);
        }

        /// <summary>
        /// X coordinate.
        /// </summary>
        public float X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        /// <summary>
        /// Y coordinate.
        /// </summary>
        public float Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        /// <summary>
        /// Z coordinate.
        /// </summary>
        public float Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

        public float this[int index]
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
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="z">Z coordinate</param>
        public Vector3DF(float x, float y, float z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }


        /// <summary>
        /// Vector copy constructor
        /// </summary>
        public Vector3DF(Vector3DF v)
            : this(v.X, v.Y, v.Z)
        { }

        /// <summary>
        /// Vector constructor using Point
        /// </summary>
        public Vector3DF(Point3DF p)
            : this(p.X, p.Y, p.Z)
        { }

        public Vector3DF(Vector3D p)
            : this((float)p.X, (float)p.Y, (float)p.Z)
        { }


        /// <summary>
        /// Creates a vector connecting the two points
        /// </summary>
        /// <param name="p1">start point</param>
        /// <param name="p2">end point</param>        
        public Vector3DF(Point3DF p1, Point3DF p2)
            : this(p2.X - p1.X, p2.Y - p1.Y, p2.Z - p1.Z) { }


        /// <summary>
        /// Creates a new Point3D from this vector
        /// </summary>
        public Point3D GetPoint()
        {
            return new Point3D(X, Y, Z);
        }


        /// <summary>
        /// Sum operator for vectors
        /// </summary>        
        public static Vector3DF operator +(Vector3DF v1, Vector3DF v2)
        {
            return new Vector3DF(v1.X + v2.X, v1.Y + v2.Y, v1.Z + v2.Z);
        }


        /// <summary>
        /// Subtraction operator for vectors
        /// </summary>        
        public static Vector3DF operator -(Vector3DF v1, Vector3DF v2)
        {
            return new Vector3DF(v1.X - v2.X, v1.Y - v2.Y, v1.Z - v2.Z);
        }

        /// <summary>
        /// Changes vector direction
        /// </summary>       
        public static Vector3DF operator -(Vector3DF v)
        {
            return new Vector3DF(-v.X, -v.Y, -v.Z);
        }


        /// <summary>
        /// Dot product operator
        /// </summary>
        public static float operator *(Vector3DF v1, Vector3DF v2)
        {
            return v1.X * v2.X + v1.Y * v2.Y + v1.Z * v2.Z;
        }


        /// <summary>
        /// Scale operator
        /// </summary>       
        public static Vector3DF operator *(Vector3DF v, float value)
        {
            return new Vector3DF(v.X * value, v.Y * value, v.Z * value);
        }


        /// <summary>
        /// Scale operator
        /// </summary>        
        public static Vector3DF operator /(Vector3DF v, float value)
        {
            return new Vector3DF(v.X / value, v.Y / value, v.Z / value);
        }


        /// <summary>
        /// Calculates the vector product (cross product) of this and the specified vector.
        /// 
        /// v1 (x1,y1,z1) v v2 (x2,y2,z2) 
        /// 
        /// Result vector is orthogonal to both original vectors with length parallelepiped's effective area
        /// </summary>        
        public Vector3DF VectorProduct(Vector3DF v)
        {
            // Standard cross product; for OrtX and OrtY it gives OrtZ, and swapping the operands
            // negates the result.
            return new Vector3DF(Y * v.Z - Z * v.Y, -(X * v.Z - Z * v.X), X * v.Y - Y * v.X);
        }


        /// <summary>
        /// Squared length of vector
        /// </summary>        
        public float LengthSqr()
        {
            return X * X + Y * Y + Z * Z;
        }


        /// <summary>
        /// Length of the vector
        /// </summary>        
        public float Length()
        {
            return (float)Math.Sqrt(LengthSqr());
        }


        /// <summary>
        /// Returns true if the vector is the zero-vector
        /// </summary>
        /// <returns></returns>
        public bool IsZero()
        {
            // Exact comparison; use the epsilon overload for computed results.
            return (X == 0) && (Y == 0) && (Z == 0);
        }

        /// <summary>
        /// Checks that vector components are relative close to zero
        /// </summary>
        public bool IsZero(float epsilon)
        {
            return (Math.Abs(X) < epsilon) && (Math.Abs(Y) < epsilon) && (Math.Abs(Z) < epsilon);
        }

        /// <summary>
        /// Returns true is this vector is colinear with the given vector in 3D Cartesian space
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public bool IsColinear(Vector3DF v)
        {
            // Exact test: rounding in the cross product can make nearly parallel vectors report as
            // not colinear.
            return VectorProduct(v).IsZero();
        }

        /// <summary>
        /// Returns a normal vector
        /// </summary>        
        public Vector3DF Normal()
        {
            Vector3DF normal;
            // When two components are near zero the vector lies close to an axis, and a fixed
            // vector orthogonal to that axis is used instead of the general formula, which would
            // collapse to zero there.
            if (Math.Abs(X) < Vector3DF.EPSELON && Math.Abs(Y) < Vector3DF.EPSELON)
            {
                normal = new Vector3DF(1.0f, 1.0f, 0);
            }
            else if (Math.Abs(X) < Vector3DF.EPSELON && Math.Abs(Z) < Vector3DF.EPSELON)
            {
                normal = new Vector3DF(1.0f, 0, 1.0f);
            }
            else if (Math.Abs(Y) < Vector3DF.EPSELON && Math.Abs(Z) < Vector3DF.EPSELON)
            {
                normal = new Vector3DF(0, 1.0f, 1.0f);
            }
            else
            {
                // The dot product with this vector is XYZ - 2XYZ + XYZ = 0, so the result is
                // perpendicular; for (1,1,1) it is (1,-2,1).
                normal = new Vector3DF(Y * Z, -2 * X * Z, X * Y);
            }
            // Leaves a unit vector, or the unnormalized value if its length is zero or NaN.
            normal.Normalize();

            return normal;
        }

        /// <summary>
        /// Builds orts around this orth
        /// </summary>
        /// <returns></returns>
        public void BuildOrts(out Vector3DF ortX, out Vector3DF ortY)
        {
            ortX = Normal();
            // The cross product with a perpendicular unit ortX has unit length only when this
            // vector itself is unit length.
            ortY = VectorProduct(ortX);
        }


        /// <summary>
        /// Normalizes vector
        /// </summary>        
        public bool Normalize()
        {
            float length = Length();
            // Zero or NaN length leaves the vector unchanged and returns false, avoiding division
            // by zero.
            if ((length == 0) || float.IsNaN(length)) return false;
            // Assigning to this is allowed because this is a struct, so the change applies only to
            // the variable the call is made on.
            this = this / length;

            return true;
        }


        /// <summary>
        /// Equality operator
        /// </summary>        
        public static bool operator ==(Vector3DF v1, Vector3DF v2)
        {
            return (v1.X == v2.X) && (v1.Y == v2.Y) && (v1.Z == v2.Z);
        }


        /// <summary>
        /// Comparison operator
        /// </summary>        
        public static bool operator !=(Vector3DF v1, Vector3DF v2)
        {
            return (v1.X != v2.X) || (v1.Y != v2.Y) || (v1.Z != v2.Z);
        }


        /// <summary>
        /// Just another scale operator :)
        /// </summary>        
        public static Vector3DF operator *(float value, Vector3DF v)
        {
            return new Vector3DF(v.X * value, v.Y * value, v.Z * value);
        }


        /// <summary>
        /// Standard override for equality
        /// </summary>
        public override bool Equals(object o)
        {
            Boolean result;

            if (o is Vector3DF)
            {
                result = this == (Vector3DF)o;
            }
            else
            {
                result = false;
            }

            return result;
        }


        /// <summary>
        /// Checks that vector are relative close to each other
        /// </summary>
        public bool Equals(Vector3DF p, float epsilon)
        {
            return (Math.Abs(X - p.X) <= epsilon) && (Math.Abs(Y - p.Y) <= epsilon) && (Math.Abs(Z - p.Z) <= epsilon);
        }


        /// <summary>
        /// Hash code
        /// </summary>
        public override int GetHashCode()
        {
            // Weights 1, 2 and 3 make permuted components usually hash differently.
            return X.GetHashCode() + Y.GetHashCode() * 2 + Z.GetHashCode() * 3;
        }


        /// <summary>
        /// Override ToString()
        /// </summary>
        public override string ToString()
        {
            return "(" + X + "; " + Y + "; " + Z + ")";
        }

        /// <summary>
        /// Checks if this vector is colinear to a specific vector with epsilon
        /// </summary>
        public bool IsColinear(Vector3DF vector, float epsilon)
        {
            return VectorProduct(vector).IsZero(epsilon);
        }


        /// <summary>
        /// componentwise multiplication
        /// </summary>       
        public Vector3DF Multiply(Vector3DF v)
        {
            return new Vector3DF(X * v.X, Y * v.Y, Z * v.Z);
        }

        /// <summary>
        /// Calculates the angle between this and a vector.
        /// </summary>
        /// <returns>Angle in radians</returns>
        public double GetAngle(Vector3DF v)
        {
            Vector3DF nv1 = this;
            // Copies are normalized so the operands are untouched; a zero vector stays zero and
            // its angle is undefined.
            nv1.Normalize();
            Vector3DF nv2 = v;
            nv2.Normalize();

            Point3D p1 = new Point3D(nv1.X, nv1.Y, nv1.Z);
            Point3D p2 = new Point3D(nv2.X, nv2.Y, nv2.Z);

            // For unit vectors a squared chord below 1e-6 means they point in nearly the same
            // direction.
            if (p1.DistanceSqr(p2) < 0.000001)
                return 0;

            // A squared chord near 4 means a chord of length 2 between unit vectors, so they point
            // in opposite directions, and the plane below would be degenerate.
            if (p1.DistanceSqr(p2) > 3.999999)
                return Math.PI;
                
            Plane plane = new Plane(Point3D.Zero, p1, p2);

            // Flipping OrtY when the normal points down keeps the 2D orientation consistent for
            // the angle measurement.
            if (plane.Normal.Z < 0)
                plane.OrtY = -plane.OrtY;

            Priteza.Geom2D.Point2D tP1 = plane.Project(p1);
            Priteza.Geom2D.Point2D tP2 = plane.Project(p2);

            Priteza.Geom2D.Vector2D tV1 = new Geom2D.Vector2D(tP1.X, tP1.Y);
            Priteza.Geom2D.Vector2D tV2 = new Geom2D.Vector2D(tP2.X, tP2.Y);

            return tV2.GetAngle(tV1);
        }
    }
}
