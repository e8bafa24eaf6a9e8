/*
 * Builds Y-monotonic pieces of an area outline and answers winding questions about paths. The
 * static Insert methods turn path segments into pieces stored top to bottom (smaller Y first),
 * recording in each piece whether the outline ran down or up. Order2 and Order3 split quadratic
 * and cubic segments. The static crossing counters walk a PathIterator, close every subpath back
 * to its move point, and sum signed crossings of a rightward ray from a point or of a rectangle's
 * rows, halving curves recursively. Instance methods clip pieces to rows, compare two pieces along
 * X over a band of rows, locate where they cross, and record their crossings in a Crossings.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// A piece of an Area outline that is monotonic in Y: it runs from its top (XTop, YTop) down to
    /// its bottom (XBot, YBot). Direction tells whether the outline runs down (Increasing) or up
    /// (Decreasing) along it; the start point (X0, Y0) and end point (X1, Y1) follow that
    /// direction. Order 0 marks the start of a ring, 1 is a line, 2 a quadratic and 3 a cubic
    /// curve.
    /// The static helpers count how often a path winds around a point or a rectangle.
    /// </summary>
    [Serializable]
    public abstract class Curve : DeepCloneable
    {
        /// <summary>
        /// Direction of a piece whose outline runs from smaller to larger Y, so its start point is
        /// its top. Decreasing marks the reverse. The crossing counters add +1 and -1 in the same
        /// sense.
        /// </summary>
        public const int Increasing = 1;
        public const int Decreasing = -1;

        /// <summary>
        /// Returned by the rectangle crossing counters when the path runs through the rectangle.
        /// </summary>
        public const int RectIntersects = unchecked((int)0x80000000);

        /// <summary>
        /// Smallest parameter interval that FindIntersect still subdivides.
        /// </summary>
        public const double TMin = 1E-3;

        /// <summary>
        /// Holds Increasing or Decreasing. It is set by the constructors and copied by the clone
        /// constructor. AccumulateCrossings passes it to Crossings.Record, and ToString shows it.
        /// </summary>
        protected int direction;

        /// <summary>
        /// Subclasses pass the direction after they have put the ends in top-to-bottom order.
        /// </summary>
        protected Curve(int direction)
        {
            this.direction = direction;
        }

        /// <summary>
        /// Clone constructor: the base receives the map from originals to copies, and the direction
        /// is copied as is.
        /// </summary>
        protected Curve(Curve s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            direction = s.direction;
        }

        #region building the curve list of an area

        /// <summary>
        /// Order0 holds only the point that opens a new ring. The pieces that follow, up to the
        /// next move, belong to that ring.
        /// </summary>
        public static void InsertMove(List<Curve> curves, double x, double y)
        {
            curves.Add(new Order0(x, y));
        }

        /// <summary>
        /// Adds a line; horizontal lines are left out (they cross no row).
        /// </summary>
        public static void InsertLine(List<Curve> curves, double x0, double y0, double x1, double y1)
        {
            // Stores the line top to bottom. When y0 > y1 the ends are swapped and the piece is
            // marked Decreasing, so Order1 always receives a smaller first Y. Example: (0, 5) to
            // (2, 1) is stored as (2, 1) to (0, 5), Decreasing. Equal Y values add nothing.
            if (y0 < y1)
            {
                curves.Add(new Order1(x0, y0, x1, y1, Increasing));
            }
            else if (y0 > y1)
            {
                curves.Add(new Order1(x1, y1, x0, y0, Decreasing));
            }
        }

        /// <summary>
        /// Adds the quadratic curve from (x0, y0) over coords[0..1] to coords[2..3], split into
        /// pieces monotonic in Y. coords is also used as scratch space (at least 10 entries).
        /// </summary>
        public static void InsertQuad(List<Curve> curves, double x0, double y0, double[] coords)
        {
            // coords[3] is the end Y. A quad that runs upward is passed with its end and start
            // swapped and marked Decreasing, as InsertLine does.
            double y1 = coords[3];
            if (y0 > y1)
            {
                Order2.Insert(curves, coords, coords[2], y1, coords[0], coords[1], x0, y0, Decreasing);
            }
            else if (y0 == y1 && y0 == coords[1])
            {
                // Start, control and end all lie on one row, so the curve is horizontal and adds
                // nothing.
                return;
            }
            else
            {
                // Also reached when y0 == y1 but the control leaves that row. A curve that bulges
                // up or down between equal ends is still added and split.
                Order2.Insert(curves, coords, x0, y0, coords[0], coords[1], coords[2], y1, Increasing);
            }
        }

        /// <summary>
        /// Adds the cubic curve from (x0, y0) over coords[0..3] to coords[4..5], split into pieces
        /// monotonic in Y. coords is also used as scratch space (at least 23 entries).
        /// </summary>
        public static void InsertCubic(List<Curve> curves, double x0, double y0, double[] coords)
        {
            // coords[5] is the end Y. A cubic that runs upward is reversed: its end, second
            // control, first control and start are passed in that order, marked Decreasing.
            double y1 = coords[5];
            if (y0 > y1)
            {
                Order3.Insert(curves, coords, coords[4], y1, coords[2], coords[3], coords[0], coords[1], x0, y0, Decreasing);
            }
            else if (y0 == y1 && y0 == coords[1] && y0 == coords[3])
            {
                // All four points share one row, so the cubic is horizontal and is skipped.
                return;
            }
            else
            {
                // Also takes equal end rows when either control leaves that row, since such a
                // cubic can still span rows.
                Order3.Insert(curves, coords, x0, y0, coords[0], coords[1], coords[2], coords[3], coords[4], y1, Increasing);
            }
        }

        #endregion

        #region crossings of a path

        /// <summary>
        /// Sum of the directions of the path edges that cross the ray from (px, py) to the
        /// right. Open subpaths count as closed. Odd means inside by the even-odd rule, non-zero
        /// inside by the non-zero rule.
        /// </summary>
        public static int PointCrossingsForPath(PathIterator pi, double px, double py)
        {
            // An empty path crosses nothing.
            if (pi.IsDone())
            {
                return 0;
            }
            // Six entries hold the largest segment: a cubic's two controls and its end.
            double[] coords = new double[6];
            // A path must open with a move; otherwise InternalError is thrown.
            if (pi.CurrentSegment(coords) != PathIteratorSeg.MoveTo)
            {
                throw new InternalError("missing initial moveto in path definition");
            }
            pi.Next();
            // movx and movy remember where the current subpath began, so its closing line can be
            // counted later.
            double movx = coords[0];
            double movy = coords[1];
            double curx = movx;
            double cury = movy;
            double endx, endy;
            int crossings = 0;
            while (!pi.IsDone())
            {
                switch (pi.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                        // The open subpath is closed by a line back to its move point before the
                        // next one starts. When cury equals movy that line is horizontal and
                        // cannot cross the ray, so it is skipped.
                        if (cury != movy)
                        {
                            crossings += PointCrossingsForLine(px, py, curx, cury, movx, movy);
                        }
                        movx = curx = coords[0];
                        movy = cury = coords[1];
                        break;
                    case PathIteratorSeg.LineTo:
                        endx = coords[0];
                        endy = coords[1];
                        crossings += PointCrossingsForLine(px, py, curx, cury, endx, endy);
                        curx = endx;
                        cury = endy;
                        break;
                    case PathIteratorSeg.QuadTo:
                        endx = coords[2];
                        endy = coords[3];
                        // level 0 starts the subdivision depth that PointCrossingsForQuad counts
                        // up to its limit.
                        crossings += PointCrossingsForQuad(px, py, curx, cury, coords[0], coords[1], endx, endy, 0);
                        curx = endx;
                        cury = endy;
                        break;
                    case PathIteratorSeg.CubicTo:
                        endx = coords[4];
                        endy = coords[5];
                        crossings += PointCrossingsForCubic(px, py, curx, cury, coords[0], coords[1], coords[2], coords[3], endx, endy, 0);
                        curx = endx;
                        cury = endy;
                        break;
                    case PathIteratorSeg.Close:
                        // An explicit close counts the same closing line and moves the current
                        // point back to the subpath start.
                        if (cury != movy)
                        {
                            crossings += PointCrossingsForLine(px, py, curx, cury, movx, movy);
                        }
                        curx = movx;
                        cury = movy;
                        break;
                }
                pi.Next();
            }
            // The last subpath is closed as well, so an unclosed path counts as if it were closed.
            if (cury != movy)
            {
                crossings += PointCrossingsForLine(px, py, curx, cury, movx, movy);
            }
            return crossings;
        }

        /// <summary>
        /// +1 or -1 when the line crosses the ray from (px, py) to the right going down or up;
        /// the lower end of the line is excluded.
        /// </summary>
        public static int PointCrossingsForLine(double px, double py, double x0, double y0, double x1, double y1)
        {
            // Counts only when min(y0, y1) <= py < max(y0, y1). The smaller-Y end is included and
            // the larger one excluded, so a vertex shared by two edges counts once. A horizontal
            // line fails one of these two tests and counts 0.
            if (py < y0 && py < y1) return 0;
            if (py >= y0 && py >= y1) return 0;
            // Both ends at or left of px: the ray misses the line.
            if (px >= x0 && px >= x1) return 0;
            // Both ends right of px: the ray surely crosses, and no intercept is needed.
            if (px < x0 && px < x1) return (y0 < y1) ? 1 : -1;
            // y1 - y0 is never zero here, because horizontal lines returned above. Example: for
            // (0, 0) to (4, 4) at py = 2, xintercept is 2. So px = 1 gives +1, and px = 2 gives 0.
            double xintercept = x0 + (py - y0) * (x1 - x0) / (y1 - y0);
            if (px >= xintercept) return 0;
            return (y0 < y1) ? 1 : -1;
        }

        public static int PointCrossingsForQuad(double px, double py, double x0, double y0, double xc, double yc, double x1, double y1, int level)
        {
            // A quad lies inside the triangle of its three points. So when py or px lies beyond
            // all of them, the curve cannot meet the ray. The same half-open rule as the line
            // applies to the rows.
            if (py < y0 && py < yc && py < y1) return 0;
            if (py >= y0 && py >= yc && py >= y1) return 0;
            if (px >= x0 && px >= xc && px >= x1) return 0;
            if (px < x0 && px < xc && px < x1)
            {
                // The whole curve lies right of the point: only its ends matter.
                if (py >= y0)
                {
                    // With the whole curve right of the point, only the sides of its ends matter.
                    // Ends going from py-or-above to below it give +1; the reverse gives -1. Ends
                    // on the same side give 0, since any dips across py cancel.
                    if (py < y1) return 1;
                }
                else if (py >= y1)
                {
                    return -1;
                }
                return 0;
            }
            // A double has a 52 bit mantissa, deeper halving gains nothing.
            if (level > 52) return PointCrossingsForLine(px, py, x0, y0, x1, y1);
            // Splits at t = 1/2 (de Casteljau). x0c/y0c and xc1/yc1 become the new controls of the
            // two halves. The recomputed xc/yc is the point on the curve that both halves share.
            double x0c = (x0 + xc) / 2;
            double y0c = (y0 + yc) / 2;
            double xc1 = (xc + x1) / 2;
            double yc1 = (yc + y1) / 2;
            xc = (x0c + xc1) / 2;
            yc = (y0c + yc1) / 2;
            // NaN coordinates, which infinite or NaN input produces, contribute no crossings.
            if (double.IsNaN(xc) || double.IsNaN(yc)) return 0;
            // Each half is counted with level raised by one, so the depth limit of 52 bounds the
            // recursion.
            return PointCrossingsForQuad(px, py, x0, y0, x0c, y0c, xc, yc, level + 1)
                + PointCrossingsForQuad(px, py, xc, yc, xc1, yc1, x1, y1, level + 1);
        }

        public static int PointCrossingsForCubic(double px, double py, double x0, double y0, double xc0, double yc0, double xc1, double yc1, double x1, double y1, int level)
        {
            // Same scheme as PointCrossingsForQuad. The bounds tests use all four points, because
            // a cubic stays inside their hull.
            if (py < y0 && py < yc0 && py < yc1 && py < y1) return 0;
            if (py >= y0 && py >= yc0 && py >= yc1 && py >= y1) return 0;
            if (px >= x0 && px >= xc0 && px >= xc1 && px >= x1) return 0;
            if (px < x0 && px < xc0 && px < xc1 && px < x1)
            {
                if (py >= y0)
                {
                    if (py < y1) return 1;
                }
                else if (py >= y1)
                {
                    return -1;
                }
                return 0;
            }
            // Past 52 halvings the piece is counted as the straight line between its ends.
            if (level > 52) return PointCrossingsForLine(px, py, x0, y0, x1, y1);
            // Splits at t = 1/2. xmid/ymid first average the two controls. The outer controls are
            // then averaged with their ends, xc0m and xmc1 average again, and the final xmid/ymid
            // is the point on the curve shared by both halves.
            double xmid = (xc0 + xc1) / 2;
            double ymid = (yc0 + yc1) / 2;
            xc0 = (x0 + xc0) / 2;
            yc0 = (y0 + yc0) / 2;
            xc1 = (xc1 + x1) / 2;
            yc1 = (yc1 + y1) / 2;
            double xc0m = (xc0 + xmid) / 2;
            double yc0m = (yc0 + ymid) / 2;
            double xmc1 = (xmid + xc1) / 2;
            double ymc1 = (ymid + yc1) / 2;
            xmid = (xc0m + xmc1) / 2;
            ymid = (yc0m + ymc1) / 2;
            if (double.IsNaN(xmid) || double.IsNaN(ymid)) return 0;
            // Left half from x0 to the midpoint, right half from the midpoint to x1; their counts
            // add.
            return PointCrossingsForCubic(px, py, x0, y0, xc0, yc0, xc0m, yc0m, xmid, ymid, level + 1)
                + PointCrossingsForCubic(px, py, xmid, ymid, xmc1, ymc1, xc1, yc1, x1, y1, level + 1);
        }

        /// <summary>
        /// How the path winds around the rectangle: the sum of the directions of the edges that
        /// pass it on the right, or RectIntersects as soon as an edge runs through it.
        /// </summary>
        public static int RectCrossingsForPath(PathIterator pi, double rxmin, double rymin, double rxmax, double rymax)
        {
            // An empty or inverted rectangle gets 0 before the path is read.
            if (rxmax <= rxmin || rymax <= rymin)
            {
                return 0;
            }
            if (pi.IsDone())
            {
                return 0;
            }
            double[] coords = new double[6];
            if (pi.CurrentSegment(coords) != PathIteratorSeg.MoveTo)
            {
                throw new InternalError("missing initial moveto in path definition");
            }
            pi.Next();
            double curx, cury, movx, movy, endx, endy;
            curx = movx = coords[0];
            cury = movy = coords[1];
            int crossings = 0;
            // The walk stops once an edge has returned RectIntersects, because the answer is then
            // fixed.
            while (crossings != RectIntersects && !pi.IsDone())
            {
                switch (pi.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                        // Unlike the point version, any closing line with length is added, even a
                        // horizontal one, since a horizontal edge can still run through the
                        // rectangle.
                        if (curx != movx || cury != movy)
                        {
                            crossings = RectCrossingsForLine(crossings, rxmin, rymin, rxmax, rymax, curx, cury, movx, movy);
                        }
                        movx = curx = coords[0];
                        movy = cury = coords[1];
                        break;
                    case PathIteratorSeg.LineTo:
                        endx = coords[0];
                        endy = coords[1];
                        crossings = RectCrossingsForLine(crossings, rxmin, rymin, rxmax, rymax, curx, cury, endx, endy);
                        curx = endx;
                        cury = endy;
                        break;
                    case PathIteratorSeg.QuadTo:
                        endx = coords[2];
                        endy = coords[3];
                        crossings = RectCrossingsForQuad(crossings, rxmin, rymin, rxmax, rymax, curx, cury, coords[0], coords[1], endx, endy, 0);
                        curx = endx;
                        cury = endy;
                        break;
                    case PathIteratorSeg.CubicTo:
                        endx = coords[4];
                        endy = coords[5];
                        crossings = RectCrossingsForCubic(crossings, rxmin, rymin, rxmax, rymax, curx, cury, coords[0], coords[1], coords[2], coords[3], endx, endy, 0);
                        curx = endx;
                        cury = endy;
                        break;
                    case PathIteratorSeg.Close:
                        if (curx != movx || cury != movy)
                        {
                            crossings = RectCrossingsForLine(crossings, rxmin, rymin, rxmax, rymax, curx, cury, movx, movy);
                        }
                        curx = movx;
                        cury = movy;
                        break;
                }
                pi.Next();
            }
            // Closes the last subpath unless the path already runs through the rectangle.
            if (crossings != RectIntersects && (curx != movx || cury != movy))
            {
                crossings = RectCrossingsForLine(crossings, rxmin, rymin, rxmax, rymax, curx, cury, movx, movy);
            }
            return crossings;
        }

        public static int RectCrossingsForLine(int crossings, double rxmin, double rymin, double rxmax, double rymax, double x0, double y0, double x1, double y1)
        {
            // Edges that stay at or past rymax, at or before rymin, or at or left of rxmin leave
            // the count unchanged. An edge that only touches the border does not enter.
            if (y0 >= rymax && y1 >= rymax) return crossings;
            if (y0 <= rymin && y1 <= rymin) return crossings;
            if (x0 <= rxmin && x1 <= rxmin) return crossings;
            if (x0 >= rxmax && x1 >= rxmax)
            {
                // Right of the rectangle: count how far the line spans its rows.
                return CountRightSide(crossings, rymin, rymax, y0, y1);
            }
            // One end inside the rectangle.
            if ((x0 > rxmin && x0 < rxmax && y0 > rymin && y0 < rymax) ||
                (x1 > rxmin && x1 < rxmax && y1 > rymin && y1 < rymax))
            {
                return RectIntersects;
            }
            // Where the line enters and leaves the rows of the rectangle.
            double xi0 = x0;
            // xi0 is the X where the edge, coming from its y0 end, reaches rymin or rymax. The
            // division is safe: y0 lies outside the rows, and the edge is not wholly on one side
            // of them, so y1 differs from y0.
            if (y0 < rymin)
            {
                xi0 += (rymin - y0) * (x1 - x0) / (y1 - y0);
            }
            else if (y0 > rymax)
            {
                xi0 += (rymax - y0) * (x1 - x0) / (y1 - y0);
            }
            // xi1 does the same from the y1 end. Together they bound the part of the edge that
            // lies within the rows.
            double xi1 = x1;
            if (y1 < rymin)
            {
                xi1 += (rymin - y1) * (x0 - x1) / (y0 - y1);
            }
            else if (y1 > rymax)
            {
                xi1 += (rymax - y1) * (x0 - x1) / (y0 - y1);
            }
            if (xi0 <= rxmin && xi1 <= rxmin) return crossings;
            if (xi0 >= rxmax && xi1 >= rxmax)
            {
                return CountRightSide(crossings, rymin, rymax, y0, y1);
            }
            // Clipped ends on different sides, or inside the columns, mean the edge runs through.
            // Example: with x and y both 0..10, the edge (-5, -5) to (15, 20) gives xi0 = -1 and
            // xi1 = 7, so RectIntersects is returned.
            return RectIntersects;
        }

        /// <summary>
        /// Counts an edge that lies right of the rectangle: one step for reaching rymin and one for
        /// reaching rymax, signed by direction. Example with rows 0..10: Y from -3 to 5 adds 1, and
        /// Y from 12 to -1 subtracts 2.
        /// </summary>
        private static int CountRightSide(int crossings, double rymin, double rymax, double y0, double y1)
        {
            if (y0 < y1)
            {
                if (y0 <= rymin) crossings++;
                if (y1 >= rymax) crossings++;
            }
            else if (y1 < y0)
            {
                if (y1 <= rymin) crossings--;
                if (y0 >= rymax) crossings--;
            }
            return crossings;
        }

        /// <summary>
        /// Like CountRightSide, but a border only counts when the ends actually lie on opposite
        /// sides of it. Example with rows 0..10: ends at Y -2 and -1 with a control inside the rows
        /// add nothing here, while CountRightSide would add 1.
        /// </summary>
        private static int CountRightSideStrict(int crossings, double rymin, double rymax, double y0, double y1)
        {
            if (y0 < y1)
            {
                if (y0 <= rymin && y1 > rymin) crossings++;
                if (y0 < rymax && y1 >= rymax) crossings++;
            }
            else if (y1 < y0)
            {
                if (y1 <= rymin && y0 > rymin) crossings--;
                if (y1 < rymax && y0 >= rymax) crossings--;
            }
            return crossings;
        }

        public static int RectCrossingsForQuad(int crossings, double rxmin, double rymin, double rxmax, double rymax, double x0, double y0, double xc, double yc, double x1, double y1, int level)
        {
            // Hull tests as for the line. A curve whose points all share a side cannot enter the
            // rectangle.
            if (y0 >= rymax && yc >= rymax && y1 >= rymax) return crossings;
            if (y0 <= rymin && yc <= rymin && y1 <= rymin) return crossings;
            if (x0 <= rxmin && xc <= rxmin && x1 <= rxmin) return crossings;
            if (x0 >= rxmax && xc >= rxmax && x1 >= rxmax)
            {
                // With all points right of the rectangle, only the ends decide. The strict rule is
                // used because the curve may bulge into the rows and back out.
                return CountRightSideStrict(crossings, rymin, rymax, y0, y1);
            }
            // An end strictly inside the rectangle means the curve runs through it.
            if ((x0 < rxmax && x0 > rxmin && y0 < rymax && y0 > rymin) ||
                (x1 < rxmax && x1 > rxmin && y1 < rymax && y1 > rymin))
            {
                return RectIntersects;
            }
            // Past 52 halvings the piece is handled as the line between its ends.
            if (level > 52)
            {
                return RectCrossingsForLine(crossings, rxmin, rymin, rxmax, rymax, x0, y0, x1, y1);
            }
            double x0c = (x0 + xc) / 2;
            double y0c = (y0 + yc) / 2;
            double xc1 = (xc + x1) / 2;
            double yc1 = (yc + y1) / 2;
            xc = (x0c + xc1) / 2;
            yc = (y0c + yc1) / 2;
            if (double.IsNaN(xc) || double.IsNaN(yc)) return 0;
            // The first half's running count feeds the second half. The second half is skipped
            // once RectIntersects comes back, so that value passes up unchanged.
            crossings = RectCrossingsForQuad(crossings, rxmin, rymin, rxmax, rymax, x0, y0, x0c, y0c, xc, yc, level + 1);
            if (crossings != RectIntersects)
            {
                crossings = RectCrossingsForQuad(crossings, rxmin, rymin, rxmax, rymax, xc, yc, xc1, yc1, x1, y1, level + 1);
            }
            return crossings;
        }

        public static int RectCrossingsForCubic(int crossings, double rxmin, double rymin, double rxmax, double rymax, double x0, double y0, double xc0, double yc0, double xc1, double yc1, double x1, double y1, int level)
        {
            // Same scheme as RectCrossingsForQuad, with the four-point hull and the cubic split
            // used in PointCrossingsForCubic.
            if (y0 >= rymax && yc0 >= rymax && yc1 >= rymax && y1 >= rymax) return crossings;
            if (y0 <= rymin && yc0 <= rymin && yc1 <= rymin && y1 <= rymin) return crossings;
            if (x0 <= rxmin && xc0 <= rxmin && xc1 <= rxmin && x1 <= rxmin) return crossings;
            if (x0 >= rxmax && xc0 >= rxmax && xc1 >= rxmax && x1 >= rxmax)
            {
                return CountRightSideStrict(crossings, rymin, rymax, y0, y1);
            }
            if ((x0 > rxmin && x0 < rxmax && y0 > rymin && y0 < rymax) ||
                (x1 > rxmin && x1 < rxmax && y1 > rymin && y1 < rymax))
            {
                return RectIntersects;
            }
            if (level > 52)
            {
                return RectCrossingsForLine(crossings, rxmin, rymin, rxmax, rymax, x0, y0, x1, y1);
            }
            double xmid = (xc0 + xc1) / 2;
            double ymid = (yc0 + yc1) / 2;
            xc0 = (x0 + xc0) / 2;
            yc0 = (y0 + yc0) / 2;
            xc1 = (xc1 + x1) / 2;
            yc1 = (yc1 + y1) / 2;
            double xc0m = (xc0 + xmid) / 2;
            double yc0m = (yc0 + ymid) / 2;
            double xmc1 = (xmid + xc1) / 2;
            double ymc1 = (ymid + yc1) / 2;
            xmid = (xc0m + xmc1) / 2;
            ymid = (yc0m + ymc1) / 2;
            if (double.IsNaN(xmid) || double.IsNaN(ymid)) return 0;
            // Left half first; the right half continues its count unless the path already runs
            // through.
            crossings = RectCrossingsForCubic(crossings, rxmin, rymin, rxmax, rymax, x0, y0, xc0, yc0, xc0m, yc0m, xmid, ymid, level + 1);
            if (crossings != RectIntersects)
            {
                crossings = RectCrossingsForCubic(crossings, rxmin, rymin, rxmax, rymax, xmid, ymid, xmc1, ymc1, xc1, yc1, x1, y1, level + 1);
            }
            return crossings;
        }

        #endregion

        #region geometry of a piece

        public int GetDirection()
        {
            return direction;
        }

        /// <summary>
        /// This curve, or its reversed copy when it runs the other way.
        /// </summary>
        public Curve GetWithDirection(int dir)
        {
            // Returns this object itself, not a copy, when the direction already matches.
            return direction == dir ? this : GetReversedCurve();
        }

        /// <summary>
        /// Three-way comparison. A NaN on either side compares as 0, since both tests fail.
        /// </summary>
        public static int OrderOf(double x1, double x2)
        {
            if (x1 < x2) return -1;
            if (x1 > x2) return 1;
            return 0;
        }

        public abstract int GetOrder();

        public abstract double GetXTop();

        public abstract double GetYTop();

        public abstract double GetXBot();

        public abstract double GetYBot();

        /// <summary>
        /// XMin and XMax bound X over the whole piece. CrossingsFor, AccumulateCrossings and
        /// CompareTo use them as quick rejects before evaluating the curve.
        /// </summary>
        public abstract double GetXMin();

        public abstract double GetXMax();

        public abstract double GetX0();

        public abstract double GetY0();

        public abstract double GetX1();

        public abstract double GetY1();

        /// <summary>
        /// Moves the start point (X0, Y0).
        /// </summary>
        public abstract void SetStartPoint(double x, double y);

        /// <summary>
        /// Moves the end point (X1, Y1).
        /// </summary>
        public abstract void SetEndPoint(double x, double y);

        public abstract double XforY(double y);

        /// <summary>
        /// The parameter t runs from 0 at the top to 1 at the bottom. AccumulateCrossings and
        /// RefineTforY rely on this.
        /// </summary>
        public abstract double TforY(double y);

        public abstract double XforT(double t);

        public abstract double YforT(double t);

        public abstract double DXforT(double t, int deriv);

        public abstract double DYforT(double t, int deriv);

        /// <summary>
        /// The next parameter after t0 (and not after t1) where the curve turns in X.
        /// </summary>
        public abstract double NextVertical(double t0, double t1);

        /// <summary>
        /// 1 when the curve passes the point on its right within the rows the curve spans (the
        /// lower end excluded), else 0.
        /// </summary>
        public virtual int CrossingsFor(double x, double y)
        {
            // Half-open rows: y equal to YTop counts and y equal to YBot does not, so pieces
            // meeting at a row count once. x < XMin accepts a point left of the whole piece
            // without calling XforY.
            if (y >= GetYTop() && y < GetYBot())
            {
                if (x < GetXMax() && (x < GetXMin() || x < XforY(y)))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Records in c the rows of its rectangle that the curve passes on the right. True when
        /// the curve runs through the rectangle.
        /// </summary>
        public virtual bool AccumulateCrossings(Crossings c)
        {
            double xhi = c.GetXHi();
            // A piece wholly at or right of the rectangle's right edge passes nothing on that
            // side.
            if (GetXMin() >= xhi)
            {
                return false;
            }
            double xlo = c.GetXLo();
            double ylo = c.GetYLo();
            double yhi = c.GetYHi();
            double y0 = GetYTop();
            double y1 = GetYBot();
            double tstart, ystart, tend, yend;
            // Clips the piece's rows to [ylo, yhi]. A piece ending at or above ylo, or starting at
            // or below yhi, misses the rectangle's rows.
            if (y0 < ylo)
            {
                if (y1 <= ylo)
                {
                    return false;
                }
                // TforY gives the parameter where the clipped rows begin. An unclipped start is t
                // = 0, and an unclipped end is t = 1.
                ystart = ylo;
                tstart = TforY(ylo);
            }
            else
            {
                if (y0 >= yhi)
                {
                    return false;
                }
                ystart = y0;
                tstart = 0;
            }
            if (y1 > yhi)
            {
                yend = yhi;
                tend = TforY(yhi);
            }
            else
            {
                yend = y1;
                tend = 1;
            }
            bool hitLo = false;
            bool hitHi = false;
            // Steps from one X turning point to the next via NextVertical. X is monotonic between
            // them, so testing those points and the ends shows whether the piece enters the
            // rectangle's columns.
            while (true)
            {
                double x = XforT(tstart);
                if (x < xhi)
                {
                    // A point strictly between xlo and xhi, or points on both sides of the
                    // rectangle, mean the piece runs through it. Then true is returned with
                    // nothing recorded.
                    if (hitHi || x > xlo)
                    {
                        return true;
                    }
                    hitLo = true;
                }
                else
                {
                    if (hitLo)
                    {
                        return true;
                    }
                    hitHi = true;
                }
                // Stops after the point at tend has been tested.
                if (tstart >= tend)
                {
                    break;
                }
                tstart = NextVertical(tstart, tend);
            }
            // Records the clipped rows with this piece's direction only when every tested point
            // lay at or left of xlo. A part wholly at or right of xhi records nothing.
            if (hitLo)
            {
                c.Record(ystart, yend, direction);
            }
            return false;
        }

        /// <summary>
        /// Grows r so that it holds the curve.
        /// </summary>
        public abstract void Enlarge(Rectangle2D r);

        /// <summary>
        /// Keeps this piece's own direction.
        /// </summary>
        public Curve GetSubCurve(double ystart, double yend)
        {
            return GetSubCurve(ystart, yend, direction);
        }

        public abstract Curve GetReversedCurve();

        /// <summary>
        /// The part of the curve between the two rows, running in direction dir.
        /// </summary>
        public abstract Curve GetSubCurve(double ystart, double yend, int dir);

        /// <summary>
        /// Writes the path segment that ends at the end point of the curve.
        /// </summary>
        public abstract PathIteratorSeg GetSegment(double[] coords);

        /// <summary>
        /// Orders this curve against that one along X between yrange[0] and yrange[1]: -1 when
        /// this lies left. yrange[1] is lowered to where the order stops being valid (where the
        /// curves cross).
        /// </summary>
        public virtual int CompareTo(Curve that, double[] yrange)
        {
            double y0 = yrange[0];
            double y1 = yrange[1];
            // y1 is cut to the higher of the two bottoms, so the band lies within both pieces. A
            // band that would not reach below yrange[0] throws InternalError.
            y1 = Math.Min(Math.Min(y1, GetYBot()), that.GetYBot());
            if (y1 <= yrange[0])
            {
                throw new InternalError("backstepping from " + yrange[0] + " to " + y1);
            }
            yrange[1] = y1;
            // Disjoint X ranges decide at once. The 0 case arises only when both pieces sit at the
            // same single X.
            if (GetXMax() <= that.GetXMin())
            {
                if (GetXMin() == that.GetXMax())
                {
                    return 0;
                }
                return -1;
            }
            if (GetXMin() >= that.GetXMax())
            {
                return 1;
            }
            // s is the parameter of this curve, t that of the other one; [st]0 the top of the
            // part still to look at, [st]1 the bottom of the valid range.
            double s0 = TforY(y0);
            // When rounding puts YforT(s0) above y0, RefineTforY bisects toward t = 1 until the
            // curve reaches y0. The same is done for s1, t0 and t1.
            double ys0 = YforT(s0);
            if (ys0 < y0)
            {
                s0 = RefineTforY(s0, ys0, y0);
                ys0 = YforT(s0);
            }
            double s1 = TforY(y1);
            if (YforT(s1) < y0)
            {
                s1 = RefineTforY(s1, YforT(s1), y0);
            }
            double t0 = that.TforY(y0);
            double yt0 = that.YforT(t0);
            if (yt0 < y0)
            {
                t0 = that.RefineTforY(t0, yt0, y0);
                yt0 = that.YforT(t0);
            }
            double t1 = that.TforY(y1);
            if (that.YforT(t1) < y0)
            {
                t1 = that.RefineTforY(t1, that.YforT(t1), y0);
            }
            double xs0 = XforT(s0);
            double xt0 = that.XforT(t0);
            // ymin scales with the size of the Y values, so steps stay above rounding noise. For
            // rows near 1000 it is 1E-11.
            double scale = Math.Max(Math.Abs(y0), Math.Abs(y1));
            double ymin = Math.Max(scale * 1E-14, 1E-300);
            if (FairlyClose(xs0, xt0))
            {
                // The curves start together: find how far down they stay together.
                double bump = ymin;
                // Steps start at ymin and double while the curves stay FairlyClose, capped at ymin
                // * 1E13 and a tenth of the band. When they part, the last step is undone and
                // halved until adding it no longer changes y, keeping the lowest row where they
                // still agree.
                double maxbump = Math.Min(ymin * 1E13, (y1 - y0) * .1);
                double y = y0 + bump;
                while (y <= y1)
                {
                    if (FairlyClose(XforY(y), that.XforY(y)))
                    {
                        if ((bump *= 2) > maxbump)
                        {
                            bump = maxbump;
                        }
                    }
                    else
                    {
                        y -= bump;
                        while (true)
                        {
                            bump /= 2;
                            double newy = y + bump;
                            if (newy <= y)
                            {
                                break;
                            }
                            if (FairlyClose(XforY(newy), that.XforY(newy)))
                            {
                                y = newy;
                            }
                        }
                        break;
                    }
                    y += bump;
                }
                // If they agree beyond y0, the band is cut to that row (when it lies inside the
                // band) and 0 is reported. If they part at once, the general walk below runs.
                if (y > y0)
                {
                    if (y < y1)
                    {
                        yrange[1] = y;
                    }
                    return 0;
                }
            }
            // Walks both pieces from one X turning point to the next. The span that ends higher is
            // taken: if that end is at or above yrange[0] its piece advances; otherwise yrange[1]
            // is lowered to that end and the walk stops.
            while (s0 < s1 && t0 < t1)
            {
                double sh = NextVertical(s0, s1);
                double xsh = XforT(sh);
                double ysh = YforT(sh);
                double th = that.NextVertical(t0, t1);
                double xth = that.XforT(th);
                double yth = that.YforT(th);
                try
                {
                    if (FindIntersect(that, yrange, ymin, 0, 0, s0, xs0, ys0, sh, xsh, ysh, t0, xt0, yt0, th, xth, yth))
                    {
                        break;
                    }
                }
                catch (InternalError)
                {
                    // A parameter that can no longer be halved makes the pieces compare equal over
                    // the current band.
                    return 0;
                }
                if (ysh < yth)
                {
                    if (ysh > yrange[0])
                    {
                        if (ysh < yrange[1])
                        {
                            yrange[1] = ysh;
                        }
                        break;
                    }
                    s0 = sh;
                    xs0 = xsh;
                    ys0 = ysh;
                }
                else
                {
                    if (yth > yrange[0])
                    {
                        if (yth < yrange[1])
                        {
                            yrange[1] = yth;
                        }
                        break;
                    }
                    t0 = th;
                    xt0 = xth;
                    yt0 = yth;
                }
            }
            // With no crossing left in the band, one sample at its middle gives the order.
            // Example: for band 0..10, ymid is 5; XforY of 3 here and 4 there yields -1.
            double ymid = (yrange[0] + yrange[1]) / 2;
            return OrderOf(XforY(ymid), that.XforY(ymid));
        }

        /// <summary>
        /// Looks for a crossing of the two pieces by halving the one with the longer parameter
        /// interval while their boxes overlap; a crossing above yrange[1] lowers it.
        /// </summary>
        public bool FindIntersect(Curve that, double[] yrange, double ymin, int slevel, int tlevel,
            double s0, double xs0, double ys0, double s1, double xs1, double ys1,
            double t0, double xt0, double yt0, double t1, double xt1, double yt1)
        {
            // Each span is monotonic in X and Y, so its ends bound it. Spans whose Y ranges or X
            // ranges do not overlap cannot cross.
            if (ys0 > yt1 || yt0 > ys1)
            {
                return false;
            }
            if (Math.Min(xs0, xs1) > Math.Max(xt0, xt1) || Math.Max(xs0, xs1) < Math.Min(xt0, xt1))
            {
                return false;
            }
            // A span longer than TMin in parameter is halved. When both are, the pairs of halves
            // whose Y ranges can overlap are tried in order, top halves first, stopping at the
            // first crossing found.
            if (s1 - s0 > TMin)
            {
                double s = (s0 + s1) / 2;
                double xs = XforT(s);
                double ys = YforT(s);
                // A midpoint equal to an end means the parameter ran out of precision.
                // InternalError is thrown, and CompareTo catches it.
                if (s == s0 || s == s1)
                {
                    throw new InternalError("no s progress!");
                }
                if (t1 - t0 > TMin)
                {
                    double t = (t0 + t1) / 2;
                    double xt = that.XforT(t);
                    double yt = that.YforT(t);
                    if (t == t0 || t == t1)
                    {
                        throw new InternalError("no t progress!");
                    }
                    if (ys >= yt0 && yt >= ys0)
                    {
                        if (FindIntersect(that, yrange, ymin, slevel + 1, tlevel + 1, s0, xs0, ys0, s, xs, ys, t0, xt0, yt0, t, xt, yt)) return true;
                    }
                    if (ys >= yt)
                    {
                        if (FindIntersect(that, yrange, ymin, slevel + 1, tlevel + 1, s0, xs0, ys0, s, xs, ys, t, xt, yt, t1, xt1, yt1)) return true;
                    }
                    if (yt >= ys)
                    {
                        if (FindIntersect(that, yrange, ymin, slevel + 1, tlevel + 1, s, xs, ys, s1, xs1, ys1, t0, xt0, yt0, t, xt, yt)) return true;
                    }
                    if (ys1 >= yt && yt1 >= ys)
                    {
                        if (FindIntersect(that, yrange, ymin, slevel + 1, tlevel + 1, s, xs, ys, s1, xs1, ys1, t, xt, yt, t1, xt1, yt1)) return true;
                    }
                }
                else
                {
                    if (ys >= yt0)
                    {
                        if (FindIntersect(that, yrange, ymin, slevel + 1, tlevel, s0, xs0, ys0, s, xs, ys, t0, xt0, yt0, t1, xt1, yt1)) return true;
                    }
                    if (yt1 >= ys)
                    {
                        if (FindIntersect(that, yrange, ymin, slevel + 1, tlevel, s, xs, ys, s1, xs1, ys1, t0, xt0, yt0, t1, xt1, yt1)) return true;
                    }
                }
            }
            else if (t1 - t0 > TMin)
            {
                // Only that's span is still long, so it alone is halved and each half is tried
                // against the whole of this span.
                double t = (t0 + t1) / 2;
                double xt = that.XforT(t);
                double yt = that.YforT(t);
                if (t == t0 || t == t1)
                {
                    throw new InternalError("no t progress!");
                }
                if (yt >= ys0)
                {
                    if (FindIntersect(that, yrange, ymin, slevel, tlevel + 1, s0, xs0, ys0, s1, xs1, ys1, t0, xt0, yt0, t, xt, yt)) return true;
                }
                if (ys1 >= yt)
                {
                    if (FindIntersect(that, yrange, ymin, slevel, tlevel + 1, s0, xs0, ys0, s1, xs1, ys1, t, xt, yt, t1, xt1, yt1)) return true;
                }
            }
            else
            {
                // Both pieces are short enough to be taken as straight lines.
                double xlk = xs1 - xs0;
                double ylk = ys1 - ys0;
                double xnm = xt1 - xt0;
                double ynm = yt1 - yt0;
                double xmk = xt0 - xs0;
                double ymk = yt0 - ys0;
                // Cramer's rule: s and t are the fractions along each straight span. det = 0 means
                // parallel spans, which are not reported. A hit inside both spans is mapped back
                // to curve parameters, and its Y, averaged over both curves, lowers yrange[1] only
                // if it lies in (yrange[0], yrange[1]].
                double det = xnm * ylk - ynm * xlk;
                if (det != 0)
                {
                    double detinv = 1 / det;
                    double s = (xnm * ymk - ynm * xmk) * detinv;
                    double t = (xlk * ymk - ylk * xmk) * detinv;
                    if (s >= 0 && s <= 1 && t >= 0 && t <= 1)
                    {
                        s = s0 + s * (s1 - s0);
                        t = t0 + t * (t1 - t0);
                        double y = (YforT(s) + that.YforT(t)) / 2;
                        if (y <= yrange[1] && y > yrange[0])
                        {
                            yrange[1] = y;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Bisects from t0 towards 1 for the parameter where the curve reaches y0.
        /// </summary>
        public double RefineTforY(double t0, double yt0, double y0)
        {
            // Bisection keeps t0 where the curve is above y0 and t1 where it is at or below it,
            // starting from the bottom, t = 1. It returns t1 once the midpoint cannot move or
            // YforT hits y0 exactly.
            double t1 = 1;
            while (true)
            {
                double th = (t0 + t1) / 2;
                if (th == t0 || th == t1)
                {
                    return t1;
                }
                double y = YforT(th);
                if (y < y0)
                {
                    t0 = th;
                }
                else if (y > y0)
                {
                    t1 = th;
                }
                else
                {
                    return t1;
                }
            }
        }

        public bool FairlyClose(double v1, double v2)
        {
            // Relative tolerance of 1E-10 of the larger magnitude. 1000 and 1000.00000001 are
            // close (a difference of 1E-8 against 1E-7), but two zeros are not, since 0 < 0 fails.
            return Math.Abs(v1 - v2) < Math.Max(Math.Abs(v1), Math.Abs(v2)) * 1E-10;
        }

        #endregion

        public override string ToString()
        {
            // D marks Increasing; any other direction prints as U.
            return "Curve[" + GetOrder() + ", (" + GetX0() + ", " + GetY0() + ") -> (" + GetX1() + ", " + GetY1() + "), "
                + (direction == Increasing ? "D" : "U") + "]";
        }
    }
}
