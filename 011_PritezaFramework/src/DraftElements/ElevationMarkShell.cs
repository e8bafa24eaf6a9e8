/*
 * Builds the 2D outline drawn for an elevation mark by merging small knot shapes into one Area.
 * The virtual GetShape checks the mark's concrete type, and only segment marks are handled. For
 * each segment, both endpoints get a knot. The first point of the first segment and the second
 * point of the last get a four-sided flag, and every other endpoint gets a circle of radius 1.
 * Flag size comes from the static BaseDraftElementTool.Scale, not from the scale arguments, and
 * GetBounds rebuilds the whole shape each time it is asked.
 */
using System;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;

namespace Priteza.Framework.DraftElements
{
    public class ElevationMarkShell : DraftElementShell
    {
        public const double SIZE = 40;
        private readonly Priteza.Datamodel.DraftElements.ElevationMarks.ElevationMark _elevationMark;

        public ElevationMarkShell(Priteza.Datamodel.DraftElements.ElevationMarks.ElevationMark elevationMark)
        {
            if (elevationMark == null) throw new System.ArgumentNullException("elevationMark");

            _elevationMark = elevationMark;
        }

        private Priteza.Datamodel.DraftElements.ElevationMarks.ElevationMark ElevationMark { get { return _elevationMark; } }

        public override Priteza.Geom2D.Shapes.Shape GetShape(double scale, double innerScale, double unitScale, bool invertedView)
        {
            if (ElevationMark is Priteza.Datamodel.DraftElements.ElevationMarks.SegmentElevationMark)
                return GetShape((Priteza.Datamodel.DraftElements.ElevationMarks.SegmentElevationMark)ElevationMark, scale, innerScale, unitScale, invertedView);

            // Any mark that is not a SegmentElevationMark is rejected here rather than drawn.
            throw new System.NotSupportedException();
        }
        public Priteza.Geom2D.Shapes.Shape GetShape(Priteza.Datamodel.DraftElements.ElevationMarks.SegmentElevationMark elevationMark, double scale, double innerScale, double unitScale, bool invertedView)
        {

            Area shape = new Area();

            Vector2D elelevationDirection = elevationMark.ElevationData.GetDirection();

            for (int i = 0; i < elevationMark.ElevationData.Segments.Count; i++)
            {
                Segment2D streightLine2D = elevationMark.ElevationData.Segments[i];

                // The start flag goes only on the first point of the first segment, and the end
                // flag only on the second point of the last. With a single segment, one knot gets
                // each flag.
                bool isFirst = (i == 0);
                shape.Add(GetKnotShape(streightLine2D.P1, isFirst, false, elelevationDirection));

                bool isLast = (i + 1 == elevationMark.ElevationData.Segments.Count);
                shape.Add(GetKnotShape(streightLine2D.P2, false, isLast, elelevationDirection));

            }

            return shape;
        }

        public static Priteza.Geom2D.Shapes.Shape GetKnotShape(Point2D origin, bool isStartKnot, bool isEndKnot, Vector2D d)
        {
            // a is the flag's side length; with Scale 2 it is 40 / 20 = 2, so the flag shrinks as
            // the tool scale grows.
            double a = SIZE / (10.0 * BaseDraftElementTool.Scale);
            if (!isStartKnot && !isEndKnot)
                return new Ellipse2D(origin, 1);

            Vector2D n = d.Normal();
            // The start flag runs along d and the end flag runs against it, so the two flags point
            // in opposite directions.
            Vector2D dd = isStartKnot ? d : -d;

            Point2D point = origin + 2 * a * dd;
            // m is the height of an equilateral triangle with side a (a·√3/2). The flag height is
            // 1/Scale + m, e.g. about 1 + 3.46 = 4.46 at Scale 1 with a = 4.
            double m = a / 2.0 * Math.Sqrt(3.0);
            Point2D tipPoint = point + ((1 / BaseDraftElementTool.Scale) + m) * n;


            GeneralPath shape = new GeneralPath();
            shape.MoveTo(origin);
            shape.LineTo(point);
            shape.LineTo(tipPoint);
            // The last vertex steps back 2a from the tip, and the path closes at origin, giving a
            // figure 2a long along dd and 1/Scale + m high along n.
            shape.LineTo(tipPoint - 2 * a * dd);
            shape.ClosePath();

            return shape;
        }

        public override Priteza.Geom2D.Shapes.Rectangle2D GetBounds(double scale, double innerScale, double unitScale, bool invertedView)
        {
            return GetShape(scale, innerScale, unitScale, invertedView).GetBounds();
        }
    }

}
