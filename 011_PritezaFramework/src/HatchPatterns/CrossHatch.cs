using System.Drawing.Drawing2D;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework.UI.Graphics.HatchStructure;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace HatchPatterns
{
    internal class CrossHatch : Hatch
    {
        public CrossHatch(string name, AffineTransform transform, GraphicsPath path, Graphic2D graphics, HatchParameters parameters)
            : base(transform, path, graphics, parameters, -1f)
        {
            Name = name;
        }

        /// <summary>
        /// Overrides the base behaviour of reusing line1. The second family runs at the negated
        /// angle through the same point, using the same transform.
        /// </summary>
        protected override Line2D GetLine2(Line2D line1, Rectangle2D bounds, Point2D point)
        {
            return CreateHatchLine(bounds, point, -Angle, hatchTransform);
        }

        public override void DrawLines(Line2D line1, Line2D line2, Rectangle2D bounds, Point2D lineCenter1, Vector2D perpendicular)
        {
            // firstLine and secondLine are the copies of line1 and line2 that move backward. They
            // stay null on the first pass, so each start line is drawn only once.
            Line2D firstLine = null;
            Line2D secondLine = null;

            using (var pen = LineDrawingHelper.Instance.GetPen(LineThickness.Normal, graphic, LineColor, false))
            {
                bool line1Visible;
                bool line2Visible;
                bool firstLineVisible;
                bool secondLineVisible;

                do
                {
                    line1Visible = IntersectsBounds(line1, bounds);
                    line2Visible = IntersectsBounds(line2, bounds);

                    firstLineVisible = firstLine != null && IntersectsBounds(firstLine, bounds);
                    secondLineVisible = firstLine != null && IntersectsBounds(secondLine, bounds);

                    if (line1Visible)
                    {
                        graphic.DrawLineWithoutTransform(pen, line1);
                    }

                    if (line2Visible)
                    {
                        graphic.DrawLineWithoutTransform(pen, line2);
                    }

                    if (firstLineVisible)
                    {
                        graphic.DrawLineWithoutTransform(pen, firstLine);
                    }

                    if (secondLineVisible)
                    {
                        graphic.DrawLineWithoutTransform(pen, secondLine);
                    }

                    // The copies start from the start lines and are stepped the opposite way right
                    // away, so the next pass draws them one spacing back.
                    if (firstLine == null)
                    {
                        firstLine = line1;
                    }

                    if (secondLine == null)
                    {
                        secondLine = line2;
                    }

                    // Every moving line advances by twice HatchStep, for example 3 units when
                    // HatchStep is 1.5.
                    line1 = OffsetLine(line1, HatchStep * 2, 1);
                    firstLine = OffsetLine(firstLine, HatchStep * 2, -1);
                    line2 = OffsetLine(line2, HatchStep * 2, 1);
                    secondLine = OffsetLine(secondLine, HatchStep * 2, -1);
                }
                while (line1Visible || line2Visible || firstLineVisible || secondLineVisible);
            }
        }
    }
}
