/*
 * Hatches a shape with dashed lines on one side of the start line and solid lines on the other.
 * line1 starts as the start line, steps forward and is drawn dashed, with a dash phase that
 * changes on each pass. line2 steps backward and is drawn solid.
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
    internal class DashedHatch : Hatch
    {
        /// <summary>
        /// The dash length is truncated to an int before halving, so 7.5 gives 3, and any dash
        /// length below 2 gives 0.
        /// </summary>
        private readonly int halfDashLength;

        public DashedHatch(AffineTransform transform, GraphicsPath path, Graphic2D graphics, HatchParameters parameters, float hatchLineStep)
            : base(transform, path, graphics, parameters, hatchLineStep)
        {
            // Runs after the base constructor has stored dashLength, and reads the graphic's DPI,
            // preview mode and scale as they are at construction.
            halfDashLength = (int)GetDashLength() / 2;
            Name = FrameworkStrings.DASHED;
        }

        public override void DrawLines(Line2D line1, Line2D line2, Rectangle2D bounds, Point2D lineCenter1, Vector2D perpendicular)
        {
            int j = halfDashLength;

            using (var pen = LineDrawingHelper.Instance.GetPen(LineThickness.Normal, graphic, LineColor, false))
            {
                float hatchLineStep = GetDashLength();

                bool line1Visible;
                bool line2Visible;

                do
                {
                    line1Visible = IntersectsBounds(line1, bounds);
                    line2Visible = IntersectsBounds(line2, bounds);

                    // With h = halfDashLength, j starts at h and then takes 2h, 0, h, 2h… on
                    // successive passes. If h is 0, j stays 0.
                    if (j <= halfDashLength)
                    {
                        j += halfDashLength;
                    }
                    else if (j > halfDashLength)
                    {
                        j -= halfDashLength * 2;
                    }

                    if (line1Visible)
                    {
                        graphic.DrawDashedLine(pen, line1, hatchLineStep, j);
                    }

                    // On the first pass both lines are the same start line, and line2 is drawn
                    // only when its center compares unequal to line1's.
                    if (line2Visible && line1.GetCenterPoint() != line2.GetCenterPoint())
                    {
                        graphic.DrawLineWithoutTransform(pen, line2);
                    }

                    line1 = OffsetLine(line1, HatchStep, 1);
                    line2 = OffsetLine(line2, HatchStep, -1);
                }
                while (line1Visible || line2Visible);
            }
        }

        /// <summary>
        /// An explicit dash length is used if set. Otherwise it is 3 scaled for DPI in print
        /// preview, or 3 × DrawingScale on screen, for example 6 at a DrawingScale of 2.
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
