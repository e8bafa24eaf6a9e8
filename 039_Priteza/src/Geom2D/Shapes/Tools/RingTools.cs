/*
 * Turns shapes and segment sets into point rings, and measures or simplifies those rings.
 * ShapeToRings flattens a shape into rings through ShapeToRingCollection. When correction is
 * requested, it first splits self-crossing rings and re-traces pairs of crossing rings. It then
 * sorts rings into containment levels with IsInternalPart and attaches each nested ring to its
 * container as an inner ring. ArrangeCrossingRings appends each input ring's first point to its
 * own Points list, so the rings it receives are changed in place. GetLargestRing and
 * GetOutterRings walk a PointsGraph built from segments and mark nodes as visited as they go.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Priteza.Geom2D.Triangulation;

namespace Priteza.Geom2D.Shapes.Tools;

public static class RingTools
{
    public const double DEFAULT_EPS = 1e-1;

    /// <summary>
    /// Returns point1 only when it is strictly closer to sourcePoint; on a tie, point2 is returned.
    /// </summary>
    public static Point2D SelectNearestPoint(Point2D sourcePoint, Point2D point1, Point2D point2)
    {
        return !(sourcePoint.DistanceSqr(point1) < sourcePoint.DistanceSqr(point2)) ? point2 : point1;
    }

    /// <summary>
    /// Flattens the area with flatness 1.0 and strips points from each ring with the 5.0 minimum
    /// triangle area, wrap-around corners included. Each cleaned ring is turned back into an Area
    /// and added to the result.
    /// </summary>
    public static Area RemoveRepeatingPoints(Area area)
    {
        var newArea = new Area();
        foreach (var ring in ShapeToRingCollection(area, 1.0))
        {
            RemoveRepeatingPoints(ring, true);
            newArea.Add(RingToArea(ring));
        }

        return newArea;
    }

    /// <summary>
    /// Projects the point onto the line. If the projection lies within 1 coordinate unit of the
    /// segment, the projection is returned; otherwise the nearer endpoint is returned. The 1-unit
    /// threshold is absolute, not scaled by segment length.
    /// </summary>
    public static Point2D FindNearestPoint(Line2D line, Point2D point)
    {
        var projectionPoint = line.GetProjection(point);
        // A NaN projection falls back to the first endpoint, so callers never get NaN from this
        // overload.
        if (projectionPoint.IsNaN())
        {
            return line.GetP1();
        }

        var dist = line.PtSegDist(projectionPoint);
        // A NaN distance is treated as 0, which makes the projection itself the result.
        if (double.IsNaN(dist))
        {
            dist = 0;
        }

        if (dist < 1)
        {
            return projectionPoint;
        }

        var distSqr1 = point.DistanceSqr(line.GetP1());
        var distSqr2 = point.DistanceSqr(line.GetP2());

        return distSqr1 < distSqr2 ? line.GetP1() : line.GetP2();
    }

    /// <summary>
    /// Intersects the line through the point and the arc centre with the arc. Of the two hits, it
    /// keeps the one that lies within the arc's sweep and is nearer to the point. Returns NaN only
    /// when the intersection itself yields NaN.
    /// </summary>
    public static Point2D FindNearestPoint(Arc2D arc, Point2D point)
    {
        var center = arc.Center;
        ShapeTools.CalculateIntersectionPointsArcWithLine(new StreightLine2D(point, center), arc, out var p1, out var p2);
        if (p1.IsNaN() || p2.IsNaN())
        {
            return Point2D.NaN;
        }

        // A hit outside the sweep gets double.MaxValue, so it can never win the comparison below.
        var dist1 = IsPointOnArc(arc, p1) ? p1.Distance(point) : double.MaxValue;
        var dist2 = IsPointOnArc(arc, p2) ? p2.Distance(point) : double.MaxValue;
        var result = Point2D.NaN;
        // p2 is taken only if its distance is finite, i.e. it lies on the arc. When both distances
        // are equal and finite, p2 wins.
        if (dist1 < dist2)
        {
            result = p1;
        }
        else if (Math.Abs(dist2 - double.MaxValue) > 1e-9)
        {
            result = p2;
        }

        // Neither hit lies on the arc, so the nearer arc endpoint is used instead.
        if (result.IsNaN())
        {
            p1 = arc.GetP1();
            p2 = arc.GetP2();

            var distSqr1 = point.DistanceSqr(p1);
            var distSqr2 = point.DistanceSqr(p2);
            result = distSqr1 < distSqr2 ? p1 : p2;
        }

        return result;
    }

    /// <summary>
    /// Measures the angle, in degrees, from the start-point direction to p, signed to follow the
    /// arc's Extent. The point is on the arc when that angle has the same sign as Extent and a
    /// smaller magnitude. The start point (angle 0) counts as on the arc; the exact end point does
    /// not, because the comparison is strict. Example: with Extent 90, an angle of 45 is on the arc
    /// and -45 is not.
    /// </summary>
    private static bool IsPointOnArc(Arc2D arc, Point2D p)
    {
        var v1 = new Vector2D(arc.Center, p);
        var v2 = new Vector2D(arc.Center, arc.GetStartPoint());
        var angle = (arc.Extent > 0 ? -v1.GetAngle(v2) : v2.GetAngle(v1)) * 180.0 / Math.PI;

        return angle * arc.Extent >= 0 && Math.Abs(angle) < Math.Abs(arc.Extent);
    }

    /// <summary>
    /// Treats sourcePart as a polygon path and tests only partToTest's vertices, not its edges.
    /// Returns true when every vertex is contained, so an empty partToTest gives true. sourcePart
    /// needs at least one point.
    /// </summary>
    internal static bool IsInternalPart(Ring sourcePart, Ring partToTest)
    {
        var gp = new GeneralPath();
        gp.MoveTo(sourcePart.Points[0].X, sourcePart.Points[0].Y);
        for (var i = 1; i < sourcePart.Points.Count; i++)
        {
            gp.LineTo(sourcePart.Points[i]);
        }

        for (var i = 0; i < partToTest.Points.Count; i++)
        {
            if (!gp.Contains(partToTest.Points[i]))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Builds the ring's closed edge list, with the last edge running back to point 0, and counts
    /// intersecting edge pairs over all ordered pairs. Pairs sharing an exactly equal endpoint are
    /// skipped, which excludes neighbouring edges. Example: for (0,0),(2,2),(2,0),(0,2), edges 0
    /// and 2 cross at (1,1); that pair is seen as (0,2) and (2,0), so the count is 2 and the result
    /// is 1. The ring must not be empty.
    /// </summary>
    private static int CalculateCrossingPointsQuantity(Ring ring)
    {
        var quantity = 0;
        var lines = new Line2D[ring.Points.Count];
        for (var i = 0; i < ring.Points.Count - 1; i++)
        {
            lines[i] = new Line2D(
                ring.Points[i].X,
                ring.Points[i].Y,
                ring.Points[i + 1].X,
                ring.Points[i + 1].Y);
        }
        lines[lines.Length - 1] = new Line2D(
            ring.Points[ring.Points.Count - 1].X,
            ring.Points[ring.Points.Count - 1].Y,
            ring.Points[0].X,
            ring.Points[0].Y);

        for (var i = 0; i < lines.Length; i++)
        {
            for (var j = 0; j < lines.Length; j++)
            {
                if (i == j)
                {
                    continue;
                }

                if (lines[i].X1 == lines[j].X1 && lines[i].Y1 == lines[j].Y1)
                {
                    continue;
                }
                if (lines[i].X2 == lines[j].X1 && lines[i].Y2 == lines[j].Y1)
                {
                    continue;
                }
                if (lines[i].X1 == lines[j].X2 && lines[i].Y1 == lines[j].Y2)
                {
                    continue;
                }
                if (lines[i].X2 == lines[j].X2 && lines[i].Y2 == lines[j].Y2)
                {
                    continue;
                }

                if (lines[i].IntersectsLine(lines[j]))
                {
                    quantity++;
                }
            }
        }

        return quantity / 2; // For ex. if first line intersects first and second lines - quantity will be 2, but it is one intersection point
    }

    /// <summary>
    /// Cuts the ring at the first crossing found between edges i and j. Ring 0 gets the crossing
    /// point plus vertices i+1 through j. Ring 1 gets the crossing point, then the end points of
    /// edges j onward, then the start points of edges 0 through i. Example with the figure-eight
    /// above (i=0, j=2): ring 0 is (1,1),(2,2),(2,0); ring 1 is (1,1),(0,2),(0,0) followed by (0,0)
    /// again, as the start of edge 0. Callers must ensure a crossing exists.
    /// </summary>
    private static RingCollection SeparateToTwoRings(Ring ringToSeparate)
    {
        var newRings = new RingCollection();
        var crossPoint = CalculateCrossPoint(ringToSeparate, out var lines, out var crossingLineNumber1, out var crossingLineNumber2);
        newRings.Add(new Ring());
        newRings.Add(new Ring());

        newRings[0].Add(crossPoint);
        newRings[1].Add(crossPoint);

        for (var i = crossingLineNumber1; i < crossingLineNumber2; i++)
        {
            newRings[0].Add(new Point2D(lines[i].X2, lines[i].Y2));
        }
        for (var i = crossingLineNumber2; i < lines.Length; i++)
        {
            newRings[1].Add(new Point2D(lines[i].X2, lines[i].Y2));
        }
        for (var i = 0; i < crossingLineNumber1 + 1; i++)
        {
            newRings[1].Add(new Point2D(lines[i].X1, lines[i].Y1));
        }

        return newRings;
    }

    /// <summary>
    /// Uses the same edge list and adjacency skipping as CalculateCrossingPointsQuantity and
    /// returns the first crossing. The edges are also returned for reuse. With no crossing, it
    /// returns Point2D.Zero with both indices 0.
    /// </summary>
    private static Point2D CalculateCrossPoint(Ring ring, out Line2D[] lines, out int crossingLineNumber1, out int crossingLineNumber2)
    {
        lines = new Line2D[ring.Points.Count];
        for (var i = 0; i < ring.Points.Count - 1; i++)
        {
            lines[i] = new Line2D(
                ring.Points[i].X,
                ring.Points[i].Y,
                ring.Points[i + 1].X,
                ring.Points[i + 1].Y);
        }
        lines[lines.Length - 1] = new Line2D(ring.Points[ring.Points.Count - 1], ring.Points[0]);

        crossingLineNumber1 = 0;
        crossingLineNumber2 = 0;

        for (var i = 0; i < lines.Length; i++)
        {
            for (var j = 0; j < lines.Length; j++)
            {
                if (i == j)
                {
                    continue;
                }

                if (lines[i].X1 == lines[j].X1 && lines[i].Y1 == lines[j].Y1)
                {
                    continue;
                }
                if (lines[i].X2 == lines[j].X1 && lines[i].Y2 == lines[j].Y1)
                {
                    continue;
                }
                if (lines[i].X1 == lines[j].X2 && lines[i].Y1 == lines[j].Y2)
                {
                    continue;
                }
                if (lines[i].X2 == lines[j].X2 && lines[i].Y2 == lines[j].Y2)
                {
                    continue;
                }

                if (lines[i].IntersectsLine(lines[j]))
                {
                    var l1 = lines[i];
                    var l2 = lines[j];
                    // a is the fraction along l1 where it meets l2's line. The denominator is the
                    // cross product of the two directions, which is zero for parallel edges.
                    var a = ((l2.X2 - l2.X1) * (l1.Y1 - l2.Y1) - (l2.Y2 - l2.Y1) * (l1.X1 - l2.X1)) /
                            ((l2.Y2 - l2.Y1) * (l1.X2 - l1.X1) - (l2.X2 - l2.X1) * (l1.Y2 - l1.Y1));
                    var x = l1.X1 + a * (l1.X2 - l1.X1);
                    var y = l1.Y1 + a * (l1.Y2 - l1.Y1);

                    crossingLineNumber1 = i;
                    crossingLineNumber2 = j;
                    return new Point2D(x, y);
                }
            }
        }

        return Point2D.Zero;
    }

    /// <summary>
    /// Intersects the two infinite lines parametrically along line1. Parallel lines give a zero
    /// denominator and so non-finite coordinates. Example: line1 (0,0)-(2,2) and line2 (0,2)-(2,0)
    /// give numerator -4 and denominator -8, so a = 0.5 and the result is (1,1).
    /// </summary>
    public static Point2D CalculateCrossPoint(Line2D line1, Line2D line2)
    {
        var a = ((line2.X2 - line2.X1) * (line1.Y1 - line2.Y1) - (line2.Y2 - line2.Y1) * (line1.X1 - line2.X1)) /
                ((line2.Y2 - line2.Y1) * (line1.X2 - line1.X1) - (line2.X2 - line2.X1) * (line1.Y2 - line1.Y1));

        return new Point2D(line1.X1 + a * (line1.X2 - line1.X1), line1.Y1 + a * (line1.Y2 - line1.Y1));
    }

    /// <summary>
    /// Keeps a work list. Each pass replaces the first ring that still crosses itself with its two
    /// halves, appended at the end, then restarts the scan. It stops once no ring crosses itself. A
    /// ring without crossings comes back as a one-element collection holding the same ring object.
    /// </summary>
    internal static RingCollection SeparateSelfCrossingRing(Ring ring)
    {
        var resultRings = new RingCollection { ring };
        while (true)
        {
            var isRingsChange = false;
            for (var n = 0; n < resultRings.Count; n++)
            {
                if (CalculateCrossingPointsQuantity(resultRings[n]) <= 0)
                {
                    continue;
                }

                var newRings = SeparateToTwoRings(resultRings[n]);
                resultRings.Add(newRings[0]);
                resultRings.Add(newRings[1]);
                resultRings.RemoveAt(n);
                isRingsChange = true;
                break;
            }

            if (!isRingsChange)
            {
                break;
            }
        }

        return resultRings;
    }

    /// <summary>
    /// Reads only rings[0] and rings[1], each closed back to its first point. Every intersecting
    /// edge pair across the two rings adds a point. Neighbouring or touching edges are not skipped,
    /// so a crossing exactly at a vertex can be reported once per edge meeting there.
    /// </summary>
    private static Point2DCollection FindCrossingPoints(System.Collections.Generic.IList<Ring> rings)
    {
        var crossingPoints = new Point2DCollection();
        var lines1 = new Line2D[rings[0].Points.Count];
        var lines2 = new Line2D[rings[1].Points.Count];
        for (var i = 0; i < rings[0].Points.Count - 1; i++)
        {
            lines1[i] = new Line2D(
                rings[0].Points[i].X,
                rings[0].Points[i].Y,
                rings[0].Points[i + 1].X,
                rings[0].Points[i + 1].Y);
        }
        for (var i = 0; i < rings[1].Points.Count - 1; i++)
        {
            lines2[i] = new Line2D(
                rings[1].Points[i].X,
                rings[1].Points[i].Y,
                rings[1].Points[i + 1].X,
                rings[1].Points[i + 1].Y);
        }
        lines1[lines1.Length - 1] = new Line2D(rings[0].Points[rings[0].Points.Count - 1], rings[0].Points[0]);
        lines2[lines2.Length - 1] = new Line2D(rings[1].Points[rings[1].Points.Count - 1], rings[1].Points[0]);

        for (var i = 0; i < lines1.Length; i++)
        {
            for (var j = 0; j < lines2.Length; j++)
            {
                if (lines1[i].IntersectsLine(lines2[j]))
                {
                    var l1 = lines1[i];
                    var l2 = lines2[j];
                    var a = ((l2.X2 - l2.X1) * (l1.Y1 - l2.Y1) - (l2.Y2 - l2.Y1) * (l1.X1 - l2.X1)) / ((l2.Y2 - l2.Y1) * (l1.X2 - l1.X1) - (l2.X2 - l2.X1) * (l1.Y2 - l1.Y1));
                    var pp = new Point2D(l1.X1 + a * (l1.X2 - l1.X1), l1.Y1 + a * (l1.Y2 - l1.Y1));
                    crossingPoints.Add(pp);
                }
            }
        }

        return crossingPoints;
    }

    /// <summary>
    /// Requires pt inside the segment's bounding box, inclusive, then compares the cross product of
    /// (pt - start) and the segment direction with eps. That product grows with segment length, so
    /// eps is not a distance. Example: segment (0,0)-(10,10) and point (5,5.001) give 50 vs 50.01,
    /// so the difference 0.01 &lt; eps 0.05 returns true. For a horizontal or vertical segment, the
    /// box forces an exact match of the fixed coordinate.
    /// </summary>
    public static bool IsPointBelongToLine(Line2D line, Point2D pt, double eps)
    {
        if ((line.X1 <= pt.X && pt.X <= line.X2) || (line.X2 <= pt.X && pt.X <= line.X1))
        {
            if ((line.Y1 <= pt.Y && pt.Y <= line.Y2) || (line.Y2 <= pt.Y && pt.Y <= line.Y1))
            {
                var a = (pt.X - line.X1) * (line.Y2 - line.Y1);
                var b = (line.X2 - line.X1) * (pt.Y - line.Y1);
                if (Math.Abs(a - b) < eps)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Re-traces two crossing rings into new rings. First, each ring's vertex list gets the
    /// crossing points inserted on the edges they lie on. Then, starting from a crossing point, it
    /// walks ring 0 forward and ring 1 backward. At every crossing point the walk switches to the
    /// other list, and it stops on returning to the start. Points are matched with exact equality,
    /// so the inserted points must equal the recomputed crossing points bit for bit.
    /// </summary>
    private static RingCollection ArrangeCrossingRings(System.Collections.Generic.IList<Ring> rings)
    {
        var crosingPoints = FindCrossingPoints(rings);
        var ring1newPoints = new Point2DCollection();
        var ring2newPoints = new Point2DCollection();
        rings[0].Points.Add(rings[0].Points[0]); // For ex. for Ring.Points{p1,p2,p3} we should get Ring.Points{p1,p2,p3,p1}, 
        rings[1].Points.Add(rings[1].Points[0]); // so the final ring line is processed too.
        // Each crossing point is claimed by the first edge it lies on within the 0.05 tolerance
        // and removed from the list, so it is inserted only once.
        for (var i = 0; i < rings[0].Points.Count - 1; i++)
        {
            var line = new Line2D(rings[0].Points[i], rings[0].Points[i + 1]);
            ring1newPoints.Add(rings[0].Points[i]);
            var crossingPointsOnLine = new Point2DCollection();
            while (true)
            {
                var lineBreak = false;
                for (var j = 0; j < crosingPoints.Count; j++)
                {
                    if (!IsPointBelongToLine(line, crosingPoints[j], 0.05))
                    {
                        continue;
                    }

                    crossingPointsOnLine.Add(crosingPoints[j]);
                    crosingPoints.RemoveAt(j);
                    lineBreak = true;
                    break;
                }

                if (!lineBreak)
                {
                    break;
                }
            }

            // Bubble-sorts the points claimed by this edge by distance from the edge's start
            // vertex, so they are inserted in walking order.
            if (crossingPointsOnLine.Count > 1)
            {
                for (var j = 0; j < crossingPointsOnLine.Count; j++)
                {
                    for (var k = 0; k < crossingPointsOnLine.Count - 1; k++)
                    {
                        var pt1 = crossingPointsOnLine[k];
                        var pt2 = crossingPointsOnLine[k + 1];
                        var corner = ring1newPoints[ring1newPoints.Count - 1];
                        if (pt2.Distance(corner) < pt1.Distance(corner))
                        {
                            crossingPointsOnLine[k] = pt2;
                            crossingPointsOnLine[k + 1] = pt1;
                        }
                    }
                }
            }

            foreach (var p in crossingPointsOnLine)
            {
                ring1newPoints.Add(p);
            }
        }

        // Recomputed after the rings gained their duplicated first point. The last point found is
        // dropped, and this call throws if no crossing is found.
        crosingPoints = FindCrossingPoints(rings);
        crosingPoints.RemoveAt(crosingPoints.Count - 1);

        for (var i = 0; i < rings[1].Points.Count - 1; i++) // The same for Ring2
        {
            var line = new Line2D(rings[1].Points[i], rings[1].Points[i + 1]);
            ring2newPoints.Add(rings[1].Points[i]);
            var crossingPointsOnLine = new Point2DCollection();
            while (true)
            {
                var lineBreak = false;
                for (var j = 0; j < crosingPoints.Count; j++)
                {
                    if (!IsPointBelongToLine(line, crosingPoints[j], 0.05))
                    {
                        continue;
                    }

                    crossingPointsOnLine.Add(crosingPoints[j]);
                    crosingPoints.RemoveAt(j);
                    lineBreak = true;
                    break;
                }

                if (!lineBreak)
                {
                    break;
                }
            }

            if (crossingPointsOnLine.Count > 1)
            {
                for (var j = 0; j < crossingPointsOnLine.Count; j++)
                {
                    for (var k = 0; k < crossingPointsOnLine.Count - 1; k++)
                    {
                        var pt1 = crossingPointsOnLine[k];
                        var pt2 = crossingPointsOnLine[k + 1];
                        var corner = ring2newPoints[ring2newPoints.Count - 1];
                        if (pt2.Distance(corner) < pt1.Distance(corner))
                        {
                            crossingPointsOnLine[k] = pt2;
                            crossingPointsOnLine[k + 1] = pt1;
                        }
                    }
                }
            }

            foreach (var p in crossingPointsOnLine)
            {
                ring2newPoints.Add(p);
            }
        }

        // The crossing list is rebuilt the same way. crosPointsQuantity counts how often each
        // crossing point has been used as a start or passed during the walks.
        crosingPoints = FindCrossingPoints(rings);
        crosingPoints.RemoveAt(crosingPoints.Count - 1);
        var crosPointsQuantity = new int[crosingPoints.Count];
        for (var i = 0; i < crosingPoints.Count - 1; i++)
        {
            crosPointsQuantity[i] = 0;
        }

        var correctedRings = new RingCollection();
        var ringNumber = 0;
        var n = 0;
        var firstMeet = 0;
        var currPoint = default(Point2D);
        var prevPoint = ring1newPoints[0];
        // One trace is attempted per crossing point. firstMeet moves past the previous start, so
        // each trace begins at a later crossing point in ring 0's list.
        for (var j = 0; j < crosingPoints.Count; j++)
        {
            firstMeet++; // to find first meet of crossingPoint
            var isMeetFound = false;
            for (var k = firstMeet; k < ring1newPoints.Count && !isMeetFound; k++)
            {
                for (var c = 0; c < crosingPoints.Count; c++)
                {
                    // A crossing point already counted twice is not used as a start.
                    if (ring1newPoints[k] == crosingPoints[c] && crosPointsQuantity[c] <= 1)
                    {
                        firstMeet = k;
                        n = k;
                        prevPoint = crosingPoints[c];
                        crosPointsQuantity[c]++;
                        isMeetFound = true;
                        break;
                    }
                }
            }

            var newRing = new Ring();
            newRing.Add(prevPoint);

            // If no new start is found, prevPoint still equals currPoint from the last trace, so
            // this loop is skipped. The one-point ring is then emptied below and not added.
            while (prevPoint != currPoint)
            {
                // Ring 0 is walked forward and ring 1 backward, each wrapping around at its ends.
                if (ringNumber == 0)
                {
                    n++;
                    if (n >= ring1newPoints.Count)
                    {
                        n = 0;
                    }
                }
                else
                {
                    n--;
                    if (n < 0)
                    {
                        n = ring2newPoints.Count - 1;
                    }
                }

                currPoint = ringNumber == 0 ? ring1newPoints[n] : ring2newPoints[n];
                newRing.Add(currPoint);
                // On reaching a crossing point, the walk switches lists and jumps to that point's
                // first occurrence in the other list.
                for (var k = 0; k < crosingPoints.Count; k++)
                {
                    if (currPoint == crosingPoints[k])
                    {
                        crosPointsQuantity[k]++;
                        ringNumber = ringNumber == 0 ? 1 : 0;

                        if (ringNumber == 0)
                        {
                            for (var c = 0; c < ring1newPoints.Count; c++)
                            {
                                if (ring1newPoints[c] == crosingPoints[k])
                                {
                                    n = c;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (var c = 0; c < ring2newPoints.Count; c++)
                            {
                                if (ring2newPoints[c] == crosingPoints[k])
                                {
                                    n = c;
                                    break;
                                }
                            }
                        }

                        break;
                    }
                }
            }

            // The walk ends by re-adding its start point, which is removed here so the ring is not
            // explicitly closed.
            if (newRing.Points[0] == newRing.Points[newRing.Points.Count - 1])
            {
                newRing.Points.RemoveAt(newRing.Points.Count - 1);
            }

            if (newRing.Points.Count != 0)
            {
                correctedRings.Add(newRing);
            }
        }

        return correctedRings;
    }

    /// <summary>
    /// Reads the shape through a flattened path iterator, so curves arrive as line segments and
    /// only MoveTo, LineTo and Close are handled. Returns null for a null shape. A subpath is kept
    /// when a Close ends it or a later MoveTo follows it; a trailing subpath with neither is
    /// discarded.
    /// </summary>
    public static RingCollection ShapeToRingCollection(Shape shape, double flatness)
    {
        if (shape == null)
        {
            return null;
        }

        var rings = new RingCollection();
        var pi = shape.GetPathIterator(null, flatness);
        var ring = new Ring();
        while (!pi.IsDone())
        {
            var point = new double[6];
            switch (pi.CurrentSegment(point))
            {
                case PathIteratorSeg.MoveTo:
                    if (ring.Points.Count > 0)
                    {
                        rings.Add(ring);
                    }

                    ring = new Ring();
                    var x1 = point[0];
                    var y1 = point[1];
                    ring.Add(new Point2D(x1, y1));
                    break;
                case PathIteratorSeg.LineTo:
                    ring.Add(new Point2D(point[0], point[1]));
                    break;
                case PathIteratorSeg.Close:
                    // Close stores the ring even if it is empty, such as after a second Close; the
                    // filter below removes it.
                    rings.Add(ring);
                    ring = new Ring();
                    break;
            }

            pi.Next();
        }

        // Lines are not rings. We disable them. 
        var ringsWithoutLines = new RingCollection();
        foreach (var aRing in rings)
        {
            // Only empty and single-point rings are dropped; two-point rings are kept.
            if (aRing.Points.Count > 1)
            {
                ringsWithoutLines.Add(aRing);
            }
        }

        return ringsWithoutLines;
    }

    /// <summary>
    /// Flattens the shape into rings, optionally untangles them, and then nests them by
    /// containment. The shape must not be null.
    /// </summary>
    private static RingCollection GetSeparatedRings(Shape shape, double flatness, bool isCorrectNeeded)
    {
        var resultRings = ShapeToRingCollection(shape, flatness);

        if (isCorrectNeeded)
        {
            while (true)
            {
                var isNewRingsAppeared = false;
                for (var i = 0; i < resultRings.Count; i++)
                {
                    var newRings = SeparateSelfCrossingRing(resultRings[i]);
                    // SeparateSelfCrossingRing always returns at least the ring itself, so only
                    // a split into two or more rings replaces it.
                    if (newRings.Count <= 1)
                    {
                        continue;
                    }
                    resultRings.RemoveAt(i);
                    foreach (var t in newRings)
                    {
                        resultRings.Add(t);
                    }

                    isNewRingsAppeared = true;
                    break;
                }

                if (!isNewRingsAppeared)
                {
                    break;
                }
            }

            // Repeats until no pair of rings crosses. Each crossing pair is replaced by the rings
            // ArrangeCrossingRings traces from them, and the scan restarts.
            while (true)
            {
                var isNewRingsAppeared = false;
                for (var i = 0; i < resultRings.Count; i++)
                {
                    for (var j = 0; j < resultRings.Count; j++)
                    {
                        if (i == j)
                        {
                            continue;
                        }

                        var oneRingWithCrossingLines = new RingCollection { resultRings[i], resultRings[j] };
                        if (FindCrossingPoints(oneRingWithCrossingLines).Count == 0)
                        {
                            continue;
                        }
                        var newArrangedRings = ArrangeCrossingRings(oneRingWithCrossingLines);
                        // Removes the higher index first so the lower index still points at the
                        // right ring.
                        if (i > j)
                        {
                            resultRings.RemoveAt(i);
                            resultRings.RemoveAt(j);
                        }
                        else
                        {
                            resultRings.RemoveAt(j);
                            resultRings.RemoveAt(i);
                        }

                        if (oneRingWithCrossingLines.Count > 0)
                        {
                            for (var k = 0; k < newArrangedRings.Count; k++)
                            {
                                resultRings.Add(newArrangedRings[k]);
                            }

                            isNewRingsAppeared = true;
                            break;
                        }
                    }

                    if (isNewRingsAppeared)
                    {
                        break;
                    }
                }

                if (!isNewRingsAppeared)
                {
                    break;
                }
            }
        }

        // groups is a list of containment levels. A ring found inside another ring of its level
        // moves to the next level. The loop condition re-reads groups.Count, so newly created
        // levels are processed too. Example: outer A, hole B inside A, island C inside B give
        // levels [A], [B], [C].
        var groups = new ArrayList { resultRings };
        for (var i = 0; i != groups.Count; i++)
        {
            var currentGroup = (RingCollection)groups[i];

            while (true)
            {
                var isExtracted = false;

                for (var j1 = 0; j1 < currentGroup.Count; j1++)
                {
                    var ring1 = currentGroup[j1];
                    for (var j2 = 0; j2 < currentGroup.Count; j2++)
                    {
                        if (j1 == j2)
                        {
                            continue;
                        }

                        var ring2 = currentGroup[j2];

                        if (!IsInternalPart(ring2, ring1))
                        {
                            continue;
                        }
                        if (groups.Count < i + 2)
                        {
                            groups.Add(new RingCollection());
                        }

                        ((RingCollection)groups[i + 1]).Add(ring1);
                        // Removing j1 changes the indices, so the scan of this level restarts
                        // after every move.
                        currentGroup.RemoveAt(j1);
                        isExtracted = true;
                        break;
                    }

                    if (isExtracted)
                    {
                        break;
                    }
                }

                if (!isExtracted)
                {
                    break;
                }
            }
        }


        // Folds the deepest level into the one above. Each ring there is attached as an inner ring
        // of the first ring in the level above that contains it. In the example, C becomes an
        // inner ring of B, then B of A. If a deepest ring has no container in the level above,
        // merging stops and that level is not attached to the result.
        while ((groups.Count != 1))
        {
            var topGroup = (RingCollection)groups[groups.Count - 1];
            var subGroup = (RingCollection)groups[groups.Count - 2];
            var isGroupMerged = false;

            for (var j = 0; j < subGroup.Count && !isGroupMerged; j++)
            {
                var ring = subGroup[j];
                for (var i = 0; i < topGroup.Count; i++)
                {
                    var ring2Remove = topGroup[i];

                    if (!IsInternalPart(ring, ring2Remove))
                    {
                        continue;
                    }

                    ring.InnerRings.Add(ring2Remove);
                    topGroup.RemoveAt(i);
                    // Steps back so the ring that shifted into slot i is still checked.
                    i--;
                    if (topGroup.Count != 0)
                    {
                        continue;
                    }

                    groups.RemoveAt(groups.Count - 1);
                    groups[groups.Count - 1] = subGroup;
                    isGroupMerged = true;
                    break;
                }
            }

            if (!isGroupMerged)
            {
                break;
            }
        }

        // Only the top-level rings are normalised and returned; nested rings are reached through
        // InnerRings.
        foreach (var ring in (RingCollection)groups[0])
        {
            ring.Normalise();
        }

        return (RingCollection)groups[0];
    }

    /// <summary>
    /// Rings without the self-crossing and pair-crossing correction steps.
    /// </summary>
    public static RingCollection ShapeToRings(Shape shape, double flatness)
    {
        return GetSeparatedRings(shape, flatness, false);
    }

    public static RingCollection ShapeToRings(Shape shape, double flatness, bool isCorrectionNeeded)
    {
        return GetSeparatedRings(shape, flatness, isCorrectionNeeded);
    }

    /// <summary>
    /// Uses an unflattened iterator, so curves are integrated directly rather than approximated by
    /// segments.
    /// </summary>
    public static double CalculateShapeArea(Area shape)
    {
        return CalculateShapeArea(shape.GetPathIterator(null));
    }

    /// <summary>
    /// Sums the signed integral of y dx over every segment, closing each subpath back to its MoveTo
    /// point. Subpaths add with their signs, so oppositely wound ones cancel. Example: the square
    /// (0,0),(1,0),(1,1),(0,1) with Close gives 0 + 0 - 1 + 0 = -1.
    /// </summary>
    public static double CalculateShapeArea(PathIterator gpIterator)
    {
        var area = 0.0;
        var y = 0.0;
        var x = 0.0;
        var x0 = 0.0;
        var y0 = 0.0;
        var xy = new double[6];
        while (!gpIterator.IsDone())
        {
            switch (gpIterator.CurrentSegment(xy))
            {
                case PathIteratorSeg.CubicTo:
                    area += CubicSpline.CalculateIntegral(x, y, xy[0], xy[1], xy[2], xy[3], xy[4], xy[5]);
                    x = xy[4];
                    y = xy[5];
                    break;
                case PathIteratorSeg.QuadTo:
                    area += QuadSpline.CalculateIntegral(x, y, xy[0], xy[1], xy[2], xy[3]);
                    x = xy[2];
                    y = xy[3];
                    break;
                case PathIteratorSeg.MoveTo:
                    x = xy[0];
                    y = xy[1];
                    x0 = xy[0];
                    y0 = xy[1];
                    break;
                case PathIteratorSeg.LineTo:
                    area += (xy[0] - x) * (y + xy[1]) / 2.0;
                    x = xy[0];
                    y = xy[1];
                    break;
                case PathIteratorSeg.Close:
                    area += (x0 - x) * (y + y0) / 2;
                    break;
            }

            gpIterator.Next();
        }

        return area;
    }

    public static double AreaBy3Points(Point2D p1, Point2D p2, Point2D p3)
    {
        GeneralPath triangle = new GeneralPath();
        triangle.MoveTo(p1);
        triangle.LineTo(p2);
        triangle.LineTo(p3);
        triangle.ClosePath();
        
        return new Area(triangle).CalculateArea();
    }

    public static void RemoveRepeatingPoints(Ring ring, bool checkLastPoint)
    {
        RemoveRepeatingPoints(ring.Points, checkLastPoint, 5.0);
    }

    public static void RemoveRepeatingPoints(this Point2DCollection points, bool checkLastPoint)
    {
        RemoveRepeatingPoints(points, checkLastPoint, 5.0);
    }

    /// <summary>
    /// Removes the middle point of any consecutive triple whose triangle area is below minArea, in
    /// squared coordinate units. This drops near-collinear and near-duplicate points. After each
    /// removal the scan restarts at 0, because the neighbouring triples have changed. Example: in
    /// (0,0),(10,0),(20,0),... the collinear triple has zero area, so (10,0) is removed. The method
    /// returns early whenever fewer than 3 points remain.
    /// </summary>
    public static void RemoveRepeatingPoints(Point2DCollection points, bool checkLastPoint, double minArea)
    {
        if (points.Count < 3)
            return;
            
        for (int i = 0; i < points.Count - 2; i++)
        {
            if (AreaBy3Points(points[i], points[i + 1], points[i + 2]) < minArea)
            {
                points.RemoveAt(i + 1);
                if (points.Count < 3)
                    return;
                    
                // Set to -1 so the loop's increment restarts the scan at index 0.
                i = -1;
            }
        }
        
        // Wrap-around triples: this one tests point 0 between the last and second points, and the
        // next one tests the last point between its predecessor and point 0.
        while (checkLastPoint && AreaBy3Points(points[points.Count - 1], points[0], points[1]) < minArea)
        {
            points.RemoveAt(0);
            if (points.Count < 3)
                return;
        }
        
        while (checkLastPoint && points.Count > 2 &&
               AreaBy3Points(points[points.Count - 2], points[points.Count - 1], points[0]) < minArea)
        {
            points.RemoveAt(points.Count - 1);
        }
    }

    public static Area RingToArea(this Ring ring)
    {
        return new Area(RingToGeneralPath(ring));
    }

    /// <summary>
    /// Returns an empty path for an empty ring or for any NaN point. Otherwise it returns a polygon
    /// explicitly closed back to the first point.
    /// </summary>
    public static GeneralPath RingToGeneralPath(Ring ring)
    {
        if (ring.Points.Count == 0)
        {
            return new GeneralPath();
        }

        var firstPoint = ring.Points[0];
        if (firstPoint.IsNaN())
        {
            return new GeneralPath();
        }
        var gp = new GeneralPath();
        gp.MoveTo(firstPoint);
        for (var i = 1; i < ring.Points.Count; i++)
        {
            var p = ring.Points[i];
            if (p.IsNaN())
            {
                return new GeneralPath();
            }
            gp.LineTo(p);
        }
        gp.ClosePath();
        return gp;
    }
    
    /// <summary>
    /// Builds a graph from the segments. It repeatedly picks the unvisited node with the smallest
    /// X, breaking ties by smallest Y, and traces a loop from it through each unvisited neighbour.
    /// The largest-area loop per corner is kept and marked visited. Returns the largest loop
    /// overall, or an empty ring when no loop has an area above 0.
    /// </summary>
    public static Ring GetLargestRing(Segment2DCollection segments)
    {
        PointsGraph graph = new PointsGraph();
        foreach (Segment2D segment in segments)
            graph.Add(segment);

        PointNodeCollection resultNodeCollection = null;
        double maxArea = 0;
        while (true)
        {
            PointNode cornerNode = null;
            foreach (PointNode node in graph.Nodes)
            {
                if (!node.Visited)
                {
                    if (cornerNode == null || node.Point.X < cornerNode.Point.X || node.Point.X == cornerNode.Point.X && node.Point.Y < cornerNode.Point.Y)
                        cornerNode = node;
                }
            }
                
            if (cornerNode == null)
                break;
            
            PointNodeCollection currArea = null;
            double currAreaSqArea = 0.0;
            foreach (PointNode node in cornerNode.NearNodes)
            {
                if (node.Visited)
                    continue;
                var loop = PointsGraph.GetLoop(cornerNode, node);
                var sqArea = loop.Area;
                // Uses >=, so among equal areas the later neighbour's loop wins, and a zero-area
                // loop can still be chosen.
                if (sqArea >= currAreaSqArea)
                {
                    currAreaSqArea = sqArea;
                    currArea = loop;
                }
            }
            
            if (currArea != null)
            {
                PointsGraph.Mark(currArea, true);
                
                if (currAreaSqArea > maxArea)
                {
                    maxArea = currAreaSqArea;
                    resultNodeCollection = currArea;
                }
            }
            else
                PointsGraph.Mark(cornerNode, true);
        }

        Ring resultRing = new Ring();
        if (resultNodeCollection != null)
            foreach (PointNode node in resultNodeCollection)
                resultRing.Add(node.Point);
        return resultRing;
    }
    
    /// <summary>
    /// Uses the same leftmost-lowest corner and largest-loop search as GetLargestRing. It collects
    /// one ring per corner that yields a loop, and stops when every node is visited or the corner
    /// is NaN.
    /// </summary>
    public static RingCollection GetOutterRings(this Segment2DCollection segments)
    {
        RingCollection outterRings = new RingCollection();
        
        PointsGraph graph = new PointsGraph();
        foreach (Segment2D segment in segments)
            graph.Add(segment);

        while (true)
        {
            PointNode cornerNode = null;

            foreach (PointNode node in graph.Nodes)
            {
                if (!node.Visited)
                {
                    if (cornerNode == null || node.Point.X < cornerNode.Point.X || node.Point.X == cornerNode.Point.X && node.Point.Y < cornerNode.Point.Y)
                        cornerNode = node;
                }
            }
                
            if (cornerNode == null)
                break;

            if (cornerNode.Point.IsNaN())
                break;
            
            PointNodeCollection currArea = null;
            double currAreaSqArea = 0.0;
            foreach (PointNode node in cornerNode.NearNodes)
            {
                if (node.Visited)
                    continue;
                var loop = PointsGraph.GetLoop(cornerNode, node);
                var sqArea = loop.Area;
                if (sqArea >= currAreaSqArea)
                {
                    currAreaSqArea = sqArea;
                    currArea = loop;
                }
            }
            
            if (currArea != null)
            {
                var outerRing = new Ring();
                foreach (PointNode node in currArea)
                    outerRing.Add(node.Point);
                
                outterRings.Add(outerRing);
            }
            
            // MarkFill is called whether or not a loop was found. The outer loop depends on it
            // marking the corner as visited so that it can end.
            PointsGraph.MarkFill(cornerNode, true);
        }

        return outterRings;
    }
    
    /// <summary>
    /// Measures the squared distance from the position to every edge of every ring, closing edge
    /// included, and returns the ring with the smallest value. A NaN distance returns that ring at
    /// once. Returns null for an empty sequence, and rings with no points are skipped.
    /// </summary>
    public static Ring GetNearestRing(IEnumerable<Ring> rings, Point2D position)
    {
        double min = double.MaxValue;
        Ring nearestRing = null;
        foreach (var ring in rings)
        {
            for (int i = 0; i < ring.Points.Count; i++)
            {
                var p1 = ring.Points[i];
                var p2 = i < ring.Points.Count - 1 ? ring.Points[i + 1] : ring.Points[0];
                var line = new Line2D(p1, p2);
                double dSqr = line.PtSegDistSq(position);
                if (double.IsNaN(dSqr))
                    return ring;
                if (dSqr < min)
                {
                    min = dSqr;
                    nearestRing = ring;
                }
            }
        }
        return nearestRing;
    }
}
