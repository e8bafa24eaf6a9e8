/*
 * Wraps a source path iterator and yields the same path with every quadratic and cubic curve
 * replaced by LineTo segments. Load reads one source segment, and for a curve it fills m_points
 * with line ends found by recursive halving. Next steps through those pairs, then advances the
 * source and loads again. The pen position and the last MoveTo point carry over between segments,
 * because a curve's start is not part of its own segment and Close returns to the subpath start.
 * The constructor already calls Load, so the source must be at its first segment when passed in.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Walks another iterator and replaces its curves by lines: a curve is halved until its
    /// control points lie no farther than flatness from its chord (at most 2^limit pieces).
    /// Only MoveTo, LineTo and Close segments come out.
    /// </summary>
    public class FlatteningPathIterator : PathIterator
    {
        private const int DefaultLimit = 10;

        private readonly PathIterator m_src;
        /// <summary>
        /// Flatness is kept squared so it compares directly with Line2D.PtSegDistSq without a
        /// square root; a flatness of 2 is stored as 4.
        /// </summary>
        private readonly double m_squareFlatness;
        private readonly int m_limit;
        private readonly double[] m_srcCoords = new double[6];

        // Line ends still to hand out for the current curve, as x, y pairs.
        private readonly List<double> m_points = new List<double>();
        /// <summary>
        /// Index of the x of the pair handed out next. Once it reaches m_points.Count, the held
        /// source segment itself is current; that is always so for non-curves, whose list is empty.
        /// </summary>
        private int m_pointIndex;
        /// <summary>
        /// A curve always leaves at least one pair in m_points, and Next loads the following source
        /// segment once they are used up. So a curve type held here is never what CurrentSegment
        /// returns.
        /// </summary>
        private PathIteratorSeg m_holdType;
        /// <summary>
        /// Pen position, which is the start point for flattening the next curve.
        /// </summary>
        private double m_curx;
        private double m_cury;
        /// <summary>
        /// Start of the current subpath; Close moves the pen back here.
        /// </summary>
        private double m_movx;
        private double m_movy;
        private bool m_done;

        public FlatteningPathIterator(PathIterator src, double flatness)
            : this(src, flatness, DefaultLimit)
        {
        }

        public FlatteningPathIterator(PathIterator src, double flatness, int limit)
        {
            if (flatness < 0.0)
            {
                throw new ArgumentException("flatness must be >= 0");
            }
            if (limit < 0)
            {
                throw new ArgumentException("limit must be >= 0");
            }
            m_src = src;
            m_squareFlatness = flatness * flatness;
            m_limit = limit;
            Load();
        }

        public double GetFlatness()
        {
            return Math.Sqrt(m_squareFlatness);
        }

        public int GetRecursionLimit()
        {
            return m_limit;
        }

        public PathIteratorWindRule GetWindingRule()
        {
            return m_src.GetWindingRule();
        }

        public bool IsDone()
        {
            return m_done;
        }

        /// <summary>
        /// Stays on the current curve while pairs remain after the step. Otherwise the source
        /// advances and its next segment is loaded. With three pairs, the first two calls move the
        /// index to 2 and 4; the third reaches 6, so it loads.
        /// </summary>
        public void Next()
        {
            if (m_pointIndex < m_points.Count)
            {
                m_pointIndex += 2;
                if (m_pointIndex < m_points.Count)
                {
                    return;
                }
            }
            m_src.Next();
            Load();
        }

        public PathIteratorSeg CurrentSegment(double[] coords)
        {
            if (m_done)
            {
                throw new NoSuchElementException("flattening iterator out of bounds");
            }
            if (m_pointIndex < m_points.Count)
            {
                coords[0] = m_points[m_pointIndex];
                coords[1] = m_points[m_pointIndex + 1];
                return PathIteratorSeg.LineTo;
            }
            // Close carries no point, so coords is left as it was.
            if (m_holdType != PathIteratorSeg.Close)
            {
                coords[0] = m_srcCoords[0];
                coords[1] = m_srcCoords[1];
            }
            return m_holdType;
        }

        /// <summary>
        /// Reads the current segment of the source; curves are turned into their line ends.
        /// </summary>
        private void Load()
        {
            m_points.Clear();
            m_pointIndex = 0;
            if (m_src.IsDone())
            {
                m_done = true;
                return;
            }
            m_holdType = m_src.CurrentSegment(m_srcCoords);
            switch (m_holdType)
            {
                case PathIteratorSeg.MoveTo:
                    m_curx = m_movx = m_srcCoords[0];
                    m_cury = m_movy = m_srcCoords[1];
                    break;
                case PathIteratorSeg.LineTo:
                    m_curx = m_srcCoords[0];
                    m_cury = m_srcCoords[1];
                    break;
                case PathIteratorSeg.QuadTo:
                    FlattenQuad(m_curx, m_cury, m_srcCoords[0], m_srcCoords[1], m_srcCoords[2], m_srcCoords[3], 0);
                    // The pen moves to the curve's end only after flattening, which must start
                    // from the old position.
                    m_curx = m_srcCoords[2];
                    m_cury = m_srcCoords[3];
                    break;
                case PathIteratorSeg.CubicTo:
                    FlattenCubic(m_curx, m_cury, m_srcCoords[0], m_srcCoords[1], m_srcCoords[2], m_srcCoords[3], m_srcCoords[4], m_srcCoords[5], 0);
                    m_curx = m_srcCoords[4];
                    m_cury = m_srcCoords[5];
                    break;
                case PathIteratorSeg.Close:
                    m_curx = m_movx;
                    m_cury = m_movy;
                    break;
            }
        }

        private void FlattenQuad(double x0, double y0, double cx, double cy, double x1, double y1, int level)
        {
            // Stops when the control point is within flatness of the chord or the depth reaches
            // m_limit. Only the end is added, since the start is the previous pen position or the
            // end of the previous piece. With limit 0, a curve becomes a single line.
            if (level >= m_limit || Line2D.PtSegDistSq(x0, y0, x1, y1, cx, cy) < m_squareFlatness)
            {
                m_points.Add(x1);
                m_points.Add(y1);
                return;
            }
            // Halving at t = 0.5: take the midpoints of both legs, then their midpoint, which lies
            // on the curve and ends the first half. The first half is recursed first, so the
            // points come out in path order.
            double x0c = (x0 + cx) / 2;
            double y0c = (y0 + cy) / 2;
            double xc1 = (cx + x1) / 2;
            double yc1 = (cy + y1) / 2;
            double xm = (x0c + xc1) / 2;
            double ym = (y0c + yc1) / 2;
            FlattenQuad(x0, y0, x0c, y0c, xm, ym, level + 1);
            FlattenQuad(xm, ym, xc1, yc1, x1, y1, level + 1);
        }

        private void FlattenCubic(double x0, double y0, double cx0, double cy0, double cx1, double cy1, double x1, double y1, int level)
        {
            // Both control points must lie within flatness of the chord; the larger squared
            // distance decides.
            if (level >= m_limit ||
                Math.Max(Line2D.PtSegDistSq(x0, y0, x1, y1, cx0, cy0), Line2D.PtSegDistSq(x0, y0, x1, y1, cx1, cy1)) < m_squareFlatness)
            {
                m_points.Add(x1);
                m_points.Add(y1);
                return;
            }
            // Three rounds of midpoints give the control points of both halves and their shared
            // curve point (xm, ym) at t = 0.5.
            double xq0 = (x0 + cx0) / 2;
            double yq0 = (y0 + cy0) / 2;
            double xq1 = (cx0 + cx1) / 2;
            double yq1 = (cy0 + cy1) / 2;
            double xq2 = (cx1 + x1) / 2;
            double yq2 = (cy1 + y1) / 2;
            double xr0 = (xq0 + xq1) / 2;
            double yr0 = (yq0 + yq1) / 2;
            double xr1 = (xq1 + xq2) / 2;
            double yr1 = (yq1 + yq2) / 2;
            double xm = (xr0 + xr1) / 2;
            double ym = (yr0 + yr1) / 2;
            FlattenCubic(x0, y0, xq0, yq0, xr0, yr0, xm, ym, level + 1);
            FlattenCubic(xm, ym, xr1, yr1, xq2, yq2, x1, y1, level + 1);
        }
    }
}
