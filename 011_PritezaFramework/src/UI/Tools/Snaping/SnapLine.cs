using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// It holds snap lines used in snap entity.
    /// Every snap line consists of four coordinates.
    /// </summary>
    public struct SnapLine
    {
        /// <summary>
        /// Constructor of snap line.
        /// </summary>
        /// <param name="x1">Start point's X coordinate.</param>
        /// <param name="y1">Start point's Y coordinate.</param>
        /// <param name="x2">End point's X coordinate.</param>
        /// <param name="y2">End point's Y coordinate.</param>
        public SnapLine(float x1, float y1, float x2, float y2) : this()
        {
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
        }

        /// <summary>
        /// Constructor of snap line.
        /// </summary>
        /// <param name="p1">Start point.</param>
        /// <param name="p2">End point.</param>
        public SnapLine(Point2D p1, Point2D p2) : this()
        {
            // Coordinates are stored as float, so double input loses precision. Widths beyond
            // about 7 significant digits are rounded.
            X1 = (float) p1.X;
            Y1 = (float) p1.Y;
            X2 = (float) p2.X;
            Y2 = (float) p2.Y;
        }

        /// <summary>
        /// Length of the snap line.
        /// </summary>
        private float Length
        {
            // Length is computed again on every read from the stored float coordinates.
            get { return (float) new Line2D(X1, Y1, X2, Y2).Length; }
        }

        public float X1 { get; private set; }

        public float Y1 { get; private set; }

        public float X2 { get; private set; }

        public float Y2 { get; private set; }
    }
}
