using System;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// It holds hot point used in snap entity.
    /// It is several point in shape (range 0..1 for each axis)
    /// used for snapping as alternate snap point.
    /// </summary>
    public struct SnapHotPoint
    {
        /// <summary>
        /// Constructor of hot point which is a little bit
        /// different from simple point.
        /// </summary>
        /// <param name="x">
        /// X coordinate which should be in range 0..1
        /// where 0 means start of X axis and 1 means end of axis.
        /// </param>
        /// <param name="y">
        /// Y coordinate which should be in range 0..1
        /// where 0 mens start of Y axis and 1 means end of axis.
        /// </param>
        public SnapHotPoint(float x, float y) : this()
        {
            // Both coordinates are fractions of the shape along each axis, with the bounds 0 and 1
            // included.
            if (x < 0 || x > 1)
                throw new ArgumentOutOfRangeException("x", "X must be in a range 0..1");

            if (y < 0 || y > 1)
                throw new ArgumentOutOfRangeException("y", "Y must be in a range 0..1");

            X = x;
            Y = y;
        }

        public float X { get; private set; }

        public float Y { get; private set; }
    }
}
