/*
 * Base class for area hatch patterns. DrawHatchedShape fills the background, clips drawing to the
 * path, and builds a start line at Angle. It passes that line, together with the one GetLine2
 * derives from it, to the subclass's DrawLines. Subclasses then step lines sideways with
 * OffsetLine, spaced by HatchStep, and stop once IntersectsBounds reports that no moving line
 * crosses the path's bounding rectangle. The clip set here trims the long lines to the shape.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Framework.UI.Tools;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Graphics.HatchStructure
{
    public abstract class Hatch
    {
        protected AffineTransform hatchTransform;
        protected GraphicsPath hatchPath;
        protected Graphic2D graphic;
        private readonly Point2D origin = new Point2D(0.0, 0.0);

        // -1 means the dash length is derived from the drawing scale.
        protected float dashLength;

        public double LineStep { get; set; } = 1.5;
        public bool UseGlobalCenter { get; set; } = true;
        public double Scale { get; set; } = double.NaN;

        protected Hatch(AffineTransform transform, GraphicsPath path, Graphic2D graphics, HatchParameters parameters, float customDashLength)
        {
            hatchTransform = transform;
            hatchPath = path;
            graphic = graphics;
            LineColor = parameters.LineColor;
            BackColor = parameters.LineBackColor;
            Angle = parameters.Angle;
            LineStep = double.IsNaN(parameters.LineStep) ? 1.5 : parameters.LineStep;
            dashLength = customDashLength;
        }

        public abstract void DrawLines(Line2D line1, Line2D line2, Rectangle2D bounds, Point2D lineCenter1, Vector2D perpendicular);

        public string Name { get; set; }

        public float Dpi
        {
            get
            {
                return graphic.Dpi;
            }
        }

        public bool PrintPreview
        {
            get
            {
                return graphic.PrintPreviewMode;
            }
        }

        protected double DrawingScale
        {
            get
            {
                return graphic.Scale / BaseDraftElementTool.Scale;
            }
        }

        public double Angle { get; set; }

        public Color LineColor { get; set; }

        public Color BackColor { get; set; }

        public virtual void DrawHatchedShape()
        {
            RectangleF bounds = hatchPath.GetBounds();
            Rectangle2D rectangle2D = new Rectangle2D(bounds.X, bounds.Y,
                bounds.Width, bounds.Height);

            // The background fill happens before the clip is set, covers the whole path, and runs
            // only for a colour that is neither empty nor transparent.
            if (!BackColor.IsEmpty && !BackColor.Equals(Color.Transparent))
            {
                graphic.Graphics.FillPath(new SolidBrush(BackColor), hatchPath);
            }

            Region previousClip = graphic.Graphics.Clip;
            // Intersect keeps any clip the Graphics already has, so the hatch stays inside both
            // that clip and the path.
            graphic.Graphics.SetClip(new Region(hatchPath), CombineMode.Intersect);

            // The global start point places the lines of every shape on one shared grid. Otherwise
            // the lines start at (X + 1, Y + 1) of the bounds.
            Point2D point2D = UseGlobalCenter
                ? GetGlobalStartPoint(rectangle2D)
                : new Point2D(rectangle2D.X + 1.0, rectangle2D.Y + 1.0);

            Line2D line2D = CreateHatchLine(rectangle2D, point2D, Angle, hatchTransform);
            // The base GetLine2 returns its argument, so both DrawLines arguments start as the
            // same line, and subclasses must avoid drawing it twice.
            Line2D line1 = GetLine2(line2D, rectangle2D, point2D);

            var perpendicular = (line2D.GetP2() - line2D.GetP1()).Normal();
            perpendicular.Normalize();

            try
            {
                DrawLines(line2D, line1, rectangle2D, point2D, perpendicular);
            }
            finally
            {
                // Restoring the clip in finally means a failing DrawLines does not leave later
                // drawing clipped to this shape.
                graphic.Graphics.Clip = previousClip;
            }
        }

        protected virtual Line2D GetLine2(Line2D line1, Rectangle2D bounds, Point2D point)
        {
            return line1;
        }

        /// <summary>
        /// Tests the segment only against the four edges of the rectangle, so a segment lying
        /// wholly inside without touching an edge counts as not intersecting.
        /// </summary>
        protected static bool IntersectsBounds(Line2D line, Rectangle2D bounds)
        {
            double startX = line.X1;
            double startY = line.Y1;
            double endX = line.X2;
            double endY = line.Y2;

            if (Line2D.LinesIntersect(startX, startY, endX, endY,
                    bounds.X, bounds.Y, bounds.X + bounds.Width, bounds.Y))
            {
                return true;
            }

            if (Line2D.LinesIntersect(startX, startY, endX, endY,
                    bounds.X, bounds.Y, bounds.X, bounds.Y + bounds.Height))
            {
                return true;
            }

            if (Line2D.LinesIntersect(startX, startY, endX, endY,
                    bounds.X, bounds.Y + bounds.Height, bounds.X + bounds.Width, bounds.Y + bounds.Height))
            {
                return true;
            }

            return Line2D.LinesIntersect(startX, startY, endX, endY,
                bounds.X + bounds.Width, bounds.Y, bounds.X + bounds.Width, bounds.Y + bounds.Height);
        }

        protected static Line2D CreateHatchLine(Rectangle2D bounds, Point2D center, double angle, AffineTransform transform)
        {
            double angleInRadians = angle * Math.PI / 180.0;
            Vector2D vector2D = transform.Transform(Vector2D.OrtX);
            Vector2D vector2D2 = vector2D.Rotate(angleInRadians);
            vector2D2.Normalize();
            Line2D line2D = new Line2D(center, vector2D2);
            // The extra length is √((w² + h²)/2) doubled, about 1.41 × the diagonal. For example,
            // a 30 × 40 rectangle gives √1250 × 2 ≈ 70.7, against a diagonal of 50.
            double enlargement = Math.Sqrt(bounds.Width * bounds.Width / 2.0 + bounds.Height * bounds.Height / 2.0);
            enlargement *= 2.0;
            line2D.Enlarge(enlargement);
            return line2D;
        }

        /// <summary>
        /// Projects the bounds' minimum corner onto a long line through the origin at Angle. It
        /// then moves from the projection along the normal by that distance, rounded up to the next
        /// multiple of HatchStep. A distance of 7.2 with a step of 1.5 gives (4 + 1) × 1.5 = 7.5,
        /// and an exact 6 also becomes 7.5.
        /// </summary>
        private Point2D GetGlobalStartPoint(Rectangle2D bounds)
        {
            double angleInRadians = Angle * Math.PI / 180.0;
            Vector2D vector2D = Vector2D.OrtX;
            vector2D = vector2D.Rotate(angleInRadians);
            Point2D point2D = origin + vector2D * 10000.0;
            Point2D point2D2 = origin - vector2D * 10000.0;
            Line2D line2D = new Line2D(point2D, point2D2);
            Point2D projection = line2D.GetProjection(bounds.Min);
            Vector2D vector2D2 = new Vector2D(projection, bounds.Min);

            // When the vector from the line to the corner points into negative X and negative Y,
            // it is reversed, which puts the start point on the other side of the origin line.
            if (vector2D2.X < 0.0 && vector2D2.Y < 0.0)
            {
                vector2D2 = new Vector2D(bounds.Min, projection);
            }

            double distance = vector2D2.Length();
            vector2D2.Normalize();
            double roundedDistance = (Math.Floor(distance / HatchStep) + 1.0) * HatchStep;
            return projection + vector2D2 * roundedDistance;
        }

        /// <summary>
        /// Distance between neighbouring hatch lines. With Scale NaN, LineStep is scaled for the
        /// graphic's DPI. Otherwise, for example, LineStep 1.5, Scale 2 and a
        /// BaseDraftElementTool.Scale of 1 give 3.
        /// </summary>
        protected double HatchStep
        {
            get
            {
                if (double.IsNaN(Scale))
                {
                    return LineDrawingHelper.Instance.GetDpiScaledValue(Dpi, (float)LineStep);
                }

                return LineStep * Scale / BaseDraftElementTool.Scale;
            }
        }

        /// <summary>
        /// Shifts both end points along the line's normal by distance. A direction of +1 or -1
        /// picks the side, which is how subclasses sweep one line each way.
        /// </summary>
        protected Line2D OffsetLine(Line2D line, double distance, int direction = 1)
        {
            var normal = line.GetNormal(true);
            Point2D start = line.GetP1() + distance * normal * (double)direction;
            Point2D end = line.GetP2() + distance * normal * (double)direction;
            return new Line2D(start, end);
        }
    }
}
