/*
 * Finds wall positions for sanitary object combinations and drives the placement of the remaining
 * object groups. Each search takes a free wall segment and its joining neighbour segments, asks
 * the combination to place itself there, and checks the result with CheckCombination and the
 * preferred-point test. On success the occupied part is cut out of a copy of the segment data made
 * by CopyPropertySegments. The static search keeps a cursor per object type in m_staticData, so
 * repeated calls move on through the best walls, then the other walls, and, for bathtubs and
 * showers, through cached place points. CalculateDynamicLayout places the dynamic groups in
 * DynamicTypes order and steps back to an earlier group when one cannot be placed.
 */
using MIConvexHull;
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Layouts
{
    public sealed partial class LayoutCalculator
    {
        /// <summary>
        /// Tries FloorWorkSegments in order from index 0, wrapping once, with the combination
        /// placed after previousPlace. It returns true at the first segment whose placement passes
        /// CheckCombination and the preferred-point test. currentPlace keeps the last attempted
        /// place even when false is returned, while both areas are then null. With a preferred
        /// point, the segments are first set up by SetSegmentsForPrefferedPoint and only index 0 is
        /// tried, because j reaches 2 on the second pass and ends the search.
        /// </summary>
        private bool SearchObjectConnector(CombinationPlace previousPlace, Room room, ObjectCombination combination,  bool applyConnector, out Area walkArea, out Area objectArea, out CombinationPlace currentPlace)
        {
            walkArea = null;
            objectArea = null;
            currentPlace = null;
            bool preffPointDefined = !Point2D.IsNaN(combination.PrefferedPoint);
            if (!Point2D.IsNaN(combination.PrefferedPoint))
            {
                if (!SetSegmentsForPrefferedPoint(combination.PrefferedPoint))
                    return false;
            }
            int i = 0;
            int j = 0;
            do
            {
                if (preffPointDefined)
                {
                    j++;
                    if (j > 1)
                    {
                        walkArea = null;
                        objectArea = null;
                        return false;
                    }
                }
                var currentSegment = FloorWorkSegments[i];
                var prevSegment = FloorWorkSegments.GetPrevious(i);
                var nextSegment = FloorWorkSegments.GetNext(i);
                int pointNumber = LayoutParams.PointNumber;
                double maxWidth, maxThickness;
                combination.GetMaxObjectsSize(out maxWidth, out maxThickness, false);
                // Snap points are filtered for this segment and the widest object only when the
                // combination allows snapping to the tile grid; otherwise an empty set is passed.
                var allowedSnapPoints = combination.AllowSnapToTilesGrid ? Util.FilterSnapPoints(SnapPoints, currentSegment, maxWidth) : Point2DCollection.Empty;
                CombinationPlaceParams cpParams = new CombinationPlaceParams(room, combination, previousPlace, currentSegment, prevSegment, nextSegment, allowedSnapPoints);
                CombinationPlace place = combination.TryPlaceCombination(cpParams, applyConnector, pointNumber);
                currentPlace = place;
                objectArea = place.ObjectArea;
                walkArea = place.WalkArea;
                if (place.CanPlace && CheckCombination(combination, objectArea, walkArea, place.Height, place.MountingHeight) && Util.CheckPrefferedPoint(combination, currentSegment))
                {
                    // Here the walk area, not the object area, is what is cut from the chosen
                    // segment, unlike in the static searches below.
                    SeparateSegments(currentSegment, walkArea, null, 0);
                    return true;
                }
                // Wrapping i back to 0 ends the do-while, so each segment is tried at most once.
                if (++i >= FloorWorkSegments.Count)
                    i = 0;
            } while (i != 0);
            objectArea = null;
            walkArea = null;
            return false;
        }

        /// <summary>
        /// Collects every valid placement instead of stopping at the first. Each result holds the
        /// combination copy with its place point, the updated segment data, the floor with the
        /// object area subtracted, and a clone of the walking area.
        /// </summary>
        private List<Tuple<ObjectCombination, List<RoomSegmentProperties>, Area, Area>> 
                    SearchObjectConnectorForStaticObjects(List<RoomSegmentProperties> properties, Area floorArea, Area walkingArea, Room room, ObjectCombination combination, bool applyConnector = false)
        {
            List<Tuple<ObjectCombination, List<RoomSegmentProperties>, Area, Area>> result = new List<Tuple<ObjectCombination, List<RoomSegmentProperties>, Area, Area>>();

            // oldDefaultDataIndex gets the walls that are not among the best ones. It stays empty
            // when a preferred point is set or the object is a bathtub, so then only the best
            // walls are searched. Example: with 4 walls and best [2, 0], the others are [1, 3].
            List<int> oldDefaultDataIndex = new List<int>();
            List<int> defaultDataIndex = GetBestSegmentsIndex(combination, properties);
            List<List<int>> curDefaultData = new List<List<int>>();
            curDefaultData.Add(defaultDataIndex);
            if (combination.PrefferedPoint.IsNaN() && combination.SaniType != SaniObjectType.BathTub)
            {
                for (int i = 0; i < properties.Count; i++)
                {
                    if (!defaultDataIndex.Contains(i))
                        oldDefaultDataIndex.Add(i);
                }
            }            
            curDefaultData.Add(oldDefaultDataIndex);
            for (int i = 0; i < curDefaultData.Count; i++)
            {
                // The head of the list is always read and then removed by value at the end, so j
                // only counts the remaining entries; the list returned by GetBestSegmentsIndex is
                // used up in the process.
                for (int j = curDefaultData[i].Count; j > 0; j--)
                {
                    int curIn = curDefaultData[i][0];
                    var curProp = properties[curIn];
                    double maxObjWidth, maxObjThickness;
                    combination.GetMaxObjectsSize(out maxObjWidth, out maxObjThickness, false);
                    for (int k = 0; k < curProp.FreeSegments.Count; k++)
                    {
                        var currentSegment = curProp.FreeSegments[k];
                        // A free segment shorter than the widest object cannot hold it.
                        if (currentSegment.Length < maxObjWidth)
                            continue;
                        // Fresh clones for each segment keep an attempt from changing floorArea or
                        // walkingArea for the other candidates.
                        var curFloor = floorArea.Clone();
                        var curWalkingArea = walkingArea.Clone();
                        var prevProp = curProp.Prev;
                        var nextProp = curProp.Next;
                        // A neighbour segment is used only if it joins end to start: the previous
                        // wall's last free segment must end at P1, and the next wall's first free
                        // segment must start at P2. Otherwise null is passed.
                        var prevSegment = prevProp != null && prevProp.FreeSegments.Count > 0 ? prevProp.FreeSegments[prevProp.FreeSegments.Count - 1] : null;
                        if (prevSegment != null && !prevSegment.P2.Equals(currentSegment.P1))
                            prevSegment = null;
                        var nextSegment = nextProp != null && nextProp.FreeSegments.Count > 0 ? nextProp.FreeSegments[0] : null;
                        if (nextSegment != null && !nextSegment.P1.Equals(currentSegment.P2))
                            nextSegment = null;
                        var allowedSnapPoints = combination.AllowSnapToTilesGrid ? Util.FilterSnapPoints(SnapPoints, currentSegment, maxObjWidth) : Point2DCollection.Empty;
                        CombinationPlaceParams cpParams = new CombinationPlaceParams(room, combination, null, currentSegment, prevSegment, nextSegment, allowedSnapPoints);
                        CombinationPlace place = combination.TryPlaceCombination(cpParams, applyConnector, properties);
                        Area objectArea = place.ObjectArea;
                        Area walkArea = place.WalkArea;
                        if (place.CanPlace && CheckCombination(combination, objectArea, walkArea, place.Height, place.MountingHeight, curFloor, curWalkingArea, true)
                            && Util.CheckPrefferedPoint(combination, currentSegment))
                        {
                            var newProperties = CopyPropertySegments(properties);
                            SeparateSegments(newProperties[curIn].FreeSegments[k], objectArea, newProperties[curIn].FreeSegments);
                            // The copy is taken before the place and search points are reset
                            // below, so the copy keeps its position while combination is cleared
                            // for the next attempt.
                            ObjectCombination objectCombination = combination.Copy(combination.SaniSet);
                            // The placed object is recorded as a segment from the place point
                            // along the wall direction, AbsoluteWidth long, together with its type
                            // and the maximum thickness.
                            Vector2D v1 = newProperties[curIn].MainFace.Direction * place.AbsoluteWidth;
                            newProperties[curIn].PlacedObjects.Add(new Tuple<Segment2D, SaniObjectType, double>(new Segment2D(objectCombination.PlacePoint, v1), objectCombination.SaniType, maxObjThickness));
                            // A NaN result means no corner segment. Otherwise the previous wall
                            // gets a segment from the returned point to this wall's start, and the
                            // next wall gets one from its own start to the returned point.
                            Point2D p = CutPrevCornerSegment(objectCombination.PlacePoint, newProperties[curIn], maxObjThickness, 601);
                            if (!p.IsNaN())
                                newProperties[curIn].Prev.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(new Segment2D(p, newProperties[curIn].MainSegment.P1), objectCombination.SaniType));
                            p = CutNextCornerSegment(objectCombination.PlacePoint + v1, newProperties[curIn], maxObjThickness, 601);
                            if (!p.IsNaN())
                                newProperties[curIn].Next.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(new Segment2D(newProperties[curIn].Next.MainSegment.P1, p), objectCombination.SaniType));
                            combination.SetPlacePoint(Point2D.NaN);
                            combination.SetSearchPoint(Point2D.NaN);
                            if (objectArea != null)
                                curFloor.Subtract(objectArea);
                            result.Add(new Tuple<ObjectCombination, List<RoomSegmentProperties>, Area, Area>(objectCombination, newProperties, curFloor,
                                curWalkingArea));
                            // With a preferred point, only the first valid free segment of a wall
                            // is kept, and the search moves on to the remaining walls.
                            if (!combination.PrefferedPoint.IsNaN())
                                break;
                        }

                    }
                    curDefaultData[i].Remove(curIn);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns at most one placement per call and keeps its progress in m_staticData under the
        /// object type, so the next call for the same type resumes after the last result. Null
        /// means no wall left in the cached lists fits.
        /// </summary>
        private Tuple<ObjectCombination, List<RoomSegmentProperties>, Area, Area> 
            SearchObjectConnectorForStaticObjectsNew(LayoutData layoutData
                                                        , ObjectCombination combination, Room room)
        {
            var properties = layoutData.SegmentsData;
            bool preffPointDefined = !Point2D.IsNaN(combination.PrefferedPoint);
            // The first call for a type builds the best and other wall index lists; later calls
            // reuse them and use them up.
            if (!m_staticData.ContainsKey(combination.SaniType))
            {
                var tupleIndicesData = GetSegmentIndicesForStaticData(combination, properties);
                m_staticData.Add(combination.SaniType, new HelperLayoutData(combination.SaniType, tupleIndicesData));
            }
            HelperLayoutData curData = m_staticData[combination.SaniType];
            // containsData is taken once, so the point skipping below runs only when points were
            // already cached when the call started.
            bool containsData = curData.AvailablePoints != null && curData.AvailablePoints.Count > 0;
            // Best walls are worked through first; OtherIndices are used once BestIndices is
            // empty.
            List<int> curIndices = curData.BestIndices.Count > 0 ? curData.BestIndices : curData.OtherIndices;
            int tempDataCount = curIndices.Count;
            if (curIndices.Count == 0)
                return null;            
            double maxObjWidth, maxObjThickness;
            combination.GetMaxObjectsSize(out maxObjWidth, out maxObjThickness, true);
            // For a shower with no base group and a back-side mural, the size used for the segment
            // length test and corner cutting grows to the mural bounds when those are larger.
            // Example: a 900 x 900 shower with 1200 x 150 mural bounds gives 1200 x 900.
            if (combination.BaseGroup == null && combination.SaniType == SaniObjectType.Shower && combination.MuralType == SaniMuralTypes.BackSide)
            {
                double muralWidth, muraltThickness;
                var bs = combination.GetMuralArea(Room, false, maxObjWidth, out muralWidth, out muraltThickness).GetBounds();
                maxObjWidth = Math.Max(maxObjWidth, bs.Width);
                maxObjThickness = Math.Max(maxObjThickness, bs.Height);
            }
            // The head of curIndices is always used and removed, and the i-- and i = -1 below keep
            // i at 0. The loop therefore runs until the lists are used up and is left through a
            // return.
            for (int i = 0; i < tempDataCount; i++)
            {
                int curIn = curIndices[0];
                var curProp = properties[curIn];
                var floorSegment = curProp.MainSegment;
                double assumedStaticMiddleLength = maxObjWidth;
                bool wallDropped = false;
                for (int k = 0; k < curProp.FreeSegments.Count; k++)
                {
                    var currentSegment = curProp.FreeSegments[k];
                    if (currentSegment.Length < assumedStaticMiddleLength)
                        continue;
                    var curFloor = layoutData.FloorArea.Clone();
                    var curWalkingArea = layoutData.WalkingArea.Clone();
                    var prevProp = curProp.Prev;
                    var nextProp = curProp.Next;
                    var prevSegment = prevProp != null && prevProp.FreeSegments.Count > 0 ? prevProp.FreeSegments[prevProp.FreeSegments.Count - 1] : null;
                    if (prevSegment != null && !prevSegment.P2.Equals(currentSegment.P1))
                        prevSegment = null;
                    var nextSegment = nextProp != null && nextProp.FreeSegments.Count > 0 ? nextProp.FreeSegments[0] : null;
                    if (nextSegment != null && !nextSegment.P1.Equals(currentSegment.P2))
                        nextSegment = null;

                    var place = CombinationPlace.NoPlace;
                    
                    var allowedSnapPoints = combination.AllowSnapToTilesGrid 
                        ? Util.FilterSnapPoints(SnapPoints, currentSegment, combination.SizeData.MaxObjectsWidth) : Point2DCollection.Empty;
                    CombinationPlaceParams cpParams = new CombinationPlaceParams(room, combination, null, currentSegment, prevSegment, nextSegment, allowedSnapPoints);
                    // Bathtubs and showers without a preferred point are tried at the cached
                    // candidate points one at a time; for other objects TryPlaceCombination picks
                    // the point itself.
                    if (!preffPointDefined && (curData.SaniObjectType == SaniObjectType.BathTub || 
                        curData.SaniObjectType == SaniObjectType.Shower))
                    {
                        // Candidate points are computed the first time a segment gets here and
                        // stay cached until they are cleared.
                        if (curData.AvailablePoints == null)
                            curData.AvailablePoints = combination.GetAvailablePlacePoints(cpParams, false, properties);
                        if (containsData && curData.AvailablePoints != null && curData.AvailablePoints.Count > 0)
                        {
                            // Drops leading points that lie outside this free segment. A point is
                            // kept if it equals P1, or if its projection on the wall vector falls
                            // between P1 and P2 (d1 >= 0 and d2 <= 0). Example: with the wall
                            // along +x and the segment (0,0)-(1000,0), cp (400,50) gives d1 > 0
                            // and d2 < 0 and is kept; cp (1200,0) gives d2 > 0 and is dropped.
                            Vector2D segDir = floorSegment.Vector;
                            for (int j = curData.AvailablePoints.Count; j > 0; j--)
                            {
                                var cp = curData.AvailablePoints[0];
                                if (currentSegment.P1.Equals(cp))
                                    break;
                                double d1 = segDir * new Vector2D(currentSegment.P1, cp);
                                double d2 = segDir * new Vector2D(currentSegment.P2, cp);
                                if (d1 >= 0 && d2 <= 0)
                                    break;
                                curData.AvailablePoints.RemoveAt(0);
                                continue;
                            }

                        }
                        if (curData.AvailablePoints != null && curData.AvailablePoints.Count > 0)
                        {
                            Point2D searchPoint = curData.AvailablePoints[0];
                            place = combination.TryPlaceCombination(searchPoint, cpParams, false, properties);
                        }
                        else
                        {
                            // With no usable point on this wall, the cache is cleared and the wall
                            // is dropped. If the current list is then empty the search moves to
                            // OtherIndices, or returns null when there are none. The segment loop
                            // is left, and wallDropped keeps the code after it from removing a
                            // second index.
                            curData.AvailablePoints = null;
                            wallDropped = true;
                            curIndices.RemoveAt(0);
                            tempDataCount = curIndices.Count;
                            if (tempDataCount == 0)
                            {
                                if (curData.OtherIndices.Count == 0)
                                    return null;
                                curIndices = curData.OtherIndices;
                                tempDataCount = curIndices.Count;
                                i = -1;
                                break;
                            }
                            else
                            {
                                i--;
                                break;
                            }
                        }                        
                    }
                    else
                    {
                        place = combination.TryPlaceCombination(cpParams, false, properties);
                    }


                    Area objectArea = place.ObjectArea;
                    Area walkArea = place.WalkArea;
                    if (place.CanPlace)
                    {
                        // The aperture check is decided per placement; for drain showers it can be
                        // left out.
                        bool checkAperture = NeedCheckApertureCrossing(combination, maxObjWidth, maxObjThickness, curProp);
                        if (CheckCombination(combination, objectArea, walkArea, place.Height, place.MountingHeight, curFloor, curWalkingArea, checkAperture) 
                            && Util.CheckPrefferedPoint(combination, currentSegment))
                        {
                            var newProperties = CopyPropertySegments(properties);
                            double minClearance = 0;
                            // A drain shower without a mural keeps a clearance of 50 when the
                            // segment is split; every other object uses 0.
                            if (combination.SaniType == SaniObjectType.Shower && combination.ShowerType == ShowerTypes.Drain  && combination.MuralType == SaniMuralTypes.No)
                                minClearance = 50;
                            SeparateSegments(newProperties[curIn].FreeSegments[k], objectArea, newProperties[curIn].FreeSegments, minClearance);
                            ObjectCombination objectCombination = combination.Copy(combination.SaniSet);
                            Vector2D v1 = newProperties[curIn].MainFace.Direction * place.AbsoluteWidth;
                            newProperties[curIn].PlacedObjects.Add(new Tuple<Segment2D, SaniObjectType, double>(new Segment2D(objectCombination.PlacePoint, v1), objectCombination.SaniType, maxObjThickness));
                            Point2D p = CutPrevCornerSegment(objectCombination.PlacePoint, newProperties[curIn], maxObjThickness, 601);
                            if (!p.IsNaN())
                                newProperties[curIn].Prev.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(new Segment2D(p, newProperties[curIn].MainSegment.P1), objectCombination.SaniType));
                            p = CutNextCornerSegment(objectCombination.PlacePoint + v1, newProperties[curIn], maxObjThickness, 601);
                            if (!p.IsNaN())
                                newProperties[curIn].Next.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(new Segment2D(newProperties[curIn].Next.MainSegment.P1, p), objectCombination.SaniType));
                            combination.SetPlacePoint(Point2D.NaN);
                            combination.SetSearchPoint(Point2D.NaN);
                            if (objectArea != null)
                                curFloor.Subtract(objectArea);
                            // Called before the wall is removed, so curIndices[1] is still the
                            // next wall whose impact may become the preferred point.
                            SetNextPrefferedPoint(combination, curIndices);
                            // If more candidate points remain, only the used one is dropped, so
                            // the next call tries the next point on the same wall. Otherwise the
                            // wall is dropped and the points are cleared.
                            if (curData.AvailablePoints != null && curData.AvailablePoints.Count > 1)
                                curData.AvailablePoints.RemoveAt(0);
                            else
                            {
                                curIndices.RemoveAt(0);
                                curData.AvailablePoints = null;
                            }
                            return new Tuple<ObjectCombination, List<RoomSegmentProperties>, Area, Area>(objectCombination, newProperties, curFloor,
                                curWalkingArea);
                        }
                    }
                    // After a failed attempt, if more points are left, the first is dropped and
                    // the same free segment is tried again (k--). Otherwise the points are
                    // cleared, so a later segment recomputes them.
                    if (curData.AvailablePoints != null && curData.AvailablePoints.Count > 1)
                    {
                        curData.AvailablePoints.RemoveAt(0);
                        k--;
                    }
                    else
                        curData.AvailablePoints = null;
                }
                if (wallDropped)
                    continue;
                // No free segment of this wall worked: the preferred point is updated, the wall is
                // dropped, and the search goes on with the next wall or with OtherIndices.
                SetNextPrefferedPoint(combination, curIndices);

                curIndices.RemoveAt(0);
                curData.AvailablePoints = null;
                tempDataCount = curIndices.Count;
                if (tempDataCount == 0)
                {
                    if (curData.OtherIndices.Count == 0)
                        return null;
                    curIndices = curData.OtherIndices;
                    tempDataCount = curIndices.Count;
                    i = -1;
                    continue;
                }
                else
                {
                    i--;
                    continue;
                }
            }

            return null;
        }             

        /// <summary>
        /// Moves a set preferred point to an impact on the next wall, curIndices[1], when at least
        /// two walls remain. A WC searches the WC impacts and then also WaterInOut, where a match
        /// replaces the WC one. A shower uses only the Shower impacts when any exist and otherwise
        /// falls through to WaterInOut. All other types use WaterInOut.
        /// </summary>
        private void SetNextPrefferedPoint(ObjectCombination combination, List<int> curIndices)
        {
            if (!combination.PrefferedPoint.IsNaN() && curIndices.Count > 1)
            {
                if (combination.SaniType == SaniObjectType.WC && ImpactsData[ImpactTypes.WC].Count > 0)
                    SetImpactsData(ImpactTypes.WC, combination, curIndices);
                if (combination.SaniType == SaniObjectType.Shower && ImpactsData[ImpactTypes.Shower].Count > 0)
                {
                    SetImpactsData(ImpactTypes.Shower, combination, curIndices);
                    return;
                }
                SetImpactsData(ImpactTypes.WaterInOut, combination, curIndices);
            }
        }

        /// <summary>
        /// Takes the first impact whose wall index (Item1) is the next wall and whose point differs
        /// from the current preferred point. With no match, the preferred point stays as it is. The
        /// caller ensures that curIndices has at least two entries.
        /// </summary>
        private void SetImpactsData(string key, ObjectCombination combination, List<int> curIndices)
        {            
            for (int i = 0; i < ImpactsData[key].Count; i++)
            {
                if (ImpactsData[key][i].Item1 == curIndices[1] && ImpactsData[key][i].Item2 != combination.PrefferedPoint)
                {
                    combination.PrefferedPoint = ImpactsData[key][i].Item2;
                    return;
                }
            }
        }

        /// <summary>
        /// Decides the last argument passed to CheckCombination. It returns true for anything other
        /// than a drain shower. A drain shower returns true only when it sits flush at a wall
        /// corner with an aperture near that corner, on its own wall or on the neighbouring one; a
        /// drain shower placed away from both corners returns false.
        /// </summary>
        private bool NeedCheckApertureCrossing(ObjectCombination combination, double width, double thickness, RoomSegmentProperties curProp)
        {
            if (combination.SaniType != SaniObjectType.Shower) return true;
            if (combination.ShowerType != ShowerTypes.Drain) return true;
            bool startPoint = curProp.MainSegment.P1.Equals(combination.PlacePoint);
            var normal = curProp.MainSegment.GetNormalizedVector();
            // endPoint is true when the far side of the shower, width along the wall direction
            // from the place point, lands on the wall end.
            bool endPoint = curProp.MainSegment.P2.Equals(combination.PlacePoint + width * normal);
            // This is the tolerance for matching the place point or the span end to an aperture
            // end.
            double clearDist = 10;
            if (curProp.HasAperture)
            {
                if (startPoint)
                {
                    Segment2D s1 = new Segment2D(curProp.MainSegment.P1, width * normal);
                    foreach (var app in curProp.Apertures)
                    {
                        if (combination.PlacePoint.Equals(app.Item2.P1, clearDist))
                            return true;
                        // A negative dot product of the vectors from both span ends to an aperture
                        // end means that end lies strictly between them on the wall line. Example:
                        // span (0,0)-(900,0) and aperture end (300,0) give (300,0)·(-600,0) =
                        // -180000 < 0, so the result is true.
                        if (new Vector2D(s1.P1, app.Item2.P1) * new Vector2D(s1.P2, app.Item2.P1) < 0)
                            return true;
                        if (new Vector2D(s1.P1, app.Item2.P2) * new Vector2D(s1.P2, app.Item2.P2) < 0)
                            return true;
                    }
                }
                if (endPoint)
                {
                    Segment2D s1 = new Segment2D(curProp.MainSegment.P2 - width * normal, curProp.MainSegment.P2);
                    foreach (var app in curProp.Apertures)
                    {
                        if (combination.PlacePoint.Equals(app.Item2.P1, clearDist) || s1.P2.Equals(app.Item2.P2, clearDist))
                            return true;
                        if (new Vector2D(s1.P1, app.Item2.P1) * new Vector2D(s1.P2, app.Item2.P1) < 0)
                            return true;
                        if (new Vector2D(s1.P1, app.Item2.P2) * new Vector2D(s1.P2, app.Item2.P2) < 0)
                            return true;
                    }

                }
            }
            // Picks the neighbour across the used corner: the previous wall for startPoint,
            // otherwise the next wall. When neither end matches, the condition below fails anyway.
            var prevProp = startPoint ? curProp.Prev : curProp.Next;
            if (prevProp != null && prevProp.HasAperture && (startPoint || endPoint))
            {
                var normalPrev = prevProp.MainSegment.GetNormalizedVector();
                // Only s1.P2, the shared corner point p, is used below.
                if (endPoint)
                    normalPrev *= -1;
                Point2D p = startPoint ? prevProp.MainSegment.P2 : prevProp.MainSegment.P1;
                Segment2D s1 = new Segment2D(p - thickness * normalPrev, p);
                foreach (var app in prevProp.Apertures)
                {
                    // This is the aperture end nearer the corner: P2 on the previous wall, P1 on
                    // the next wall.
                    Point2D pApp = startPoint ? app.Item2.P2 : app.Item2.P1;
                    var dist = s1.P2.Distance(pApp);
                    // Any aperture end within 400 of the corner needs the check. Beyond that, up
                    // to the thickness, only apertures mounted below 100 or doors need it.
                    // Example: with thickness 900, a door 500 from the corner gives true, while a
                    // window mounted at 900 at the same distance does not.
                    if (dist < 400)
                        return true;
                    if(dist < thickness)
                    {
                        if (app.Item1.MountingHeight < 100) return true;
                        if (app.Item1.OpeningType == Apertures.OpeningType.Door) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Splits the walls the same way as SearchObjectConnectorForStaticObjects and returns them
        /// as (best, other) for m_staticData.
        /// </summary>
        private Tuple<List<int>, List<int>> GetSegmentIndicesForStaticData(
            ObjectCombination combination, List<RoomSegmentProperties> properties)
        {
            List<int> otherIndices = new List<int>();
            List<int> bestIndices = GetBestSegmentsIndex(combination, properties);            
            if (combination.PrefferedPoint.IsNaN() && combination.SaniType != SaniObjectType.BathTub)
            {
                for (int i = 0; i < properties.Count; i++)
                {
                    if (!bestIndices.Contains(i))
                        otherIndices.Add(i);
                }
            }
            return new Tuple<List<int>, List<int>>(bestIndices, otherIndices);
        }
        
        /// <summary>
        /// Sums the sizes for one group of dynamic types, counting only the first combination in
        /// Combinations for each type. The totals are stored under the type of the first matched
        /// combination, with that combination's mounting height. Returns false when no type
        /// matched.
        /// </summary>
        private bool CollectDynamicTypesData(Room room, List<SaniObjectType> objTypes)
        {
            List<DynamicTypesData> data = new List<DynamicTypesData>();
            double elemsWidth = 0;
            double maxElemHeight = 0;
            double wallAreasWidthSum = 0;
            double wallAreasMaxWidth = 0;
            double maxHeight = 0;
            foreach (var objType in objTypes)
            {
                foreach (var comb in Combinations)
                {
                    if (comb.SaniType == objType)
                    {
                        double muralLength, muralThickness;
                        var muralArea = comb.GetMuralArea(room, false, comb.MuralSegmentLength, out muralLength, out muralThickness);
                        DynamicTypesData dt = new DynamicTypesData(comb, muralArea, muralLength, muralThickness);
                        data.Add(dt);
                        // elemsWidth adds the wider of the object and mural bounds for each type.
                        // Example: an object 600 wide with an 800 mural, plus a 500 object with no
                        // mural, gives 1300. wallAreasMaxWidth takes the largest walk-area Height,
                        // and maxHeight the tallest first main object.
                        elemsWidth += Math.Max(dt.ObjectBounds.Width, dt.MuralBounds.Width);
                        maxElemHeight = Math.Max(maxElemHeight, Math.Max(dt.ObjectBounds.Height, dt.MuralBounds.Height));
                        wallAreasWidthSum += dt.WalkAreaBounds.Width;
                        wallAreasMaxWidth = Math.Max(wallAreasMaxWidth, dt.WalkAreaBounds.Height);
                        maxHeight = Math.Max(maxHeight, comb.MainObjects[0].Height);
                        break;
                    }
                }
            }
            if (data.Count == 0) return false;
            var distanceWCBidet = Util.GetDistanceWCBidet(room);
            m_dynamicTypesSizeData.Add(data[0].ObjectCombination.SaniType,
                new DynamicTypesSizeData(data, elemsWidth, maxElemHeight, wallAreasWidthSum, wallAreasMaxWidth, distanceWCBidet)
                {
                    MountingHeight = data[0].MountingHeight,
                    Height = maxHeight
                });
            return true;
        }

        /// <summary>
        /// data.Item1 is the index in DynamicTypes after which placing starts, and Item2 is the
        /// layout to start from. Groups are placed in order, and each success becomes the base for
        /// the next. When a group fails, the search steps back through StepBackDynamicProperties,
        /// except for radiators, where the current layout is returned.
        /// </summary>
        private LayoutData CalculateDynamicLayout(Tuple<int, LayoutData> data)
        {
            if (data == null || data.Item2 == null) return null;
            // Size data is collected once per group and cached across calls; groups already in the
            // dictionary are skipped.
            if (m_dynamicTypesSizeData == null)
                m_dynamicTypesSizeData = new Dictionary<SaniObjectType, DynamicTypesSizeData>();
            // j >= 0 keeps the loop from running when Item1 is below -1.
            for (int j = data.Item1 + 1; j < DynamicTypes.Count && j >= 0; j++)
            {
                var tpList = DynamicTypes[j];
                if (tpList.Count == 0) continue;
                if (m_dynamicTypesSizeData.ContainsKey(tpList[0])) continue;
                CollectDynamicTypesData(Room, tpList);
            }
            LayoutData curLayout = data.Item2;
            for (int i = data.Item1 + 1; i < DynamicTypes.Count && i >= 0; i++)
            {
                var tpList = DynamicTypes[i];
                if (tpList.Count == 0) continue;
                // curLayout can be null after a step back; then all dynamic state is dropped.
                if (curLayout == null)
                {
                    m_dynamicData.Clear();
                    return null;
                }
                LayoutData newLayout = PlaceCombinationNew(Room, curLayout, tpList);
                if (newLayout == null)
                {
                    // The state of all later groups is dropped so they start fresh on top of the
                    // changed layout.
                    if (m_dynamicData.ContainsKey(tpList[0]) && m_dynamicData.Count > 0)
                    {
                        for (int k = i+1; k < DynamicTypes.Count; k++)
                        {
                            var tempList = DynamicTypes[k];
                            if (tempList.Count == 0) continue;
                            if (m_dynamicData.ContainsKey(tempList[0]))
                                m_dynamicData.Remove(tempList[0]);
                                
                        }
                    }
                    // A radiator group that cannot be placed does not reject the layout: murals
                    // are checked and the current layout is returned. The radiator's cursor is
                    // reset, or all state is cleared when it is the first group.
                    if (tpList[0] == SaniObjectType.Radiator)
                    {
                        CheckConnectedMurals(curLayout);
                        if (i == 0)
                            m_dynamicData.Clear();
                        else
                        {
                            if (m_dynamicData.ContainsKey(tpList[0]))
                            {
                                m_dynamicData[tpList[0]].AvailablePoints = null;
                                m_dynamicData[tpList[0]].BestIndices.Clear();
                                m_dynamicData[tpList[0]].OtherIndices.Clear();
                                m_dynamicData[tpList[0]].CurrentSegment = null;
                                m_dynamicData[tpList[0]].CurrentSegmentIndex = -1;
                            }
                        }
                        return curLayout;
                    }

                    // This group's state is removed and the search returns to the index and layout
                    // from StepBackDynamicProperties; i++ then continues with the group after that
                    // index.
                    m_dynamicData.Remove(tpList[0]);
                    data = StepBackDynamicProperties();
                    if (data == null)
                        return null;
                    i = data.Item1;
                    curLayout = data.Item2;
                }
                else
                {
                    // The new layout is stored in this type's entry, and the layout read back from
                    // that entry is the base for the next group.
                    if (m_dynamicData.ContainsKey(tpList[0]))
                        m_dynamicData[tpList[0]].LayoutData = newLayout;
                    curLayout = m_dynamicData[tpList[0]].LayoutData;
                }
            }
            // With no dynamic state left, the layout is accepted only when there are no dynamic
            // types or a wash basin is among the static types.
            if (m_dynamicData.Count == 0)
            {
                if (DynamicTypes.Count == 0 || StaticTypes.Contains(SaniObjectType.WashBasin))
                {
                    CheckConnectedMurals(curLayout);
                    return curLayout;
                }
                else
                    return null;
            }
            CheckConnectedMurals(curLayout);
            return curLayout;
        }
    }
}
