/*
 * Presents a Line2D as a path of two segments: a MoveTo its first end, then a LineTo its second
 * end, always under the NonZero rule. m_index counts Next calls, and the iterator is done after
 * two. When a transform is given, it is applied to each point as it is handed out.
 */
namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// The two segments of a line: MoveTo its first end, LineTo its second end.
    /// </summary>
    public class LineIterator : PathIterator
    {
        private readonly Line2D m_line;
        private readonly AffineTransform m_transform;
        private int m_index;

        public LineIterator(Line2D line, AffineTransform at)
        {
            m_line = line;
            m_transform = at;
        }

        public PathIteratorWindRule GetWindingRule()
        {
            return PathIteratorWindRule.NonZero;
        }

        public bool IsDone()
        {
            return m_index > 1;
        }

        public void Next()
        {
            m_index++;
        }

        public PathIteratorSeg CurrentSegment(double[] coords)
        {
            if (IsDone())
            {
                throw new NoSuchElementException("line iterator out of bounds");
            }
            PathIteratorSeg type;
            if (m_index == 0)
            {
                coords[0] = m_line.X1;
                coords[1] = m_line.Y1;
                type = PathIteratorSeg.MoveTo;
            }
            else
            {
                coords[0] = m_line.X2;
                coords[1] = m_line.Y2;
                type = PathIteratorSeg.LineTo;
            }
            if (m_transform != null)
            {
                // Only the first point of coords is transformed, and it is written back into
                // coords itself.
                m_transform.Transform(coords, 0, coords, 0, 1);
            }
            return type;
        }
    }
}
