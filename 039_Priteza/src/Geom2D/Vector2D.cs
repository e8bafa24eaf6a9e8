/*
 * Mutable 2D vector struct used across the geometry code. * between two vectors is the dot
 * product, and Normal() rotates by −90° ((1,0) becomes (0,-1)), so "normal · v" in other code is a
 * 2D cross product. Scalar operators, Normalize and Rotate build new values. Equality via ==, !=
 * and Equals(object) is exact, with tolerant checks offered separately.
 */
using System;
using System.Drawing.Design;

namespace Priteza.Geom2D
{
    [Serializable]
    public struct Vector2D
    {
        /// <summary>
        /// Same as default(Vector2D): both components 0.
        /// </summary>
        public static readonly Vector2D Zero = new Vector2D();

        public static readonly Vector2D OrtX = new Vector2D(1, 0);

        public static readonly Vector2D OrtY = new Vector2D(0, 1);

        /// <summary>
        /// Sentinel for "no vector"; since == is exact and NaN never equals NaN, test it with IsNaN
        /// instead of ==.
        /// </summary>
        public static readonly Vector2D NaN = new Vector2D(double.NaN, double.NaN);

        /// <summary>
        /// Является ли вектор NaN
        /// </summary>
        public static bool IsNaN(Vector2D p)
        {
            return double.IsNaN(p.X) || double.IsNaN(p.Y);
        }

        /// <summary>
        /// Является ли вектор NaN
        /// </summary>
        public bool IsNaN()
        {
            return double.IsNaN(X) || double.IsNaN(Y);
        }

        private double m_x;

        private double m_y;

        public double X
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }

        public double Y
        {
            get
            {
                return m_y;
            }
            set
            {
                m_y = value;
            }
        }

