/*
 * Turns an area into one with axis-aligned edges and no short segments. ProcessArea runs the steps
 * in order: it strips repeated vertices, replaces slanted edges with axis-aligned legs in
 * ProcessDiagonals, and strips the duplicates that this leaves. It then keeps subtracting the
 * smallest corner rectangle from GetMinSegmentArea while IsMinSegmentPresent still finds a segment
 * shorter than the limit. The helpers share no state; each converts its input to rings and builds
 * a new Area from them.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;

namespace Priteza.Datamodel.Tiling.Boards
{
    public class ShapeEnhancer
    {
        private const double m_linearizeCoef = 50;
        /// <summary>
        /// Number of steps each slanted edge is split into in ProcessDiagonals; with 1, an edge
        /// becomes two legs meeting at one corner.
        /// </summary>
        private const double m_diagonalParts = 1;

        /// <summary>
        /// Returns null when no corner rectangle can be found, or when the cuts leave less than
        /// 0.0001 of area.
        /// </summary>
        public static Area ProcessArea(Area area, double minSegLength)
        {
            Area pArea = RemoveRepeatingPoints(area);
            pArea = ProcessDiagonals(pArea);
            // ProcessDiagonals writes the start of each slanted edge twice, so vertices are
            // cleaned again before segment lengths are measured.
            pArea = RemoveRepeatingPoints(pArea);

            int counter = 0;
            while (IsMinSegmentPresent(pArea, minSegLength))
            {
                counter++;
                Area remArea = GetMinSegmentArea(pArea);
                if (remArea == null)
                {
                    return null;
                }
                // Subtract changes pArea in place; the cut is the smallest corner rectangle on the
                // whole area, not necessarily one touching the short segment.
                pArea.Subtract(remArea);
                if (pArea.CalculateArea() < 0.0001)
                {
                    return null;
                }
                pArea = RemoveRepeatingPoints(pArea);
            }
            return pArea;
        }

        /// <summary>
        /// Each ring is treated as closed and loses consecutive points closer than 0.0001 before it
        /// is added to the new Area.
        /// </summary>
        public static Area RemoveRepeatingPoints(Area area)
        {
            RingCollection rings = RingTools.ShapeToRingCollection(area, m_linearizeCoef);

            Area returnValue = new Area();
            for (int i = 0; i < rings.Count; i++)
            {
                RingTools.RemoveRepeatingPoints(rings[i].Points, true, 0.0001);
                returnValue.Add(RingTools.RingToArea(rings[i]));
            }
            return returnValue;
        }

        /// <summary>
        /// Zero-length segments never count: with minLength 5, edges of 0 and 8 give false, while
        /// an edge of 3 gives true.
        /// </summary>
        public static bool IsMinSegmentPresent(Area area, double minLength)
        {
            Line2DCollection lines = ShapeTools.CreateLinesFromShape(area, null);

            foreach (Line2D l in lines)
            {
                double dist = l.GetP1().Distance(l.GetP2());
                if (dist > 0 && dist < minLength)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Visits consecutive edge pairs of every ring, wrapping from the last edge to the first.
        /// At corners where RelativeCCW reports 1 it builds the rectangle spanned by both edges and
        /// keeps the smallest one, or returns null if no corner qualifies.
        /// </summary>
        private static Area GetMinSegmentArea(Area area)
        {
            Area minArea = null;
            double minAreaSp = double.MaxValue;
            RingCollection rings = RingTools.ShapeToRingCollection(area, 1);
            foreach (Ring r in rings)
            {
                Area areaRing = RingTools.RingToArea(r);

                Line2DCollection lines = ShapeTools.CreateLinesFromShape(areaRing, null);
                for (int i = 0; i < lines.Count; i++)
                {
                    Line2D l = lines[i];
                    Line2D m = (i < lines.Count - 1) ? lines[i + 1] : lines[0];
                    //zda su kolineárne
                    if (RingTools.AreaBy3Points(l.GetP1(), l.GetP2(), m.GetP2()) < 10)
                    {
                        // Near-straight joins, whose three points give less than 10, are never
                        // cut.
                        continue;
                    }
                    if (Line2D.RelativeCCW(l.X1, l.Y1, l.X2, l.Y2, m.X2, m.Y2) == 1)
                    {
                        //našiel som výklenok
                        Point2D p1 = l.GetP2();
                        // Example: l (0,0)→(10,0) and m (10,0)→(10,5) give p2 = (0,5), a rectangle
                        // of area 50.
                        Point2D p2 = l.GetP2() + (new Vector2D(l.GetP2(), l.GetP1()) + new Vector2D(m.GetP1(), m.GetP2()));
                        Area segArea = new Area(new Rectangle2D(p1, p2));
                        double a = segArea.CalculateArea();
                        if (a < minAreaSp)
                        {
                            minAreaSp = a;
                            minArea = segArea;
                        }
                    }
                }
            }

            return minArea;
        }

        public static Area ProcessDiagonals(Area area)
        {
            Area retArea = new Area();
            RingCollection rings = RingTools.ShapeToRingCollection(area, m_linearizeCoef);
            foreach (Ring r in rings)
            {
                Area rArea = RingTools.RingToArea(r);
                rArea = RemoveRepeatingPoints(rArea);

                Line2DCollection lines = ShapeTools.CreateLinesFromShape(rArea, null, m_linearizeCoef);

                GeneralPath pth = new GeneralPath();
                pth.MoveTo(lines[0].GetP1());
                for (int i = 0; i < lines.Count - 1; i++)
                {
                    Line2D l = lines[i];

                    //normálny segment
                    Vector2D v = l.GetP2() - l.GetP1();
                    double eps = 0.01;
                    // The absolute angle modulo π gives both directions of a line the same value:
                    // 0 is horizontal and π/2 is vertical, each within 0.01.
                    double angX = Math.Abs(Vector2D.OrtX.GetAngle(v)) % Math.PI;
                    if ((angX > -eps && angX < eps) || (angX > (Math.PI / 2 - eps) && angX < (Math.PI / 2 + eps)))
                    {
                        pth.LineTo(l.GetP2());
                        continue;
                    }

                    Point2D p1 = l.GetP1();
                    Point2D p2 = l.GetP2();

                    StreightLine2D p1X = new StreightLine2D(p1, Vector2D.OrtY);
                    StreightLine2D p1Y = new StreightLine2D(p1, Vector2D.OrtX);

                    StreightLine2D p2X = new StreightLine2D(p2, Vector2D.OrtY);
                    StreightLine2D p2Y = new StreightLine2D(p2, Vector2D.OrtX);

                    // pp1 is (p1.X, p2.Y) and pp2 is (p2.X, p1.Y), the other two corners of the
                    // edge's box.
                    Point2D pp1 = p1X.AbsoluteCross(p2Y);
                    Point2D pp2 = p1Y.AbsoluteCross(p2X);

                    int ccw1 = Line2D.RelativeCCW(p1.X, p1.Y, p2.X, p2.Y, pp1.X, pp1.Y);
                    int ccw2 = Line2D.RelativeCCW(p1.X, p1.Y, p2.X, p2.Y, pp2.X, pp2.Y);

                    //zistím, pôjdem približne po X alebo po Y
                    Point2D Pp = Point2D.NaN;
                    // For a slanted edge these corners lie on opposite sides of it, so one of them
                    // reports 1 and becomes the turning point.
                    if (ccw1 == 1)
                    {
                        Pp = pp1;
                    }
                    else if (ccw2 == 1)
                    {
                        Pp = pp2;
                    }

                    double ccw1Length = p1.Distance(Pp) / m_diagonalParts;
                    double ccw2Length = p2.Distance(Pp) / m_diagonalParts;

                    Vector2D ccw1V = Pp - p1;
                    ccw1V.Normalize();
                    ccw1V = ccw1V * ccw1Length;
                    Vector2D ccw2V = p2 - Pp;
                    ccw2V.Normalize();
                    ccw2V = ccw2V * ccw2Length;

                    Point2D L = p1;
                    pth.LineTo(L);
                    // With one part, p1 (0,0) and p2 (4,3) give the path (0,0) → Pp → (4,3), where
                    // Pp is (0,3) or (4,0).
                    for (int j = 0; j < m_diagonalParts; j++)
                    {
                        L += ccw1V;
                        pth.LineTo(L);
                        L += ccw2V;
                        pth.LineTo(L);
                    }
                }

                retArea.Add(new Area(pth));
            }

            return retArea;
        }


    }
}
