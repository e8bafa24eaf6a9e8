/*
 * Border part for a straight edge: the original line and its outline line form a quadrilateral,
 * and adjoining parts see the outline line oriented toward either end.
 */
namespace Priteza.Geom2D.Shapes.BorderTools
{
    public class LinePart : OutlineBorderPart
    {
        private readonly Line2D m_originalLine;
        private readonly Line2D m_outlineLine;

        public LinePart(Line2D originalLine, Line2D outlineLine)
        {
            m_originalLine = originalLine;
            m_outlineLine = outlineLine;
        }

        protected override Area BuildPartShape()
        {
            // Corners go original P1, outline P1, outline P2, original P2. The outline must share
            // the original's direction, or the quadrilateral crosses itself.
            var path = new GeneralPath();
            path.MoveTo(m_originalLine.GetP1());
            path.LineTo(m_outlineLine.GetP1());
            path.LineTo(m_outlineLine.GetP2());
            path.LineTo(m_originalLine.GetP2());
            path.ClosePath();
            return new Area(path);
        }

        public override StreightLine2D GetAdjoiningLineAtBeginning()
        {
            // Oriented P2 to P1 so the line points out of the beginning; GetAdjoiningLineAtEnd
            // uses the opposite order.
            return new StreightLine2D(m_outlineLine.GetP2(), m_outlineLine.GetP1());
        }

        public override StreightLine2D GetAdjoiningLineAtEnd()
        {
            return new StreightLine2D(m_outlineLine.GetP1(), m_outlineLine.GetP2());
        }

        public override Point2D GetStartPointOriginal()
        {
            return m_originalLine.GetP1();
        }
        public override Point2D GetEndPointOriginal()
        {
            return m_originalLine.GetP2();
        }
    }
}
