using System.Drawing;
using System.Drawing.Drawing2D;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Turns shapes into GDI+ paths for drawing.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// The outline of the shape after the transform (null for none), curves kept as Bezier
        /// curves.
        /// </summary>
        public static GraphicsPath Shape2GraphicsPath(this Shape shape, AffineTransform at)
        {
            return ToGraphicsPath(shape.GetPathIterator(at));
        }

        /// <summary>
        /// The outline of the shape after the transform (null for none), curves replaced by lines
        /// no farther than flatness from them.
        /// </summary>
        public static GraphicsPath Shape2GraphicsPath(Shape shape, AffineTransform at, double flatness)
        {
            return ToGraphicsPath(shape.GetPathIterator(at, flatness));
        }

        private static GraphicsPath ToGraphicsPath(PathIterator pi)
        {
            GraphicsPath result = new GraphicsPath(pi.GetWindingRule() == PathIteratorWindRule.EvenOdd ? FillMode.Alternate : FillMode.Winding);
            double[] coords = new double[6];
            PointF current = PointF.Empty;
            bool open = false;
            while (!pi.IsDone())
            {
                switch (pi.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                        if (open)
                        {
                            result.StartFigure();
                        }
                        current = new PointF((float)coords[0], (float)coords[1]);
                        open = true;
                        break;
                    case PathIteratorSeg.LineTo:
                        PointF end = new PointF((float)coords[0], (float)coords[1]);
                        result.AddLine(current, end);
                        current = end;
                        break;
                    case PathIteratorSeg.QuadTo:
                        // A quadratic curve as a cubic one: the control points lie 2/3 of the way
                        // from each end to the quadratic control point.
                        PointF ctrl = new PointF((float)coords[0], (float)coords[1]);
                        PointF quadEnd = new PointF((float)coords[2], (float)coords[3]);
                        result.AddBezier(current,
                            new PointF(current.X + 2f / 3f * (ctrl.X - current.X), current.Y + 2f / 3f * (ctrl.Y - current.Y)),
                            new PointF(quadEnd.X + 2f / 3f * (ctrl.X - quadEnd.X), quadEnd.Y + 2f / 3f * (ctrl.Y - quadEnd.Y)),
                            quadEnd);
                        current = quadEnd;
                        break;
                    case PathIteratorSeg.CubicTo:
                        PointF cubicEnd = new PointF((float)coords[4], (float)coords[5]);
                        result.AddBezier(current, new PointF((float)coords[0], (float)coords[1]),
                            new PointF((float)coords[2], (float)coords[3]), cubicEnd);
                        current = cubicEnd;
                        break;
                    case PathIteratorSeg.Close:
                        result.CloseFigure();
                        open = false;
                        break;
                }
                pi.Next();
            }
            return result;
        }
    }
}
