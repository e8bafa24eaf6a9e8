/*
 * Holds a closed polygon as a growable list of integer vertices and answers shape queries by
 * counting crossings with the Curve helpers. Each query builds an even-odd GeneralPath from the
 * vertices on the call. Vertices are only ever appended.
 */
using System;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Closed polygon with integer vertices; inside by the even-odd rule.
    /// </summary>
    [Serializable]
    public class Polygon : Shape, ICloneableShape
    {
        /// <summary>
        /// Parallel coordinate arrays that start with room for 4 vertices; only the first m_npoints
        /// entries are vertices.
        /// </summary>
        private int[] m_xpoints = new int[4];
        private int[] m_ypoints = new int[4];
        private int m_npoints;

        public int NPoints
        {
            get { return m_npoints; }
        }

        public void AddPoint(int x, int y)
        {
            // A full array doubles its size, so adding the 5th point grows the capacity from 4 to
            // 8.
            if (m_npoints >= m_xpoints.Length)
            {
                Array.Resize(ref m_xpoints, m_npoints * 2);
                Array.Resize(ref m_ypoints, m_npoints * 2);
            }
            m_xpoints[m_npoints] = x;
            m_ypoints[m_npoints] = y;
            m_npoints++;
        }

        public Rectangle2D GetBounds()
        {
            // An empty polygon gives a default rectangle. Otherwise the box starts at the first
            // vertex with zero size and grows over the remaining vertices.
            if (m_npoints == 0)
            {
                return new Rectangle2D();
            }
            Rectangle2D result = new Rectangle2D(m_xpoints[0], m_ypoints[0], 0, 0);
            for (int i = 1; i < m_npoints; i++)
            {
                result.Add(m_xpoints[i], m_ypoints[i]);
            }
            return result;
        }

        public bool Contains(double x, double y)
        {
            // An odd crossing count means the point is inside, matching the even-odd rule.
            return (Curve.PointCrossingsForPath(GetPathIterator(null), x, y) & 1) != 0;
        }

        public bool Contains(Point2D p)
        {
            return Contains(p.X, p.Y);
        }

        public bool Intersects(double x, double y, double w, double h)
        {
            // A rectangle without positive width and height never intersects.
            if (w <= 0 || h <= 0)
            {
                return false;
            }
            int crossings = Curve.RectCrossingsForPath(GetPathIterator(null), x, y, x + w, y + h);
            return crossings == Curve.RectIntersects || (crossings & 2) != 0;
        }

        public bool Intersects(Rectangle2D r)
        {
            return Intersects(r.X, r.Y, r.Width, r.Height);
        }

        public bool Contains(double x, double y, double w, double h)
        {
            // A rectangle without positive width and height is never contained.
            if (w <= 0 || h <= 0)
            {
                return false;
            }
            int crossings = Curve.RectCrossingsForPath(GetPathIterator(null), x, y, x + w, y + h);
            return crossings != Curve.RectIntersects && (crossings & 2) != 0;
        }

        public bool Contains(Rectangle2D r)
        {
            return Contains(r.X, r.Y, r.Width, r.Height);
        }

        public PathIterator GetPathIterator(AffineTransform at)
        {
            GeneralPath path = new GeneralPath(PathIteratorWindRule.EvenOdd);
            for (int i = 0; i < m_npoints; i++)
            {
                if (i == 0)
                {
                    path.MoveTo(m_xpoints[i], m_ypoints[i]);
                }
                else
                {
                    path.LineTo(m_xpoints[i], m_ypoints[i]);
                }
            }
            // The path is closed only when it has a start point, so an empty polygon gives an
            // empty path.
            if (m_npoints > 0)
            {
                path.ClosePath();
            }
            return path.GetPathIterator(at);
        }

        public PathIterator GetPathIterator(AffineTransform at, double flatness)
        {
            // Flatness is ignored, since the path has only straight segments.
            return GetPathIterator(at);
        }

        public double GetDistanceFromPoint(Point2D point)
        {
            return ShapeTools.GetDistanceFromPoint(this, point);
        }

        public Shape Copy()
        {
            Polygon result = new Polygon();
            for (int i = 0; i < m_npoints; i++)
            {
                result.AddPoint(m_xpoints[i], m_ypoints[i]);
            }
            return result;
        }
    }
}
