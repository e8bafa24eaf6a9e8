/*
 * Hatches a shape with evenly spaced solid lines. It steps outward from the start line in both
 * directions by HatchStep × StepMultiplier until neither moving line crosses the bounds.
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
    internal class SolidHatch : Hatch
    {
        private int StepMultiplier { get; set; } = 1;

        public SolidHatch(AffineTransform transform, GraphicsPath path, Graphic2D graphics, HatchParameters parameters)
            : this(FrameworkStrings.SOLID, transform, path, graphics, parameters, 1) { }

        public SolidHatch(string name, AffineTransform transform, GraphicsPath path, Graphic2D graphics, HatchParameters parameters, int stepMultiplier)
            : base(transform, path, graphics, parameters, -1f)
        {
            Name = name;

            // Because stepMultiplier is an int, the 0.1 test turns 0 and any negative value into
            // 1, while 3 stays 3.
            StepMultiplier = stepMultiplier < 0.1 ? 1 : stepMultiplier;
        }

        public override void DrawLines(Line2D line1, Line2D line2, Rectangle2D bounds, Point2D lineCenter1, Vector2D perpendicular)
        {
            using (var pen = LineDrawingHelper.Instance.GetPen(LineThickness.Normal, graphic, LineColor, false))
            {
                bool line1Visible;
                bool line2Visible;
                int count = 0;

                do
                {
                    line1Visible = IntersectsBounds(line1, bounds);
                    line2Visible = IntersectsBounds(line2, bounds);

                    if (line1Visible)
                    {
                        graphic.DrawLineWithoutTransform(pen, line1);
                    }

                    // count > 0 skips line2 on the first pass, when it is the same start line that
                    // line1 has just drawn.
                    if (line2Visible && count > 0)
                    {
                        graphic.DrawLineWithoutTransform(pen, line2);
                    }

                    line1 = OffsetLine(line1, HatchStep * StepMultiplier, 1);
                    line2 = OffsetLine(line2, HatchStep * StepMultiplier, -1);

                    ++count;
                }
                while (line1Visible || line2Visible);
            }
        }
    }
}
