/*
 * Works out where lights go: grids of ceiling fill lights for each room polygon, rows of focus
 * lights along one chosen wall face, and rows inside hollow apertures. The ceiling path runs from
 * GetCeilingData through GetRoomCeilingData. That step subtracts wall connection regions and mural
 * tops from a clone of each ceiling area, turns the parts into knot polygons with
 * LightCalculator.GetKnots, and recursively splits large leftovers along a root segment.
 * GetFillLightPoints then passes each polygon to GetAreaLightPoints, which picks a shape-specific
 * layout that ends in CreateGrid. The wall path tries a fixed chain of face finders; each returns
 * a face with its free top segments (start x, end x, height) from GetTopSegments, and lights are
 * spread evenly over those segments. All methods are static and keep no fields, but they read the
 * current level and room through Get, and the L-shape layout rewrites the point list held by its
 * LightArea.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Regions;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Sanitary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Shapes = Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Document
{
    public class LightTemplatesCalculator
    {
        /// <summary>
        /// Carries one polygon to be lit together with the light object, its Brightness and
        /// BrightnessPerSqm, and the mounting height. Points is kept by reference, so when
        /// GetLShapeLightPoints clears and refills it, the caller's list changes as well.
        /// </summary>
        private class LightArea
        {
            public LightArea(List<Point2D> points, ISanitary sani, double brightness, double brightnessPerSqm, double mh)
            {
                Points = points;
                Sani = sani;
                Brightness = brightness;
                BrightnessPerSqm = brightnessPerSqm;
                MountingHeight = mh;
            }

            public List<Point2D> Points { get; }
            public ISanitary Sani { get; }
            public double Brightness { get; }
            public double BrightnessPerSqm { get; }
            public double MountingHeight { get; }
        }

        /// <summary>
        /// One polygon of knots paired with the height its lights are mounted at: room.Height for
        /// the open ceiling, or a mural's GlobalMountingHeight for parts taken from connection
        /// regions and mural tops.
        /// </summary>
        public class CeilingTemplateData
        {
            public CeilingTemplateData(List<LightCalculator.Knot> knots, double mh)
            {
                Knots = knots;
                MountingHeight = mh;
            }

            public List<LightCalculator.Knot> Knots { get; }
            public double MountingHeight { get; }
        }

        public const string DEFAULF_FOCUS_LIGHT_ID = "17";
        /// <summary>
        /// Besides its role as an intensity, this value also serves as a 500-unit minimum side
        /// length in GetConcaveBaseRectangle and FindBiggestDivisionRectangle.
        /// </summary>
        public const double DEFAULT_INTENSITY_PER_SQM = 500;

        /// <summary>
        /// Multiplies the 1000-unit depth of the closed strip that ToSegments builds around a
        /// two-point knot list; with the value 1 the strip is 1000 deep.
        /// </summary>
        private const double LINE_DEPTH_FACTOR = 1;
        /// <summary>
        /// Compared with squared lengths, so 1000 matches a segment about 31.6 long; a segment at a
        /// right-angle corner must exceed it for GetRootSegmentIndex to keep that segment instead
        /// of falling back to the longest one.
        /// </summary>
        private const double MIN_ROOT_SEGMENT_LENGTH_SQR = 1000;

        /// <summary>
        /// Height band measured down from the room or level height. Ceiling connections to
        /// constructions taller than this are skipped, murals reaching into the band are cut out of
        /// the ceiling, and wall top segments must lie inside it.
        /// </summary>
        public const double LIGHT_MIN_MOUNTING_HEIGHT = 501;
        /// <summary>
        /// Tolerance on dot products; in IsRectangle, IsOrthogonal and parts of GetRootSegmentIndex
        /// the vectors are not normalized, so there it bounds a raw product in squared length units
        /// rather than an angle.
        /// </summary>
        private const double ANGLE_TOLERANCE = 0.01;


        /// <summary>
        /// Fills in the fill light, focus light and IES map of properties from the lights database
        /// and the IES library when they are missing, writes them back through the Set methods and
        /// returns the same instance. A fill light that cannot be resolved makes the result null; a
        /// missing focus light or IES map is tolerated and left unset.
        /// </summary>
        public static LightTemplateProperties CheckLightProperies(LightTemplateProperties properties)
        {
            if (properties == null)
            {
                return null;
            }

            var fillLight = properties.FillLight;
            var focusLight = properties.FocusLight;
            var iesMap = properties.FocusLightIesMap;
            // Fast path: nothing needs loading when both lights are present and either the IES map
            // is loaded or no IES id is set.
            if (fillLight != null && focusLight != null && (iesMap != null || string.IsNullOrEmpty(properties.FocusLightIesMapId)))
            {
                return properties;
            }

            // Both light lookups go to the same lights database id.
            var dId = LightsDatabaseManager.PRITEZA_LIGHTS_DATABASE_ID;
            if (fillLight == null)
            {
                fillLight = SanitaryDatabaseManager.Instance.GetSanitaryObject(dId, properties.FillLightId);
                if (fillLight == null)
                {
                    // Without a fill light no ceiling grid can be built, so this case returns null
                    // instead of the properties.
                    return null;
                }

                properties.SetFillLight(fillLight);
            }

            if (focusLight == null)
            {
                focusLight = SanitaryDatabaseManager.Instance.GetSanitaryObject(dId, properties.FocusLightId);
                // A focus light that is not found is left null and does not fail the call.
                if (focusLight != null)
                {
                    properties.SetFocusLight(focusLight);
                }
            }

            // Looked up only when an id is present; an empty id means no IES map is wanted.
            if (iesMap == null && !string.IsNullOrEmpty(properties.FocusLightIesMapId))
            {
                iesMap = IesLibraryManager.Instance.GetIesByUniqueId(properties.FocusLightIesMapId);
                if (iesMap != null)
                {
                    properties.SetFocusLightIesMap(iesMap);
                }
            }

            return properties;
        }

        /// <summary>
        /// Concatenates the ceiling polygons of every room on level in room order; callers receive
        /// one CeilingTemplateData per polygon.
        /// </summary>
        public static List<CeilingTemplateData> GetCeilingData(Level level)
        {
            var result = new List<CeilingTemplateData>();
            foreach (var r in level.Rooms)
            {
                result.AddRange(GetRoomCeilingData(r));
            }

            return result;
        }
        private static List<CeilingTemplateData> GetRoomCeilingData(Room room)
        {
            // The subtractions made in GetConnectionCeilingData and AddMuralTopData are applied to
            // this clone, not to room.Ceil.Area.
            var ceil = room.Ceil.Area.Clone();
            // Connection and mural-top polygons come first in the returned list; SplitCeilingArea
            // appends the open ceiling parts after them.
            var ours_dataList = GetConnectionCeilingData(room, ceil);

            // The cleaned remainder is what gets measured and split below.
            ceil = AreaTools.CleanShape(ceil);
            // Leftovers of 1,000,000 square units or less get no fill lights at all.
            if (ceil.CalculateArea() > 1000000)
            {
                // Open ceiling parts mount at room.Height; 20 is the knot spacing argument passed
                // to GetKnots everywhere in this class.
                SplitCeilingArea(LightCalculator.GetKnots(ceil, 20), ceil, ours_dataList, room.Height);
            }

            return ours_dataList;
        }
        /// <summary>
        /// Subtracts every ConnectionRegion of the ceiling's main region from ceilingArea, but adds
        /// knot polygons only for qualifying connections. A connection qualifies when its area is
        /// at least 2,000,000, the opposite construction is no taller than
        /// LIGHT_MIN_MOUNTING_HEIGHT, and it is a Mural other than a RoofCornerMural; its lights
        /// mount at the mural's GlobalMountingHeight. Example: a connection of area 1,500,000 is
        /// cut out of the ceiling but gets no lights.
        /// </summary>
        private static List<CeilingTemplateData> GetConnectionCeilingData(Room room, Area ceilingArea)
        {
            var dataList = new List<CeilingTemplateData>();
            var murals = new List<Mural>();
            foreach (var p1 in room.Ceil.Surface.MainRegion.Connections)
            {
                if (p1 is ConnectionRegion cr)
                {
                    // Null when the opposite construction is not a Mural.
                    var m = cr.Opposite.OwnerSurface.Construction as Mural;
                    var area = p1.Area;
                    if (m != null)
                    {
                        // Every connected mural is recorded, even when its region is skipped
                        // below, so AddMuralTopData does not process the same mural again.
                        murals.Add(m);
                    }

                    // The subtraction happens before the filter, so skipped connections still
                    // leave a gap in the open ceiling.
                    ceilingArea.Subtract(area);

                    if (area.CalculateArea() < 2000000
                        || cr.Opposite.OwnerSurface.Construction.Height > LIGHT_MIN_MOUNTING_HEIGHT
                        || m == null
                        || m is RoofCornerMural)
                    {
                        continue;
                    }

                    // Each knot list from GetKnots becomes its own CeilingTemplateData.
                    foreach (var k in LightCalculator.GetKnots(area, 20))
                    {
                        dataList.Add(new CeilingTemplateData(k, m.GlobalMountingHeight));
                    }
                }
            }


            AddMuralTopData(room, murals, ceilingArea, dataList);

            return dataList;
        }
        /// <summary>
        /// Cuts out of ceilingArea the tops of unconnected murals that reach into the top
        /// LIGHT_MIN_MOUNTING_HEIGHT band of the room, projecting each top face onto the ceiling
        /// plane. Murals that start below the band only leave a gap; murals mounted inside the band
        /// also get knot polygons at their GlobalMountingHeight. Example with room.Height 2700: the
        /// band starts at 2199, so a mural from 0 to 2300 is only subtracted, while one mounted at
        /// 2300 with height 200 is subtracted and lit.
        /// </summary>
        private static void AddMuralTopData(Room room, List<Mural> connectedMurals, Area ceilingArea, List<CeilingTemplateData> dataList)
        {
            double mh = LIGHT_MIN_MOUNTING_HEIGHT;
            var plane = room.Ceil.Surface.GlobalPlane;
            foreach (var m in room.Murals)
            {
                // The top edge must reach the band, and the mural must not already have been
                // handled as a ceiling connection.
                if (m.GlobalMountingHeight + m.Height >= (room.Height - mh) && !connectedMurals.Contains(m))
                {
                    // The mural starts below the band, so it only blocks the ceiling above it.
                    if (m.GlobalMountingHeight < (room.Height - mh))
                    {
                        var ca = plane.Project2(m.TopFace.Surface.MainRegion.Area, m.TopFace.Surface);
                        if (ca != null)
                        {
                            var re = ca.GetBounds();
                            // Projections under 1 unit in width or height are ignored, so
                            // degenerate slivers neither cut the ceiling nor produce lights.
                            if (re.Width >= 1 && re.Height >= 1)
                            {
                                ceilingArea.Subtract(ca);
                            }
                        }
                    }
                    else
                    {
                        // The mural is mounted inside the band: its top is removed from the
                        // ceiling and lit as a separate polygon.
                        var ca = plane.Project2(m.TopFace.Surface.MainRegion.Area, m.TopFace.Surface);
                        if (ca != null)
                        {
                            var re = ca.GetBounds();
                            if (re.Width >= 1 && re.Height >= 1)
                            {
                                ceilingArea.Subtract(ca);
                                // One CeilingTemplateData per knot list of the projected top.
                                foreach (var k in LightCalculator.GetKnots(ca, 20))
                                {
                                    dataList.Add(new CeilingTemplateData(k, m.GlobalMountingHeight));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursively divides a large ceiling area into parts that each become one
        /// CeilingTemplateData mounted at mountingHeight. The last knot list serves as the outline.
        /// The other lists with at least two knots are sorted by polygon area, and the root segment
        /// of the largest is extended both ways until it meets the outline, which is cut into two
        /// polygons along that line. Each part is intersected with area and recursed into while it
        /// exceeds 1,000,000; when only the outline remains, it is emitted as is.
        /// </summary>
        private static void SplitCeilingArea(List<List<LightCalculator.Knot>> knotLists, Area area, List<CeilingTemplateData> dataList, double mountingHeight)
        {
            if (knotLists.Count == 0)
            {
                return;
            }

            // Captured before filtering and removal, since the outline is the last entry and is
            // removed further down.
            var ls_bPts = knotLists[knotLists.Count - 1];

            // The loop starts at Count - 2, so the size filter never drops the outline itself;
            // removing from the back keeps the remaining indexes valid.
            for (int i = knotLists.Count - 2; i >= 0; i--)
            {
                if (knotLists[i].Count < 2)
                {
                    knotLists.RemoveAt(i);
                }
            }

            // No inner list is left, so the outline is the final polygon for this part.
            if (knotLists.Count == 1)
            {
                dataList.Add(new CeilingTemplateData(ls_bPts, mountingHeight));
                return;
            }

            // From here knotLists holds only the inner lists used to pick the dividing line.
            knotLists.RemoveAt(knotLists.Count - 1);
            var segments = ToSegments(ToPoints(ls_bPts));
            // Ascending by area and then reversed on the next line, so knotLists[0] is the inner
            // polygon with the largest area.
            SortKnotsByArea(knotLists);

            knotLists.Reverse();
            var cur_ls_segments = ToSegments(ToPoints(knotLists[0]));
            // The root segment of the largest inner polygon sets the direction of the cut.
            int li = GetRootSegmentIndex(cur_ls_segments);
            // When the extended line misses the outline on either side, DivideArea returns the
            // whole outline and Area.Empty as the second item.
            var areas = DivideArea(segments, cur_ls_segments[li]);

            var area1 = areas.Item1;
            // Intersecting with area keeps holes and cut-outs of the current part out of the
            // pieces.
            area1.Intersect(area);
            // Pieces of 1,000,000 or less are dropped without lights, which also ends the
            // recursion for that branch.
            if (area1.CalculateArea() > 1000000)
            {
                var knots = LightCalculator.GetKnots(area1, 20);
                if (knots.Count > 0)
                {
                    SplitCeilingArea(knots, area1, dataList, mountingHeight);
                }
            }

            var area2 = areas.Item2;
            area2.Intersect(area);
            if (area2.CalculateArea() > 1000000)
            {
                var knots = LightCalculator.GetKnots(area2, 20);
                if (knots.Count > 0)
                {
                    SplitCeilingArea(knots, area2, dataList, mountingHeight);
                }
            }
        }
        /// <summary>
        /// Cuts the closed outline into two polygons along rootSegment, extended 100,000 units
        /// beyond each end. For each end, FindNearestCrossing gives the index of the outline
        /// segment hit and the hit point. The first polygon walks the outline's start points
        /// forward from hit 1 to hit 2, and the second from hit 2 forward back to hit 1. Example
        /// with a four-segment outline hit at A on segment 3 and at B on segment 1: the first
        /// polygon is A, start of 0, start of 1, B, and the second is B, start of 2, start of 3, A.
        /// </summary>
        private static Tuple<Area, Area> DivideArea(List<Priteza.Geom2D.Segment2D> outline, Segment2D rootSegment)
        {
            // Extension length; an outline farther than 100,000 from the segment ends is not
            // reached, which leads to the undivided result below.
            var vector = 100000 * rootSegment.GetNormalizedVector();
            var segment1 = new Segment2D(rootSegment.P1, rootSegment.P1 - vector);
            var segment2 = new Segment2D(rootSegment.P2, rootSegment.P2 + vector);

            var item1 = FindNearestCrossing(outline, segment1);
            var item2 = FindNearestCrossing(outline, segment2);
            // Fallback when either direction misses: the whole outline as the first item and
            // nothing as the second.
            if (item1 == null || item2 == null)
            {
                var points = new List<Point2D>();
                foreach (var s in outline)
                {
                    points.Add(s.P1);
                }

                return new Tuple<Area, Area>(CreateArea(points), Area.Empty);
            }

            var l2p = new List<Point2D>();
            var l2s = new List<Point2D>();
            int count = outline.Count;
            int li = item1.Item1;
            // The hit replaces the segment start only when it differs from it by more than 1e-9,
            // so the vertex is not added twice.
            l2p.Add(item1.Item2.Distance(outline[li].P1) < 0.000000001 ? outline[li].P1 : item1.Item2);
            // NextIndex wraps, so the walk can pass the end of the list; it stops on the segment
            // that holds the second hit.
            while (li != item2.Item1)
            {
                li = NextIndex(li, count);
                l2p.Add(outline[li].P1);
            }

            // The second hit closes the polygon unless it coincides with the start of its segment,
            // which was already added.
            if (item2.Item2.Distance(outline[item2.Item1].P1) > 0.000000001)
            {
                l2p.Add(item2.Item2);
            }

            // Second polygon: the same walk, starting at the second hit and ending on the segment
            // of the first hit.
            li = item2.Item1;
            l2s.Add(item2.Item2.Distance(outline[li].P1) < 0.000000001 ? outline[li].P1 : item2.Item2);
            while (li != item1.Item1)
            {
                li = NextIndex(li, count);
                l2s.Add(outline[li].P1);
            }

            if (item1.Item2.Distance(outline[item1.Item1].P2) > 0.000000001)
            {
                l2s.Add(item1.Item2);
            }

            var area1 = CreateArea(l2p);
            var area2 = CreateArea(l2s);

            return new Tuple<Area, Area>(area1, area2);
        }
        /// <summary>
        /// Turns points into closing segments: n points give n segments, the last running from the
        /// final point back to the first. Two points are treated as a line and widened into a
        /// closed four-segment strip, 1000 * LINE_DEPTH_FACTOR deep, on the side of the negated
        /// Normal() of their direction. An empty list gives no segments, and a single point gives
        /// one zero-length segment.
        /// </summary>
        private static List<Priteza.Geom2D.Segment2D> ToSegments(List<Point2D> points)
        {
            var result = new List<Priteza.Geom2D.Segment2D>();
            if (points.Count == 0)
            {
                return result;
            }

            if (points.Count == 2)
            {
                result.Add(new Segment2D(points[0], points[1]));
                var n = result[0].GetNormalizedVector();
                var d = -n.Normal();

                double length = 1000 * LINE_DEPTH_FACTOR;
                // Strip order: along the line, out at point 1, back along the offset, and in to
                // point 0, so segment 0 is the original line.
                result.Add(new Segment2D(points[1], points[1] + length * d));
                result.Add(new Segment2D(points[1] + length * d, points[0] + length * d));
                result.Add(new Segment2D(points[0] + length * d, points[0]));
                return result;
            }

            for (int index = 1; index < points.Count; index++)
            {
                result.Add(new Segment2D(points[index - 1], points[index]));
            }

            result.Add(new Segment2D(points[points.Count - 1], points[0]));

            return result;
        }
        /// <summary>
        /// Returns the index and point of the outline segment that ray crosses closest to ray.P1,
        /// or null when it crosses none. A hit lying on a segment's P2 within 1e-9 is moved to the
        /// next segment's P1, so a hit on a vertex is reported on the segment that starts there;
        /// DivideArea's index walk depends on this.
        /// </summary>
        private static Tuple<int, Point2D> FindNearestCrossing(List<Priteza.Geom2D.Segment2D> segments, Segment2D ray)
        {
            double length = double.MaxValue;
            int index = -1;
            var np = Point2D.NaN;
            var ip = default(Point2D);
            for (int i = 0; i < segments.Count; i++)
            {
                if (segments[i].CrossedWith(ray, out ip, true))
                {
                    // Distance from the ray start decides which crossing is nearest; ties keep the
                    // earlier segment.
                    double d = ray.P1.Distance(ip);
                    if (d < length)
                    {
                        length = d;
                        index = i;
                        np = ip;
                    }
                }
            }

            if (index == -1)
            {
                return null;
            }

            if (np.Equals(segments[index].P2, 0.000000001))
            {
                index = NextIndex(index, segments.Count);
                np = segments[index].P1;
            }

            return new Tuple<int, Point2D>(index, np);
        }
        /// <summary>
        /// Picks the segment index that the layouts treat as the base side. For four segments where
        /// exactly one pair of opposite sides runs antiparallel, it returns the longer of that
        /// pair. Otherwise it considers segment pairs meeting at a right angle, including the
        /// last-first pair, and returns the longest of them if its squared length exceeds
        /// MIN_ROOT_SEGMENT_LENGTH_SQR. If none does, the longest segment overall wins.
        /// </summary>
        private static int GetRootSegmentIndex(List<Priteza.Geom2D.Segment2D> segments)
        {
            if (segments.Count == 4)
            {
                // q and w test with normalized vectors whether opposite sides run in reverse
                // directions; a rectangle makes both true and so skips this shortcut.
                bool q = Math.Abs(segments[0].GetNormalizedVector() * segments[2].GetNormalizedVector() + 1) < ANGLE_TOLERANCE;
                bool w = Math.Abs(segments[1].GetNormalizedVector() * segments[3].GetNormalizedVector() + 1) < ANGLE_TOLERANCE;

                if (q && !w)
                {
                    // Ties go to index 2; example: squared lengths 4,000,000 for segment 0 and
                    // 9,000,000 for segment 2 return 2.
                    return segments[0].LengthSqr <= segments[2].LengthSqr ? 2 : 0;
                }
                else if (w && !q)
                {
                    return segments[1].LengthSqr <= segments[3].LengthSqr ? 3 : 1;
                }
            }

            int result = -1;
            // Starts at MinValue, so with no right-angle pair the check below fails and the
            // longest-segment fallback runs.
            double maxDist = double.MinValue;
            for (int i = 0; i < segments.Count - 1; i++)
            {
                var seg2 = segments[i + 1];
                // Both members of a right-angle pair compete on squared length.
                if (Math.Abs(segments[i].Vector * seg2.Vector) <= ANGLE_TOLERANCE)
                {
                    double nc = segments[i].LengthSqr;
                    if (nc > maxDist)
                    {
                        result = i;
                        maxDist = nc;
                    }

                    nc = segments[i + 1].LengthSqr;
                    if (nc > maxDist)
                    {
                        result = i + 1;
                        maxDist = nc;
                    }
                }
            }

            // The wrap-around pair formed by the last and the first segment.
            if (Math.Abs(segments[segments.Count - 1].Vector * segments[0].Vector) < ANGLE_TOLERANCE)
            {
                double nc = segments[segments.Count - 1].LengthSqr;
                if (nc > maxDist)
                {
                    result = segments.Count - 1;
                    maxDist = nc;
                }

                nc = segments[0].LengthSqr;
                if (nc > maxDist)
                {
                    result = 0;
                    maxDist = nc;
                }
            }

            if (maxDist > MIN_ROOT_SEGMENT_LENGTH_SQR)
            {
                return result;
            }

            // Fallback: the plain longest segment, with ties keeping the lower index.
            result = 0;
            maxDist = segments[0].LengthSqr;
            for (int i = 1; i < segments.Count; i++)
            {
                double nc = segments[i].LengthSqr;
                if (nc > maxDist)
                {
                    result = i;
                    maxDist = nc;
                }
            }

            return result;
        }
        /// <summary>
        /// Sorts ascending by the area of the polygon each knot list forms; the comparer rebuilds
        /// both polygons on every comparison and runs ToPoints, including its min-distance check,
        /// each time.
        /// </summary>
        private static void SortKnotsByArea(List<List<LightCalculator.Knot>> knotLists)
        {
            knotLists.Sort((x, y) =>
            CreateArea(ToPoints(x)).CalculateArea().CompareTo(CreateArea(ToPoints(y)).CalculateArea()));
        }

        /// <summary>
        /// Closed polygon through points in order; fewer than three points give Area.Empty.
        /// </summary>
        private static Area CreateArea(List<Point2D> points)
        {
            if (points.Count < 3)
            {
                return Area.Empty;
            }

            var result = new GeneralPath();
            result.MoveTo(points[0]);
            for (int i = 1; i < points.Count; i++)
            {
                result.LineTo(points[i]);
            }

            result.ClosePath();
            return new Area(result);
        }
        /// <summary>
        /// Runs LightCalculator.CheckKnotsForMinDistance with 20 on knots before reading them, then
        /// returns the knot points in list order.
        /// </summary>
        private static List<Point2D> ToPoints(List<LightCalculator.Knot> knots)
        {
            LightCalculator.CheckKnotsForMinDistance(knots, 20);

            var result = new List<Point2D>();
            foreach (var k in knots)
            {
                result.Add(k.Point);
            }

            return result;
        }
        /// <summary>
        /// Cyclic successor: the last index wraps to 0.
        /// </summary>
        private static int NextIndex(int index, int count)
        {
            int result = index + 1;
            if (result >= count)
            {
                result = 0;
            }

            return result;
        }
        /// <summary>
        /// Cyclic predecessor: 0 wraps to count - 1.
        /// </summary>
        private static int PrevIndex(int index, int count)
        {
            int result = index - 1;
            if (result < 0)
            {
                result = count - 1;
            }

            return result;
        }
        /// <summary>
        /// True when some corner's angle from ComputeCornerAngle is within 1 degree of 90.
        /// </summary>
        private static bool HasRightAngle(List<Point2D> points)
        {
            var count = points.Count;
            for (int i = 0; i < count; i++)
            {
                int prev = PrevIndex(i, count), next = NextIndex(i, count);
                if (Math.Abs(ComputeCornerAngle(points[prev], points[i], points[next]) - 90) < 1)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Corner angle in degrees, computed as 360 minus GetAngle between the line into the corner
        /// and the line back from next; a result within 1 of 360 becomes 0. Callers read values
        /// above 181 as concave and values near 90 as right angles, so which corners count as
        /// concave depends on GetAngle's convention and the winding of the points.
        /// </summary>
        private static double ComputeCornerAngle(Point2D previous, Point2D corner, Point2D next)
        {
            var l1 = new StreightLine2D(previous, corner);
            var l2 = new StreightLine2D(next, corner);
            var angle = 360 - l2.GetAngle(l1);
            if (Math.Abs(angle - 360) < 1)
            {
                angle = 0;
            }

            return angle;
        }
        /// <summary>
        /// Builds a grid of light points over the parallelogram spanned by vector1 and vector2 from
        /// start, returned as rows. The number of lights is the spanned area divided by the area
        /// one light covers. Rows run along vector2 when alignToShortSide holds and vector1 is the
        /// shorter vector, and along vector1 otherwise. Points sit at cell centres. Example:
        /// brightness 1000, brightnessPerSqm 250 and sides 4000 and 3000 give 12 / 4 = 3 lights in
        /// one row, with xStep 1333.3, placed 666.7, 2000 and 3333.3 along vector1 and 1500 along
        /// vector2.
        /// </summary>
        private static List<List<Point2D>> CreateGrid(Point2D start, Vector2D vector1, Vector2D vector2, double brightness, double brightnessPerSqm, bool alignToShortSide)
        {
            // br is the area one light covers, in the same unit as area below; brightness 1000
            // over a per-sqm value of 250 gives 4.
            var br = brightness / brightnessPerSqm;

            double vector1Length = vector1.Length(), vector2Length = vector2.Length();
            // The side lengths are multiplied and divided by 1,000,000 to match the per-sqm
            // values; 4000 by 3000 gives 12.
            double area = vector1Length * vector2Length / 1000000;
            var count = (int)Math.Round(area / br, 0);
            // An area above 1 that rounds to zero lights still gets one; a smaller one gets none
            // and returns an empty grid.
            if (count == 0 && area > 1)
            {
                count = 1;
            }

            if (count == 0)
            {
                return new List<List<Point2D>>();
            }

            // b0 is the direction in which rows are stacked and b1 the direction along each row;
            // the four choices below must stay consistent with each other.
            var b0 = alignToShortSide && vector1Length < vector2Length ? vector1 : vector2;
            var b1 = alignToShortSide && vector1Length < vector2Length ? vector2 : vector1;
            var length0 = alignToShortSide && vector1Length < vector2Length ? vector1Length : vector2Length;
            var length1 = alignToShortSide && vector1Length < vector2Length ? vector2Length : vector1Length;
            var yCount = 1;
            // r is the side of the square one light covers, scaled by 1000: br 4 gives r 2000.
            var r = Math.Sqrt(br) * 1000;
            // A short side up to r keeps a single row.
            if (length0 > r)
            {
                yCount = CalculateCount(length0, r);
                // An even count above 2 that fits in one row by length is split into two rows
                // instead; count 4 gives 2 rows of 2.
                if (yCount == 1 && count > 2 && count % 2 == 0)
                {
                    yCount = 2;
                }
            }

            
            var yStep = length0 / yCount;
            var xCount  = count / yCount;
            // count / yCount is rounded up only when the remainder exceeds yCount / 2 in integer
            // division, so the total can differ from count. Count 5 with 3 rows gives 1, plus 1
            // for remainder 2 > 1, so 6 lights; count 7 with 2 rows gives 3 per row, so 6 lights.
            if (count % yCount > yCount / 2)
            {
                xCount++;
            }

            if (xCount == 0)
            {
                return new List<List<Point2D>>();
            }

            // Every row gets the same xCount points; FillConvexArea and FillConcaveArea rely on
            // this when they read result[0].Count.
            var xStep = length1 / xCount;
            b0.Normalize();
            b1.Normalize();
            var result = new List<List<Point2D>>();
            for (int i = 0; i < yCount; i++)
            {
                var l = new List<Point2D>();
                for (int ii = 0; ii < xCount; ii++)
                {
                    // Half-step offsets put each point at the centre of its cell.
                    l.Add(start + (xStep / 2 + xStep * ii) * b1 + (yStep / 2 + yStep * i) * b0);
                }

                result.Add(l);
            }

            return result;
        }
        /// <summary>
        /// Number of pieces of length step in value: the integer part, plus one when the fraction
        /// exceeds threshold, never less than 1. Examples with the default 0.75: 3.8 gives 4, 3.5
        /// gives 3, and 0.4 gives 1.
        /// </summary>
        private static int CalculateCount(double value, double step, double threshold = 0.75)
        {
            double ratio = value / step;
            var result = (int)ratio;
            if (ratio - result > threshold)
            {
                result++;
            }

            if (result > 0)
            {
                return result;
            }

            return 1;
        }
        /// <summary>
        /// Convenience overload that first computes the ceiling data of Get.Document.CurrentLevel.
        /// </summary>
        public static List<Tuple<List<Point2D>, double>> GetFillLightPoints(LightTemplateProperties templateProperties)
        {
            var data = GetCeilingData(Get.Document.CurrentLevel);
            return GetFillLightPoints(templateProperties, data);
        }

        /// <summary>
        /// Lays out fill lights over each ceiling polygon and returns one tuple per non-empty row
        /// of points, paired with the polygon's mounting height, so one polygon can contribute
        /// several tuples. Polygons with fewer than three points after ToPoints are skipped.
        /// </summary>
        public static List<Tuple<List<Point2D>, double>> GetFillLightPoints(LightTemplateProperties templateProperties, List<CeilingTemplateData> data)
        {
            var result = new List<Tuple<List<Point2D>, double>>();
            foreach (var k in data)
            {
                var points = ToPoints(k.Knots);
                if (points.Count >= 3)
                {
                    // The same points list is passed twice, as the shape and as the LightArea's
                    // Points, and some layouts rewrite it.
                    var po = new LightArea(points, templateProperties.FillLight, templateProperties.FillLightBrightness, templateProperties.FillLightBrightnessPerSqm, k.MountingHeight);
                    foreach (var p in GetAreaLightPoints(points, po))
                    {
                        if (p.Count == 0)
                        {
                            continue;
                        }

                        result.Add(new Tuple<List<Point2D>, double>(p, po.MountingHeight));
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Chooses a layout by shape, in this order: triangle, four points passing IsRectangle,
        /// polygon without concave corners, then the orthogonal concave cases. One concave corner
        /// on six points is an L shape; two concave corners on eight points are matched as
        /// opposite, adjacent or shifted; anything else falls to the general concave layout.
        /// </summary>
        private static List<List<Point2D>> GetAreaLightPoints(List<Point2D> points, LightArea area)
        {
            var result = new List<List<Point2D>>();
            if (points.Count < 3)
            {
                return result;
            }

            if (points.Count == 3)
            {
                return GetTriangleLightPoints(area);
            }

            // Four points that fail IsRectangle continue to the convex or concave tests.
            if (IsRectangle(points))
            {
                return GetRectangleLightPoints(area);
            }

            if (!HasConcaveCorner(points))
            {
                return GetConvexLightPoints(area);
            }

            var le = GetConcaveIndexes(points);
            // Needs exactly six points and only right-angle corners.
            if (le.Count == 1 && points.Count == 6 && IsOrthogonal(points))
            {
                return GetLShapeLightPoints(le[0], area);
            }

            // The pair helpers return false unless the polygon has eight points, so other counts
            // end in the general layout.
            if (le.Count == 2 && IsOrthogonal(points))
            {
                if (AreOppositeCorners(le[0], le[1], points.Count))
                {
                    return GetOppositeCornersLightPoints(le[0], le[1], area);
                }

                if (AreAdjacentCorners(le[0], le[1], points.Count))
                {
                    return GetAdjacentCornersLightPoints(le[0], le[1], area);
                }

                if (AreShiftedCorners(le[0], le[1], points.Count))
                {
                    return GetShiftedCornersLightPoints(le[0], le[1], area);
                }

                return GetConcaveLightPoints(area);
            }

            return GetConcaveLightPoints(area);
        }
        /// <summary>
        /// Lays out lights in a triangle. It picks a base side n1, with n2 the next and n3 the
        /// previous side, so points[n3] is the vertex opposite side n1. With a corner within 1
        /// degree of 90, it uses the rectangle between the opposite vertex and the projections of
        /// the base midpoint onto the two other sides; otherwise it works from the foot of the
        /// height on side n1.
        /// </summary>
        private static List<List<Point2D>> GetTriangleLightPoints(LightArea area)
        {
            var result = new List<List<Point2D>>();
            var points = area.Points;
            if (points.Count != 3)
            {
                return result;
            }

            var segments = ToSegments(points);
            double l1 = segments[0].Length, l2 = segments[1].Length, l3 = segments[2].Length;
            // n1 starts at side 0, moves to 1 when side 1 is longer than side 0, then to 2 when
            // side 2 is longer than side 1.
            int n1 = 0;
            if (l2 > l1)
            {
                n1 = 1;
            }

            if (l3 > l2)
            {
                n1 = 2;
            }

            int n2 = NextIndex(n1, points.Count);
            int n3 = PrevIndex(n1, points.Count);

            if (HasRightAngle(points))
            {
                // side triangle
                var mp = Point2D.GetMiddlePoint(segments[n1].P1, segments[n1].P2);
                // p1 and p3 are the base midpoint projected onto the other two sides, so with the
                // right angle at p2 the grid spans half of each leg from that corner.
                var p1 = segments[n2].Project(mp);
                var p2 = points[n3];
                var p3 = segments[n3].Project(mp);
                result = CreateGrid(p2, new Vector2D(p2, p3), new Vector2D(p2, p1), area.Brightness, area.BrightnessPerSqm, true);
            }
            else
            {
                // center triangle
                var p_div = segments[n1].Project(points[n3]);
                // p_div is the foot of the height from the opposite vertex, and length is half of
                // that height.
                var length = points[n3].Distance(p_div) / 2;
                var vec = segments[n1].GetNormalizedVector();
                var norm = -vec.Normal();
                var refLine = new Shapes.Line2D(points[n1] + norm * length, vec);
                var p1 = new Shapes.Line2D(p_div, segments[n1].P1).CalculateCrossPoint(refLine);
                var p2 = new Shapes.Line2D(p_div, segments[n1].P2).CalculateCrossPoint(refLine);
                var v = new Vector2D(p1, p2);
                result = CreateGrid(p1, v, -length * norm, area.Brightness, area.BrightnessPerSqm, true);
            }

            return result;
        }
        /// <summary>
        /// Tests only the corners at points 0 and 2, using unnormalized dot products against
        /// ANGLE_TOLERANCE; any count other than four is rejected.
        /// </summary>
        private static bool IsRectangle(List<Point2D> points)
        {
            if (points.Count != 4)
            {
                return false;
            }

            var at = points[0];
            if (Math.Abs(new Vector2D(at, points[1]) * new Vector2D(at, points[3])) > ANGLE_TOLERANCE)
            {
                return false;
            }

            at = points[2];
            if (Math.Abs(new Vector2D(at, points[1]) * new Vector2D(at, points[3])) > ANGLE_TOLERANCE)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Concave corners four steps apart on an eight-point polygon, such as 1 and 5.
        /// </summary>
        private static bool AreOppositeCorners(int first, int second, int count)
        {
            if (count != 8)
            {
                return false;
            }

            int bigger = first >= second ? first : second;
            int smaller = first < second ? first : second;
            return bigger - smaller == 4;
        }
        /// <summary>
        /// Concave corners next to each other, including the wrap from 7 to 0.
        /// </summary>
        private static bool AreAdjacentCorners(int first, int second, int count)
        {
            if (count != 8)
            {
                return false;
            }

            if (NextIndex(first, count) == second)
            {
                return true;
            }

            if (PrevIndex(first, count) == second)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Concave corners three steps apart in either direction around eight points; a difference
        /// of 5 is 3 the other way round, as with 1 and 6.
        /// </summary>
        private static bool AreShiftedCorners(int first, int second, int count)
        {
            if (count != 8)
            {
                return false;
            }

            int bigger = first >= second ? first : second;
            int smaller = first < second ? first : second;
            return bigger - smaller == 5 || bigger - smaller == 3;
        }
        /// <summary>
        /// Grid over a quadrilateral, with points[0] as origin and the edges to points[1] and
        /// points[3] as the two sides. points[2] is not read, so callers must list the corners in
        /// order around the rectangle.
        /// </summary>
        private static List<List<Point2D>> GetRectangleLightPoints(LightArea area)
        {
            var points = area.Points;
            var p = points[0];
            var v1 = new Vector2D(p, points[1]);
            var v2 = new Vector2D(p, points[3]);
            return CreateGrid(p, v1, v2, area.Brightness, area.BrightnessPerSqm, true);
        }
        /// <summary>
        /// True as soon as one corner exceeds 181 degrees in ComputeCornerAngle.
        /// </summary>
        private static bool HasConcaveCorner(List<Point2D> points)
        {
            int count = points.Count;
            if (count < 3)
            {
                return false;
            }

            for (int i = 0; i < count; i++)
            {
                int prev = PrevIndex(i, count), next = NextIndex(i, count);
                if (ComputeCornerAngle(points[prev], points[i], points[next]) > 181)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Finds a rectangle standing on the root side, fills it with a grid and grows that grid
        /// outward to the polygon's edges.
        /// </summary>
        private static List<List<Point2D>> GetConvexLightPoints(LightArea area)
        {
            var list = GetConvexBaseRectangle(area.Points);
            return FillConvexArea(area.Points, list, area.Brightness, area.BrightnessPerSqm);
        }

        /// <summary>
        /// Builds the base rectangle r1, l1, l2, r2 on the root segment: r points at its P1 end, l
        /// points at its P2 end, height along norm. For a triangle, both heights come from
        /// midpoints towards the opposite vertex. Otherwise each end checks its neighbouring
        /// segment: a perpendicular one gives its far end; one heading back against the root
        /// direction gives its far end, with the base corner moved to that end's projection; one
        /// heading forward is replaced by a probe along norm. Finally both heights become the
        /// smaller one, so the result is a rectangle.
        /// </summary>
        private static List<Point2D> GetConvexBaseRectangle(List<Point2D> points)
        {
            // Scale for the probe segments built from the root ends.
            var minDistance = 1000000000.0;
            var segments = ToSegments(points);
            int rootIndex = GetRootSegmentIndex(segments);
            var cur_segment = segments[rootIndex];
            var cur_segmentN = cur_segment.GetNormalizedVector();
            var norm = -cur_segmentN.Normal();
            var r1 = cur_segment.P1;
            var r2 = cur_segment.P1;
            var l1 = cur_segment.P2;
            var l2 = cur_segment.P2;
            if (points.Count == 3)
            {
                // In a triangle, the previous index is the vertex opposite the root side.
                int ind = PrevIndex(rootIndex, points.Count);
                // r2 and l2 are the midpoints of the two other sides, and r1 and l1 are their feet
                // on the root.
                r2 = Point2D.GetMiddlePoint(points[ind], r2);
                r1 = cur_segment.Project(r2);

                l2 = Point2D.GetMiddlePoint(l2, points[ind]);
                l1 = cur_segment.Project(l2);
            }
            else
            {
                int rind = NextIndex(rootIndex, segments.Count);
                var n = segments[rind].GetNormalizedVector();
                var ang = cur_segmentN * n;
                // The next side is perpendicular to the root, so its end is the top of the
                // rectangle's P2 side.
                if (Math.Abs(ang) < ANGLE_TOLERANCE)
                {
                    l2 = segments[rind].P2;
                }
                else if (ang < 0)
                {
                    l2 = segments[rind].P2;
                    l1 = cur_segment.Project(l2);
                }
                else
                {
                    // The next side runs forward, so a probe from P2 looks for the first crossing
                    // among the segments after the next one.
                    var sl = new Segment2D(cur_segment.P2, minDistance * norm);

                    // GetForwardIndexes skips the root and its immediate successor, which both
                    // touch P2.
                    var indexes = GetForwardIndexes(rootIndex, segments.Count);
                    var p = default(Point2D);

                    for (int i = 0; i < indexes.Count; i++)
                    {
                        var seg = segments[indexes[i]];
                        if (sl.CrossedWith(seg, out p, true))
                        {
                            l2 = p;
                            // A crossing within 750 of P2 leaves the side too short. The loop then
                            // walks on to the first segment end that is at least 750 from the root
                            // and still projects ahead of P1, and uses that end with its
                            // projection.
                            if (p.Distance(cur_segment.P2) < 750)
                            {
                                for (int ii = i; ii < indexes.Count; ii++)
                                {
                                    seg = segments[indexes[ii]];
                                    var p2 = cur_segment.Project(seg.P2);
                                    // Stops when the projection is undefined or falls behind P1.
                                    if (p2.IsNaN()
                                        || new Vector2D(cur_segment.P1, p2) * new Vector2D(cur_segment.P1, cur_segment.P2) < 0)
                                    {
                                        break;
                                    }
                                    else if (seg.P2.Distance(p2) >= 750)
                                    {
                                        l2 = seg.P2;
                                        l1 = p2;
                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    }
                }

                // Mirror of the P2 side for the P1 end, using the previous segment reversed and
                // the backward index order.
                int lind = PrevIndex(rootIndex, segments.Count);
                var ln = -segments[lind].GetNormalizedVector();
                ang = -cur_segmentN * ln;
                if (Math.Abs(ang) < ANGLE_TOLERANCE)
                {
                    r2 = segments[lind].P1;
                }
                else if (ang < 0)
                {
                    r2 = segments[lind].P1;
                    r1 = cur_segment.Project(r2);
                }
                else
                {
                    var sl = new Segment2D(cur_segment.P1, minDistance * norm);

                    var indexes = GetBackwardIndexes(rootIndex, segments.Count);
                    var p = default(Point2D);

                    for (int i = 0; i < indexes.Count; i++)
                    {
                        var seg = segments[indexes[i]];
                        if (sl.CrossedWith(seg, out p, true))
                        {
                            r2 = p;
                            if (p.Distance(cur_segment.P1) < 750)
                            {
                                for (int ii = i; ii < indexes.Count; ii++)
                                {
                                    seg = segments[indexes[ii]];
                                    var p2 = cur_segment.Project(seg.P1);
                                    // Stops when the projection is undefined or lies at or beyond
                                    // P2 along the root.
                                    if (p2.IsNaN()
                                        || new Vector2D(cur_segment.P2, p2) * new Vector2D(cur_segment.P1, cur_segment.P2) >= 0)
                                    {
                                        break;
                                    }
                                    else if (seg.P1.Distance(p2) >= 750)
                                    {
                                        r2 = seg.P1;
                                        r1 = p2;
                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    }
                }
            }

            // Equalize: both heights become the smaller of dr and dl, so dr 3000 and dl 2000 give
            // a rectangle 2000 high.
            double dr = r1.Distance(r2), dl = l1.Distance(l2);
            double d = dr > dl ? dl : dr;
            r2 = r1 + d * norm;
            l2 = l1 + d * norm;

            // Order matters: FillConvexArea reads [0]→[1] as the row direction and [0]→[3] as the
            // stacking direction.
            return new List<Point2D>() { r1, l1, l2, r2 };
        }
        /// <summary>
        /// Starts from a CreateGrid of the base rectangle, then grows it to cover the polygon. Each
        /// row is extended left and right, one cell step at a time, while the polygon contains a
        /// test point a quarter step beyond the new light. The last row is then widened across the
        /// outline's bounding box, and from each of its points lights are stacked in the bvy
        /// direction while they stay inside the polygon, appending new rows as needed. Nothing is
        /// added on the other side of the base, along -bvy.
        /// </summary>
        private static List<List<Point2D>> FillConvexArea(List<Point2D> outline, List<Point2D> baseRect, double brightness, double brightnessPerSqm)
        {
            var rect = new GeneralPath();
            rect.MoveTo(outline[0]);

            for (int i = 1; i < outline.Count; i++)
            {
                rect.LineTo(outline[i]);
            }

            rect.ClosePath();
            // bounds only widens the top row; every light added later follows a containment test
            // against the polygon itself.
            var bounds = rect.GetBounds();

            var start = baseRect[0];
            var bvx = new Vector2D(start, baseRect[1]);
            var bvy = new Vector2D(start, baseRect[3]);
            // alignToShortSide is false, so rows run along bvx.
            var result = CreateGrid(start, bvx, bvy, brightness, brightnessPerSqm, false);
            if (result.Count == 0)
            {
                return result;
            }

            int xc = result[0].Count;
            int yc = result.Count;
            // From here on, bvx and bvy are single cell steps rather than full sides.
            bvy /= yc;
            bvx /= xc;

            var starts = new List<Point2D>();
            var ends = new List<Point2D>();
            int count = result[0].Count;
            for (int i = 0; i < result.Count; i++)
            {
                if (result[i].Count == 0)
                {
                    continue;
                }

                starts.Add(result[i][0]);
                ends.Add(result[i][count - 1]);
            }

            // Test points lie 1.249 steps beyond the last light, while the inserted light is only
            // 1 step beyond, so a new light is added only if the polygon reaches about a quarter
            // step past it. Example with step 1000 and a row starting at 500: the test point is
            // -749 and the light goes to -500.
            double shift_coef = 0.249;

            for (int i = 0; i < starts.Count; i++)
            {
                var point = starts[i] - bvx * (1 + shift_coef);
                while (rect.Contains(point))
                {
                    // Inserting at 0 keeps each row ordered along bvx.
                    result[i].Insert(0, point + bvx * shift_coef);
                    point -= bvx;
                }

                point = ends[i] + bvx * (1 + shift_coef);
                while (rect.Contains(point))
                {
                    result[i].Add(point - bvx * shift_coef);
                    point += bvx;
                }
            }

            count = result.Count;
            var starts2 = new List<Point2D>();
            // starts2 is a new list, so widening it leaves the top row itself unchanged.
            starts2.AddRange(result[result.Count - 1]);
            var p2 = starts2[0] - bvx;
            // Widening stops at the outline's bounding box, not at the polygon, so columns can
            // start outside it; only the lights stacked from them are tested.
            while (bounds.Contains(p2))
            {
                starts2.Insert(0, p2);
                p2 -= bvx;
            }

            p2 = starts2[starts2.Count - 1] + bvx;
            while (bounds.Contains(p2))
            {
                starts2.Add(p2);
                p2 += bvx;
            }

            for (int i = 0; i < starts2.Count; i++)
            {
                // Each column fills rows count, count + 1 and so on, creating rows on demand, so
                // higher rows may hold fewer points and their positions do not line up with a
                // column index.
                var ind = count;
                var point = starts2[i] + bvy * (1 + shift_coef);
                while (rect.Contains(point))
                {
                    if (result.Count <= ind)
                    {
                        result.Add(new List<Point2D>());
                    }

                    result[ind].Add(point - bvy * shift_coef);
                    ind++;
                    point += bvy;
                }
            }

            return result;
        }
        /// <summary>
        /// Segment indexes after index, skipping index + 1, in forward cyclic order up to index -
        /// 1. Example with six segments and index 2: 4, 5, 0, 1. For the last index, 0 is skipped
        /// as its successor, giving 1 to count - 2.
        /// </summary>
        private static List<int> GetForwardIndexes(int index, int count)
        {
            var result = new List<int>();
            for (int i = index + 2; i < count; i++)
            {
                result.Add(i);
            }

            for (int i = index == count - 1 ? 1 : 0; i < index; i++)
            {
                result.Add(i);
            }

            return result;
        }
        /// <summary>
        /// Segment indexes before index in backward cyclic order, starting at index - 2 and then
        /// wrapping from the end. Example with six segments and index 2: 0, 5, 4, 3.
        /// </summary>
        private static List<int> GetBackwardIndexes(int index, int count)
        {
            var result = new List<int>();
            for (int i = index - 2; i >= 0; i--)
            {
                result.Add(i);
            }

            for (int i = index == count - 1 ? count - 2 : count - 1; i > index; i--)
            {
                result.Add(i);
            }

            return result;
        }
        /// <summary>
        /// Indexes of corners above 181 degrees, in ascending order.
        /// </summary>
        private static List<int> GetConcaveIndexes(List<Point2D> points)
        {
            int count = points.Count;
            var result = new List<int>();
            if (count < 3)
            {
                return result;
            }

            for (int i = 0; i < count; i++)
            {
                int prev = PrevIndex(i, count), next = NextIndex(i, count);
                if (ComputeCornerAngle(points[prev], points[i], points[next]) > 181)
                {
                    result.Add(i);
                }
            }

            return result;
        }
        /// <summary>
        /// Every corner needs a near-zero dot product between its incoming and outgoing edge
        /// vectors; the 0.01 bound applies to the unnormalized vectors.
        /// </summary>
        private static bool IsOrthogonal(List<Point2D> points)
        {
            var point_count = points.Count;
            for (int i = 0; i < point_count; i++)
            {
                var prev = PrevIndex(i, point_count);
                var next = NextIndex(i, point_count);
                if (Math.Abs(new Vector2D(points[prev], points[i]) * new Vector2D(points[i], points[next])) > 0.01)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Splits a six-point orthogonal L into rectangles, or hands a wide L to
        /// ExtendLightsForRightLShapeRoom. The vertex three steps from the concave corner is the
        /// outer corner diagonal to it. p1 and p2 are where the two edges into the concave corner,
        /// extended, meet the outer corner's edges, so d1 and d2 are the widths of the two arms.
        /// Example with corners (0,0), (4000,0), (4000,1000), (1000,1000), (1000,3000), (0,3000):
        /// concave index 3, outer corner (0,0), p1 (0,1000), p2 (1000,0), d1 = d2 = 1000.
        /// </summary>
        private static List<List<Point2D>> GetLShapeLightPoints(int concaveIndex, LightArea area)
        {
            var points = area.Points;
            int pointCount = points.Count;
            var point = points[concaveIndex];
            var concavePoint = point;
            int lastIndex = PrevIndex(concaveIndex, pointCount);
            var line1 = new Shapes.Line2D(points[lastIndex], point);
            int nextIndex = NextIndex(concaveIndex, pointCount);
            var line2 = new Shapes.Line2D(points[nextIndex], point);
            // The index wraps by hand; three steps ahead of 3 on six points is 0.
            int index = concaveIndex + 3;
            if (index >= pointCount)
            {
                index = index - pointCount;
            }

            point = points[index];
            lastIndex = PrevIndex(index, pointCount);
            var line3 = new Shapes.Line2D(point, points[lastIndex]);
            var p1 = line1.CalculateCrossPoint(line3);
            nextIndex = NextIndex(index, pointCount);
            var line4 = new Shapes.Line2D(point, points[nextIndex]);
            var p2 = line2.CalculateCrossPoint(line4);

            double checkDistance = 1000;
            double d1 = point.Distance(p1), d2 = point.Distance(p2);

            // When both arms are narrower than 1000, the L gets no lights at all.
            if (d1 < checkDistance && d2 < checkDistance)
            {
                return new List<List<Point2D>>();
            }

            // The names follow line2 and line1, the edges into the concave corner; in the example
            // line2 is 2000 long and line1 3000.
            var smallSideLength = line2.Length;
            var longSideLenght = line1.Length;
            // p1p2 decides which arm takes the full length. It starts from the wider arm; when the
            // widths differ by less than 250, it depends on whether the edge lengths differ by
            // more than 250. In the example d1 equals d2 and the lengths differ by 1000, so p1p2
            // is true.
            bool p1p2 = d1 >= d2;
            if (Math.Abs(d1 - d2) < (checkDistance / 4))
            {
                p1p2 = Math.Abs(longSideLenght - smallSideLength) > (checkDistance / 4);
            }

            // k is 1499, the minimum width and length for the extended layout.
            double k = checkDistance * 0.5 + checkDistance - 1;
            bool result2 = d1 > k && d2 > k && smallSideLength > k && longSideLenght > k;

            // If both edges are under 1000, p1p2 follows whether line1 is at least as long as
            // line2. Otherwise, true with line1 under 1000 becomes false, and false with line2
            // under 1000 becomes true.
            if (longSideLenght < 1000 && smallSideLength < 1000)
            {
                p1p2 = longSideLenght >= smallSideLength;
            }
            else if (p1p2 && longSideLenght < 1000)
            {
                p1p2 = false;
            }
            else if (!p1p2 && smallSideLength < 1000)
            {
                p1p2 = true;
            }

            // Wide L: the block at the outer corner where both arms overlap is the base, and the
            // outer edges from that corner are the directions to extend along.
            if (result2)
            {
                // The base order is outer corner, one arm corner, concave corner, other arm
                // corner, so basePoints[1] and [3] give the two sides.
                var p = new List<Point2D>() { point };
                p.Add(p1p2 ? p1 : p2);
                p.Add(points[concaveIndex]);
                p.Add(p1p2 ? p2 : p1);
                var line5 = p1p2 ? new Segment2D(point, line3.GetP2()) : new Segment2D(point, line4.GetP2());
                var line6 = p1p2 ? new Segment2D(point, line4.GetP2()) : new Segment2D(point, line3.GetP2());
                var res2 = ExtendLightsForRightLShapeRoom(p, line5, line6, area.Brightness, area.BrightnessPerSqm);

                if (res2.Count > 0)
                {
                    return res2;
                }
            }

            // From here area.Points, the list the caller passed in, is rewritten in place.
            area.Points.Clear();

            var points3 = new List<Point2D>();
            // First rectangle: the full length of the chosen arm; in the example it is (0,0),
            // (4000,0), (4000,1000), (0,1000).
            points3.AddRange(new List<Point2D>() { point, p1p2 ? line4.GetP2() : p2, p1p2 ? line1.GetP1() : line2.GetP1(), p1p2 ? p1 : line3.GetP2() });
            area.Points.AddRange(points3);
            var result1 = GetRectangleLightPoints(area);

            // Returns the first rectangle alone when the edge bounding the second one is at most
            // 1000 (p1p2) or at most k (otherwise).
            if (p1p2 && smallSideLength <= checkDistance
                || !p1p2 && longSideLenght <= k)
            {
                return result1;
            }

            // Second rectangle: the rest of the other arm beyond the first; in the example it is
            // (1000,1000), (1000,3000), (0,3000), (0,1000).
            area.Points.Clear();
            area.Points.AddRange(new List<Point2D>() { concavePoint, p1p2 ? line2.GetP1() : p2, p1p2 ? line3.GetP2() : line4.GetP2(), p1p2 ? p1 : line1.GetP1() });
            result1.AddRange(GetRectangleLightPoints(area));
            return result1;
        }
        /// <summary>
        /// Fills the base block spanned by basePoints with a grid, then adds lights along segment1
        /// beyond the block on each row, and new rows along segment2 beyond the block. In each
        /// direction, the number of extra lights is the strip area per row or column divided by the
        /// area one light covers, rounded up only past 0.75. Example: brightness 1000 over 250, a
        /// 2000 by 2000 block and segment1 6000 long give 1 base light, distance 4000, stepLength
        /// 2000 and 2 extra lights per row.
        /// </summary>
        public static List<List<Point2D>> ExtendLightsForRightLShapeRoom(List<Point2D> basePoints, Segment2D segment1, Segment2D segment2, double brightness, double brightnessPerSqm)
        {
            var p = basePoints[0];
            var vector1 = new Vector2D(p, basePoints[1]);
            var vector2 = new Vector2D(p, basePoints[3]);
            double intensity_area = brightness / brightnessPerSqm;
            // alignToShortSide is false, so rows run along vector1 and stack along vector2.
            var basePointsByRows = CreateGrid(p, vector1, vector2, brightness, brightnessPerSqm, false);

            if (basePointsByRows.Count == 0)
            {
                return basePointsByRows;
            }

            int xc = basePointsByRows[0].Count;
            int yc = basePointsByRows.Count;
            double length1 = vector1.Length(), length2 = vector2.Length();
            // vector1 and vector2 become single cell steps, while length1 and length2 keep the
            // full sides.
            vector2 /= yc;
            vector1 /= xc;

            // endPoints is the outermost row along vector2, copied before any side lights are
            // added; the top rows start from it.
            var endPoints = new List<Point2D>();
            for (int i = 0; i < xc; i++)
            {
                endPoints.Add(basePointsByRows[basePointsByRows.Count - 1][i]);
            }

            #region Right side

            // Length of segment1 left over beyond the block.
            double distance = segment1.Length - length1;
            // Scaled to squared coordinate units so it compares with the products of lengths
            // below.
            intensity_area *= 1000000;
            double stepLength = intensity_area / vector2.Length();
            // lps is the area of one row's strip beyond the block divided by the area one light
            // covers: 2000 * 4000 / 4,000,000 / 1 = 2.
            double lps = length2 * distance / intensity_area / yc;
            int lightsCount = (int)lps;
            if (lps - lightsCount > 0.75)
            {
                lightsCount++;
            }

            // This branch also runs with lightsCount 0 when one step already spans the remaining
            // distance; then only the light near the end of segment1 is added to each row.
            if (stepLength >= distance || lightsCount > 0)
            {
                var norm = segment1.GetNormalizedVector();
                var starts = new List<Point2D>();
                // Rows are extended from the column on segment1's side; when that is column 0, the
                // new lights are inserted at the front.
                int index = vector1 * norm > 0 ? xc - 1 : 0;
                bool end = index == 0;
                for (int i = 0; i < yc; i++)
                {
                    starts.Add(basePointsByRows[i][index]);
                }

                // A single extra light per row sits half a cell along vector1 plus half the
                // remaining distance along segment1.
                if (lightsCount == 1)
                {
                    var vector = (distance / 2) * norm;
                    for (int i = 0; i < starts.Count; i++)
                    {
                        if (end)
                        {
                            basePointsByRows[i].Insert(0, starts[i] + vector1 / 2 + vector);
                        }
                        else
                        {
                            basePointsByRows[i].Add(starts[i] + vector1 / 2 + vector);
                        }
                    }
                }
                else
                {
                    // lightsCount - 1 lights are evenly spaced out from the row's edge, then one
                    // more goes half a cell back from segment1.P2 on that row's centre line. With
                    // 2 lights and distance 4000, the first one sits 2000 out.
                    var vector = (distance / lightsCount) * norm;
                    for (int i = 0; i < starts.Count; i++)
                    {
                        for (int ii = 0; ii < lightsCount - 1; ii++)
                        {
                            if (end)
                            {
                                basePointsByRows[i].Insert(0, starts[i] + vector * (ii + 1));
                            }
                            else
                            {
                                basePointsByRows[i].Add(starts[i] + vector * (ii + 1));
                            }
                        }

                        if (end)
                        {
                            basePointsByRows[i].Insert(0, segment1.P2 - vector1 / 2 + vector2 * (0.5 + i));
                        }
                        else
                        {
                            basePointsByRows[i].Add(segment1.P2 - vector1 / 2 + vector2 * (0.5 + i));
                        }
                    }
                }
            }
            #endregion

            #region Top
            // The same scheme along segment2, adding whole rows after the existing ones.
            double topDistance = segment2.Length - length2;
            double topStepLength = intensity_area / vector1.Length();
            double fy3 = length1 * topDistance / intensity_area / xc;
            int lightsCount3 = (int)fy3;
            if (fy3 - lightsCount3 > 0.75)
            {
                lightsCount3++;
            }

            // New rows hold xc points, one per base column, so they can be shorter than base rows
            // that received side lights.
            if (topStepLength >= topDistance || lightsCount3 > 0)
            {
                var n = segment2.GetNormalizedVector();
                if (lightsCount3 == 1)
                {
                    var v = (topDistance / 2) * n;
                    var ps = new List<Point2D>();
                    foreach (var point in endPoints)
                    {
                        ps.Add(point + v + vector2 / 2);
                    }

                    basePointsByRows.Add(ps);
                }
                else
                {
                    var v = (topDistance / lightsCount3) * n;
                    for (int ii = 0; ii < lightsCount3 - 1; ii++)
                    {
                        var ps = new List<Point2D>();
                        foreach (var pointin in endPoints)
                        {
                            ps.Add(pointin + v * (ii + 1));
                        }

                        basePointsByRows.Add(ps);
                    }

                    {
                        // The final row sits half a cell back from segment2.P2, with one point per
                        // base column.
                        List<Point2D> ps = new List<Point2D>();
                        for (int i = 0; i < endPoints.Count; i++)
                        {
                            ps.Add(segment2.P2 - vector2 / 2 + vector1 * (0.5 + i));
                        }

                        basePointsByRows.Add(ps);
                    }
                }
            }
            #endregion

            return basePointsByRows;
        }      
        /// <summary>
        /// Splits an eight-point orthogonal polygon whose two concave corners are four steps apart.
        /// p1 and p2 are the projections of point2 onto the two edges through point1. When either
        /// lies within 50 of point1, the corners line up and the shape is cut into two rectangles.
        /// Otherwise the code checks whether point2 lies ahead along both edge directions, which
        /// selects between a strip arrangement and a centre block with two side rectangles. Every
        /// piece goes to GetRectangleLightPoints, and the rows are concatenated.
        /// </summary>
        private static List<List<Point2D>> GetOppositeCornersLightPoints(int first, int second, LightArea area)
        {
            var pointsList = area.Points;
            int pointsCount = pointsList.Count;
            // Sorted so that first is the lower index; the index arithmetic below assumes this.
            if (first > second)
            {
                var spa = first;
                first = second;
                second = spa;
            }

            var point1 = pointsList[first];
            var point2 = pointsList[second];

            int last1 = PrevIndex(first, pointsCount), next1 = NextIndex(first, pointsCount);
            var line1 = new Shapes.Line2D(pointsList[next1], point1);
            var line2 = new Shapes.Line2D(pointsList[last1], point1);
            int last2 = PrevIndex(second, pointsCount), next2 = NextIndex(second, pointsCount);
            var p1 = line1.GetProjection(point2);
            var p2 = line2.GetProjection(point2);
            if (Math.Abs(p1.Distance(point1)) < 50 || Math.Abs(p2.Distance(point1)) < 50)
            {
                var p11 = new List<Point2D>();
                p11.Add(point2);
                p11.Add(pointsList[next2]);
                p11.Add(pointsList[NextIndex(next2, pointsCount)]);
                p11.Add(pointsList[last1]);
                var p12 = new List<Point2D>() { point1, pointsList[next1], pointsList[NextIndex(next1, pointsCount)], pointsList[last2] };
                var l1 = GetRectangleLightPoints(new LightArea(p11, area.Sani, area.Brightness, area.BrightnessPerSqm, area.MountingHeight));
                var l2 = GetRectangleLightPoints(new LightArea(p12, area.Sani, area.Brightness, area.BrightnessPerSqm, area.MountingHeight));
                l1.AddRange(l2);
                return l1;
            }

            // Edge directions of line1 and line2 through point1; m and n are how far point2 lies
            // along each.
            var lightLineVector1 = line1.GetVector(true);
            var lightLineVector2 = line2.GetVector(true);
            var vector1 = new Vector2D(point1, p1);
            var vector2 = new Vector2D(point1, p2);
            double m = vector1.Length(), n = vector2.Length();
            var list = new List<List<Point2D>>();
            // point2 lies ahead along both edges: two candidate strips are built, and the larger
            // one is kept together with the two blocks it leaves.
            if (vector1 * lightLineVector1 > 0 && vector2 * lightLineVector2 > 0)
            {
                var p11 = new List<Point2D>() { pointsList[next1], pointsList[next1] + n * lightLineVector2, pointsList[next2], pointsList[next2] - n * lightLineVector2 };
                var l1 = CreatePath(p11);
                var p12 = new List<Point2D>() { pointsList[last1] + m * lightLineVector1, pointsList[last1], pointsList[last2] - m * lightLineVector1, pointsList[last2] };
                var l2 = CreatePath(p12);
                var area1 = new Area(l1).CalculateArea();
                var area2 = new Area(l2).CalculateArea();
                // Ties keep the strip starting at next1.
                if (area1 >= area2)
                {
                    list.Add(p11);
                    list.Add(new List<Point2D>() { pointsList[next1] + n * lightLineVector2, pointsList[NextIndex(next1, pointsCount)], pointsList[last2], point2 });
                    list.Add(new List<Point2D>() { pointsList[next2] - n * lightLineVector2, pointsList[NextIndex(next2, pointsCount)], pointsList[last1], point1 });
                }
                else
                {
                    list.Add(p12);
                    list.Add(new List<Point2D>() { pointsList[next1], pointsList[NextIndex(next1, pointsCount)], pointsList[last2] - m * lightLineVector1, point1 });
                    list.Add(new List<Point2D>() { pointsList[next2], pointsList[NextIndex(next2, pointsCount)], pointsList[last1] + m * lightLineVector1, point2 });
                }
            }
            else
            {
                // Otherwise: the block between the two concave corners plus one rectangle on each
                // side.
                list.Add(new List<Point2D>() { point1, p1, point2, p2 });
                list.Add(new List<Point2D>() { p1, pointsList[next1], pointsList[NextIndex(next1, pointsCount)], pointsList[last2] });
                list.Add(new List<Point2D>() { p2, pointsList[next2], pointsList[NextIndex(next2, pointsCount)], pointsList[last1] });
            }

            var result = new List<List<Point2D>>();
            foreach (var per in list)
            {
                result.AddRange(GetRectangleLightPoints(new LightArea(per, area.Sani, area.Brightness, area.BrightnessPerSqm, area.MountingHeight)));
            }

            return result;
        }
        /// <summary>
        /// Splits an eight-point orthogonal polygon whose two concave corners are neighbours into a
        /// band along one edge and two arms. pi1 is three steps back from the lower corner and pi2
        /// two steps ahead of the higher one; with corners 3 and 4 they are 0 and 6. tPoint and
        /// bPoint are the concave corners projected onto the edges that start at pi1 and pi2.
        /// </summary>
        private static List<List<Point2D>> GetAdjacentCornersLightPoints(int first, int second, LightArea area)
        {

            var pointsList = area.Points;
            int pointsCount = pointsList.Count;
            // Sorted so that first is the lower index.
            if (first > second)
            {
                var asp = first;
                first = second;
                second = asp;
            }

            var point1 = pointsList[first];
            var point2 = pointsList[second];

            int pi1 = first - 3;
            int pi2 = second + 2;

            if (pi1 < 0)
            {
                pi1 += pointsCount;
            }

            if (pi2 >= pointsCount)
            {
                pi2 -= pointsCount;
            }

            var tPoint = new Shapes.Line2D(pointsList[pi1], pointsList[NextIndex(pi1, pointsCount)]).GetProjection(point1);
            var bPoint = new Shapes.Line2D(pointsList[pi2], pointsList[NextIndex(pi2, pointsCount)]).GetProjection(point2);
            var res = new List<List<Point2D>>();
            // The band comes first, then the arm at point1, then the arm at point2; each is laid
            // out as a rectangle.
            res.Add(new List<Point2D>() { pointsList[pi1], tPoint, bPoint, pointsList[PrevIndex(pi1, pointsCount)] });
            res.Add(new List<Point2D>() { point1, tPoint, pointsList[NextIndex(pi1, pointsCount)], pointsList[PrevIndex(first, pointsCount)] });
            res.Add(new List<Point2D>() { point2, pointsList[NextIndex(second, pointsCount)], pointsList[pi2], bPoint });

            var result = new List<List<Point2D>>();
            foreach (var p in res)
            {
                result.AddRange(GetRectangleLightPoints(new LightArea(p, area.Sani, area.Brightness, area.BrightnessPerSqm, area.MountingHeight)));
            }

            return result;
        }
        /// <summary>
        /// Splits an eight-point orthogonal polygon whose concave corners are three steps apart.
        /// After the swap, second is three steps ahead of first: with corners 1 and 6, the swap
        /// gives first 6 and second 1, since 6 + 3 wraps to 1. line1 is the edge ending one step
        /// before point1 and line2 the edge starting one step after point2; their lengths choose
        /// the split.
        /// </summary>
        private static List<List<Point2D>> GetShiftedCornersLightPoints(int first, int second, LightArea area)
        {
            var pointsList = area.Points;
            int pointsCount = pointsList.Count;
            int ind1 = first + 3;
            if (ind1 >= pointsCount)
            {
                ind1 -= pointsCount;
            }

            if (ind1 != second)
            {
                var sw = first;
                first = second;
                second = sw;
            }

            var point1 = pointsList[first];
            var point2 = pointsList[second];
            int last1 = PrevIndex(first, pointsCount), next1 = NextIndex(first, pointsCount);
            var line1 = new Shapes.Line2D(pointsList[PrevIndex(last1, pointsCount)], pointsList[last1]);
            int last2 = PrevIndex(second, pointsCount), next2 = NextIndex(second, pointsCount);
            var line2 = new Shapes.Line2D(pointsList[next2], pointsList[NextIndex(next2, pointsCount)]);
            double l1 = line1.Length, l2 = line2.Length;
            var list = new List<List<Point2D>>();
            var p2 = line2.GetP2();
            var p1 = line1.GetP1();
            // When the lengths are within 100 of each other: a strip as deep as the shorter one
            // along line1's direction, plus the block between the corners.
            if (Math.Abs(l1 - l2) < 100)
            {
                var smL = Math.Min(l1, l2);
                var vec = line1.GetVector(true);
                list.Add(new List<Point2D>() { p2, p1, p1 + smL * vec, p2 + smL * vec });
                list.Add(new List<Point2D>() { point1, pointsList[next1], pointsList[last2], point2 });
            }
            else if (l1 > l2)
            {
                // line1 is longer: three pieces, cut by projecting the corners onto the opposite
                // edges.
                var p11 = new Shapes.Line2D(pointsList[last2], point2).GetProjection(point1);
                var p12 = new Shapes.Line2D(p2, p1).GetProjection(point2);
                list.Add(new List<Point2D>() { p1, pointsList[last1], p11, p12 });
                list.Add(new List<Point2D>() { point1, pointsList[next1], pointsList[last2], p11 });
                list.Add(new List<Point2D>() { point2, pointsList[next2], p2, p12 });
            }
            else
            {
                // line2 is longer: the mirrored three-piece cut.
                var p11 = new Shapes.Line2D(point1, pointsList[next1]).GetProjection(point2);
                var p12 = new Shapes.Line2D(p2, p1).GetProjection(point1);
                list.Add(new List<Point2D>() { p1, pointsList[last1], point1, p12 });
                list.Add(new List<Point2D>() { p11, pointsList[next1], pointsList[last2], point2 });
                list.Add(new List<Point2D>() { p11, pointsList[next2], p2, p12 });
            }

            var result = new List<List<Point2D>>();
            foreach (var p in list)
            {
                result.AddRange(GetRectangleLightPoints(new LightArea(p, area.Sani, area.Brightness, area.BrightnessPerSqm, area.MountingHeight)));
            }

            return result;
        }
        /// <summary>
        /// General layout for concave polygons: a base rectangle on the root side, grown into the
        /// polygon by FillConcaveArea.
        /// </summary>
        private static List<List<Point2D>> GetConcaveLightPoints(LightArea area)
        {
            List<Point2D> list = GetConcaveBaseRectangle(area.Points);
            return FillConcaveArea(area.Points, list, area.Brightness, area.BrightnessPerSqm);
        }
        /// <summary>
        /// Finds a base rectangle for a concave polygon. It first builds one from the root
        /// segment's side points and the nearest inner vertex, and keeps it when both sides exceed
        /// DEFAULT_INTENSITY_PER_SQM and the area exceeds 1,000,000: 800 by 1500 passes at
        /// 1,200,000, while 600 by 1600 fails at 960,000. Otherwise it collects perpendicular
        /// chords from the root at concave corners, adds the chords at the root ends, and takes the
        /// biggest rectangle between chords, falling back to the first rectangle.
        /// </summary>
        private static List<Point2D> GetConcaveBaseRectangle(List<Point2D> points)
        {            
            var segments = ToSegments(points);
            int rootSegmentIndex = GetRootSegmentIndex(segments);
            // p1 and p2 bound the root side at its start and end; either can be NaN.
            GetSidePoints(points, rootSegmentIndex, out var p1, out var p2);
            // p3 limits the height from inside; it is NaN when no vertex lies over the root.
            var p3 = FindNearestInnerPoint(points, rootSegmentIndex);
            var result = BuildBaseRectangle(points, rootSegmentIndex, p1, p2, p3);
            double k = DEFAULT_INTENSITY_PER_SQM;
            double box1 = result[0].Distance(result[1]), box2 = result[0].Distance(result[3]);
            if (box1 > k && box2 > k && box1 * box2 > 1000000)
            {
                return result;
            }


            // With no chords at concave corners, the first rectangle is kept.
            var divs = GetDivisions(points, rootSegmentIndex);
            if (divs.Count == 0)
            {
                return result;
            }

            var seg = segments[rootSegmentIndex];
            // End chords are added only when the side points exist; the list stays ordered from
            // the root start because GetDivisions sorted it that way.
            if (!p1.IsNaN())
            {
                divs.Insert(0, new Tuple<Point2D, Point2D>(seg.P1, p1));
            }

            if (!p2.IsNaN())
            {
                divs.Add(new Tuple<Point2D, Point2D>(seg.P2, p2));
            }

            // At least two chords are needed to bound a rectangle.
            if (divs.Count < 2)
            {
                return result;
            }

            // cbp is null when no pair of chords gave a rectangle taller than the minimum.
            var cbp = FindBiggestDivisionRectangle(points, seg, divs);
            return cbp ?? result;
        }
        /// <summary>
        /// Returns the vertex nearest to the root line among those on the inner side whose
        /// projection falls inside the root segment, more than 30 from either end. Example with
        /// root (0,0) to (5000,0) and the inner side at positive y: (2000,1500) is a candidate at
        /// distance 1500, while (20,800) is skipped because it projects within 30 of the start.
        /// Returns NaN when no vertex qualifies.
        /// </summary>
        private static Point2D FindNearestInnerPoint(List<Point2D> points, int rootIndex)
        {
            var result = Point2D.NaN;
            double minDistance = double.MaxValue;
            int i2 = NextIndex(rootIndex, points.Count);
            var p1 = points[rootIndex];
            var p2 = points[i2];
            var seg = new Segment2D(p1, p2);
            var dir = seg.GetNormalizedVector();
            var norm = -dir.Normal();
            for (int i = 0; i < points.Count; i++)
            {
                if (i == rootIndex || i == i2)
                {
                    continue;
                }

                var point = points[i];
                // The vertex lies on or behind the root line.
                if (new Vector2D(p1, point) * norm <= 0)
                {
                    continue;
                }

                var pr = seg.Project(point);
                if (pr.Equals(p1, 30) || pr.Equals(p2, 30) || pr.IsNaN()
                    || new Vector2D(p1, pr) * dir < 0
                    || new Vector2D(pr, p2) * dir < 0)
                {
                    continue;
                }

                var l = pr.Distance(point);
                if (l < minDistance)
                {
                    minDistance = l;
                    result = point;
                }
            }

            return result;
        }
        /// <summary>
        /// Builds a four-point base on the root segment from whichever limit is smallest: dist1,
        /// the start-side height; dist2, the inner vertex height; or dist3, the end-side height. A
        /// side limit becomes the rectangle's height, and its width ends where a probe parallel to
        /// the root hits the outline. The inner vertex case probes both ways from that vertex,
        /// capped at the root's extent. Points are ordered with [0]→[1] along the root and [0]→[3]
        /// away from it. Example: dist1 1200, dist2 2500 and dist3 2000 take the start-side branch.
        /// </summary>
        private static List<Point2D> BuildBaseRectangle(List<Point2D> points, int rootIndex, Point2D startPoint, Point2D endPoint, Point2D innerPoint)
        {
            double maxDistance = 10000000;
            var segments = ToSegments(points);
            int i2 = NextIndex(rootIndex, points.Count);
            var start = points[rootIndex];
            var end = points[i2];
            var segment = new Segment2D(start, end);
            // Here norm is the root's unit direction, and norm2 the perpendicular pointing inward.
            var norm = segment.GetNormalizedVector();
            var norm2 = -norm.Normal();
            var projection = segment.Project(innerPoint);
            // A missing side point counts as infinitely far, so it loses to any finite distance.
            double dist1 = startPoint.IsNaN() ? double.MaxValue : start.Distance(startPoint);
            double dist2 = projection.Distance(innerPoint);
            double dist3 = endPoint.IsNaN() ? double.MaxValue : end.Distance(endPoint);
            if (dist1 <= dist2 && dist1 <= dist3)
            {
                // Probe from the start-side point along the root, ignoring the root and the
                // segment before it.
                var point1 = FindCrossPoint(segments, new Segment2D(startPoint, maxDistance * norm), new List<int> { rootIndex, PrevIndex(rootIndex, points.Count) });
                var projection1 = segment.Project(point1);
                // The hit is used only if its projection lies within the root; otherwise the
                // rectangle covers the whole root at height dist1.
                if (!point1.IsNaN() && new Vector2D(start, projection1) * norm >= 0
                    && new Vector2D(projection1, end) * norm >= 0)
                {
                    return new List<Point2D>() { start, projection1, point1, startPoint };
                }
                else
                {
                    return new List<Point2D>() { start, end, end + dist1 * norm2, startPoint };
                }
            }
            else if (dist3 <= dist1 && dist3 <= dist2)
            {
                var pointStart = FindCrossPoint(segments, new Segment2D(endPoint, -maxDistance * norm), new List<int> { rootIndex, i2 });
                var projection1 = segment.Project(pointStart);
                if (!pointStart.IsNaN() && new Vector2D(start, projection1) * norm >= 0
                    && new Vector2D(projection1, end) * norm >= 0)
                {
                    return new List<Point2D>() { projection1, end, endPoint, pointStart };
                }
                else
                {
                    return new List<Point2D>() { start, end, endPoint, start + dist3 * norm2 };
                }
            }
            else
            {
                // Inner vertex case: the probes are capped so the base does not extend past the
                // root's ends; dist4 is the distance to the start and dist2s the distance to the
                // end.
                var dist4 = projection.Distance(start);
                var pointStart = FindCrossPoint(segments, new Segment2D(innerPoint, maxDistance * norm), new List<int> { rootIndex });
                // A hit farther than dist4 is replaced by the point at distance dist4.
                if (pointStart.Distance(innerPoint) > dist4)
                {
                    pointStart = innerPoint + dist4 * norm;
                }

                var projStart = segment.Project(pointStart);

                var dist2s = projection.Distance(end);
                var pointEnd = FindCrossPoint(segments, new Segment2D(innerPoint, -maxDistance * norm), new List<int> { rootIndex });
                if (pointEnd.Distance(innerPoint) > dist2s)
                {
                    pointEnd = innerPoint - dist2s * norm;
                }

                var projEnd = segment.Project(pointEnd);
                return new List<Point2D>() { projStart, projEnd, pointEnd, pointStart };
            }
        }
        /// <summary>
        /// Finds the points that bound the root side at each end. At the start, a probe from P1
        /// along the inward normal gives the point if the root's first vertex or the previous
        /// vertex is concave, or if the previous edge arrives at P1 exactly against norm2.
        /// Otherwise the previous vertex itself is used. The end works the same way with the vertex
        /// after P2 and a probe from P2.
        /// </summary>
        private static void GetSidePoints(List<Point2D> points, int rootIndex, out Point2D startPoint, out Point2D endPoint)
        {
            double maxDistance = 1000000000;
            int prev = PrevIndex(rootIndex, points.Count);
            var segments = ToSegments(points);
            var segment = segments[rootIndex];
            var norm = segment.GetNormalizedVector();
            var norm2 = -norm.Normal();
            var concaveIndexes = GetConcaveIndexes(points);
            var vec = new Vector2D(points[prev], segment.P1);
            vec.Normalize();
            if (concaveIndexes.Contains(rootIndex))
            {
                startPoint = FindCrossPoint(segments, new Segment2D(segment.P1, maxDistance * norm2), new List<int> { rootIndex, prev });
            }
            else if (Math.Abs(vec * norm2 + 1) <= 0.000001 || concaveIndexes.Contains(prev))
            {
                startPoint = FindCrossPoint(segments, new Segment2D(segment.P1, maxDistance * norm2), new List<int> { rootIndex, prev });
            }
            else
            {
                // The previous edge is slanted, so its far vertex is the side point.
                startPoint = points[prev];
            }

            int i3 = NextIndex(rootIndex, points.Count);
            int i4 = NextIndex(i3, points.Count);
            vec = new Vector2D(segment.P2, points[i4]);
            vec.Normalize();
            if (concaveIndexes.Contains(i3))
            {
                endPoint = FindCrossPoint(segments, new Segment2D(segment.P2, maxDistance * norm2), new List<int> { rootIndex, i3 });
            }

            // Unless the edge from P2 goes straight inward along norm2 or ends at a concave
            // vertex, that vertex is the end side point.
            if (Math.Abs(vec * norm2 - 1) > 0.000001 && !concaveIndexes.Contains(i4))
            {
                endPoint = points[i4];
                return;
            }

            // Probe from P2 along the inward normal, ignoring the root and the segment leaving P2.
            endPoint = FindCrossPoint(segments, new Segment2D(segment.P2, maxDistance * norm2), new List<int> { rootIndex, i3 });
        }
        /// <summary>
        /// Collects chords perpendicular to the root segment, one per concave vertex lying over the
        /// root on its inner side, as (foot on root, far end). For a concave vertex on an edge
        /// perpendicular to the root, the other end of that edge, farther from the root, is used.
        /// The chord runs from the foot to the first outline hit. Vertices hidden behind a closer
        /// hit are dropped, and if nothing is hit the vertex itself ends the chord. Of two chords
        /// sharing a foot, the shorter is kept, and the list is sorted by distance from the root
        /// start.
        /// </summary>
        private static List<Tuple<Point2D, Point2D>> GetDivisions(List<Point2D> points, int rootIndex)
        {
            double maxDistance = 10000000;
            var concaveIndexes = GetConcaveIndexes(points);
            var segments = ToSegments(points);
            var segment = segments[rootIndex];
            var point = segment.P2;
            var norm = segment.GetNormalizedVector();
            var norm2 = -norm.Normal();
            int i2 = NextIndex(rootIndex, points.Count);
            var divisions = new List<Tuple<Point2D, Point2D>>();
            foreach (int ind in concaveIndexes)
            {
                // The root's own corners are handled as side points instead.
                if (ind == rootIndex || ind == i2)
                {
                    continue;
                }

                var p1 = points[ind];
                // Vertices behind the root line, before its start or past its end are not over the
                // root.
                if (new Vector2D(segment.P1, p1) * norm2 < 0)
                {
                    continue;
                }

                if (new Vector2D(segment.P1, p1) * norm < 0)
                {
                    continue;
                }

                if (new Vector2D(point, p1) * norm > 0)
                {
                    continue;
                }

                int i3 = PrevIndex(ind, points.Count);
                var inds = new List<int> { rootIndex, ind, i3 };
                var norm3 = segments[ind].GetNormalizedVector();
                // The edge leaving the vertex is perpendicular and points inward: its far end is
                // used, and the edge leaving that end is excluded too.
                if (Math.Abs(norm3 * norm) < 0.01 && norm3 * norm2 > 0)
                {
                    int i4 = NextIndex(ind, points.Count);
                    inds.Add(i4);
                    p1 = points[i4];
                }
                else
                {
                    var norm4 = segments[i3].GetNormalizedVector();
                    // The arriving edge is perpendicular and comes from farther in, so its start
                    // is used instead.
                    if (Math.Abs(norm4 * norm) < 0.01 && norm4 * norm2 < 0)
                    {
                        p1 = points[i3];
                        inds.Add(PrevIndex(i3, points.Count));
                    }
                }

                var proj = segment.Project(p1);
                // inds excludes the root and the edges touching the chosen vertex, so the probe
                // does not stop on them.
                var intersection = FindCrossPoint(segments, new Segment2D(proj, maxDistance * norm2), inds);
                var pointDistance = proj.Distance(p1);
                if (!intersection.IsNaN())
                {
                    // Something lies between the root and the vertex, so this vertex does not
                    // bound a chord.
                    if (proj.Distance(intersection) < pointDistance)
                    {
                        continue;
                    }
                }
                else
                {
                    intersection = p1;
                }

                bool add = true;
                for (int i = 0; i < divisions.Count; i++)
                {
                    var division = divisions[i];
                    // Same foot within 0.01: the shorter chord wins, and an equal one leaves the
                    // existing chord in place.
                    if (division.Item1.Equals(proj, 0.01))
                    {
                        if (division.Item1.Distance(division.Item2) > proj.Distance(intersection))
                        {
                            divisions.RemoveAt(i);
                        }
                        else
                        {
                            add = false;
                        }

                        break;
                    }
                }

                if (add)
                {
                    divisions.Add(new Tuple<Point2D, Point2D>(proj, intersection));
                }
            }

            // Sorted by the foot's distance from the root start.
            divisions.Sort(new Comparison<Tuple<Point2D, Point2D>>((e, d) =>
            {
                var start = segment.P1;
                double ed = start.Distance(e.Item1);
                return ed.CompareTo(segment.P1.Distance(d.Item1));
            }));

            return divisions;
        }
        /// <summary>
        /// Walks consecutive chords from the root start. Between the current chord and each next
        /// one it builds a rectangle on the root whose height is the shorter chord, lowered to the
        /// root distance of any outline vertex inside the quad between them. It returns the largest
        /// rectangle with a height above DEFAULT_INTENSITY_PER_SQM, or null if none. Chords closer
        /// than that value to the current one form no rectangle. Example: chords at 0 and 2500 with
        /// lengths 3000 and 2000, and a vertex 1800 high between them, give 2500 by 1800, area
        /// 4,500,000.
        /// </summary>
        private static List<Point2D> FindBiggestDivisionRectangle(List<Point2D> points, Segment2D rootSegment, List<Tuple<Point2D, Point2D>> divisions)
        {
            const double minDistance = DEFAULT_INTENSITY_PER_SQM;
            var norm = rootSegment.GetNormalizedVector();
            var norm2 = -norm.Normal();
            var p1 = divisions[0].Item1;
            var p2 = divisions[0].Item2;
            double maxArea = 0;
            List<Point2D> result = null;
            for (int index = 1; index < divisions.Count; index++)
            {
                var divs = divisions[index];
                var ds = p1.Distance(divs.Item1);
                var d1 = p1.Distance(p2);
                var d2 = divs.Item1.Distance(divs.Item2);
                // Too narrow: the longer of the two chords is kept as the current one.
                if (ds < minDistance)
                {
                    if (d1 < d2)
                    {
                        p1 = divs.Item1;
                        p2 = divs.Item2;
                    }

                    continue;
                }

                var larea = new List<Point2D>() { p1, p2, divs.Item2, divs.Item1 };
                var area = new GeneralPath();
                area.MoveTo(larea[0]);
                for (int i = 1; i < larea.Count; i++)
                {
                    area.LineTo(larea[i]);
                }

                area.ClosePath();
                double nd = Math.Min(d1, d2);
                foreach (var p3 in points)
                {
                    if (!area.Contains(p3))
                    {
                        continue;
                    }

                    // Vertices on either chord's line do not lower the height.
                    if (new StreightLine2D(p1, p2).Distance(p3) < 0.01)
                    {
                        continue;
                    }

                    if (new StreightLine2D(divs.Item1, divs.Item2).Distance(p3) < 0.01)
                    {
                        continue;
                    }

                    double dist = rootSegment.Project(p3).Distance(p3);
                    if (dist < nd)
                    {
                        nd = dist;
                    }
                }

                // Rectangle from the current chord's foot to the next chord's foot, raised by nd.
                var ok = new List<Point2D>() { p1, p1 + nd * norm2, divs.Item1 + nd * norm2, divs.Item1 };
                larea = new List<Point2D>() { ok[0], ok[1], ok[2], ok[3] };
                area = new GeneralPath();
                area.MoveTo(larea[0]);
                for (int i = 1; i < larea.Count; i++)
                {
                    area.LineTo(larea[i]);
                }

                area.ClosePath();
                double areaF = new Area(area).CalculateArea();
                if (areaF > maxArea && nd > minDistance)
                {
                    maxArea = areaF;
                    result = ok;
                }

                // The current chord advances only when the next one is longer, so a tall chord
                // stays the left edge across shorter ones.
                if (d1 < d2)
                {
                    p1 = divs.Item1;
                    p2 = divs.Item2;
                }
            }

            return result;
        }
        /// <summary>
        /// Returns where ray first hits the outline, skipping excluded segment indexes and segments
        /// parallel or antiparallel to the ray. Hits within 10 of a segment end are kept apart, and
        /// only the farthest of them is remembered. Other hits count only beyond 30 from the ray
        /// start, and the nearest one wins. The nearest ordinary hit is preferred, then the
        /// farthest end hit, else NaN. Example: an inner hit at 20, a vertex hit at 900 and an
        /// inner hit at 1500 give the point at 1500.
        /// </summary>
        private static Point2D FindCrossPoint(List<Priteza.Geom2D.Segment2D> segments, Segment2D ray, List<int> excluded)
        {
            var resultPoint = Point2D.NaN;
            double maxDistance = 0;
            Point2D farthestEndPoint = Point2D.NaN;
            double minDistance = double.MaxValue;
            var vector = ray.GetNormalizedVector();
            var point = default(Point2D);
            for (int i = 0; i < segments.Count; i++) // list intersections
            {
                if (excluded.Contains(i))
                {
                    continue;
                }

                var vector2 = segments[i].GetNormalizedVector();
                // Parallel and antiparallel segments are skipped before the crossing test.
                if (Math.Abs(vector * vector2 - 1) < 0.01)
                {
                    continue;
                }

                if (Math.Abs(vector * vector2 + 1) < 0.01)
                {
                    continue;
                }

                if (!ray.CrossedWith(segments[i], out point, true))
                {
                    continue;
                }

                double dist = ray.P1.Distance(point);
                // Hits at segment ends are tracked apart from inner hits.
                if (segments[i].P1.Equals(point, 10) || segments[i].P2.Equals(point, 10))
                {
                    if (maxDistance < dist)
                    {
                        maxDistance = dist;
                        farthestEndPoint = point;
                    }

                    continue;
                }

                // Hits within 30 of the start are ignored, so a probe that starts on an edge does
                // not stop there.
                if (dist > 30)
                {
                    if (dist < minDistance)
                    {
                        resultPoint = point;
                        minDistance = dist;
                    }
                }
            }

            if (!resultPoint.IsNaN())
            {
                return resultPoint;
            }

            return farthestEndPoint;
        }
        /// <summary>
        /// The same growth as FillConvexArea, run over a concave outline; every growth step is
        /// tested against the polygon, not its bounds.
        /// </summary>
        private static List<List<Point2D>> FillConcaveArea(List<Point2D> outline, List<Point2D> baseRect, double brightness, double brightnessPerSqm)
        {
            var rect = new GeneralPath();
            rect.MoveTo(outline[0]);

            for (int i = 1; i < outline.Count; i++)
            {
                rect.LineTo(outline[i]);
            }

            rect.ClosePath();
            var bounds = rect.GetBounds();

            var start = baseRect[0];
            var bvx = new Vector2D(start, baseRect[1]);
            var bvy = new Vector2D(start, baseRect[3]);
            var result = CreateGrid(start, bvx, bvy, brightness, brightnessPerSqm, false);
            if (result.Count == 0)
            {
                return result;
            }

            int xc = result[0].Count;
            int yc = result.Count;
            bvy /= yc;
            bvx /= xc;

            var starts = new List<Point2D>();
            var ends = new List<Point2D>();
            int count = result[0].Count;
            for (int i = 0; i < result.Count; i++)
            {
                if (result[i].Count == 0)
                {
                    continue;
                }

                starts.Add(result[i][0]);
                ends.Add(result[i][count - 1]);
            }

            double shift_coef = 0.249;

            for (int i = 0; i < starts.Count; i++)
            {
                var point = starts[i] - bvx * (1 + shift_coef);
                while (rect.Contains(point))
                {
                    result[i].Insert(0, point + bvx * shift_coef);
                    point -= bvx;
                }

                point = ends[i] + bvx * (1 + shift_coef);
                while (rect.Contains(point))
                {
                    result[i].Add(point - bvx * shift_coef);
                    point += bvx;
                }
            }

            count = result.Count;
            var starts2 = new List<Point2D>();
            starts2.AddRange(result[result.Count - 1]);
            // Returns the grid unchanged when the top row is empty.
            if (starts2.Count == 0)
            {
                return result;
            }
            
            var p2 = starts2[0] - bvx;
            while (bounds.Contains(p2))
            {
                starts2.Insert(0, p2);
                p2 -= bvx;
            }

            p2 = starts2[starts2.Count - 1] + bvx;
            while (bounds.Contains(p2))
            {
                starts2.Add(p2);
                p2 += bvx;
            }

            for (int i = 0; i < starts2.Count; i++)
            {
                var ind = count;
                var point = starts2[i] + bvy * (1 + shift_coef);
                while (rect.Contains(point))
                {
                    if (result.Count <= ind)
                    {
                        result.Add(new List<Point2D>());
                    }

                    result[ind].Add(point - bvy * shift_coef);
                    ind++;
                    point += bvy;
                }
            }

            return result;
        }

        /// <summary>
        /// Closed path through points; it expects at least one point.
        /// </summary>
        private static GeneralPath CreatePath(List<Point2D> points)
        {
            var rect = new GeneralPath();
            rect.MoveTo(points[0]);
            for (int i = 1; i < points.Count; i++)
            {
                rect.LineTo(points[i]);
            }

            rect.ClosePath();
            return rect;
        }
        /// <summary>
        /// Only a non-null Hollow that is not horizontal qualifies.
        /// </summary>
        public static bool IsAvailableForFocusLights(Aperture aperture)
        {
            if (aperture == null || aperture.IsHorizontal())
            {
                return false;
            }

            return aperture is Hollow;
        }
       

        /// <summary>
        /// Places a row of lights inside a vertical hollow for each straight-down face of its back
        /// half, or of its front half when there is no back half. Faces shorter than 200, or
        /// narrower than the light, are skipped. Spacing is minDistanceBetweenLights raised to the
        /// light width, and lights sit at the centres of equal steps. Example: width 1800, minimum
        /// 500 and light width 300 give 3 lights, at 300, 900 and 1500. Each row carries the Z of
        /// the face plane's base point as its height.
        /// </summary>
        public static List<Tuple<List<Point2D>, double>> GetLightPointsInsideAperture(Aperture aperture, ISanitary sani, double minDistanceBetweenLights, bool allowDefaultLight)
        {
            var result = new List<Tuple<List<Point2D>, double>>();
            if (!IsAvailableForFocusLights(aperture))
            {
                return result;
            }

            // Without a light object the method runs only when allowDefaultLight is set, and then
            // no width limits apply.
            if (sani == null && !allowDefaultLight)
            {
                return result;
            }
            
            double smallWidthLimit = 200;            
            // The cast applies to BackHalf; FrontHalf is used when BackHalf is null.
            var faces = GetTopPlaneFaces(((Construction)aperture.BackHalf ?? aperture.FrontHalf).Faces);
            foreach (var f in faces)
            {
                var plane = (PlaneSurface)f.Surface;
                var width = f.Length;
                if (width < smallWidthLimit)
                {
                    continue;
                }

                if (sani != null && width < sani.Width)
                {
                    continue;
                }

                double distance = minDistanceBetweenLights;
                if (sani != null && distance < sani.Width)
                {
                    distance = sani.Width;
                }

                // Integer division truncates; a face narrower than one spacing still gets a single
                // light.
                int count = (int)(width / distance);
                if (count == 0)
                {
                    count = 1;
                }

                double step = width / count;
                var l = new List<Point2D>();

                Vector2D xV, yV;
                // Directions come from the aperture's base plane when it has one, with its normal
                // as the offset direction; otherwise from the face plane's own axes. Only X and Y
                // are kept.
                if (aperture.BasePlane != null)
                {
                    xV = new Vector2D(aperture.BasePlane.OrtX.X, aperture.BasePlane.OrtX.Y);
                    yV = new Vector2D(aperture.BasePlane.Normal.X, aperture.BasePlane.Normal.Y);
                }
                else
                {
                    xV = new Vector2D(plane.GlobalPlane.OrtX.X, plane.GlobalPlane.OrtX.Y);
                    yV = new Vector2D(plane.GlobalPlane.OrtY.X, plane.GlobalPlane.OrtY.Y);
                }

                xV.Normalize();
                yV.Normalize();
                // Offset across the opening: half the light width or half the aperture depth,
                // whichever is larger.
                double halfShift = sani != null ? Math.Max(sani.Width / 2, aperture.Depth / 2) : aperture.Depth / 2;
                var p0 = plane.GlobalPlane.BasePoint.ToPointXY();
                for (int i = 0; i < count; i++)
                {
                    l.Add(p0 + (i * step + step / 2) * xV + halfShift * yV);
                }

                double height = plane.GlobalPlane.BasePoint.Z;
                result.Add(new Tuple<List<Point2D>, double>(l, height));
            }

            return result;
        }

        /// <summary>
        /// Keeps plane faces whose global normal equals -Z within 0.01, that is, faces looking
        /// straight down.
        /// </summary>
        public static List<ConstructionFace> GetTopPlaneFaces(FaceCollection faces)
        {
            var result = new List<ConstructionFace>();
            foreach (var f in faces)
            {
                var ps = f.Surface as PlaneSurface;
                if (ps != null)
                {
                    if (ps.GlobalPlane.Normal.Equals(-Vector3D.OrtZ, 0.01))
                    {
                        result.Add(f);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Picks one wall face for focus lights and places an evenly spaced row on each of its free
        /// top segments. The face search falls back in a fixed order: washbasin wall, textured wall
        /// and wall opposite a door, each first without windows or doors; then washbasin and
        /// textured walls with openings; then the biggest wall without openings, the door-opposite
        /// wall with openings and finally the biggest wall of any kind. face is set to the chosen
        /// face, or to null.
        /// </summary>
        public static List<Tuple<List<Point2D>, double>> GetFocusLightPointsAlongWall(ISanitary light, double minDistanceBetweenLight, out WallFace face)
        {
            face = null;
            var result = new List<Tuple<List<Point2D>, double>>();
            if (light == null)
            {
                return result;
            }

            // The searches read the current level's rooms, but nothing runs without a current
            // room.
            if (Get.CurRoom == null)
            {
                return result;
            }

            var l0 = FindWashbasinWallFace(true);
            if (l0 == null)
            {
                l0 = FindTexturedWallFace(true);
            }

            if (l0 == null)
            {
                l0 = FindDoorOppositeWallFace(true);
            }

            if (l0 == null)
            {
                l0 = FindWashbasinWallFace(false);
            }

            if (l0 == null)
            {
                l0 = FindTexturedWallFace(false);
            }

            if (l0 == null)
            {
                l0 = FindBiggestWallFace(true);
            }

            if (l0 == null)
            {
                l0 = FindDoorOppositeWallFace(false);
            }

            if (l0 == null)
            {
                l0 = FindBiggestWallFace(false);
            }

            if (l0 == null)
            {
                return result;
            }

            face = l0.Item1;
            var vector = face.GlobalDirection;
            // Points are pushed off the wall along the negated Normal() of the face direction.
            var normal = -vector.Normal();
            foreach (var t1 in l0.Item2)
            {
                // The segment height minus the light's own height.
                double mountingHeight = t1.Item3 - light.Height;
                var width = t1.Item2 - t1.Item1;
                // Example: width 2000 with minimum 600 gives ratio 3.33, so 3 lights, step 666.7
                // and shift 333.3.
                int count = CalculateCount(width, minDistanceBetweenLight);
                var step = width / count;
                var shift = step / 2;
                // When rounding up makes the step shorter than the minimum, shift is recomputed
                // from the minimum spacing while the spacing itself stays step. Example: width
                // 2300 and minimum 600 give 4 lights, step 575 and shift (2300 - 1800) / 2 = 250,
                // so positions 250, 825, 1400 and 1975.
                if (count > 1 && step < minDistanceBetweenLight)
                {
                    shift = (width - minDistanceBetweenLight * (count - 1)) / 2;
                }

                var list = new List<Point2D>();
                // The segment start, at its height, is mapped from face coordinates to 3D and then
                // to the plan.
                var bp = face.Surface.TransformTo3D(new Point2D(t1.Item1, t1.Item3)).ToPointXY();
                for (int i = 0; i < count; i++)
                {
                    // The offset from the wall is 100 plus half the light width.
                    list.Add(bp + vector * shift + vector * step * i + normal * (100 + light.Width / 2));
                }

                result.Add(new Tuple<List<Point2D>, double>(list, mountingHeight));
            }

            return result;
        }
        /// <summary>
        /// A face qualifies when it has a wall without an available roof bevel, a NaN radius (a
        /// straight wall) and a length above 100.
        /// </summary>
        private static bool IsSuitableWallFace(WallFace face)
        {
            if (face.Wall == null)
            {
                return false;
            }

            if (face.Wall.RoofBevel.IsAvailable)
            {
                return false;
            }

            if (!double.IsNaN(face.Wall.Radius))
            {
                return false;
            }

            if (face.Length <= 100)
            {
                return false;
            }

            return true;
        }
       
        /// <summary>
        /// An opening anywhere in the face's wall counts.
        /// </summary>
        private static bool HasWindowOrDoor(WallFace face)
        {
            if (face.Wall == null)
            {
                return false;
            }

            foreach (var ap in face.Wall.Apertures)
            {
                if (ap is IWindow || ap is IDoor)
                {
                    return true;
                }
            }

            return false;
        }  
        /// <summary>
        /// Scores every suitable face on the current level by the summed area of its tiled regions
        /// of at least 2,000,000 whose main tile material has a bump or normal map. Returns the
        /// highest-scoring face whose GetTopSegments is not null; a non-null but empty segment list
        /// still wins here.
        /// </summary>
        private static Tuple<WallFace, List<Tuple<double, double, double>>> FindTexturedWallFace(bool skipWithOpenings = false)
        {
            double minArea = 2000000;
            var list = new List<Tuple<WallFace, double>>();
            foreach (var room in Get.CurLevel.Rooms)
            {
                foreach (WallFace face in room.WallFaces)
                {
                    if (!IsSuitableWallFace(face))
                    {
                        continue;
                    }

                    if (skipWithOpenings && HasWindowOrDoor(face))
                    {
                        continue;
                    }

                    if (face.Surface?.MainRegion == null)
                    {
                        continue;
                    }

                    double area = 0;
                    foreach (var region in face.Surface.MainRegion.RegionsInHiererhy)
                    {
                        if (!(region is TiledRegion p) || p.Area == null)
                        {
                            continue;
                        }

                        var ar = p.Area.CalculateArea();
                        if (ar < minArea)
                        {
                            continue;
                        }

                        if (p.TilingSchema?.MainTile?.AdvancedMaterial?.BumpMap == null)
                        {
                            if (p.TilingSchema?.MainTile?.AdvancedMaterial?.NormalMap == null)
                            {
                                continue;
                            }
                        }

                        area += ar;
                    }

                    if (area > 0)
                    {
                        list.Add(new Tuple<WallFace, double>(face, area));
                    }
                }
            }

            if (list.Count == 0)
            {
                return null;
            }

            // An ascending sort followed by Reverse gives descending area.
            list.Sort((a, b) => a.Item2.CompareTo(b.Item2));
            list.Reverse();

            foreach (var facetion in list)
            {
                var topSegments = GetTopSegments(facetion.Item1);
                if (topSegments != null)
                {
                    return new Tuple<WallFace, List<Tuple<double, double, double>>>(facetion.Item1, topSegments);
                }
            }

            return null;
        }
        /// <summary>
        /// Collects washbasins from all rooms of the current level, finds the wall face each one
        /// stands against, and returns the face whose top segments add up to the greatest length. A
        /// face totalling 0 is not chosen.
        /// </summary>
        private static Tuple<WallFace, List<Tuple<double, double, double>>> FindWashbasinWallFace(bool skipWithOpenings = false)
        {
            var list = new List<RoomObject>();
            foreach (var level in Get.CurLevel.Rooms)
            {
                list.AddRange(GetWashbasins(level));
            }

            if (list.Count == 0)
            {
                return null;
            }

            var faces = new List<WallFace>();
            foreach (var washbasiv in list)
            {
                var washbasivFace = GetWallFace(washbasiv);
                // A face shared by several washbasins is counted once.
                if (washbasivFace != null && !faces.Contains(washbasivFace))
                {
                    faces.Add(washbasivFace);
                }
            }

            if (faces.Count == 0)
            {
                return null;
            }

            double biggestArea = 0;
            WallFace biggest = null;
            List<Tuple<double, double, double>> biggestSegments = null;
            foreach (var f in faces)
            {
                if (skipWithOpenings && HasWindowOrDoor(f))    
                {
                    continue;
                }

                var points = GetTopSegments(f);
                if (points == null)
                {
                    continue;
                }

                double p = 0;
                foreach (var p2 in points)
                {
                    p += p2.Item2 - p2.Item1;
                }

                if (p > biggestArea)
                {
                    biggestArea = p;
                    biggest = f;
                    biggestSegments = points;
                }
            }

            if (biggest != null)
            {
                return new Tuple<WallFace, List<Tuple<double, double, double>>>(biggest, biggestSegments);
            }

            return null;
        }
        /// <summary>
        /// Returns the room objects whose sanitary object type passes IsWashbasin; a null room
        /// gives an empty list.
        /// </summary>
        private static List<RoomObject> GetWashbasins(Room room)
        {
            var result = new List<RoomObject>();
            if (room == null)
            {
                return result;
            }

            foreach (var r in room.RoomObjects)
            {
                if (r.SanitaryObject == null)
                {
                    continue;
                }

                // The returned subcategory is discarded. The call is kept because for DrametroObject
                // items it may load the scene object before GetObjectType is read.
                GetSubcategory(r);
                SanitaryObjectType type = r.SanitaryObject.GetObjectType();
                if (IsWashbasin(type))
                {
                    result.Add(r);
                }
            }

            return result;
        }

        /// <summary>
        /// Decides by subcategory and object type id: in Table only id 303002 counts, in WashBasin
        /// every id except 507004 and 507006 counts, and other subcategories never count. A null
        /// type gives false.
        /// </summary>
        public static bool IsWashbasin(SanitaryObjectType type)
        {
            if (type == null)
            {
                return false;
            }

            switch (type.SubCategory.Type)
            {
                case SanitarySubCategoryTypes.Table:
                    if (type.ObjectTypeID == 303002)
                    {
                        return true;
                    }

                    return false;

                case SanitarySubCategoryTypes.WashBasin:
                    if (type.ObjectTypeID == 507004)
                    {
                        return false;
                    }
                    else if (type.ObjectTypeID == 507006)
                    {
                        return false;
                    }

                    return true;
            }

            return false;
        }
        /// <summary>
        /// For DrametroObject data, the subcategory may only be available after its scene object is
        /// loaded, so the loading is attempted before the lookup is repeated.
        /// </summary>
        private static SanitarySubCategoryTypes GetSubcategory(RoomObject roomObject)
        {
            if (roomObject?.SanitaryObject == null)
            {
                return SanitarySubCategoryTypes.None;
            }

            var result = roomObject.SanitaryObject.GetObjectSubcategory();
            // Non-Drametro objects with a known subcategory return at once.
            if (result != SanitarySubCategoryTypes.None && roomObject.SanitaryObject.DatabaseType != SanitaryDatabaseTypes.DrametroObject)
            {
                return result;
            }

            if (roomObject.SanitaryObject is DrametroObjectData oa)
            {
                // Loading is attempted only when no scene object exists yet; a failed load gives
                // None.
                if (oa.DrametroObject?.SceneObject == null)
                {
                    if (oa.DrametroObject?.LoadSceneObject() == null)
                    {
                        return SanitarySubCategoryTypes.None;
                    }

                    var s = oa.DrametroObject.SceneObject;
                    return roomObject.SanitaryObject.GetObjectSubcategory();
                }
            }

            return roomObject.SanitaryObject.GetObjectSubcategory();
        }
        /// <summary>
        /// Returns the wall face a room object stands at. A SideFaceConnector face is used directly
        /// when DistanceY is under 301. Otherwise a 301-long probe runs along the Normal() of the
        /// object's direction, from a point half its width along that direction, and the nearest
        /// face it crosses in the object's room wins. Returns null when the object has no room or
        /// nothing is crossed.
        /// </summary>
        private static WallFace GetWallFace(RoomObject roomObject)
        {
            double maxDis = 301;
            var wFace = ((roomObject.Connector as SideFaceConnector)?.Face) as WallFace;
            if (wFace != null && roomObject.DistanceY < maxDis)
            {
                return wFace;
            }

            if (roomObject.Room == null)
            {
                return null;
            }

            var p = roomObject.GlobalConnector.Location;
            var v = GetDirection(roomObject);
            var p2 = p.ToPointXY() + v * roomObject.Width / 2;
            var vn = v.Normal();
            var s = new Segment2D(p2, p2 + vn * maxDis);

            double minDistance = double.MaxValue;
            WallFace result = null;
            var cPoint = default(Point2D);
            foreach (WallFace face in roomObject.Room.WallFaces)
            {

                var sd = new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
                // Faces that are not crossed get NaN, which never compares less, so they cannot
                // win.
                double distance = sd.CrossedWith(s, out cPoint, true) ? cPoint.Distance(p2) : double.NaN;
                if (distance < minDistance)
                {
                    minDistance = distance;
                    result = face;
                }
            }

            return result;
        }
        /// <summary>
        /// Unit X rotated by RotationZ, converted from degrees; rounding to six decimals turns
        /// values such as cos 90°, about 6e-17, into 0.
        /// </summary>
        private static Vector2D GetDirection(RoomElement element)
        {
            var v = Vector2D.OrtX;
            v = v.Rotate(element.GlobalConnector.RotationZ * Math.PI / 180);
            return new Vector2D(Math.Round(v.X, 6), Math.Round(v.Y, 6));
        }

        /// <summary>
        /// For each door in a wall on the current level, finds the opposite wall face and returns
        /// the one with the greatest total top segment length.
        /// </summary>
        private static Tuple<WallFace, List<Tuple<double, double, double>>> FindDoorOppositeWallFace(bool skipWithOpenings = false)
        {
            var list = new List<Aperture>();
            foreach (var ap in Get.CurLevel.Apertures)
            {
                if (ap is IDoor && ap.Owner is Wall)
                {
                    list.Add(ap);
                }
            }

            if (list.Count == 0)
            {
                return null;
            }

            double biggestArea = 0;
            Tuple<WallFace, List<Tuple<double, double, double>>> biggest = null;
            foreach (var ap in list)
            {
                var dp = GetOppositeWallFace(ap);
                if (dp == null)
                {
                    continue;
                }

                if (skipWithOpenings && HasWindowOrDoor(dp.Item1))
                {
                    continue;
                }

                double area = 0;
                foreach (var t3 in dp.Item2)
                {
                    area += t3.Item2 - t3.Item1;
                }

                if (area > biggestArea)
                {
                    biggestArea = area;
                    biggest = dp;
                }
            }

            return biggest;
        }

        /// <summary>
        /// Casts a ray from the centre of the aperture's shape along its base plane normal, kept in
        /// plan and rounded to 8 decimals. It records where the ray crosses suitable faces of other
        /// walls whose Normal points along the ray. A single hit returns that face. With several
        /// hits, the two nearest must be within 200 of each other, and the one with more top
        /// segment length is returned; otherwise the result is null.
        /// </summary>
        private static Tuple<WallFace, List<Tuple<double, double, double>>> GetOppositeWallFace(Aperture aperture)
        {
            if (aperture.Level == null)
            {
                return null;
            }

            if (aperture.BasePlane == null || aperture.Shape == null)
            {
                return null;
            }

            var normal = aperture.BasePlane.Normal;
            var point = aperture.BasePlane.TransformTo3D(aperture.Shape.GetBounds().Center);
            var normal2 = new Vector2D(Math.Round(normal.X, 8), Math.Round(normal.Y, 8));
            var point2 = point.ToPointXY();
            var segment = new Segment2D(point2, point2 + normal2 * 100000000);
            var faces = new List<Tuple<WallFace, double>>();
            var p = default(Point2D);
            foreach (var r2 in aperture.Level.Rooms)
            {
                foreach (WallFace face in r2.WallFaces)
                {
                    if (face.Wall == aperture.Owner)
                    {
                        continue;
                    }

                    if (!IsSuitableWallFace(face))
                    {
                        continue;
                    }

                    // Faces whose negated Normal has a non-negative dot product with the ray are
                    // skipped.
                    var n = -face.Normal;
                    if (n * normal2 >= 0)
                    {
                        continue;
                    }

                    var s2 = new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
                    if (!segment.CrossedWith(s2, out p, true))
                    {
                        continue;
                    }

                    faces.Add(new Tuple<WallFace, double>(face, p.Distance(point2)));
                }
            }

            if (faces.Count == 0)
            {
                return null;
            }

            if (faces.Count == 1)
            {
                var t5 = GetTopSegments(faces[0].Item1);
                if (t5 == null)
                {
                    return null;
                }

                return new Tuple<WallFace, List<Tuple<double, double, double>>>(faces[0].Item1, t5);
            }

            // Ascending by distance from the aperture centre.
            faces.Sort((e, d) => e.Item2.CompareTo(d.Item2));
            var diff = Math.Abs(faces[0].Item2 - faces[1].Item2);
            if (diff < 200)
            {
                double area1 = 0;
                var points1 = GetTopSegments(faces[0].Item1);
                if (points1 != null)
                {
                    foreach (var p1 in points1)
                    {
                        area1 += p1.Item2 - p1.Item1;
                    }
                }

                double area2 = 0;
                var points2 = GetTopSegments(faces[1].Item1);
                if (points2 != null)
                {
                    foreach (var p2 in points2)
                    {
                        area2 += p2.Item2 - p2.Item1;
                    }
                }

                if (area1 > 0 || area2 > 0)
                {
                    int index = area1 > area2 ? 0 : 1;
                    return new Tuple<WallFace, List<Tuple<double, double, double>>>(faces[index].Item1, index == 0 ? points1 : points2);
                }
            }

            return null;
        }

        /// <summary>
        /// Searches every room of the current level for the face with the greatest total top
        /// segment length.
        /// </summary>
        private static Tuple<WallFace, List<Tuple<double, double, double>>> FindBiggestWallFace(bool skipWithOpenings = false)
        {
            double biggestArea = 0;
            WallFace face = null;
            List<Tuple<double, double, double>> result = null;
            foreach (var r in Get.CurLevel.Rooms)
            {
                foreach (WallFace f in r.WallFaces)
                {
                    if (skipWithOpenings && HasWindowOrDoor(f))
                    {
                        continue;
                    }

                    var faceData = GetTopSegments(f);
                    if (faceData == null)
                    {
                        continue;
                    }

                    double ar = 0;
                    foreach (var fd in faceData)
                    {
                        ar += fd.Item2 - fd.Item1;
                    }

                    if (ar > biggestArea)
                    {
                        face = f;
                        biggestArea = ar;
                        result = faceData;
                    }
                }
            }

            if (face != null)
            {
                return new Tuple<WallFace, List<Tuple<double, double, double>>>(face, result);
            }

            return null;
        }
        /// <summary>
        /// Returns the free stretches along the top of a wall face as (start x, end x, height) in
        /// face coordinates. Returns null when the face is unsuitable, smaller than 2,000,000, or
        /// when its region's top sits LIGHT_MIN_MOUNTING_HEIGHT or more below the level height. The
        /// region's own top edges at the level height come first. Connection regions reaching into
        /// the top band then either cut their x range out, when taller than the band, or add their
        /// own lower edges when they lie inside it. Edges shorter than 399 are dropped.
        /// </summary>
        private static List<Tuple<double, double, double>> GetTopSegments(WallFace face)
        {
            if (face?.Wall?.Level == null)
            {
                return null;
            }

            if (!IsSuitableWallFace(face))
            {
                return null;
            }

            double mh = LIGHT_MIN_MOUNTING_HEIGHT;
            double minHeight = 399;
            double lh = face.Wall.Level.Height;
            var area = face.Surface?.MainRegion?.Area;

            if (area == null || area.CalculateArea() < 2000000)
            {
                return null;
            }

            var bounds = area.GetBounds();
            // Example with level height 2800: a region topping out at 2600 passes, while one
            // topping out at 2200 does not.
            if (lh - bounds.MaxY < mh || Math.Abs(lh - bounds.MaxY) < 1)
            {
                var ls_points = new List<Tuple<double, double, double>>();
                // Only edges lying at the level height are taken from the main region.
                AddTopSegments(ls_points, area, lh, minHeight, false);
                foreach (var ar in face.Surface.MainRegion.Connections)
                {
                    var _area = ar.Area;
                    if (_area == null)
                    {
                        continue;
                    }

                    var rect2 = _area.GetBounds();
                    // Connections whose top lies more than the band below the level height are
                    // ignored.
                    if (lh - rect2.MaxY > mh)
                    {
                        continue;
                    }

                    // Tall connections block their whole x range.
                    if (rect2.Height > mh)
                    {
                        CutSegments(ls_points, rect2.MinX, rect2.MaxX, minHeight);
                    }
                    else if (rect2.MinY >= (lh - mh))
                    {
                        // Connections entirely inside the band contribute their bottom edges,
                        // after cutting the ranges they overlap.
                        AddTopSegments(ls_points, _area, rect2.MinY, minHeight, true);
                    }
                }

                // Can be empty but not null; the length-based finders pass over an empty list
                // because its total is 0.
                return ls_points;
            }

            return null;
        }

        /// <summary>
        /// Adds the horizontal edges of area lying at height (within 0.1) to segments as (left x,
        /// right x, height). With cut set, each edge's x range is first removed from the existing
        /// segments, even when the edge is shorter than minLength and is not added. A new edge goes
        /// first when it starts left of the current first segment, otherwise at the end.
        /// </summary>
        private static void AddTopSegments(List<Tuple<double, double, double>> segments, Area area, double height, double minLength, bool cut)
        {
            foreach (Shape shape in ShapeTools.GetSeparatedShapes(area, true))
            {
                if (!(shape is Shapes.Line2D _l))
                {
                    continue;
                }

                if (Math.Abs(_l.Y1 - height) > 0.1 || Math.Abs(_l.Y2 - height) > 0.1)
                {
                    continue;
                }

                double x1 = _l.X1;
                double x2 = _l.X2;
                double x = x1 <= x2 ? x1 : x2;
                double x3 = x2 >= x1 ? x2 : x1;
                if (x3 - x < minLength)
                {
                    if (cut)
                    {
                        CutSegments(segments, x, x3, minLength);
                    }

                    continue;
                }

                if (cut)
                {
                    CutSegments(segments, x, x3, minLength);
                }

                var item = new Tuple<double, double, double>(x, x3, height);
                if (segments.Count > 0 && x < segments[0].Item1)
                {
                    segments.Insert(0, item);
                }
                else
                {
                    segments.Add(item);
                }
            }
        }
        /// <summary>
        /// Removes the range from start to end from segments, which must be ordered along x,
        /// dropping leftovers of minLength or less. Example: [(0,3000)] cut from 1000 to 1500 with
        /// 399 becomes [(0,1000),(1500,3000)]; [(0,1000),(1200,2000),(2500,4000)] cut from 800 to
        /// 2700 becomes [(0,800),(2700,4000)].
        /// </summary>
        private static void CutSegments(List<Tuple<double, double, double>> segments, double start, double end, double minLength)
        {
            if (segments.Count == 0)
            {
                return;
            }

            // Nothing to cut when the range ends before the first segment or starts after the
            // last.
            double staPoint = segments[0].Item1;
            if (end <= staPoint)
            {
                return;
            }

            double endPoint = segments[segments.Count - 1].Item2;
            if (start >= endPoint)
            {
                return;
            }

            // index is the first segment that ends after start.
            int index = -1;
            for (int i = 0; i < segments.Count; i++)
            {
                if (segments[i].Item2 > start)
                {
                    index = i;
                    break;
                }
            }

            if (index == -1)
            {
                return;
            }

            double sp = segments[index].Item1, ep = segments[index].Item2, z = segments[index].Item3;
            // mt tells whether a left piece longer than minLength survives.
            bool mt = start - sp > minLength;
            // The range ends inside this segment: the right piece is kept if long enough, then the
            // left piece is reinserted before it.
            if (end <= ep)
            {
                if (ep - end > minLength)
                {
                    segments[index] = new Tuple<double, double, double>(end, ep, z);
                }
                else
                {
                    segments.RemoveAt(index);
                }

                if (mt)
                {
                    segments.Insert(index, new Tuple<double, double, double>(sp, start, z));
                }

                return;
            }

            // The range runs past this segment: its left piece is kept or dropped, then the
            // following segments that end before end are removed.
            if (mt)
            {
                segments[index] = new Tuple<double, double, double>(sp, start, z);
            }
            else
            {
                segments.RemoveAt(index);
            }

            int lastIndex = -1;
            int st = mt ? 1 : 0;
            // Starts after the kept left piece; c1 shrinks with each removal so the loop stays in
            // bounds.
            for (int i = index + st, c1 = segments.Count; i < c1; i++)
            {
                if (end >= segments[i].Item2)
                {
                    segments.RemoveAt(i);
                    i--;
                    c1--;
                }

                lastIndex = i;
            }

            if (lastIndex == -1)
            {
                return;
            }

            sp = segments[lastIndex].Item1;
            ep = segments[lastIndex].Item2;
            // The last remaining segment starts after end, so no trimming is needed.
            if (end <= sp)
            {
                return;
            }

            var difference = ep - end;
            // Otherwise its part up to end is cut away, and the segment is dropped when the rest
            // is too short.
            if (difference > minLength)
            {
                segments[lastIndex] = new Tuple<double, double, double>(end, ep, z);
            }
            else
            {
                segments.RemoveAt(lastIndex);
            }
        }
    }
}
