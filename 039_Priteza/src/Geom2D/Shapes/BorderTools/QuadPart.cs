/*
 * Border part for a quadratic edge: the original quad curve and the outline shape beside it are
 * joined into a closed Area. The adjoining-line methods give oriented lines at the outline's ends,
 * taken from its single control point or from its separated pieces.
 */
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Geom2D.Shapes.BorderTools
{
    public class QuadPart : OutlineBorderPart
    {
        private readonly QuadCurve2D m_originalQuad;
        private readonly Shape m_outlineQuad;

        public QuadPart(QuadCurve2D originalQuad, Shape outlineQuad)
        {
            m_originalQuad = originalQuad;
            m_outlineQuad = outlineQuad;
        }

        protected override Area BuildPartShape()
        {
            var path = new GeneralPath();

            // The reversed copy runs from P2 to P1 through the same control point, so the appended
            // outline must start near P1 for the ring not to cross itself.
            var reverseOriginalQuad = new QuadCurve2D(m_originalQuad.GetP2(), m_originalQuad.GetCtrlPt(), m_originalQuad.GetP1());
            path.MoveTo(m_originalQuad.GetP2());
            path.Append(reverseOriginalQuad, true);

            // connect set to true links the outline's start to P1 instead of opening a new
            // subpath; ClosePath returns from the outline's end to P2.
            path.Append(m_outlineQuad, true);
            path.ClosePath();

            return new Area(path);
        }

        public override StreightLine2D GetAdjoiningLineAtBeginning()
        {
            // A single quad outline gives the line from its control point to P1, which points out
            // past the beginning.
            if (m_outlineQuad as QuadCurve2D != null)
            {
                var quad = (QuadCurve2D) m_outlineQuad;
                return new StreightLine2D(quad.GetCtrlPt(), quad.GetP1());
            }

            // Otherwise the first separated piece is used, oriented P2 to P1; no pieces gives a
            // default StreightLine2D.
            var shapeParts = ShapeTools.GetSeparatedShapes(m_outlineQuad);
            if (shapeParts.Count > 0)
            {
                var quad = shapeParts[0] as ShapePart;
                return new StreightLine2D(quad.GetP2(), quad.GetP1());
                
            }
            return new StreightLine2D();
        }

        public override StreightLine2D GetAdjoiningLineAtEnd()
        {
            // The same control point serves both ends, here leading to P2; other outlines use the
            // last piece oriented P1 to P2.
            if (m_outlineQuad as QuadCurve2D != null)
            {
                var quad = (QuadCurve2D) m_outlineQuad;
                return new StreightLine2D(quad.GetCtrlPt(), quad.GetP2());
            }

            var shapeParts = ShapeTools.GetSeparatedShapes(m_outlineQuad);
            if (shapeParts.Count > 0)
            {
                var quad = shapeParts[shapeParts.Count - 1] as ShapePart;
                return new StreightLine2D(quad.GetP1(), quad.GetP2());
            }
            return new StreightLine2D();
        }

        public override Point2D GetStartPointOriginal()
        {
            return m_originalQuad.GetP1();
        }
        public override Point2D GetEndPointOriginal()
        {
            return m_originalQuad.GetP2();
        }
    }
}
