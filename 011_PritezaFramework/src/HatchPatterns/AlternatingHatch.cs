/*
 * Fills a shape with hatch lines drawn in pairs. Working outward from the start line in both
 * directions, it draws two neighbouring lines, leaves two line positions empty, and repeats. The
 * base class supplies the start line and the clipping, and this class only chooses which stepped
 * lines get drawn.
 */
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework.UI.Graphics.HatchStructure;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace HatchPatterns
{
    internal class AlternatingHatch : Hatch
    {
        public AlternatingHatch(string name, AffineTransform transform, GraphicsPath path, Graphic2D graphics, HatchParameters parameters)
            : base(transform, path, graphics, parameters, -1f)
        {
            Name = name;
        }

        public override void DrawLines(Line2D line1, Line2D line2, Rectangle2D bounds, Point2D lineCenter1, Vector2D perpendicular)
        {
            using (var pen = LineDrawingHelper.Instance.GetPen(LineThickness.Normal, graphic, LineColor, false))
            {
                bool line1Visible;
                bool line2Visible;

                int i = 0;

                do
                {
                    line1Visible = IntersectsBounds(line1, bounds);
                    line2Visible = IntersectsBounds(line2, bounds);

                    // Positions repeat every four steps. line1, at offsets 0, 1, 2, 3… steps, is
                    // drawn when borderType is 0 or 1, which gives 0, 1, 4, 5. line2, at offsets
                    // 0, -1, -2, -3…, is drawn when borderType is 0 or 3, which gives -3, -4, -7,
                    // -8, so both sides keep the same pairs.
                    int borderType = i % 4;

                    if (line1Visible && borderType <= 1)
                    {
                        graphic.DrawLineWithoutTransform(pen, line1);
                    }

                    // i > 0 skips line2 on the first pass, when it is still the start line that
                    // line1 has just drawn.
                    if (line2Visible && i > 0)
                    {
                        if (borderType == 0 || borderType == 3)
                        {
                            graphic.DrawLineWithoutTransform(pen, line2);
                        }
                    }

                    line1 = OffsetLine(line1, HatchStep, 1);
                    line2 = OffsetLine(line2, HatchStep, -1);

                    ++i;
                }
                while (line1Visible || line2Visible);
            }
        }
    }
}
