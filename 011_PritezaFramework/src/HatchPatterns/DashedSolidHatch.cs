/*
 * Hatches a shape with lines that alternate between dashed and solid. The start line is drawn
 * dashed, the lines one step away on either side solid, the lines two steps away dashed, and so
 * on. Each side keeps its own dash/solid toggle and dash phase, and they advance only when that
 * side's line is drawn.
 */
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework;
using Priteza.Framework.UI.Graphics.HatchStructure;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace HatchPatterns
{
    internal class DashedSolidHatch : Hatch
    {
        /// <summary>
        /// The dash length is truncated before halving, so (int)7.5 / 2 gives 3.
        /// </summary>
        private readonly int halfDashLength;

        public DashedSolidHatch(AffineTransform transform, GraphicsPath path, Graphic2D graphics, HatchParameters parameters, float hatchLineStep)
            : base(transform, path, graphics, parameters, hatchLineStep)
        {
            halfDashLength = (int)GetDashLength() / 2;
            Name = FrameworkStrings.DASHED_SOLID;
        }

        public override void DrawLines(Line2D line1, Line2D line2, Rectangle2D bounds, Point2D lineCenter1, Vector2D perpendicular)
        {
            // line1 starts on solid and line2 on dashed because line1 sits out the first pass,
            // when line2 draws the shared start line dashed. After that, both sides draw solid at
            // odd steps and dashed at even steps.
            bool isDashedSolidLine1 = false;
            bool isDashedSolidLine2 = true;
            // Each side keeps its own dash phase, line1DashPhase and line2DashPhase. Each phase
            // cycles 2h, 0, h, where h is halfDashLength.
            int line1DashPhase = halfDashLength;
            int line2DashPhase = halfDashLength;

            using (var pen = LineDrawingHelper.Instance.GetPen(LineThickness.Normal, graphic, LineColor, false))
            {
                float hatchLineStep = GetDashLength();

                bool line1Visible;
                bool line2Visible;

                do
                {
                    line1Visible = IntersectsBounds(line1, bounds);
                    line2Visible = IntersectsBounds(line2, bounds);

                    // The center test skips line1 on the first pass, while it is still the same
                    // line as line2. Its toggle and phase are left unchanged on that pass.
                    if (line1Visible && line1.GetCenterPoint() != line2.GetCenterPoint())
                    {
                        // The phase also advances on solid lines, so dashed lines see only every
                        // other value. For example, line2's dashed lines at 0, -2 and -4 steps get
                        // 2h, h and 0.
                        if (line1DashPhase <= halfDashLength)
                        {
                            line1DashPhase += halfDashLength;
                        }
                        else if (line1DashPhase > halfDashLength)
                        {
                            line1DashPhase -= halfDashLength * 2;
                        }

                        if (isDashedSolidLine1)
                        {
                            graphic.DrawDashedLine(pen, line1, hatchLineStep, line1DashPhase);
                            isDashedSolidLine1 = false;
                        }
                        else
                        {
                            graphic.DrawLineWithoutTransform(pen, line1);
                            isDashedSolidLine1 = true;
                        }
                    }

                    if (line2Visible)
                    {
                        if (line2DashPhase <= halfDashLength)
                        {
                            line2DashPhase += halfDashLength;
                        }
                        else if (line2DashPhase > halfDashLength)
                        {
                            line2DashPhase -= halfDashLength * 2;
                        }

                        if (isDashedSolidLine2)
                        {
                            graphic.DrawDashedLine(pen, line2, hatchLineStep, line2DashPhase);
                            isDashedSolidLine2 = false;
                        }
                        else
                        {
                            graphic.DrawLineWithoutTransform(pen, line2);
                            isDashedSolidLine2 = true;
                        }
                    }

                    lineCenter1 += perpendicular * HatchStep;

                    line1 = OffsetLine(line1, HatchStep, 1);
                    line2 = OffsetLine(line2, HatchStep, -1);
                }
                while (line1Visible || line2Visible);
            }
        }

        /// <summary>
        /// Uses the explicit dash length if set. Otherwise it is 3 scaled for DPI in print preview,
        /// or 3 × DrawingScale on screen.
        /// </summary>
        private float GetDashLength()
        {
            if (dashLength != -1f)
            {
                return dashLength;
            }

            if (PrintPreview)
            {
                return LineDrawingHelper.Instance.GetDpiScaledValue(Dpi, 3f);
            }

            return 3f * (float)DrawingScale;
        }
    }
}
