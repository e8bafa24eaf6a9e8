/*
 * A mutable 3D vector of doubles with the arithmetic the CSG code needs; every operation builds
 * its result from the components and returns a new vector.
 */
using System;

namespace Priteza.Datamodel.Priteza.Geom3D.CSG
{
    /// <summary>
    /// 3D vector of the CSG code. The arithmetic methods return new instances and leave this one
    /// unchanged.
    /// </summary>
    public class CSGVector
    {
        #region Ctor
        public CSGVector(double _x, double _y, double _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }
        /// <summary>
        /// Copies the three values, so the new vector changes independently of the given one.
        /// </summary>
        public CSGVector(CSGVector vector)
        {
            x = vector.x;
            y = vector.y;
            z = vector.z;
        }
        #endregion ctor
        #region Public properties
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }
        #endregion Public Properties
        #region Public Methods
        public CSGVector clone()
        {
            return new CSGVector(x, y, z);
        }
        public CSGVector negated()
        {
            return new CSGVector(-x, -y, -z);
        }
        public CSGVector plus(CSGVector a)
        {
            return new CSGVector(x + a.x, y + a.y, z + a.z);
        }
        public CSGVector minus(CSGVector a)
        {
            return new CSGVector(x - a.x, y - a.y, z - a.z);
        }
        public CSGVector times(double a)
        {
            return new CSGVector(x * a, y * a, z * a);
        }
        public CSGVector dividedBy(double a)
        {
            return new CSGVector(x / a, y / a, z / a);
        }
        public double dot(CSGVector a)
        {
            return x * a.x + y * a.y + z * a.z;
        }
        /// <summary>
        /// At t = 0 this gives this vector and at t = 1 it gives `a`.
        /// </summary>
        public CSGVector lerp(CSGVector a, double t)
        {
            // From (0, 0, 0) to (2, 4, 6) at t = 0.5 gives (1, 2, 3); a t outside 0..1
            // extrapolates along the same line.
            return plus(a.minus(this).times(t));
        }
        public double length()
        {
            return Math.Sqrt(dot(this));
        }
        public CSGVector unit()
        {
            // A zero vector has length 0, and 0.0 / 0.0 makes every component NaN instead of
            // throwing.
            return dividedBy(length());
        }
        public CSGVector cross(CSGVector a)
        {
            // Right-handed: (1, 0, 0) × (0, 1, 0) gives (0, 0, 1), and swapping the operands
            // negates the result.
            return new CSGVector(y * a.z - z * a.y, z * a.x - x * a.z, x * a.y - y * a.x);
        }
        #endregion Public Methods
    }
}
