/*
 * Walks an elliptical arc as path segments. Index 0 gives a MoveTo to the start point, and indices
 * 1 to m_arcSegs give cubic Bezier pieces of equal angle. The remaining m_lineSegs indices give
 * the line to the centre and the close. The constructor precomputes the centre, the radii, the
 * start angle, the step per piece in radians and the control length m_cv. CurrentSegment then
 * computes each segment from m_index alone, Next only advances it, and the optional transform is
 * applied to every point written.
 */
using System;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// The segments of an arc: MoveTo its start, one cubic curve per (at most) 90 degrees, then
    /// for a chord a close, for a pie a line to the center and a close.
    /// </summary>
    public class ArcIterator : PathIterator
    {
        private readonly double m_x;
        private readonly double m_y;
        private readonly double m_w;
        private readonly double m_h;
        private readonly double m_angStRad;
        private readonly double m_increment;
        private readonly double m_cv;
        private readonly AffineTransform m_transform;
        private readonly int m_arcSegs;
        private readonly int m_lineSegs;
        private int m_index;

        public ArcIterator(Arc2D a, AffineTransform at)
        {
            // The box is halved into radii and the centre is its corner plus the radii: a box at
            // (0, 0) of size 10 by 4 gives centre (5, 2) with radii 5 and 2.
            m_w = a.Width / 2;
            m_h = a.Height / 2;
            m_x = a.X + m_w;
            m_y = a.Y + m_h;
            // Arc angles are in degrees, counterclockwise with Y pointing up.
            m_angStRad = -a.GetAngleStart() * Math.PI / 180.0;
            m_transform = at;
            // The extent is negated like the start angle, so the sweep direction matches the
            // negated angle space used below.
            double ext = -a.GetAngleExtent();
            if (ext >= 360.0 || ext <= -360)
            {
                m_arcSegs = 4;
                m_increment = Math.PI / 2;
                // This equals ControlLength(π / 2), that is 4/3 × sin(π/4) / (1 + cos(π/4)) ≈
                // 0.5523.
                m_cv = 0.5522847498307933;
                if (ext < 0)
                {
                    m_increment = -m_increment;
                    m_cv = -m_cv;
                }
            }
            else
            {
                // Pieces are at most 90 degrees: an extent of -135 gives 2 pieces of -67.5 degrees
                // each. A negative step makes ControlLength negative too, which turns the control
                // points to follow the sweep.
                m_arcSegs = (int)Math.Ceiling(Math.Abs(ext) / 90.0);
                m_increment = ext / m_arcSegs * Math.PI / 180.0;
                m_cv = ControlLength(m_increment);
                if (m_cv == 0)
                {
                    // A zero extent gives a zero control length; then no curve pieces are
                    // produced, only the MoveTo and any line segments.
                    m_arcSegs = 0;
                }
            }
            switch (a.GetArcType())
            {
                case Arc2DType.Open:
                    m_lineSegs = 0;
                    break;
                case Arc2DType.Chord:
                    m_lineSegs = 1;
                    break;
                case Arc2DType.Pie:
                    m_lineSegs = 2;
                    break;
            }
            if (m_w < 0 || m_h < 0)
            {
                // Negative radii set both counts to -1, so IsDone is already true at index 0 and
                // the iterator yields nothing.
                m_arcSegs = m_lineSegs = -1;
            }
        }

        /// <summary>
        /// Distance of the Bezier control points along the tangents, relative to the radius,
        /// for an arc of the given angle: 4/3 tan(angle / 4).
        /// </summary>
        private static double ControlLength(double increment)
        {
            increment /= 2.0;
            // sin(x) / (1 + cos(x)) equals tan(x / 2), and x is already half the step here.
            return 4.0 / 3.0 * Math.Sin(increment) / (1.0 + Math.Cos(increment));
        }

        public PathIteratorWindRule GetWindingRule()
        {
            return PathIteratorWindRule.NonZero;
        }

        public bool IsDone()
        {
            // The last valid index is m_arcSegs + m_lineSegs. For a pie with 2 curve pieces,
            // indices 0 to 4 give MoveTo, two CubicTo, a LineTo to the centre and Close.
            return m_index > m_arcSegs + m_lineSegs;
        }

        public void Next()
        {
            m_index++;
        }

        /// <summary>
        /// coords must hold at least six values for a curve piece; MoveTo and LineTo write two of
        /// them and Close writes none.
        /// </summary>
        public PathIteratorSeg CurrentSegment(double[] coords)
        {
            if (IsDone())
            {
                throw new NoSuchElementException("arc iterator out of bounds");
            }
            double angle = m_angStRad;
            if (m_index == 0)
            {
                coords[0] = m_x + Math.Cos(angle) * m_w;
                coords[1] = m_y + Math.Sin(angle) * m_h;
                if (m_transform != null)
                {
                    m_transform.Transform(coords, 0, coords, 0, 1);
                }
                return PathIteratorSeg.MoveTo;
            }
            if (m_index > m_arcSegs)
            {
                if (m_index == m_arcSegs + m_lineSegs)
                {
                    // The final extra index is the close; for a chord it is the only one.
                    return PathIteratorSeg.Close;
                }
                coords[0] = m_x;
                coords[1] = m_y;
                if (m_transform != null)
                {
                    m_transform.Transform(coords, 0, coords, 0, 1);
                }
                return PathIteratorSeg.LineTo;
            }
            angle += m_increment * (m_index - 1);
            double relx = Math.Cos(angle);
            double rely = Math.Sin(angle);
            // The first control point is the piece's start point plus m_cv times the tangent
            // direction (-sin, cos), scaled by the radii.
            coords[0] = m_x + (relx - m_cv * rely) * m_w;
            coords[1] = m_y + (rely + m_cv * relx) * m_h;
            angle += m_increment;
            relx = Math.Cos(angle);
            rely = Math.Sin(angle);
            coords[4] = m_x + relx * m_w;
            coords[5] = m_y + rely * m_h;
            // The second control point is the end point minus m_cv times the end tangent, so each
            // piece meets the ellipse along its tangents at both ends.
            coords[2] = coords[4] + m_cv * rely * m_w;
            coords[3] = coords[5] - m_cv * relx * m_h;
            if (m_transform != null)
            {
                // The two control points and the end point are transformed in place.
                m_transform.Transform(coords, 0, coords, 0, 3);
            }
            return PathIteratorSeg.CubicTo;
        }
    }
}
