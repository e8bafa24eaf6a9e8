/*
 * Gives an OutputLine its geometry for the drawing tools: a contour made only of its two end
 * points, a bounds rectangle spanning them, and a shape that pads the segment by a radius that
 * depends on line width and scale.
 */
namespace Priteza.Framework.DraftElements
{
	using System;
	using Priteza.Datamodel.DraftElements.Lines;
	using Priteza.Framework.UI.Tools;
	using Priteza.Framework.UI.Tools.Snaping;
	using Priteza.Geom2D;
	using Priteza.Geom2D.Shapes;

	public class OutputLineShell : DraftElementShell
	{
		public OutputLineShell(OutputLine line)
		{
			if (line == null)
			{
				throw new ArgumentNullException("line");
			}

			this.Line = line;
		}

		private OutputLine Line { get; }

		public override Contour GetContour()
		{
			var points = new Point2DCollection { this.Line.P1, this.Line.P2 };

			return new Contour(Area.Empty, new Line2DCollection(), points);
		}

		public override Shape GetShape(double scale, double innerScale, double unitScale, bool invertedView)
		{
			var p1 = this.Line.P1;
			var p2 = this.Line.P2;

			var vector = new Vector2D(p1, p2);
			vector.Normalize();

			var normal = vector.Normal();

			// Each end is pushed outward along the line by the radius, and the four corners sit
			// that far to either side along the normal, giving a rectangle twice the radius wide
			// around the extended segment.
			var knotShapeRadius = GetKnotShapeRadius(this.Line.Width, scale, innerScale);
			p1 -= vector * knotShapeRadius;
			p2 += vector * knotShapeRadius;

			var path = new GeneralPath();
			path.MoveTo(p1 + normal * knotShapeRadius);
			path.LineTo(p1 - normal * knotShapeRadius);
			path.LineTo(p2 - normal * knotShapeRadius);
			path.LineTo(p2 + normal * knotShapeRadius);
			path.ClosePath();

			return path;
		}

		public override Rectangle2D GetBounds(double scale, double innerScale, double unitScale, bool invertedView)
		{
			return new Rectangle2D(this.Line.P1, this.Line.P2);
		}

		public static double GetKnotShapeRadius(float width, double scale, double innerScale)
		{
			// E.g. width 4, scale 2, innerScale 1: max(6 / 2, 4 / 2) = 3, so the radius never
			// falls below 6 / (scale × innerScale).
			return Math.Max(6 / (scale * innerScale), GetLineWidth(width, innerScale) / 2);
		}

		public static float GetLineWidth(float width, double innerScale)
		{
			// The width is divided by the tool scale only when innerScale differs from 1 by more
			// than 0.000001; at 1 it is returned unchanged.
			if (Math.Abs(innerScale - 1) > 0.000001)
			{
				return Convert.ToSingle(width / BaseDraftElementTool.Scale);
			}

			return width;
		}
	}
}