        /// <summary>
        /// Index 0 is X and index 1 is Y; any other index throws IndexOutOfRangeException.
        /// </summary>
        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return X;
                    case 1:
                        return Y;
                    default:
                        throw new IndexOutOfRangeException("index out of range : " + index);
                }
            }
            set
            {
                switch (index)
                {
                    case 0:
                        X = value;
                        return;
                    case 1:
                        Y = value;
                        return;
                    default:
                        throw new IndexOutOfRangeException("index out of range : " + index);
                }
            }
        }

        public Vector2D(double x, double y)
        {
            m_x = x;
            m_y = y;
        }

        public Vector2D(Vector2D v)
            : this(v.X, v.Y)
        {
        }

        /// <summary>
        /// Points from p1 to p2.
        /// </summary>
        public Vector2D(Point2D p1, Point2D p2)
            : this(p2.X - p1.X, p2.Y - p1.Y)
        {
        }

        public Point2D GetPoint()
        {
            return new Point2D(X, Y);
        }

        public static Vector2D operator +(Vector2D v1, Vector2D v2)
        {
            return new Vector2D(v1.X + v2.X, v1.Y + v2.Y);
        }

        public static Vector2D operator -(Vector2D v)
        {
            return new Vector2D(-v.X, -v.Y);
        }

        public static Vector2D operator -(Vector2D v1, Vector2D v2)
        {
            return new Vector2D(v1.X - v2.X, v1.Y - v2.Y);
        }

        public static double operator *(Vector2D v1, Vector2D v2)
        {
            return v1.X * v2.X + v1.Y * v2.Y;
        }

        public double LengthSqr()
        {
            return this.X * this.X + this.Y * this.Y;
        }

        public double Length()
        {
            return Math.Sqrt(this.LengthSqr());
        }

        /// <summary>
        /// v is a copy of the caller's value, so scaling it here leaves the caller's vector
        /// unchanged.
        /// </summary>
        public static Vector2D operator *(Vector2D v, double value)
        {
            v.X *= value;
            v.Y *= value;
            return new Vector2D(v);
        }

        public static Vector2D operator *(double value, Vector2D v)
        {
            v.X *= value;
            v.Y *= value;
            return new Vector2D(v);
        }

        public static Vector2D operator /(Vector2D v, double value)
        {
            v.X /= value;
            v.Y /= value;
            return new Vector2D(v);
        }

        /// <summary>
        /// Each component must be within 1e-5 of zero.
        /// </summary>
        public bool IsZero()
        {
            return Math.Abs(X - 0) < 0.00001 && Math.Abs(Y - 0) < 0.00001;
        }

        /// <summary>
        /// Computes atan2(-cross, dot), giving a signed angle in (-π, π]. Example: (1,0) against
        /// (0,1) gives -π/2.
        /// </summary>
        public double GetAngle(Vector2D v)
        {
            return Math.Atan2(-X * v.Y + Y * v.X, X * v.X + Y * v.Y);
        }

        /// <summary>
        /// Uses the sign of the cross product with no tolerance: exactly 0 gives Unknown. Example:
        /// (1,0) with (0,1) gives 1, so Counterclockwise.
        /// </summary>
        public Directions CalculateDirection(Vector2D v)
        {
            double directionDeterminant = X * v.Y - Y * v.X;
            Directions result;
            if (directionDeterminant == 0)
            {
                result = Directions.Unknown;
            }
            else if (directionDeterminant < 0)
            {
                result = Directions.Clockwise;
            }
            else
            {
                result = Directions.Counterclockwise;
            }
            return result;
        }

        public Vector2D Normal()
        {
            return new Vector2D(Y, -X);
        }

        /// <summary>
        /// Rewrites this value in place and returns false, leaving it unchanged, when the length is
        /// exactly 0. Called on a copy, it changes only the copy.
        /// </summary>
        public bool Normalize()
        {
            double length = Length();
            if (length == 0)
            {
                return false;
            }
            this = this / length;
            return true;
        }

        /// <summary>
        /// Exact comparison; use Equals(Vector2D, double) when rounding matters.
        /// </summary>
        public static bool operator ==(Vector2D v1, Vector2D v2)
        {
            return v1.X == v2.X && v1.Y == v2.Y;
        }

        public static bool operator !=(Vector2D v1, Vector2D v2)
        {
            return v1.X != v2.X || v1.Y != v2.Y;
        }

        public override bool Equals(object o)
        {
            bool result = false;
            if (o is Vector2D)
            {
                result = (this == (Vector2D)o);
            }
            else
            {
                result = false;
            }
            return result;
        }

        public bool Equals(Vector2D p, double epsilon)
        {
            return Math.Abs(X - p.X) <= epsilon && Math.Abs(Y - p.Y) <= epsilon;
        }

        /// <summary>
        /// X's hash plus twice Y's hash, which keeps the hash in line with exact ==.
        /// </summary>
        public override int GetHashCode()
        {
            return X.GetHashCode() + Y.GetHashCode() * 2;
        }

        /// <summary>
        /// Standard counterclockwise rotation by alpha in radians.
        /// </summary>
        public Vector2D Rotate(double alpha)
        {
            double x = X * Math.Cos(alpha) - Y * Math.Sin(alpha);
            double y = X * Math.Sin(alpha) + Y * Math.Cos(alpha);
            return new Vector2D(x, y);
        }

        public override string ToString()
        {
            return "(" + X + "; " + Y + ")";
        }

        /// <summary>
        /// Matches only the exact unit axes: (2,0) or (0.9999999,0) gives Undefined.
        /// </summary>
        public VectorDirection GetDirection()
        {
            if (this == OrtX)
            {
                return VectorDirection.OrtX;
            }
            if (this == -OrtX)
            {
                return VectorDirection.MinusOrtX;
            }
            if (this == OrtY)
            {
                return VectorDirection.OrtY;
            }
            if (this == -OrtY)
            {
                return VectorDirection.MinusOrtY;
            }
            return VectorDirection.Undefined;
        }      
    }
}
