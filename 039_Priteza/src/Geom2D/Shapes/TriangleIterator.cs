/*
 * Yields a triangle's outline as MoveTo P1, LineTo P2, LineTo P3, then Close. Each vertex is
 * written into the caller's coords array and optionally mapped through an affine transform.
 * m_index is the only changing state, and IsDone turns true once Next moves it past 3.
 */
namespace Priteza.Geom2D.Shapes
{
    public class TriangleIterator : PathIterator
    {

        private Point2D[] m_points;
        private AffineTransform m_affineTransform;
        private int m_index;


        public TriangleIterator(Triangle triangle, AffineTransform at)
        {
            m_points = new Point2D[] { triangle.P1, triangle.P2, triangle.P3 };
            m_affineTransform = at;
        }

        public PathIteratorWindRule GetWindingRule()
        {
            return PathIteratorWindRule.NonZero;
        }

        public bool IsDone()
        {
            return (m_index > 3);
        }

        public void Next()
        {
            ++m_index;
        }

        public PathIteratorSeg CurrentSegment(double[] coords)
        {
            // Reading after the end throws rather than repeating the last segment.
            if (IsDone())
            {
                throw new NoSuchElementException("triangle iterator out of bounds");
            }
            if (m_index == 3)
            {
                // Close has no point, so coords is not written.
                return PathIteratorSeg.Close;
            }

            coords[0] = m_points[m_index].X;
            coords[1] = m_points[m_index].Y;

            // A null transform leaves the raw vertex; otherwise one point in coords is transformed
            // in place.
            m_affineTransform?.Transform(coords, 0, coords, 0, 1);

            return (m_index == 0 ? PathIteratorSeg.MoveTo : PathIteratorSeg.LineTo);
        }
    }
}
