using System;
using System.Linq;
using System.Diagnostics;

namespace Priteza.Geom3D
{
    /// <summary>
    /// Representation of a point in 3D space given by X, Y and Z components.
    /// Impemented with singles
    /// </summary>
    [Serializable]
    [DebuggerDisplay("({X.ToString(\"F2\")},{Y.ToString(\"F2\")},{Z.ToString(\"F2\")})")]
    public struct Point3DF
    {
        /// <summary>
        /// Point3DF.Zero represents the zero coordinates
        /// </summary>
        public static readonly Point3DF Zero = new Point3DF();
        /// <summary>
        /// Point3DF.NaN used as the "not valid point" marker.
        /// </summary>
        public static readonly Point3DF NaN = new Point3DF(float.NaN, float.NaN, float.NaN);

        /// <summary>
        /// Components are kept in backing fields so the indexer and the properties share one
        /// storage; the default value is the origin, which is why Zero needs no arguments.
        /// </summary>
        private float m_x;
        private float m_y;
        private float m_z;


        /// <summary>
        /// Checks if the point is NaN (if any (single) component is NaN).
        /// </summary>
        public static bool IsNaN(Point3DF p)
        {
            // A single NaN component is enough to mark the whole point invalid, matching how NaN
            // is built with all three set.
            return float.IsNaN(p.X) || float.IsNaN(p.Y) || float.IsNaN(p.Z);
        }
        /// <summary>
        /// Checks if the point is NaN (if any (single) component is NaN).
        /// </summary>
        public bool IsNaN()
        {
            return IsNaN(this);
        }

        /// <summary>
        /// X coordinate
        /// </summary>
        public float X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        /// <summary>
        /// Y coordinate
        /// </summary>
        public float Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        /// <summary>
        /// Z coordinate
        /// </summary>
        public float Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

