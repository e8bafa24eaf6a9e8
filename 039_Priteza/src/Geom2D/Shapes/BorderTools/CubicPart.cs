/*
 * Represents one cubic piece of a border: an original cubic curve paired with the outline shape
 * drawn beside it. BuildPartShape closes the region between the two into an Area. The
 * adjoining-line methods give oriented lines at the outline's two ends, and the original endpoints
 * are exposed so neighbouring parts can be matched.
 */
namespace Priteza.Geom2D.Shapes.BorderTools
{
    using System.Linq;
    using Priteza.Geom2D.Shapes.Tools;

    public class CubicPart : OutlineBorderPart
    {
        private readonly CubicCurve2D m_originalCubic;
        private readonly Shape m_outlineCubic;

        public CubicPart(CubicCurve2D originalCubic, Shape outlineCubic)
        {
            m_originalCubic = originalCubic;
            m_outlineCubic = outlineCubic;
        }

        protected override Area BuildPartShape()
        {
            var path = new GeneralPath();

            // Reversing the original curve lets the path run from P2 back to P1 and then continue
            // into the outline. The outline must therefore start near P1 and end near P2, or the
            // ring crosses itself.
            var reverseOriginalCubic = new CubicCurve2D(
                m_originalCubic.GetP2(),
                m_originalCubic.GetCtrlP2(),
                m_originalCubic.GetCtrlP1(),
                m_originalCubic.GetP1());
            path.MoveTo(m_originalCubic.GetP2());
            path.Append(reverseOriginalCubic, true);

            // Appending with connect set to true joins the outline's start to the current point at
            // P1 instead of opening a new subpath. ClosePath then returns from the outline's end
            // to P2.
            path.Append(m_outlineCubic, true);
            path.ClosePath();

            return new Area(path);
        }

        public override StreightLine2D GetAdjoiningLineAtBeginning()
        {
            // A single cubic outline gives its tangent at the start: the line runs from the first
            // control point to P1, so it points out past the beginning.
            if (m_outlineCubic as CubicCurve2D != null)
            {
                var cubic = (CubicCurve2D) m_outlineCubic;
                return new StreightLine2D(cubic.GetCtrlP1(), cubic.GetP1());
            }

            // Other outlines are split into pieces, and the first piece's P2-to-P1 line is used
            // instead. An empty split yields a default StreightLine2D.
            var shapeParts = ShapeTools.GetSeparatedShapes(m_outlineCubic);
            if (shapeParts.Count > 0)
            {
                var cubic = shapeParts[0] as ShapePart;
                return new StreightLine2D(cubic.GetP2(), cubic.GetP1());
                
            }
            return new StreightLine2D();
        }

        public override StreightLine2D GetAdjoiningLineAtEnd()
        {
            // Mirror of the beginning case: control point 2 to P2 for a cubic outline, otherwise
            // the last separated piece oriented P1 to P2.
            if (m_outlineCubic as CubicCurve2D != null)
            {
                var cubic = (CubicCurve2D) m_outlineCubic;
                return new StreightLine2D(cubic.GetCtrlP2(), cubic.GetP2());
            }

            var shapeParts = ShapeTools.GetSeparatedShapes(m_outlineCubic);
            if (shapeParts.Count > 0)
            {
                var cubic = shapeParts[shapeParts.Count - 1] as ShapePart;
                return new StreightLine2D(cubic.GetP1(), cubic.GetP2());
            }
            return new StreightLine2D();
        }

        public override Point2D GetStartPointOriginal()
        {
            return m_originalCubic.GetP1();
        }

        public override Point2D GetEndPointOriginal()
        {
            return m_originalCubic.GetP2();
        }
    }
}
