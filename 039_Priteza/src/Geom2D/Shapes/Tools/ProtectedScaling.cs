/*
 * Grows or shrinks an Area by a fixed offset by sweeping a band along every edge of its outline
 * and merging those bands into the shape. ScaleShapeProtected is the entry point: it runs
 * ScaleShapeFirst and, on any exception, falls back to ShapeTools.ScaleShape_ and then to the
 * unchanged input. ScaleShapeFirst walks each subpath and builds one closed band per line,
 * quadratic or cubic segment, plus a corner patch from CalculateCorner at each joint. It then
 * unions these into the working area when the offset is positive, or subtracts them when it is
 * negative. CalculateCorner uses ConvertToNormalizedLine and CalculateCrossPoint to find the miter
 * tip, which the static m_cutCornersLength can clamp.
 */
namespace Priteza.Geom2D.Shapes.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Priteza.Geom2D.Shapes;

    /// <summary>
    /// Record tying an area to a direction vector, its segment and the corners at both ends; the
    /// constructor just stores the five values in settable properties.
    /// </summary>
    public class BorderLine
    {
        public BorderLine(Area bdArea, Vector2D bdVector, Segment2D bdSegment, BorderCorner bdStartCorner, BorderCorner bdEndCorner)
        {
            this.TheArea = bdArea;
            this.TheVector = bdVector;
            this.LineSegment = bdSegment;
            this.StartBorderCorner = bdStartCorner;
            this.EndBorderCorner = bdEndCorner;
        }

        public Area TheArea { get; set; }
        public Vector2D TheVector { get; set; }
        public Segment2D LineSegment { get; set; }
        public BorderCorner StartBorderCorner { get; set; }
        public BorderCorner EndBorderCorner { get; set; }
    }

    /// <summary>
    /// Record for a joint between two areas and the two border lines meeting there; the constructor
    /// leaves the internal fields at their defaults.
    /// </summary>
    public class BorderCorner
    {
        internal Point2D ScaledCrossPoint;
        internal Point2D NormalPt1;
        internal Point2D NormalPt2;
        internal bool IsAcuteCorner;

        internal Point2D m_sourceCrossPoint;

        public BorderCorner(Area area1, Area area2, Tools.BorderLine bdLine1, Tools.BorderLine bdLine2)
        {
            this.CornerArea1 = area1;
            this.CornerArea2 = area2;
            this.BorderLine1 = bdLine1;
            this.BorderLine2 = bdLine2;
        }

        public Area CornerArea1 { get; set; }
        public Area CornerArea2 { get; set; }
        public BorderLine BorderLine1 { get; set; }
        public BorderLine BorderLine2 { get; set; }
    }

    /// <summary>
    /// Allow scaling a shape's area with no intersections with itself
    ///</summary>
    public class ShapeScaler
    {
        /// <summary>
        /// Default value is 1.5. 
        /// </summary>
        static double m_cutCornersLength = 1.5;

        /// <summary>
        /// Compared with a squared distance in the Close case, so end points closer than about 0.01
        /// count as coinciding.
        /// </summary>
        private const double EPS_MINIMAL_DISTANCE = 0.0001;

        /// <param name="area">Area to scale</param>
        /// <param name="scaleCoef">Scale offset</param>
        public static Area ScaleShapeProtected(Area area, double scaleCoef)
        {
            // Two-level fallback: any exception from the band method switches to
            // ShapeTools.ScaleShape_ with a factor of 1 and the offset, and if that also throws,
            // the input area itself is returned. This overload never cuts corners.
            try
            {
                return ScaleShapeFirst(area, scaleCoef, false);
            }
            catch
            {
                try
                {
                    return Priteza.Geom2D.Shapes.Tools.ShapeTools.ScaleShape_(area, 1, scaleCoef);
                }
                catch
                {
                    return area;
                }
            }
        }

        /// <summary>
        /// When cutting, corners are limited to <paramref name="cutCornersLength"/> times the offset
        ///</summary>
        /// <param name="area">Area to scale</param>
        /// <param name="scaleCoef">Scale offset</param>
        /// <param name="cutCorners">cut Corners</param>
        /// <param name="cutCornersLength">cut Corners Length</param>
        public static Area ScaleShapeProtected(Area area, double scaleCoef, bool cutCorners, double cutCornersLength)
        {
            // m_cutCornersLength is static and read inside CalculateCorner, so the new length is
            // set for the duration of the call and the old one put back afterwards; the inner
            // overload catches every exception, so the restore line is reached.
            double oldLeng = m_cutCornersLength;
            m_cutCornersLength = cutCornersLength;
            var result = ScaleShapeProtected(area, scaleCoef, cutCorners);
            m_cutCornersLength = oldLeng;
            return result;
        }

        /// <param name="area">Area to scale</param>
        /// <param name="scaleCoef">Scale offset</param>
        /// <param name="cutCorners">If TRUE then corners of the border line 
        /// will be cut off to no more than the corner length times the offset</param>
        public static Area ScaleShapeProtected(Area area, double scaleCoef, bool cutCorners)
        {
            // Same fallback chain as the two-argument overload, with the cutCorners flag passed
            // through to the corner patches.
            try
            {
                return ScaleShapeFirst(area, scaleCoef, cutCorners);
            }
            catch
            {
                try
                {
                    return Priteza.Geom2D.Shapes.Tools.ShapeTools.ScaleShape_(area, 1, scaleCoef);
                }
                catch
                {
                    return area;
                }
            }
        }

        /// <summary>
        /// For every subpath, collects a closed band per segment and a corner patch per joint in
        /// pathes, and on Close merges them into cloneArea. A positive coef adds the bands so the
        /// shape grows; a negative one subtracts them so it shrinks. The list is reset after each
        /// Close, so each subpath is handled on its own.
        /// </summary>
        private static Area ScaleShapeFirst(Area area, double coef, bool cutCorners)
        {
            var cloneArea = AreaTools.CleanShape(area.Clone());
            PathIterator pathIt = cloneArea.GetPathIterator(null);
            double[] pathPoints = new double[6];
            // firstPt is the subpath start, pt1 the current end point, and lastButOne the point
            // whose direction leads into pt1. ptSecond is the first point after the start (end of
            // a line or first control point of a curve), used for the closing corner.
            Point2D firstPt = Point2D.NaN, pt, pt1 = Point2D.NaN, lastButOne = Point2D.NaN, ptSecond = Point2D.NaN;
            // Counts drawing segments since the last MoveTo; a corner needs at least two.
            int ptCout = 0;
            GeneralPath path;
            var pathes = new List<GeneralPath>();

            while (!pathIt.IsDone())
            {
                PathIteratorSeg type = pathIt.CurrentSegment(pathPoints);
                switch (type)
                {
                    case PathIteratorSeg.MoveTo:
                        {
                            pt1 = new Point2D(pathPoints[0], pathPoints[1]);
                            firstPt = pt1;
                            lastButOne = pt1;
                            ptCout = 0;
                        }
                        break;
                    case PathIteratorSeg.LineTo:
                        {
                            ptCout++;
                            pt = new Point2D(pathPoints[0], pathPoints[1]);
                            if (ptCout == 1) ptSecond = pt;

                            // The band is the segment run forward followed by the outline of the
                            // reversed segment, so closing it gives the strip between the edge and
                            // its offset.
                            var line1 = new Line2D(pt1, pt);
                            var line2 = LineSpline.GetOutline(new Line2D(pt, pt1), coef);
                            path = new GeneralPath();
                            path.Append(line1, false);
                            path.Append(line2, true);
                            path.ClosePath();
                            pathes.Add(path);
                            // Corner between the previous edge and this one; e.g. from (0,0),
                            // LineTo (1,0) then LineTo (1,1) gives lastButOne (0,0), pt1 (1,0), pt
                            // (1,1) and a joint at (1,0). lastButOne only moves here because after
                            // the first LineTo it still holds the MoveTo point, which is the right
                            // predecessor.
                            if (ptCout >= 2)
                            {
                                var pathToAdd = CalculateCorner(lastButOne, pt1, pt, coef, cutCorners);
                                pathes.Add(pathToAdd);
                                lastButOne = pt1;
                            }
                            pt1 = pt;
                        }
                        break;
                    case PathIteratorSeg.QuadTo:
                        {
                            ptCout++;
                            var pt11 = new Point2D(pathPoints[0], pathPoints[1]);
                            pt = new Point2D(pathPoints[2], pathPoints[3]);
                            if (ptCout == 1) ptSecond = pt11;

                            var curve = new QuadCurve2D(pt1.X, pt1.Y, pt11.X, pt11.Y, pt.X, pt.Y);
                            var curveOutline = QuadSpline.GetOutline(new QuadCurve2D(pt.X, pt.Y, pt11.X, pt11.Y, pt1.X, pt1.Y), coef, 1d, 0d);
                            path = new GeneralPath();
                            path.Append(curve, false);
                            path.Append(curveOutline, true);
                            path.ClosePath();
                            pathes.Add(path);
                            // For curves the first control point pt11 stands in for the outgoing
                            // direction, since the tangent at the curve's start points towards it.
                            if (ptCout >= 2)
                            {
                                var pathToAdd = CalculateCorner(lastButOne, pt1, pt11, coef, cutCorners);
                                pathes.Add(pathToAdd);
                            }
                            // The control point before the end gives the incoming direction for
                            // the next joint: pt11 here, pt12 for cubics.
                            lastButOne = pt11;
                            pt1 = curve.GetP2();
                        }
                        break;
                    case PathIteratorSeg.CubicTo:
                        {
                            ptCout++;
                            var pt11 = new Point2D(pathPoints[0], pathPoints[1]);
                            var pt12 = new Point2D(pathPoints[2], pathPoints[3]);
                            pt = new Point2D(pathPoints[4], pathPoints[5]);
                            if (ptCout == 1) ptSecond = pt11;

                            var curve = new CubicCurve2D(pt1.X, pt1.Y, pt11.X, pt11.Y, pt12.X, pt12.Y, pt.X, pt.Y);
                            var curveOutline = CubicSpline.GetOutline(new CubicCurve2D(pt.X, pt.Y, pt12.X, pt12.Y, pt11.X, pt11.Y, pt1.X, pt1.Y), coef, 1d, 0d);
                            path = new GeneralPath();
                            path.Append(curve, false);
                            path.Append(curveOutline, true);
                            path.ClosePath();
                            pathes.Add(path);
                            if (ptCout >= 2)
                            {
                                var pathToAdd = CalculateCorner(lastButOne, pt1, pt11, coef, cutCorners);
                                pathes.Add(pathToAdd);
                            }
                            lastButOne = pt12;
                            pt1 = pt;
                        }
                        break;
                    case PathIteratorSeg.Close:
                        {
                            // The path already ended on its start point, so no closing edge is
                            // needed and only the joint at firstPt, between lastButOne and
                            // ptSecond, is patched.
                            if (pt1.DistanceSqr(firstPt) < EPS_MINIMAL_DISTANCE)
                            {
                                var pathToAdd = CalculateCorner(lastButOne, firstPt, ptSecond, coef, cutCorners);
                                pathes.Add(pathToAdd);
                            }
                            else
                            {
                                // Otherwise the implicit closing edge from pt1 back to firstPt
                                // gets its own band and a corner at each end.
                                var line1 = new Line2D(pt1, firstPt);
                                var line2 = LineSpline.GetOutline(new Line2D(firstPt, pt1), coef);
                                path = new GeneralPath();
                                path.Append(line1, false);
                                path.Append(line2, true);
                                path.ClosePath();
                                pathes.Add(path);
                                // Skips the corner at pt1 when lastButOne, pt1 and firstPt lie on
                                // one line, where the closing edge just continues the last one.
                                if (new Line2D(lastButOne, pt1).PtLineDist(firstPt) >= 1e-27)
                                {
                                    var pathToAdd = CalculateCorner(lastButOne, pt1, firstPt, coef, cutCorners);
                                    pathes.Add(pathToAdd);
                                }
                                var pathToAdd2 = CalculateCorner(pt1, firstPt, ptSecond, coef, cutCorners);
                                pathes.Add(pathToAdd2);
                            }

                            // Unions the bands and corner patches of this subpath into one area
                            // before changing cloneArea.
                            Area pathArea = new Area();
                            foreach (var pt_ in pathes)
                            {
                                pathArea.Add(new Area(pt_));
                            }

                            if (coef < 0)
                                cloneArea.Subtract(pathArea);
                            else
                                cloneArea.Add(pathArea);

                            pathes = new List<GeneralPath>();
                        }
                        break;
                }
                pathIt.Next();
            }

            return AreaTools.CleanShape(cloneArea);
        }

        /// <summary>
        /// Fills the gap at joint commonPt between edges pt1→commonPt and commonPt→pt2 with a
        /// quadrilateral: first offset end point, miter tip, second offset end point, commonPt.
        /// Returns an empty path for collinear points or when the miter tip is NaN.
        /// </summary>
        private static GeneralPath CalculateCorner(
            Point2D pt1, Point2D commonPt, Point2D pt2, double coefficient, bool cutCorners)
        {
            // Cross product of the two edge directions; its sign is the turn direction. E.g. pt1
            // (0,0), commonPt (1,0), pt2 (1,1) gives 1*1 - 0*0 = 1, so coef becomes
            // -|coefficient|. The sign of coefficient itself is dropped here.
            var area = ((commonPt.X - pt1.X) * (pt2.Y - commonPt.Y) - (commonPt.Y - pt1.Y) * (pt2.X - commonPt.X));
            double coef;

            if (area > 0)
                coef = -Math.Abs(coefficient);
            else if (area < 0)
                coef = Math.Abs(coefficient);
            else
            {
                //!!if 3 dots in one line
                return new GeneralPath();
            }

            // pt_1 and ptNormal2 are commonPt moved by coef along the unit normals of the two
            // edges, the offset ends of the bands meeting at this joint.
            var normal1 = new Vector2D(commonPt, pt1);
            normal1 = normal1.Normal();
            normal1.Normalize();
            Point2D pt_1 = new Point2D(commonPt + coef * normal1);

            normal1 = new Vector2D(pt2, commonPt);
            normal1 = normal1.Normal();
            normal1.Normalize();
            var ptNormal2 = new Point2D(commonPt + coef * normal1);

            // The two edges shifted sideways by the offset; their intersection is the miter tip.
            // line1 takes the edge reversed with the sign flipped, and line2 the same direction
            // and sign as ptNormal2, so for a normal that flips with its vector they run through
            // pt_1 and ptNormal2.
            var line1 = ConvertToNormalizedLine(pt1, commonPt, -coef);
            var line2 = ConvertToNormalizedLine(pt2, commonPt, coef);
            var crossPoint = CalculateCrossPoint(line1, line2);
            if (Point2D.IsNaN(crossPoint))
            {
                return new GeneralPath();
            }

            // Clamps the miter tip along the same direction to coefficient times
            // m_cutCornersLength from commonPt; e.g. coefficient 2 and length 1.5 cap it at 3, so
            // a tip 10 away is pulled back to 3.
            if (cutCorners)
            {
                var maxlength = Math.Abs(coefficient * m_cutCornersLength);
                if (commonPt.Distance(crossPoint) > maxlength)
                {
                    var vec = new Vector2D(commonPt, crossPoint);
                    vec.Normalize();
                    crossPoint = new Point2D(commonPt + vec * maxlength);
                }
            }

            var path = new GeneralPath();
            path.MoveTo(pt_1.X, pt_1.Y);
            path.LineTo(crossPoint.X, crossPoint.Y);
            path.LineTo(ptNormal2.X, ptNormal2.Y);
            path.LineTo(commonPt.X, commonPt.Y);
            path.LineTo(pt_1.X, pt_1.Y);
            path.ClosePath();

            return path;
        }

        /// <summary>
        /// Returns the segment pt1→pt2 shifted by koef along its unit normal; a negative koef
        /// shifts it to the other side.
        /// </summary>
        private static Line2D ConvertToNormalizedLine(Point2D pt1, Point2D pt2, double koef)
        {
            var norm = new Vector2D(pt1, pt2);
            norm = norm.Normal();
            norm.Normalize();
            norm = norm * koef;
            var normPt1 = new Point2D(pt1 + norm);
            var normPt2 = new Point2D(pt2 + norm);
            return new Line2D(
                normPt1.X,
                normPt1.Y,
                normPt2.X,
                normPt2.Y);
        }

        /// <summary>
        /// Intersects the infinite lines through both segments in parametric form: ua is the
        /// position along line1, 0 at its first point and 1 at its second. E.g. line1 (0,0)-(2,0)
        /// and line2 (1,-1)-(1,1) give ua = 2/4 = 0.5 and the point (1,0). Parallel lines make the
        /// denominator zero, so by IEEE division ua and the result are NaN or infinite.
        /// </summary>
        internal static Point2D CalculateCrossPoint(Line2D line1, Line2D line2)
        {
            double ua = ((line2.X2 - line2.X1) * (line1.Y1 - line2.Y1) - (line2.Y2 - line2.Y1) * (line1.X1 - line2.X1)) /
                                  ((line2.Y2 - line2.Y1) * (line1.X2 - line1.X1) - (line2.X2 - line2.X1) * (line1.Y2 - line1.Y1));
            return new Point2D(line1.X1 + ua * (line1.X2 - line1.X1), line1.Y1 + ua * (line1.Y2 - line1.Y1));
        }
    }
}