        /// <summary>
        /// Gets or sets componet by index.
        /// </summary>
        /// <param name="index">Index (Min 0, Max 2)</param>
        public float this[int index]
        {
            get
            {
                // Only 0, 1 and 2 are valid, mapping to X, Y and Z in that order; any other index
                // throws rather than wrapping.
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
        /// Creates a point from three floats.
        /// </summary>
        /// <param name="x">X component.</param>
        /// <param name="y">Y component.</param>
        /// <param name="z">Z component.</param>
        public Point3DF(float x, float y, float z)
        {
            this.m_x = x;
            this.m_y = y;
            this.m_z = z;
        }


        /// <summary>
        /// Creates a point from double coordinates, narrowed to floats.
        /// </summary>
        public Point3DF(double x, double y, double z)
            : this((float)x, (float)y, (float)z)
        {
        }

        /// <summary>
        /// Creates a copy of point
        /// </summary>
        public Point3DF(Point3DF p)
            : this(p.X, p.Y, p.Z)
        {

        }

        /// <summary>
        /// Narrowing from double to float loses precision, so a round trip back to Point3D may not
        /// give the original value.
        /// </summary>
        public Point3DF(Point3D p) : this((float)p.X, (float)p.Y, (float)p.Z) { }

        /// <summary>
        /// Gets the corresponding vector.
        /// </summary>
        public Vector3D GetVector()
        {
            // The result is a double-precision Vector3D, so arithmetic on it leaves the float
            // type.
            return new Vector3D(X, Y, Z);
        }

        /// <summary>
        /// Adds a vector to a point.
        /// </summary>
        /// <param name="p">Original point.</param>
        /// <param name="v">Vector to be added.</param>
        /// <returns>The new point.</returns>
        public static Point3DF operator +(Point3DF p, Vector3DF v)
        {
            return new Point3DF(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        }


        /// <summary>
        /// Subtract a vector to a point.
        /// </summary>
        /// <param name="p">Original point.</param>
        /// <param name="v">Vector to be subtracted.</param>
        /// <returns>The new point.</returns>
        public static Point3DF operator -(Point3DF p, Vector3DF v)
        {
            return new Point3DF(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        }

        /// <summary>
        /// Subtract one point from another  and returns the resulting vector.
        /// </summary>
        /// <param name="p1">First point.</param>
        /// <param name="p2">Second point.</param>
        /// <returns>Vector pointing from <paramref name="p2"/> to <paramref name="p1"/>.</returns>
        public static Vector3D operator -(Point3DF p1, Point3DF p2)
        {
            // The difference is returned as a double-precision Vector3D, not a Vector3DF, so
            // callers mixing the two types get doubles.
            return new Vector3D(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);
        }


        /// <summary>
        /// Componentwise multiplication.
        /// </summary>
        public static Point3DF operator *(Point3DF p1, Point3DF p2)
        {
            return new Point3DF(p1.X * p2.X, p1.Y * p2.Y, p1.Z * p2.Z);
        }


    
        /// <summary>
        /// Subtracts a point from a vector componentwise, giving a vector.
        /// </summary>
        public static Vector3D operator -(Vector3D v, Point3DF p)
        {
            return new Vector3D(v.X - p.X, v.Y - p.Y, v.Z - p.Z);
        }


        /// <summary>
        /// Projects a 3D point to a 2D point using the given projection normal
        /// </summary>
        /// <param name="ortX">The X axis of the 2D coordinate system after projection</param>
        /// <param name="ortY">The Y axis of the 2D coordinate system after projection.</param>
        /// <returns></returns>
        public Priteza.Geom2D.Point2D Project(Vector3D ortX, Vector3D ortY)
        {
            // Each coordinate is the dot product with an axis, so the axes should be unit length
            // and orthogonal for distances to be preserved.
            return new Geom2D.Point2D(
                      GetVector() * ortX,  // Dot product to X axis on the projection plane
                      GetVector() * ortY); // Dot product to Y axis on the projection plane
        }


        /// <summary>
        /// Calculates the squared distance between the two points.
        /// </summary>
        /// <param name="p"></param>
        public float DistanceSqr(Point3DF p)
        {
            float xd = X - p.X;
            float yd = Y - p.Y;
            float zd = Z - p.Z;

            // Skipping the square root keeps this cheap for comparisons; for points (0,0,0) and
            // (1,2,2) it gives 9.
            return xd * xd + yd * yd + zd * zd;
        }

        /// <summary>
        /// Calculates the distance between the two points.
        /// 
        /// Distance in 3D is sqrt( (x1-x2)^2 + (y1-y2)^2 + (z1-z2)^2 )
        /// </summary>
        /// 
        public float Distance(Point3DF p)
        {
            return (float)Math.Sqrt(DistanceSqr(p));
        }


        /// <summary>
        /// Checks if the two points are equal
        /// </summary>
        public static bool operator ==(Point3DF p1, Point3DF p2)
        {
            // Exact float comparison: a NaN component makes two points unequal even to themselves,
            // so Point3DF.NaN == Point3DF.NaN is false.
            return (p1.X == p2.X && p1.Y == p2.Y && p1.Z == p2.Z);
        }

        /// <summary>
        /// Checks if the two points are not equal
        /// </summary>
        public static bool operator !=(Point3DF p1, Point3DF p2)
        {
            // Written as the exact negation of ==, so NaN points always compare as not equal.
            return (p1.X != p2.X || p1.Y != p2.Y || p1.Z != p2.Z);
        }

        /// <summary>
        /// standard override for equality test (same as the == operator)
        /// </summary>
        public override bool Equals(object o)
        {
            Boolean result = false;

            // Any boxed value of another type, including a Point3D with the same coordinates, is
            // reported as not equal.
            if (o is Point3DF)
            {
                result = this == (Point3DF)o;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Checks if the point p is relatively close to this point.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool Equals(Point3DF p, float epsilon)
        {
            // Each axis is checked separately, so this is a box test, not a distance test; (0,0,0)
            // and (e,e,e) are equal here although their distance is e times the square root of 3.
            return (Math.Abs(X - p.X) <= epsilon) && (Math.Abs(Y - p.Y) <= epsilon) && (Math.Abs(Z - p.Z) <= epsilon);
        }

        /// <summary>
        /// returns the hash of this point
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the three component hashes with multiplier 23 so that swapping coordinates
            // normally changes the hash.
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
