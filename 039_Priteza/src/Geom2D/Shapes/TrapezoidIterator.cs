/*
 * Walks a trapezoid's outline as path segments: one MoveTo, three LineTo and a Close. Each vertex
 * is optionally mapped through an affine transform. Callers loop over IsDone, CurrentSegment and
 * Next. m_index is the only state that changes, and only Next advances it.
 */
namespace Priteza.Geom2D.Shapes
{
    public class TrapezoidIterator : PathIterator
    {

        private Point2D[] m_points;
        private AffineTransform m_affineTransform;
        private int m_index;

        public TrapezoidIterator(Trapezoid trapezoid, AffineTransform at)
        {
            // The array order is the drawing order: index 0 is the MoveTo start and indices 1 to 3
            // are the LineTo targets.
            m_points = new Point2D[] { trapezoid.BaseTopSideP1, trapezoid.BaseTopSideP2, trapezoid.BaseBottomSideP2, trapezoid.BaseBottomSideP1 };
            m_affineTransform = at;
        }

        public PathIteratorWindRule GetWindingRule()
        {
            return PathIteratorWindRule.NonZero;
        }

        public bool IsDone()
        {
            // Indices 0 to 3 are vertices and 4 is the Close segment, so iteration ends only after
            // Next moves the index past 4.
            return (m_index > 4);
        }

        public void Next()
        {

            ++m_index;
        }

        public PathIteratorSeg CurrentSegment(double[] coords)
        {
            if (IsDone())
            {
                throw new NoSuchElementException("trapezoid iterator out of bounds");
            }
            // Close carries no point, so coords is left as it was.
            if (m_index == 4)
            {
                return PathIteratorSeg.Close;
            }

            coords[0] = m_points[m_index].X;
            coords[1] = m_points[m_index].Y;

            // The first point of coords is transformed onto itself; a null transform leaves the
            // raw vertex coordinates.
            m_affineTransform?.Transform(coords, 0, coords, 0, 1);

            return (m_index == 0 ?
                    PathIteratorSeg.MoveTo :
                    PathIteratorSeg.LineTo);
        }

    }
}
