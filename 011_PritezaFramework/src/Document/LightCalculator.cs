/*
 * Places automatic ceiling lights for a level. Each room's ceiling outline, or its floor outline
 * when the ceiling is too thin, becomes rings of knots. The rings are split into convex parts at
 * reflex corners, then cleared of cut markers, tiny parts and straight corners, and large parts
 * are subdivided further. Each final part yields one light at the average of its real corners,
 * with a radius reaching its farthest corner. CalculateLights writes this into the document's
 * lights, GetLightPoints only returns centres and radii, and
 * CalculateRoomSubBoxesForReflectionProbes returns part bounding boxes. The static areaPerLight is
 * shared: every entry point resets it, CleanKnots enlarges it, and later intensity and halving
 * steps read the enlarged value.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;


#endregion

namespace Priteza.Framework.Document
{
    public class LightCalculator
    {

        #region Light property constants
        /// <summary>
        /// Lights are hung this far below the level height, in the same units as the level.
        /// </summary>
        private const double LightOffsetFromCeiling = 200;
        /// <summary>
        /// Area one light is expected to cover. CleanKnots leaves a part whole when its area is at
        /// or below this, and ReverseOnStraightLines divides by it to count pieces.
        /// </summary>
        private const double DefaultAreaPerLight = 1.92E+07;
        /// <summary>
        /// Lumen value used for the fallback single light in CalculateLights.
        /// </summary>
        private const double MaxLightIntensity = 6400;
        /// <summary>
        /// Budget of parts in CleanKnots. At this many parts or more, no room is subdivided.
        /// </summary>
        private const int MaxLightsCount = 8;
        private const double MinLightIntensity = 1600;
        private const double ReducedLightIntensity = 3200;
        private const double FewLightsMaxIntensity = 4000;
        /// <summary>
        /// Two-light cap chosen when the user's rendering mode setting equals 1; otherwise two
        /// lights get ReducedLightIntensity.
        /// </summary>
        private const double NextGenTwoLightsIntensity = 2000;
        /// <summary>
        /// Mutable area per light shared across calls. Every public entry point and CleanKnots
        /// reset it to 1.92E+07, and CleanKnots may raise it. CalculateLightIntensity and
        /// SplitByHalves then divide by whatever value it holds.
        /// </summary>
        static double areaPerLight = 1.92E+07;
        #endregion

        #region Lighting calculation

        /// <summary>
        /// Returns the number of lights placed: the final part count, or 1 when no outline
        /// survives. The document is switched to the secondary ambient mode for the run, so the
        /// light settings are written while that mode is current. Both branches restore the
        /// previous mode afterwards.
        /// </summary>
        public static int CalculateLights(Priteza.Datamodel.Document.Document doc)
        {
            LightingMode previousMode = doc.CurrentLightingMode;
            if (previousMode.Type != LightingModeTypes.LightningMode_SecondaryAmbient)
            {
                LightingMode lightingMode;
                lightingMode = LightingMode.GetLightMode(doc, LightingModeTypes.LightningMode_SecondaryAmbient);

                doc.CurrentLightingMode = lightingMode;
            }
            // Reset first because an earlier call may have left the value enlarged by CleanKnots.
            areaPerLight = 1.92E+07;
            List<List<Knot>> knotsLists = GetKnots(doc);
            List<List<Knot>> rooms = new List<List<Knot>>();

            foreach (List<Knot> knots in knotsLists)
            {
                // One closed outline can become several convex parts. The cut lines between them
                // are marked by fake knots.
                rooms.AddRange(SplitToConvexRooms(knots));
            }

            if (rooms.Count > 0)
            {
                if (rooms.Count > 1)
                {
                    // Fake knots only exist once an outline has been cut, so a single part keeps
                    // its knots. Parts left with fewer than three knots are dropped.
                    RemoveFakeKnotsFromLines(rooms);
                }

                if (rooms.Count > 1)
                {
                    // Guarded so that a lone room is never discarded for being small.
                    RemoveSmallRooms(rooms);
                }
                

                // Also resets and may raise areaPerLight, which SetLightsSettings later reads
                // through CalculateLightIntensity.
                CleanKnots(rooms);

                SetLightsSettings(doc, rooms);

                if (previousMode.Type != LightingModeTypes.LightningMode_SecondaryAmbient)
                {
                    doc.CurrentLightingMode = previousMode;
                }

                // Read after SetLightsSettings, so a placeholder part added there, when CleanKnots
                // emptied the list, counts as one light.
                return rooms.Count;
            }
            else
            {
                if (doc.Lights.Count == 0)
                {
                    // No outline survived and the document has no lights, so one auto light with
                    // secondary ambient settings is created at the front.
                    Light light = new Light();
                    light.AutoSettings = true;
                    light.AutoCreated = true;
                    light.LightSettings.Add(new LightSettings(LightingMode.GetLightMode(doc, LightingModeTypes.LightningMode_SecondaryAmbient), light));
                    doc.Lights.Insert(0, light);
                }

                // The single light keeps its own 2D location, since a lone point is its own
                // middle, and is raised to 200 below the level height at 6400 lumens. Its radius
                // is the level height because the farthest-point distance from one point is 0.
                SetLightSettings(doc.Lights[0], doc.CurrentLevel.Height - LightOffsetFromCeiling, MaxLightIntensity, doc.CurrentLevel.Height, new List<Point2D>() {doc.Lights[0].Location2D});

                if (previousMode.Type != LightingModeTypes.LightningMode_SecondaryAmbient)
                {
                    doc.CurrentLightingMode = previousMode;
                }

                return 1;
            }
        }

        /// <summary>
        /// Runs the same splitting as CalculateLights for the given level without touching any
        /// document. A null level gives an empty list. Each tuple holds a part's centre and a
        /// radius of at least GetShadowsAccuracy. Unlike SetLightsSettings, radii are not doubled
        /// here when there are several parts.
        /// </summary>
        public static List<Tuple<Point2D, double>> GetLightPoints(Level level)
        {
            List<Tuple<Point2D, double>> result = new List<Tuple<Point2D, double>>();

            if (level == null)
            {
                return result;
            }

            areaPerLight = 1.92E+07;
            List<List<Knot>> knotsLists = GetKnots(level);
            List<List<Knot>> rooms = new List<List<Knot>>();

            foreach (List<Knot> knots in knotsLists)
            {
                rooms.AddRange(SplitToConvexRooms(knots));
            }

            if (rooms.Count > 0)
            {
                if (rooms.Count > 1)
                {
                    RemoveFakeKnotsFromLines(rooms);
                }

                if (rooms.Count > 1)
                {
                    RemoveSmallRooms(rooms);
                }

                CleanKnots(rooms);
            }

            int countLights = rooms.Count;
            if (countLights == 0)
            {
                countLights=1;
                // The placeholder is the bounding rectangle's centre. With one point its farthest
                // distance is 0, so its radius becomes 2.5 times the level height.
                rooms.Add(new List<Knot>() { new Knot(level.BoundingRectangle.Center)});
            }

            double ShadowsAccuracy = GetShadowsAccuracy(countLights, level.Height);
            foreach (var points in rooms)
            {
                var pointcollection = ToPoint2DCollection(points);
                var middle = GetMiddleOfPoints(pointcollection);
                double distance = Math.Max(ShadowsAccuracy, GetFarthestPointDistance(pointcollection, middle));
                result.Add(new Tuple<Point2D, double>(middle, distance));
            }

            return result;
        }

        /// <summary>
        /// Uses the same splitting but skips CleanKnots, so large rooms are not subdivided for
        /// probes. Fake knots are left out of each box, and no rings gives an empty list.
        /// </summary>
        public static List<BoundingBox2D> CalculateRoomSubBoxesForReflectionProbes(Priteza.Datamodel.Document.Document doc)
        {
            areaPerLight = 1.92E+07;
            List<List<Knot>> knotsLists = GetKnots(doc);
            List<List<Knot>> rooms = new List<List<Knot>>();

            foreach (List<Knot> knots in knotsLists)
            {
                rooms.AddRange(SplitToConvexRooms(knots));
            }

            if (rooms.Count > 0)
            {
                if (rooms.Count > 1)
                {
                    RemoveFakeKnotsFromLines(rooms);
                }

                if (rooms.Count > 1)
                {
                    RemoveSmallRooms(rooms);
                }
                
            }
            
            return rooms.Select(knots =>
                {
                    BoundingBox2D result1 = new BoundingBox2D();

                    foreach (var Knot in knots)
                    {
                        if (!Knot.IsFake)
                        {                            
                            result1.Add(Knot.Point);
                        }
                    }

                    return result1;
                })
                .ToList();



        }
        
        #region Calculation methods


        /// <summary>
        /// Floor area of every room on the current level, scaled by areaPerLight and capped by the
        /// light count. Example: floor area 9.6E+06 with areaPerLight 1.92E+07 gives 9.6E+06 × 6400
        /// / 1.92E+07 = 3200. One light then yields max(1600, min(6400, 3200)) = 3200.
        /// </summary>
        private static double CalculateLightIntensity(int countLights, Priteza.Datamodel.Document.Document doc)
        {
            double floorArea = 0;
            // If the settings chain is null at any step, the comparison is false and the reduced
            // value 3200 is used.
            double twoLightsIntensity=
                Get.PritezaSettings?.CurrentUserSettings?.RenderingMode == 1
                    ? NextGenTwoLightsIntensity
                    : ReducedLightIntensity;

            // Cap by light count: 6400 for one (or zero), the two-light value for two, and 3200
            // for three or more.
            double lights5200Lumen = countLights < 2 ? 6400 : countLights == 2 ? twoLightsIntensity : ReducedLightIntensity;

            foreach (Priteza.Datamodel.Architect.Room room in doc.CurrentLevel.Rooms)
            {
                floorArea += room.Floor.Surface.MainRegion.Area.CalculateArea();
            }

            // Because CleanKnots only raises areaPerLight, subdividing large rooms lowers this
            // area-based value.
            double LumensByAreaOfFloor = Math.Min(lights5200Lumen, floorArea * 6400 / areaPerLight);

            if (countLights == 1)
            {
                // Only a single light is held to a floor of 1600; several lights can go lower.
                return Math.Max(1600, LumensByAreaOfFloor);
            }

            return LumensByAreaOfFloor;
        }

        /// <summary>
        /// Minimum light radius as a multiple of level height. It is 2.5 for one light, 1.4 for
        /// two, 1.6 for three, and 1.0 for any other count. Example: height 2700 with two lights
        /// gives 3780.
        /// </summary>
        private static double GetShadowsAccuracy(int countLights, double height)
        {
            if (countLights == 1)
            {
                return height * 2.5;
            }
            if (countLights == 2)
            {
                return height * 1.4;
            }
            if (countLights == 3)
            {
                return height * 1.6;
            }

            return height;

        }


        #region GetKnots

        private static List<List<Knot>> GetKnots(Priteza.Datamodel.Document.Document document)
        {
            return GetKnots(document.CurrentLevel);
        }

        /// <summary>
        /// Rings of all rooms on the level are concatenated, so later steps no longer know which
        /// room a ring came from.
        /// </summary>
        private static List<List<Knot>> GetKnots(Level level)
        {
            List<List<Knot>> result = new List<List<Knot>>();

            foreach (Priteza.Datamodel.Architect.Room room in level.Rooms)
            {
                result.AddRange(GetKnots(room));
            }

            return result;
        }


        /// <summary>
        /// Uses the ceiling area unless its bounding box's shorter side is under 20. In that case
        /// the cleaned floor area is used, or nothing when canUseFloorArea is false. maxDist ends
        /// up 20 on every path, since the else branch only runs when min is at least 20.
        /// </summary>
        public static List<List<Knot>> GetKnots(Priteza.Datamodel.Architect.Room room, bool canUseFloorArea = true)
        {
            double maxDist = 20;
            var area = room.Ceil.Area;
            var area_bounds = area.GetBounds();
            double min = Math.Min(area_bounds.Height, area_bounds.Width);
            if (min < 20)
            {
                if (canUseFloorArea)
                {
                    area = new Area(room.Floor.Area.CleanShape());
                }
                else
                {
                    return new List<List<Knot>>();
                }
            }
            else
            {
                maxDist = Math.Min(maxDist, min);
            }

            return GetKnots(area, maxDist);
        }

        /// <summary>
        /// Turns every separated shape of the area into rings of knots, merges knots closer than
        /// maxDist, and drops straight corners and degenerate rings.
        /// </summary>
        public static List<List<Knot>> GetKnots(Area area, double maxDist)
        {
            List<List<Knot>> result = new List<List<Knot>>();
            List<Shape> separatedShapes = ShapeTools.GetSeparatedShapes(area, true);
            List<Point2D> listPoints = new List<Point2D>();

            foreach (Shape shape in separatedShapes)
            {
                listPoints.AddRange(ShapeTools.CreatePointsFromShape(shape, true));
            }

            result.Add(new List<Knot>());

            foreach (Point2D point in listPoints)
            {
                List<Knot> currList = result[result.Count - 1];

                // Knots are inserted at the front, so the list's last entry is the ring's first
                // point. Meeting that point again means the contour has closed, and the repeated
                // point is not stored. Inserting at the front also reverses each ring's point
                // order.
                if (currList.Count > 0 && point == currList[currList.Count - 1].Point)
                {
                    result.Add(new List<Knot>());
                }
                else
                {
                    currList.Insert(0, new Knot(point));
                }
            }

            foreach (List<Knot> knot in result)
            {
                CheckKnotsForMinDistance(knot, maxDist);
            }

            bool hasLessKnootsLine = false;

            // The trailing empty ring opened after the last closing point is removed here.
            for (int i = result.Count - 1; i >= 0; i--)
            {
                if (result[i].Count > 2)
                {
                    hasLessKnootsLine = true;
                }

                if (result[i].Count == 0)
                {
                    result.Remove(result[i]);
                }
            }

            // Rings of one or two knots are removed only when at least one ring has three or more.
            // If none does, the short rings are returned as they are.
            if (hasLessKnootsLine)
            {
                for (int i = result.Count - 1; i >= 0; i--)
                {
                    if (result[i].Count < 3)
                    {
                        result.RemoveAt(i);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Walks backwards so indices stay valid after a Remove. A knot is dropped when its cyclic
        /// predecessor is closer than maxDist, comparing squared distances. Example: with maxDist
        /// 20 the threshold is 400, so a knot 15 away from the previous one goes.
        /// </summary>
        public static void CheckKnotsForMinDistance(List<Knot> list, double maxDist)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (GetPrevKnot(list[i], list).Point.DistanceSqr(list[i].Point)
                    < maxDist * maxDist)
                {
                    list.Remove(list[i]);
                }
            }


            if (list.Count > 1)
            {
                // Checks the wrap-around pair again because removals may have changed which knot
                // is last.
                if (list[0].Point.DistanceSqr(list[list.Count - 1].Point) < maxDist * maxDist)
                {
                    list.Remove(list[list.Count - 1]);
                }
            }

            if (list.Count > 2)
            {
                // The straight-corner test needs a neighbour on each side that differs from the
                // knot itself.
                RemoveStraightKnotes(list);
            }
        }

        /// <summary>
        /// Removes corners within 1 degree of 180, which are straight, or of 0, which are spikes
        /// folding back; RescaleAngle maps near-360 to 0. Example: (0,0), (500,0), (1000,0) gives
        /// 180 at the middle knot, so it goes. Repeated removal can empty the list, and callers
        /// drop rings under three knots.
        /// </summary>
        private static void RemoveStraightKnotes(List<Knot> list)
        {
            int i = 0;
            while (i >= 0 && i <= list.Count - 1)
            {
                double angle = Math.Abs(RescaleAngle(GetPrevKnot(list[i], list).Point, list[i].Point, GetNextKnot(list[i], list).Point));

                if (Math.Abs(angle) < 1 || Math.Abs(angle - 180) < 1)
                {
                    list.Remove(list[i]);

                    // If the removal leaves i on the last knot, i steps back so the knot before
                    // it, whose neighbour just changed, is tested again.
                    if (i == list.Count - 1)
                    {
                        i--;
                    }
                }
                else
                {
                    i++;
                }
            }
        }

        private static bool HasNoCrossedLines(List<Knot> list)
        {
            int count = list.Count;
            Segment2D main = new Segment2D(list[0].Point, list[count - 1].Point);
            Point2D cross = default(Point2D);

            for (int i = 2; i < count - 1; i++)
            {
                Segment2D norm = new Segment2D(list[i].Point, list[i - 1].Point);

                if (norm.CrossedWith(main, out cross, true))
                {
                    return false;
                }
            }

            return true;
        }

        private static List<List<Knot>> ReverseOnStraightLines(List<Knot> knots)
        {
            List<List<Knot>> result = new List<List<Knot>>();
            result.Add(new List<Knot>() {knots[0]});

            for (int i = 1; i < knots.Count - 2; i++)
            {
                result[result.Count - 1].Add(knots[i]);

                if (RescaleAngle(knots[i - 1].Point, knots[i].Point, knots[i + 1].Point) > 180)
                {
                    result.Add(new List<Knot>() {knots[i]});
                }
            }

            result[result.Count - 1].Add(knots[knots.Count - 1]);
            return result;
        }

        /// <summary>
        /// Strips cut markers from every part. This removes each fake knot and each knot whose two
        /// neighbours are both fake, then discards parts left with fewer than three knots.
        /// </summary>
        private static void RemoveFakeKnotsFromLines(List<List<Knot>> knotsLists)
        {
            List<List<Knot>> lists = new List<List<Knot>>();

            foreach (List<Knot> knots in knotsLists)
            {
                List<Knot> fakesList = new List<Knot>();

                foreach (Knot knot in knots)
                {
                    // Collected first and removed afterwards, so both neighbour tests see the ring
                    // unchanged. A knot listed twice is harmless because the second Remove finds
                    // nothing.
                    if (GetPrevKnot(knot, knots).IsFake && GetNextKnot(knot, knots).IsFake)
                    {
                        fakesList.Add(knot);
                    }

                    if (knot.IsFake)
                    {
                        fakesList.Add(knot);
                    }
                }

                foreach (Knot deleter in fakesList)
                {
                    knots.Remove(deleter);
                }

                // Gathered and removed after the loop because removing from knotsLists while
                // enumerating it with foreach would throw.
                if (knots.Count < 3)
                {
                    lists.Add(knots);
                }
            }

            foreach (List<Knot> deleter in lists)
            {
                knotsLists.Remove(deleter);
            }
        }

        #endregion


        #region CalculateRooms

        /// <summary>
        /// A knot counts as reflex when its corner angle exceeds 181, which allows 1 degree of
        /// slack over a straight corner.
        /// </summary>
        private static List<List<Knot>> SplitToConvexRooms(List<Knot> knots)
        {
            List<List<Knot>> result = new List<List<Knot>>();
            List<Knot> reflexKnots = new List<Knot>();

            foreach (Knot knot in knots)
            {
                if (RescaleAngle(GetPrevKnot(knot, knots).Point, knot.Point, GetNextKnot(knot, knots).Point) > 181)
                {
                    reflexKnots.Add(knot);
                }
            }

            result.AddRange(SplitToConvexRooms(knots, reflexKnots));

            return result;
        }

        /// <summary>
        /// The outline shrinks as parts are cut off. reflexKnots holds its reflex corners. A
        /// diagonal is tried between the first reflex corner and its neighbours in reflexKnots, then between
        /// the nearest pair that can be cut, and finally along a bisector. Whatever is left of the outline is
        /// added as the last part.
        /// </summary>
        private static List<List<Knot>> SplitToConvexRooms(List<Knot> outline, List<Knot> reflexKnots)
        {
            List<List<Knot>> result = new List<List<Knot>>();

            while (reflexKnots.Count > 0)
            {
                if (reflexKnots.Count == 1)
                {
                    // This branch adds the bisector pieces without recursing. SplitByBisector
                    // empties the outline, so nothing more is added for this ring at the end.
                    result.AddRange(SplitByBisector(reflexKnots[0], outline));
                    reflexKnots.Remove(reflexKnots[0]);
                    continue;
                }

                Knot start = reflexKnots[0];

                // reflexKnots keeps outline order, so its last and second entries are start's
                // neighbours among the reflex corners. CutOffPart walks forward from its first
                // argument: (last, start) removes the stretch from last to start, and (start,
                // second) the stretch from start to second. Both endpoints stay in the outline but
                // leave reflexKnots.
                if (CanCutWith(start, reflexKnots[reflexKnots.Count - 1], outline))
                {
                    result.Add(CutOffPart(reflexKnots[reflexKnots.Count - 1], start, outline));
                    reflexKnots.Remove(reflexKnots[reflexKnots.Count - 1]);
                    reflexKnots.Remove(start);
                    continue;
                }

                if (CanCutWith(start, reflexKnots[1], outline))
                {
                    result.Add(CutOffPart(start, reflexKnots[1], outline));
                    reflexKnots.Remove(reflexKnots[1]);
                    reflexKnots.Remove(start);
                    continue;
                }

                // SplitKnots empties both lists on success, and both branches clear reflexKnots,
                // so the loop ends after this pass. The pieces are re-examined by recursion.
                List<List<Knot>> splited = SplitKnots(reflexKnots, outline);

                if (splited.Count != 0)
                {
                    reflexKnots.Clear();

                    foreach (List<Knot> knots in splited)
                    {
                        result.AddRange(SplitToConvexRooms(knots));
                    }
                }
                else
                {
                    var bisectorParts = SplitByBisector(start, outline);
                    reflexKnots.Clear();

                    foreach (List<Knot> knots in bisectorParts)
                    {
                        result.AddRange(SplitToConvexRooms(knots));
                    }
                }
            }

            // Whatever remains after the cuts becomes the final part. It is empty when a split
            // consumed the outline.
            if (outline.Count != 0)
            {
                result.Add(outline);
            }

            return result;
        }

        /// <summary>
        /// Removes the knots strictly between start and end, walking forward, from list and returns
        /// them as a closed part: inner knots, end, a fake midpoint, start. A fake knot at the same
        /// midpoint is inserted into list at the larger of the two remaining indices. Throws when
        /// either knot is null.
        /// </summary>
        private static List<Knot> CutOffPart(Knot start, Knot end, List<Knot> list)
        {
            if (start == null || end == null)
            {
                throw new ArgumentNullException();
            }

            List<Knot> part = new List<Knot>();

            for (Knot curr = GetNextKnot(start, list); curr != end; curr = GetNextKnot(curr, list))
            {
                part.Add(curr);
            }

            foreach (Knot r in part)
            {
                list.Remove(r);
            }

            part.Add(end);
            Point2D middlePoint = Point2D.GetMiddlePoint(end.Point, start.Point);
            part.Add(new Knot(middlePoint, true));
            part.Add(start);

            // Example: list [A,B,C,D,E] with start B and end E. C and D are removed, leaving
            // [A,B,E]. The fake knot F goes in at index 2, giving [A,B,F,E], and the returned part
            // is [C,D,E,F,B].
            int min = Math.Max(list.IndexOf(start), list.IndexOf(end));
            list.Insert(min, new Knot(middlePoint, true));

            return part;
        }

        /// <summary>
        /// A diagonal from start to end is accepted only if it lies inside the corner at start,
        /// splits neither corner into a part over 181 degrees, and crosses no outline edge.
        /// </summary>
        private static bool CanCutWith(Knot start, Knot end, List<Knot> list)
        {
            Knot prev = GetPrevKnot(start, list);
            Knot next = GetNextKnot(start, list);
            Knot prevToEnd = GetPrevKnot(end, list);
            Knot nextToEnd = GetNextKnot(end, list);

            // Adjacent knots already share an edge, so there is nothing to cut.
            if (next == end || prev == end)
            {
                return false;
            }

            Point2D right = start.Point;
            Point2D middle = end.Point;

            // q1 is the full corner angle at start, and w1 is the angle from the previous edge to
            // the diagonal. w1 above q1 means the diagonal points outside the corner.
            double q1 = RescaleAngle(prev.Point, right, next.Point);
            double w1 = RescaleAngle(prev.Point, right, middle);

            if (w1 > q1)
            {
                return false;
            }

            if (w1 > 181 || q1 - w1 > 181)
            {
                return false;
            }

            // The same test at end: the angles on either side of the diagonal must each stay at or
            // below 181.
            double q2 = RescaleAngle(prevToEnd.Point, middle, right);
            double w2 = RescaleAngle(right, middle, nextToEnd.Point);

            if (q2 > 181 || w2 > 181)
            {
                return false;
            }

            if (AreKnotsCrossed(start, end, list))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Angle in degrees at b between the lines to a and to c, taken as 360 minus GetAngle. A
        /// result within 0.01 of 360 is returned as 0, so coincident lines read 0 and three
        /// collinear points read 180.
        /// </summary>
        private static double RescaleAngle(Point2D a, Point2D b, Point2D c)
        {
            StreightLine2D ab = new StreightLine2D(a, b);
            StreightLine2D cb = new StreightLine2D(c, b);

            double angle = 360 - cb.GetAngle(ab);

            if (!(Math.Abs(angle - 360) < 0.01))
            {
                return angle;
            }

            return 0;
        }

        /// <summary>
        /// Checks the diagonal against outline edges, starting two knots after start and stopping
        /// at the knot before start. Edges that have end as an endpoint are skipped.
        /// </summary>
        private static bool AreKnotsCrossed(Knot start, Knot end, List<Knot> list)
        {
            Segment2D main = new Segment2D(start.Point, end.Point);
            Knot first = GetNextKnot(GetNextKnot(start, list), list);
            Knot normPrev = first;
            Knot normEnd = GetNextKnot(first, list);

            while (normEnd != start)
            {
                if (normEnd == end || normPrev == end)
                {
                    normPrev = normEnd;
                    normEnd = GetNextKnot(normPrev, list);
                    continue;
                }

                Segment2D norm = new Segment2D(normPrev.Point, normEnd.Point);

                if (norm.CrossedWith(main, true))
                {
                    return true;
                }

                normPrev = normEnd;
                normEnd = GetNextKnot(normPrev, list);
            }

            return false;
        }

        /// <summary>
        /// Cyclic neighbour lookup through IndexOf. Knot does not override equality, so matching is
        /// by reference and each call scans the list. The knot is expected to be in the list.
        /// </summary>
        private static Knot GetNextKnot(Knot knot, IList<Knot> list)
        {
            int index = list.IndexOf(knot);

            if (index != list.Count - 1)
            {
                return list[index + 1];
            }

            return list[0];
        }

        private static Knot GetPrevKnot(Knot knot, IList<Knot> list)
        {
            int index = list.IndexOf(knot);

            if (index != 0)
            {
                return list[index - 1];
            }

            return list[list.Count - 1];
        }

        /// <summary>
        /// Of all reflex pairs that CanCutWith accepts, cuts the closest one, comparing squared
        /// distances. On success it returns the cut part and a copy of the rest, and clears both
        /// input lists. With no acceptable pair it returns an empty list and leaves the inputs as
        /// they were.
        /// </summary>
        private static List<List<Knot>> SplitKnots(IList<Knot> reflexKnots, List<Knot> outline)
        {
            double farestKnotsDistance = double.MaxValue;
            Knot key1 = null;
            Knot key2 = null;

            for (int i = 0; i < reflexKnots.Count - 1; i++)
            {
                for (int j = i + 1; j < reflexKnots.Count; j++)
                {
                    if (CanCutWith(reflexKnots[i], reflexKnots[j], outline))
                    {
                        var dist = reflexKnots[i].Point.DistanceSqr(reflexKnots[j].Point);
                        if (dist < farestKnotsDistance)
                        {
                            key1 = reflexKnots[i];
                            key2 = reflexKnots[j];
                            farestKnotsDistance = dist;
                        }
                    }
                }
            }

            if (key1 == null || key2 == null)
            {
                return new List<List<Knot>>();
            }


            reflexKnots.Clear();

            List<Knot> result1 = CutOffPart(key1, key2, outline);
            // Copied before outline is cleared, so the remainder survives as its own list.
            List<Knot> result2 = new List<Knot>(outline);
            outline.Clear();
            return new List<List<Knot>>() {result1, result2};
        }

        /// <summary>
        /// Cuts the outline with a ray from knot along half its corner angle. The nearest edge the
        /// ray crosses becomes the other end of the cut, and the outline is split into two rings,
        /// each closed by a fake midpoint. The input list is always emptied.
        /// </summary>
        private static List<List<Knot>> SplitByBisector(Knot knot, List<Knot> list)
        {
            Knot next = GetNextKnot(knot, list);
            double angle = RescaleAngle(GetPrevKnot(knot, list).Point, knot.Point, next.Point) / 2;
            Vector2D normalToKnot = new Vector2D(knot.Point, next.Point);
            normalToKnot.Normalize();
            // The unit vector toward the next knot is rotated by half the corner angle, converted
            // from degrees to radians.
            normalToKnot = normalToKnot.Rotate(angle * Math.PI / 180);
            // Scaled by int.MaxValue so the segment reaches past any edge of the outline.
            Segment2D segment = new Segment2D(knot.Point, knot.Point + normalToKnot * int.MaxValue);
            int index = list.IndexOf(knot);
            Point2D p1 = next.Point;
            double len = double.MaxValue;
            Knot keyKnot = null;
            next = GetNextKnot(next, list);

            // Tests every edge except the two touching knot and keeps the closest crossing. index
            // records the end knot of the crossed edge.
            for (; next != knot; next = GetNextKnot(next, list))
            {
                Segment2D segment1 = new Segment2D(p1, next.Point);
                Point2D p22 = default(Point2D);

                if (segment1.CrossedWith(segment, out p22, true))
                {
                    var dist = knot.Point.DistanceSqr(p22);
                    if (dist < len)
                    {
                        len = dist;
                        // Reuses the existing knot when the hit lands exactly on it; otherwise a
                        // new fake knot marks the hit.
                        keyKnot = next.Point == p22 ? next : new Knot(p22, true);
                        index = list.IndexOf(next);
                    }
                }

                p1 = next.Point;
            }

            List<Knot> result1 = new List<Knot>();
            List<Knot> result2 = new List<Knot>();

            // With no crossing, the outline is emptied and no parts are returned, so this ring
            // contributes nothing.
            if (keyKnot == null)
            {
                list.Remove(knot);
                list.Clear();
                return new List<List<Knot>>();
            }

            result1.Add(knot);
            next = GetNextKnot(knot, list);
            // end is the knot before index, wrapping to the last position when index is 0. It is
            // the start of the crossed edge.
            int end = index;

            if (index == 0)
            {
                end = list.Count - 1;
            }
            else
            {
                end -= 1;
            }

            for (; next != list[end]; next = GetNextKnot(next, list))
            {
                result1.Add(next);
            }

            result1.Add(next);

            if (keyKnot.Point != list[index].Point)
            {
                // Unflagged so the hit point counts as a real corner in ToPoint2DCollection and
                // survives RemoveFakeKnotsFromLines.
                keyKnot.IsFake = false;
                var temp = 1000d;
                temp *= temp;
                var d1 = keyKnot.Point.DistanceSqr(list[end].Point);
                var d2 = keyKnot.Point.DistanceSqr(list[index].Point);
                // The hit is left out of a side when it lies close to that side's end of the edge.
                // Example: hit 500 from the edge start and 2500 from its end. d1 = 250000 is
                // neither above d2 nor above 1E+06, so result1 omits it. d2 = 6.25E+06 is above
                // d1, so result2 gets it.
                if (d1 > d2 || d1 > temp)
                {
                    result1.Add(keyKnot);
                    result1.Add(new Knot(Point2D.GetMiddlePoint(result1[0].Point, keyKnot.Point), true));
                }

                if (d2 > d1 || d2 > temp)
                {
                    result2.Add(keyKnot);
                }
            }
            else
            {
                result1.Add(list[index]);
                result1.Add(new Knot(Point2D.GetMiddlePoint(list[index].Point, result1[0].Point), true));
            }

            // result2 runs from the crossed edge's end forward round to knot.
            next = list[index];

            for (; next != knot; next = GetNextKnot(next, list))
            {
                result2.Add(next);
            }

            result2.Add(knot);
            // Closes result2 with a fake midpoint along the cut, then empties the outline because
            // it has been consumed.
            result2.Add(new Knot(Point2D.GetMiddlePoint(result2[0].Point, knot.Point), true));
            list.Clear();
            return new List<List<Knot>>() {result1, result2};
        }

        #endregion

        /// <summary>
        /// Makes the number of auto-managed lights match the part count, then places light i in
        /// part i. When there are several parts, it doubles the radii and dims lights whose radii
        /// overlap.
        /// </summary>
        private static void SetLightsSettings(Priteza.Datamodel.Document.Document doc, List<List<Knot>> rooms)
        {
            int countLights = rooms.Count;

            // CleanKnots can drop every ring, so a one-knot placeholder at the level's centre
            // keeps one light.
            if (countLights == 0)
            {
                countLights = 1;
                rooms.Add(new List<Knot>() { new Knot(doc.CurrentLevel.BoundingRectangle.Center)});
            }

            // Lights are then indexed straight from doc.Lights; UpdateLightsCount inserts any new
            // lights at the front.
            UpdateLightsCount(doc, countLights);
            double topHeight = doc.CurrentLevel.Height - LightOffsetFromCeiling;
            // Computed after CleanKnots, so the enlarged areaPerLight is used.
            double lightIntensity = CalculateLightIntensity(countLights, doc);
            double ShadowsAccuracy = GetShadowsAccuracy(countLights, doc.CurrentLevel.Height);

            for (int i = 0; i < countLights; i++)
            {
                // The five-argument overload stores the intensity directly as lumens and gives a
                // radius of at least ShadowsAccuracy.
                SetLightSettings(doc.Lights[i], topHeight, lightIntensity, ShadowsAccuracy, ToPoint2DCollection(rooms[i]));

                if (countLights > 1)
                {
                    // Doubled radii are what CheckLightsForIntersects measures overlap with.
                    doc.Lights[i].Radius *= 2;
                }
            }

            if (countLights > 1)
            {
                CheckLightsForIntersects(doc);
            }
        }

        /// <summary>
        /// Fake knots are left out, so centres and radii come only from real corners.
        /// </summary>
        private static Point2DCollection ToPoint2DCollection(List<Knot> knots)
        {
            Point2DCollection pointCollection = new Point2DCollection();

            foreach (Knot knot in knots)
            {
                if (!knot.IsFake)
                {
                    pointCollection.Add(knot.Point);
                }
            }

            return pointCollection;
        }

        /// <summary>
        /// A PortalLight is always left out. A RoomObjectLight is included only when
        /// includeRoomObjectLight is set and the light is AutoCreated. Every other light is
        /// included. &amp;&amp; binds tighter than ||.
        /// </summary>
        public static List<Light> GetNightLights(Priteza.Datamodel.Document.Document doc, bool includeRoomObjectLight = false)
        {
            List<Light> result = new List<Light>();

            foreach (Light light in doc.Lights)
            {
                if (light is PortalLight)
                {
                    continue;
                }

                if (!(light is RoomObjectLight) || includeRoomObjectLight && light.AutoCreated)
                {
                    result.Add(light);
                }
            }

            return result;
        }

        /// <summary>
        /// For each pair, overlap = radius1 + radius2 - distance. When it is positive, each light
        /// loses its own radius × 0.0000005 × overlap lumens. Example: radii 4000 and 4000 at
        /// distance 5000 give overlap 3000, so each loses 6 lumens: 3200 becomes 3194.
        /// </summary>
        private static void CheckLightsForIntersects(Priteza.Datamodel.Document.Document doc)
        {
            List<Light> nightLights = GetNightLights(doc);

            for (int i = 0; i < nightLights.Count; i++)
            {
                double intensity1 = nightLights[i].Radius;

                for (int j = i + 1; j < nightLights.Count; j++)
                {
                    double intensity2 = nightLights[j].Radius;
                    double dist = nightLights[i].Location2D.Distance(nightLights[j].Location2D);
                    double distSum = intensity1 + intensity2 - dist;

                    if (distSum > 0)
                    {
                        double percInt1 = nightLights[i].Radius * 0.0000005 * distSum;
                        double percInt2 = nightLights[j].Radius * 0.0000005 * distSum;
                        // The result is clamped between 1600 and 4000 with fewer than four lights,
                        // or 3200 with four or more. A light overlapping several others is dimmed
                        // once per pair.
                        nightLights[j].IntensityLumen = Math.Max(1600, Math.Min(nightLights.Count < 4 ? 4000 : 3200, nightLights[j].IntensityLumen - percInt2));
                        nightLights[i].IntensityLumen = Math.Max(1600, Math.Min(nightLights.Count < 4 ? 4000 : 3200, nightLights[i].IntensityLumen - percInt1));
                    }
                }
            }
        }

        private static void SetLightSettings(Light light, double topHeight, double intensity, List<Point2D> knots)
        {
            Point2D centerPoint = GetMiddleOfPoints(knots);
            light.Color = Color.White;
            light.Connector.Location = new Point3D(centerPoint, topHeight);
            light.Shadow = true;
            light.IntensityLumen = Light.ConvertToLumenFromIncandescentLightBulbWatts(intensity);
            light.Radius = LightCalculator.GetFarthestPointDistance(knots, centerPoint);
            light.AutoSettings = true;
            light.AutoCreated = true;
        }


        /// <summary>
        /// Centres the light on the average of the points at topHeight, white with shadows, and
        /// marks it auto-created. Its radius is at least the given radius.
        /// </summary>
        private static void SetLightSettings(Light light, double topHeight, double lumen, double radius, List<Point2D> knots)
        {
            Point2D centerPoint = GetMiddleOfPoints(knots);
            light.Color = Color.White;
            light.Connector.Location = new Point3D(centerPoint, topHeight);
            light.Shadow = true;
            light.IntensityLumen = lumen;
            light.Radius = Math.Max(radius, GetFarthestPointDistance(knots, centerPoint));
            light.AutoSettings = true;
            light.AutoCreated = true;
        }

        /// <summary>
        /// Uses the vertex average rather than the area centroid. Example: corners (0,0), (4000,0),
        /// (4000,2000), (0,2000) give (2000,1000). Two points give their midpoint shifted along the
        /// normal of the vector between them. No points give Point2D.Zero.
        /// </summary>
        private static Point2D GetMiddleOfPoints(IList<Point2D> list)
        {
            if (list.Count == 0)
            {
                return Point2D.Zero;
            }

            if (list.Count == 1)
            {
                return list[0];
            }

            if (list.Count == 2)
            {
                return Point2D.GetMiddlePoint(list[0], list[1]) + new Vector2D(list[0], list[1]).Normal();
            }

            double x = 0;
            double y = 0;

            for (int i = 0; i < list.Count; i++)
            {
                x += list[i].X;
                y += list[i].Y;
            }

            x /= list.Count;
            y /= list.Count;

            return new Point2D(x, y);
        }

        /// <summary>
        /// Compares squared distances and takes one square root at the end. An empty sequence gives
        /// 0.
        /// </summary>
        private static double GetFarthestPointDistance(IEnumerable<Point2D> list, Point2D middle)
        {
            double result = 0;

            foreach (Point2D point in list)
            {
                double dist = middle.DistanceSqr(point);

                if (dist > result)
                {
                    result = dist;
                }
            }

            return Math.Sqrt(result);
        }

        /// <summary>
        /// diff is the required count minus the current night-light count. Example: 5 night lights
        /// with 3 needed gives diff = -2, so the first two night lights are removed. Fewer than one
        /// requested light throws.
        /// </summary>
        private static void UpdateLightsCount(Priteza.Datamodel.Document.Document doc, int countLights)
        {
            if (countLights < 1)
            {
                throw new ArgumentException("Document must have at least one light");
            }

            List<Light> lights = GetNightLights(doc);
            int diff = countLights - lights.Count;

            if (lights.Count < countLights)
            {
                for (int i = 0; i < diff; i++)
                {
                    Light light = new Light();
                    light.AutoSettings = true;
                    light.AutoCreated = true;
                    light.LightSettings.Add(new LightSettings(LightingMode.GetLightMode(doc, LightingModeTypes.LightningMode_SecondaryAmbient), light));
                    // Front insertion gives the new lights the low indices that SetLightsSettings
                    // fills first.
                    doc.Lights.Insert(0, light);
                }
            }
            else
            {
                if (lights.Count > countLights)
                {
                    for (int i = 0; i < -diff; i++)
                    {
                        Light light = lights[i];
                        doc.Lights.Remove(light);
                        // Each removal is reported to the ChangeManager as a Remove change.
                        ChangeManager.Invalidate(light, ChangeAspect.Remove);
                    }
                }
            }
        }

        /// <summary>
        /// Drops parts left with fewer than three knots after straight corners are removed, and
        /// parts whose area is under 250000. Example: a 400 by 500 part has area 200000 and is
        /// removed.
        /// </summary>
        private static void RemoveSmallRooms(List<List<Knot>> knotsLists)
        {
            double areaToRemove = 250000;

            for (int i = knotsLists.Count - 1; i >= 0; i--)
            {
                RemoveStraightKnotes(knotsLists[i]);

                if (knotsLists[i].Count < 3)
                {
                    knotsLists.RemoveAt(i);
                    continue;
                }

                double area = new Area(new GeneralPath(ToPoint2DCollection(knotsLists[i]))).CalculateArea();

                if (area < areaToRemove)
                {
                    knotsLists.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Decides how many lights large parts deserve within the MaxLightsCount budget and
        /// replaces those parts with subdivisions. Along the way areaPerLight is raised to the
        /// largest per-light area any part needs.
        /// </summary>
        private static void CleanKnots(List<List<Knot>> knotsLists)
        {
            areaPerLight = 1.92E+07;
            const int maxSize = MaxLightsCount;

            for (int i = knotsLists.Count - 1; i >= 0; i--)
            {
                RemoveStraightKnotes(knotsLists[i]);

                if (knotsLists[i].Count < 3)
                {
                    knotsLists.RemoveAt(i);
                }
            }

            // Eight or more parts each get one light, with no subdivision.
            if (knotsLists.Count >= maxSize)
            {
                return;
            }

            // Budget for extra pieces: 8 / 2 = 4 for a single part, otherwise 8 - count + 1.
            // Example: 3 parts give 6.
            int remainAmount = knotsLists.Count == 1
                ? maxSize / (1 + 1)
                : (maxSize - knotsLists.Count) + 1;
            int temp = 0;
            List<Knot> maxKnot = null;
            Dictionary<List<Knot>, double> weightBySize = new Dictionary<List<Knot>, double>();

            foreach (List<Knot> knot in knotsLists)
            {
                double lightsCount = new Area(new GeneralPath(ToPoint2DCollection(knot))).CalculateArea();

                // Parts no larger than one light's area stay whole and get no weight entry.
                if (lightsCount <= DefaultAreaPerLight)
                {
                    continue;
                }

                int size = (int) Math.Round(lightsCount / areaPerLight, 0);

                // A lone quadrilateral whose side ratio exceeds 2.5 rounds up instead. Example:
                // area 2.5E+07 / 1.92E+07 = 1.30 rounds to 1, which would skip the part, but
                // ceiling gives 2.
                if (knotsLists.Count == 1 && knot.Count == 4)
                {
                    var a = knot[0].Point.Distance(knot[1].Point);
                    var b = knot[1].Point.Distance(knot[2].Point);
                    if (!IsProportional(a, b))
                    {
                        size = (int) Math.Ceiling(lightsCount / areaPerLight);
                    }
                }

                if (size <= 1)
                {
                    continue;
                }

                weightBySize.Add(knot, lightsCount);
                // If a part wants more pieces than the budget, its area is shared across the
                // budget; otherwise the default area per light applies.
                var lightSquare = size > remainAmount ? lightsCount / remainAmount : DefaultAreaPerLight;

                // areaPerLight only grows. The part needing the largest per-light area sets it,
                // and temp and maxKnot record that part's piece count and identity.
                if (areaPerLight > lightSquare)
                {
                    continue;
                }

                areaPerLight = lightSquare;
                temp = (int) Math.Round(lightsCount / areaPerLight, 0);
                maxKnot = knot;
            }

            int remain = remainAmount - temp;
            double totalArea = 0;

            // Example: one part of area 1.2E+08. size = round(6.25) = 6, which exceeds 4, so
            // areaPerLight becomes 3E+07 and temp = 4. remain = 4 - 4 = 0, so totalArea = 1.2E+08
            // and remain becomes 4 + 1 - 1 = 4.
            if (remain == 0)
            {
                totalArea += weightBySize.Sum(pair => pair.Value);
                remain = remainAmount + weightBySize.Count - 1;
            }

            foreach (var wKnot in weightBySize)
            {
                // With totalArea set, each part's size is its area share of remain. Otherwise the
                // largest part gets temp and the others get remain + 1.
                List<List<Knot>> inter = totalArea != 0 ? ReverseOnStraightLines(wKnot.Key, wKnot.Value, (int)(wKnot.Value * remain / totalArea)) : ReverseOnStraightLines(wKnot.Key, wKnot.Value, wKnot.Key == maxKnot ? temp : remain + 1);
                if (inter.Count <= 0)
                {
                    continue;
                }

                // Only parts that actually split are replaced, and the remaining budget and area
                // shrink accordingly.
                knotsLists.Remove(wKnot.Key);
                knotsLists.AddRange(inter);
                remain -= inter.Count;

                if (totalArea != 0)
                {
                    totalArea -= wKnot.Value;
                }
            }
        }

        /// <summary>
        /// Piece count is the smaller of the default-area count and size, bumped up to even when
        /// odd. Example: area 1.2E+08 with size 4 gives min(6, 4) = 4.
        /// </summary>
        private static List<List<Knot>> ReverseOnStraightLines(List<Knot> keysKnot, double area, int size)
        {
            int reverseTo = Math.Min((int)Math.Round(area / DefaultAreaPerLight, 0), size);
            
            if (reverseTo % 2 == 1)
            {
                reverseTo++;
            }

            if (reverseTo == 1)
            {
                return new List<List<Knot>>();
                
            }

            if (keysKnot.Count == 4)
            {
                var knotDistFirst = keysKnot[0].Point.Distance(keysKnot[1].Point);
                var knotDistSecond = keysKnot[1].Point.Distance(keysKnot[2].Point);
                var knotDistThird = keysKnot[2].Point.Distance(keysKnot[3].Point);
                var knotDistFourth = keysKnot[3].Point.Distance(keysKnot[0].Point);

                // Opposite sides within 200 of each other count as a near-parallelogram.
                // Proportional ones get a grid, elongated ones get strips.
                if (Math.Abs(knotDistFirst - knotDistThird) < 200 && Math.Abs(knotDistSecond - knotDistFourth) < 200)
                {
                    if (IsProportional(knotDistFirst, knotDistSecond))
                    {
                        return SplitSquare(keysKnot, reverseTo);
                    }

                    return SplitToStripes(keysKnot, reverseTo);
                }
            }
            
            // Other shapes are halved recursively, bounded by size rather than reverseTo.
            return SplitByHalves(keysKnot, size);
        }

        /// <summary>
        /// Splits a four-knot part into two halves across its longer pair of opposite sides, and
        /// each half into reverseTo / 2 strips. Example: reverseTo 4 gives 2 halves of 2 strips
        /// each.
        /// </summary>
        private static List<List<Knot>> SplitSquare(List<Knot> list, int reverseTo)
        {
            bool hasOdd = reverseTo % 2 == 1;
            if (reverseTo < 6 && hasOdd)
            {
                // Odd counts below 6 are cut into wedges around the centre instead.
                return ReversingToCenterPoint(list, reverseTo);
            }

            List<List<Knot>> result = new List<List<Knot>>();
            double dist1 = list[0].Point.DistanceSqr(list[1].Point);
            double dist2 = list[0].Point.DistanceSqr(list[3].Point);
            // Midpoints of the longer pair of opposite sides, chosen by comparing squared lengths
            // of side 0-1 and side 0-3.
            Knot s0s1 = new Knot(Point2D.GetMiddlePoint(list[0].Point, dist1 > dist2 ? list[1].Point : list[3].Point));
            Knot s0s2 = new Knot(Point2D.GetMiddlePoint(list[2].Point, dist1 > dist2 ? list[3].Point : list[1].Point));

            if (dist1 > dist2)
            {
                result.AddRange(SplitToStripes(new List<Knot>() { list[0], s0s1, s0s2, list[3], }, reverseTo / 2));
                result.AddRange(SplitToStripes(new List<Knot>() { s0s1, list[1], list[2], s0s2, }, reverseTo / 2));
            }
            else
            {
                result.AddRange(SplitToStripes(new List<Knot>() { s0s1, list[0], list[1], s0s2 }, reverseTo / 2));
                result.AddRange(SplitToStripes(new List<Knot>() { list[3], s0s1, s0s2, list[2] }, reverseTo / 2));
            }

            return result;
        }

        /// <summary>
        /// Cuts a four-knot part into reverseTo wedges with rays from the average of its corners.
        /// Each wedge collects the corners passed before its ray meets the outline. The last ray
        /// closes the first wedge with the remaining corners.
        /// </summary>
        private static List<List<Knot>> ReversingToCenterPoint(List<Knot> list, int reverseTo)
        {
            List<List<Knot>> result = new List<List<Knot>>();
            double centerX = list[0].Point.X + list[1].Point.X + list[2].Point.X + list[3].Point.X;
            double centerY = list[0].Point.Y + list[1].Point.Y + list[2].Point.Y + list[3].Point.Y;
            Knot center = new Knot(new Point2D(centerX / 4, centerY / 4));
            double angle = 2 * Math.PI / reverseTo;
            Vector2D normOnLine = new Vector2D(list[0].Point, list[1].Point);
            Vector2D norm2 = new Vector2D(list[0].Point, list[3].Point);

            if (normOnLine.CalculateDirection(norm2) == Directions.Counterclockwise)
            {
                // List.Reverse reorders the caller's list in place.
                list.Reverse();
            }

            // The first ray runs along the first edge's normal scaled by 5000, and each later ray
            // is turned a further 2π/reverseTo.
            Vector2D rot = 5000 * new Vector2D(list[0].Point, list[1].Point).Normal();
            result.Add(new List<Knot>());
            result[0].Add(center);
            int startIndex = 0;
            Point2D intersection = default(Point2D);

            for (int i = 0; i < reverseTo; i++)
            {
                Vector2D norm = rot.Rotate(i * angle);
                Segment2D line = new Segment2D(center.Point, norm);

                // startIndex is kept across rays, so each ray resumes the edge walk where the
                // previous one stopped.
                for (; startIndex < list.Count; startIndex++)
                {
                    Knot second = startIndex == list.Count - 1 ? list[0] : list[startIndex + 1];
                    Segment2D segment = new Segment2D(list[startIndex].Point, second.Point);

                    if (segment.CrossedWith(line, out intersection, true))
                    {
                        Knot k = new Knot(intersection);
                        result[i].Add(k);

                        if (i != reverseTo - 1)
                        {
                            result.Add(new List<Knot>());
                            result[i + 1].Add(center);
                            result[i + 1].Add(k);
                            break;
                        }

                        result[0].Add(k);
                        
                        for (int j = startIndex + 1; j < list.Count; j++)
                        {
                            result[0].Add(list[j]);
                        }

                        result[0].Add(list[0]);

                        break;
                    }

                    result[i].Add(second);
                }
            }

            return result;
        }

        /// <summary>
        /// Divides a four-knot part into reverseTo equal strips along its longer side, stepping
        /// from the short side at knots 0 and 3, or 0 and 1. Example: a long side of 9000 with
        /// reverseTo 3 gives strips 3000 wide.
        /// </summary>
        private static List<List<Knot>> SplitToStripes(List<Knot> keysKnot, int reverseTo)
        {
            List<List<Knot>> result = new List<List<Knot>>();
            Vector2D horizontalLine = new Vector2D(keysKnot[0].Point, keysKnot[1].Point);
            Vector2D verticalLine = new Vector2D(keysKnot[0].Point, keysKnot[3].Point);
            double horizLength = horizontalLine.LengthSqr();
            double vertLength = verticalLine.LengthSqr();
            
            double size = horizLength > vertLength ? Math.Sqrt(horizLength) : Math.Sqrt(vertLength);
            List<Knot> line = new List<Knot>();

            if (horizLength > vertLength)
            {
                line.Add(keysKnot[3]);
                line.Add(keysKnot[0]);
            }
            else
            {
                horizontalLine = new Vector2D(keysKnot[1].Point, keysKnot[2].Point);
                line.Add(keysKnot[0]);
                line.Add(keysKnot[1]);
            }

            horizontalLine.Normalize();
            double distBetween = size / reverseTo;

            for (int i = 1; i <= reverseTo; i++)
            {
                Knot one = new Knot(line[1].Point + distBetween * horizontalLine);
                Knot two = new Knot(line[0].Point + distBetween * horizontalLine);
                line.Add(one);
                line.Add(two);
                result.Add(line);
                // The next strip starts from this strip's far edge, listed so that corner order
                // stays consistent.
                line = new List<Knot>() { two, one };
            }

            return result;
        }

        /// <summary>
        /// True when the longer side is at most 2.5 times the shorter. Example: 6000 and 3000 give
        /// 2, which is true; 8000 and 3000 give about 2.67, which is false.
        /// </summary>
        private static bool IsProportional(double a, double b)
        {
            return (a >= b ? a / b : b / a) <= 2.5;
        }

        /// <summary>
        /// Halves a part through the middle of its bounding box across the longer side and recurses
        /// while a half still warrants two or more lights by areaPerLight, spending the areaSize
        /// budget as pieces are produced.
        /// </summary>
        private static List<List<Knot>> SplitByHalves(List<Knot> list, int areaSize)
        {
            if (areaSize < 2)
            {
                return new List<List<Knot>>() {list};
            }

            List<List<Knot>> result = new List<List<Knot>>();

            Rectangle2D rect = new GeneralPath(ToPoint2DCollection(list)).GetBounds();
            // Example: bounds 8000 wide and 3000 tall give OrtX. The segment runs up the box's
            // left side and is shifted by 4000 to become the vertical centre line.
            Vector2D normalVer = (rect.Height > rect.Width) ? Vector2D.OrtY : Vector2D.OrtX;
            Point2D boundsStart = new Point2D(rect.X, rect.Y);
            Point2D boundsEnd = normalVer == Vector2D.OrtX ? (boundsStart + rect.Height * Vector2D.OrtY) : (boundsStart + rect.Width * Vector2D.OrtX);
            double distAddition = Math.Max(rect.Width, rect.Height) / 2;
            List<Knot> firstPart;
            List<Knot> secondPart;
            SeparateKnotsByNormal(
                new Segment2D(boundsStart + (distAddition * normalVer), boundsEnd + (distAddition * normalVer)),
                list, out firstPart, out secondPart);

            int size = Math.Min((int)Math.Round(new Area(new GeneralPath(ToPoint2DCollection(firstPart))).CalculateArea() / areaPerLight, 0), areaSize);
            // A first half that stays whole costs one unit of the budget, never leaving less than
            // 1.
            areaSize = (size < 2 && firstPart.Count > 2)? Math.Max(1, areaSize - 1) : areaSize;

            if (size < 2)
            {
                result.Add(firstPart);
            }
            else
            {
                int count = result.Count;
                // The first half may use at most half the remaining budget.
                int x = Math.Min(size, areaSize / 2);
                result.AddRange(SplitByHalves(firstPart, x));
                // The budget is reduced by the number of pieces the first half produced.
                areaSize = Math.Max(1, areaSize - result.Count + count);
            }

            // The second half is limited by its own area count and the budget left.
            size = Math.Min((int)Math.Round(new Area(new GeneralPath(ToPoint2DCollection(secondPart))).CalculateArea() / areaPerLight, 0), areaSize);

            if (size < 2)
            {
                result.Add(secondPart);
            }
            else
            {
                result.AddRange(SplitByHalves(secondPart, size));
            }
            
            return result;
        }

        /// <summary>
        /// Walks the ring's edges once, starting at knots[0]. Corners before the first crossing and
        /// after the second go to k1, and corners between the crossings go to k2. Each crossing
        /// point is added to both.
        /// </summary>
        private static void SeparateKnotsByNormal(Segment2D normal, List<Knot> knots, out List<Knot> k1, out List<Knot> k2)
        {
            k1 = new List<Knot>();
            k2 = new List<Knot>();
            Knot normPrev = null;
            Knot normEnd = null;
            Knot pointStart = knots[0];
            Knot pointEnd = GetNextKnot(knots[0], knots);
            Point2D intersection = default(Point2D);

            do
            {
                Segment2D segment = new Segment2D(pointStart.Point, pointEnd.Point);
                if (normal.CrossedWith(segment, out intersection, true))
                {
                    Knot knot = new Knot(intersection);
                    if (normPrev == null)
                    {
                        normPrev = knot;

                        // A crossing that coincides with the edge's start corner replaces that
                        // corner rather than duplicating it.
                        if (knot.Point != pointStart.Point)
                        {
                            k1.Add(pointStart);
                        }
                    }
                    else if (normEnd == null)
                    {
                        normEnd = knot;

                        if (knot.Point != pointStart.Point && k2[k2.Count - 1].Point != intersection)
                        {
                            k2.Add(pointStart);
                        }
                    }

                    k1.Add(knot);
                    k2.Add(knot);
                }
                else if (normPrev == null)
                {
                    k1.Add(pointStart);
                }
                else if (normEnd == null)
                {
                    k2.Add(pointStart);
                }
                else
                {
                    k1.Add(pointStart);
                }

                pointStart = pointEnd;
                pointEnd = GetNextKnot(pointStart, knots);

            } while (pointEnd != knots[1]);

            // Crossings add points near existing corners, so close pairs are merged afterwards.
            RemoveSmallDistances(k1);
            RemoveSmallDistances(k2);
        }

        /// <summary>
        /// Walking backwards, removes a knot closer than 1000 to its cyclic successor, comparing
        /// squared distances. It stops as soon as fewer than four knots remain.
        /// </summary>
        private static void RemoveSmallDistances(IList<Knot> list)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list.Count < 4)
                {
                    return;
                }

                int index = i == list.Count - 1 ? 0 : i + 1;

                if (list[i].Point.DistanceSqr(list[index].Point) < 1000 * 1000)
                {
                    list.Remove(list[i]);
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Outline point paired with a flag. Fake knots mark points added along cut lines; they are
        /// left out of light centres, radii and probe boxes and are stripped by
        /// RemoveFakeKnotsFromLines. Equality is by reference, which the IndexOf and Remove calls
        /// depend on.
        /// </summary>
        public class Knot
        {
            public Knot(Point2D p, bool isFake)
            {
                Point = p;
                IsFake = isFake;
            }

            public Knot(Point2D p) : this(p, false)
            {
            }

            public Point2D Point { get; private set; }

            /// <summary>
            /// Settable because SplitByBisector turns a fake hit point into a real corner.
            /// </summary>
            public bool IsFake { get; set; }
        }
    }
}
