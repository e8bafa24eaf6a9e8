/*
 * Places sanitary objects of one type along the room walls, one accepted position per call, and
 * then places a single furniture object next to them. PlaceCombinationNew takes the first type of
 * the list and makes sure its size data is collected. It resets the shared prototype combinations
 * around a call to SearchObjectsConnectorNew, then puts the earlier combinations in front of the
 * new ones. The search keeps its progress per type in m_dynamicData (candidate segment lists,
 * current segment, remaining place points, queued segments), so repeated calls for the same type
 * resume after the point that produced the previous result. PlaceAdditionalObjects first trims
 * free wall pieces beside objects without murals, then records the first furniture position that
 * passes CheckAreas in HelperObjects.
 */
using MIConvexHull;
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Layouts
{
    /// <summary>
    /// Главен клас за разполагане на обекти в стаята.
    /// </summary>
    public sealed partial class LayoutCalculator
    {
        /// <summary>
        /// Разполага обекти по стените на стаята.
        /// </summary>
        /// <param name="room">Стая.</param>
        /// <returns>Възможни разполагания.</returns>
        private LayoutData PlaceCombinationNew(Room room, LayoutData baseProperties, List<SaniObjectType> objTypes)
        {
            // With no type left to place, the input layout is returned as it is, not as a new
            // LayoutData.
            if (objTypes.Count == 0)
            {
                return baseProperties;
            }
            // The size-data cache is created on first use and then kept across calls, so data
            // collected for a type is reused by every later placement of that type.
            if (m_dynamicTypesSizeData == null)
            {
                m_dynamicTypesSizeData = new Dictionary<SaniObjectType, DynamicTypesSizeData>();
            }
            // Each call handles only objTypes[0]; CollectDynamicTypesData is called only when that
            // type has no cached data yet, and its failure ends the placement with null.
            if (!m_dynamicTypesSizeData.ContainsKey(objTypes[0]) && !CollectDynamicTypesData(room, objTypes))
            {
                return null;
            }
            // CombinationsData holds the prototype combinations that are laid out one after
            // another at each place point; an empty list means nothing of this type can be placed.
            List<DynamicTypesData> dynamicTypesData = m_dynamicTypesSizeData[objTypes[0]].CombinationsData;
            if (dynamicTypesData.Count == 0)
            {
                return null;
            }
            LayoutData baseData = baseProperties;
            // The prototypes are shared between calls and the search sets points on them;
            // resetting before and after the search keeps points from one search out of the next.
            foreach (DynamicTypesData dTypesData in dynamicTypesData)
            {
                ResetCombinationPoints(dTypesData.ObjectCombination);
            }
            Tuple<List<ObjectCombination>, List<RoomSegmentProperties>, Area, Area> objFitting = SearchObjectsConnectorNew(baseData, Room, objTypes[0], -1);
            foreach (DynamicTypesData dTypesData in dynamicTypesData)
            {
                ResetCombinationPoints(dTypesData.ObjectCombination);
            }
            if (objFitting != null)
            {
                // The new combinations are put after the existing ones, so the returned layout
                // lists every placed combination in placement order.
                objFitting.Item1.InsertRange(0, baseData.Combinations);
                return new LayoutData(objFitting.Item1, objFitting.Item2, objFitting.Item3, objFitting.Item4);
            }
            return null;
        }

        /// <summary>
        /// Returns the combinations placed at the first accepted point, together with the segment
        /// data and floor and walking areas that result from them, or null once no candidate
        /// segment is left. Progress is stored in m_dynamicData[saniType] and its lists are
        /// consumed in place, so each call continues where the previous one stopped.
        /// </summary>
        private Tuple<List<ObjectCombination>, List<RoomSegmentProperties>, Area, Area> SearchObjectsConnectorNew(LayoutData layoutData, Room room, SaniObjectType saniType, int maxCount = -1)
        {
            if (!m_dynamicTypesSizeData.ContainsKey(saniType))
            {
                return null;
            }
            List<RoomSegmentProperties> segmentsData = layoutData.SegmentsData;
            Area floorArea = layoutData.FloorArea;
            Area walkingArea = layoutData.WalkingArea;
            double checkWidth = m_dynamicTypesSizeData[saniType].CheckWidth;
            // With several wash basin combinations, the free length required to start a segment is
            // the first combination's object width rather than CheckWidth.
            if (saniType == SaniObjectType.WashBasin && m_dynamicTypesSizeData[saniType].CombinationsData.Count > 1)
            {
                checkWidth = m_dynamicTypesSizeData[saniType].CombinationsData[0].ObjectBounds.Width;
            }
            double walkThickness = m_dynamicTypesSizeData[saniType].WalkThichness;
            double distanceBetweenObjects = m_dynamicTypesSizeData[saniType].DistanceBetweenObjects;
            double mountingHeight = m_dynamicTypesSizeData[saniType].MountingHeight;
            double height = m_dynamicTypesSizeData[saniType].Height;
            HelperDynamicLayoutData helperData;
            List<Tuple<int, Segment2D>> indices;
            int count;
            // Candidate segments are chosen only on the first search for a type; later calls
            // reuse, and remove entries from, the same cached lists.
            if (!m_dynamicData.ContainsKey(saniType))
            {
                // This flag is false only when static types exist and the type is WC or Bidet.
                bool IsBasicTypeFirst = StaticTypes.Count == 0 || saniType != SaniObjectType.WC && saniType != SaniObjectType.Bidet;
                // Item1 holds the best (segment index, free segment) pairs and Item2 the others;
                // radiators use their own selection, whose flag is true for a mounting height
                // above 600.
                Tuple<List<Tuple<int, Segment2D>>, List<Tuple<int, Segment2D>>> mainIndices = saniType == SaniObjectType.Radiator ?
                    GetIndicesForRadiator(segmentsData, checkWidth, mountingHeight > 600) :
                    GetBestSegments(segmentsData, checkWidth, m_dynamicTypesSizeData[saniType].MaxThickness, walkThickness, IsBasicTypeFirst);
                m_dynamicData.Add(saniType, new HelperDynamicLayoutData(saniType, mainIndices.Item1, mainIndices.Item2));
            }
            helperData = m_dynamicData[saniType];
            // The best pairs are used first; the other pairs are used only when no best pair
            // exists or after the best ones run out.
            indices = helperData.BestIndices.Count > 0 ? helperData.BestIndices : helperData.OtherIndices;
            // For radiators with best segments the fallback list is emptied, so a radiator search
            // never moves on to the other segments.
            if (saniType == SaniObjectType.Radiator && helperData.BestIndices.Count > 0)
            {
                helperData.OtherIndices.Clear();
            }
            count = indices.Count;
            if (indices.Count == 0)
            {
                return null;
            }
            // The loop always reads indices[0]; when the head entry is used up it is removed and i
            // is stepped back, so i stays at 0 and the loop runs until the list is empty, while
            // switching to OtherIndices sets i to -1 to restart at 0.
            for (int i = 0; i < count; i++)
            {
                int segmentIndex = indices[0].Item1;
                RoomSegmentProperties segmentData = segmentsData[segmentIndex];
                Segment2D mainSegment = segmentData.MainSegment;
                Segment2D freeSegment = indices[0].Item2;
                List<PointsData> availablePlacePoints;
                Segment2D prevSegment;
                Vector2D vectorPrevSegment;
                List<DynamicTypesData> dTypesData;
                double mSegmentLength;
                int pCount;
                if (m_dynamicData[saniType].CurrentSegment == null)
                {
                    // Skipping does not remove the entry, so the next pass reads the same head
                    // entry again; only i advances, and after count such passes the method returns
                    // null.
                    if (freeSegment.Length < checkWidth)
                    {
                        continue;
                    }
                    // IndexOf gives -1 when the free segment is not among the segment's
                    // FreeSegments; the index is later clamped and advanced as objects split the
                    // free pieces.
                    m_dynamicData[saniType].CurrentSegmentIndex = segmentData.FreeSegments.IndexOf(freeSegment);
                    // A radiator gets one place point at the middle of the free segment, directed
                    // along it, with both point flags set.
                    if (saniType == SaniObjectType.Radiator)
                    {
                        Vector2D normSegment = freeSegment.Vector;
                        List<PointsData> points = new List<PointsData>();
                        if (m_dynamicData[saniType].CurrentSegmentIndex == -1)
                        {
                            points.Add(new PointsData(Point2D.GetMiddlePoint(freeSegment.P1, freeSegment.P2), normSegment, true, true));
                        }
                        else
                        {
                            points.Add(new PointsData(Point2D.GetMiddlePoint(freeSegment.P1, freeSegment.P2), normSegment, true, true));
                        }
                        m_dynamicData[saniType].AvailablePoints = points;
                        m_dynamicData[saniType].CurrentSegment = freeSegment;
                    }
                    else
                    {
                        // Other types get their points from FillDynamicPoints; the code below
                        // reads them from AvailablePoints and CurrentSegment of
                        // m_dynamicData[saniType].
                        FillDynamicPoints(segmentData, freeSegment, saniType);
                    }
                }
                else
                {
                    // On resume, a WC's current segment is matched to the free pieces, which
                    // earlier placements may have changed: a piece with the same start (tolerance
                    // 1) gives its end, otherwise a piece with the same end gives its start. For
                    // example, current (0,0)-(2000,0) and free piece (0,0)-(1200,0) give current
                    // (0,0)-(1200,0).
                    if (saniType == SaniObjectType.WC)
                    {
                        foreach (Segment2D fSegment in segmentData.FreeSegments)
                        {
                            if (fSegment.P1.Equals(m_dynamicData[saniType].CurrentSegment.P1, 1))
                            {
                                if (fSegment.P2.Equals(m_dynamicData[saniType].CurrentSegment.P2, 1))
                                {
                                    break;
                                }
                                m_dynamicData[saniType].CurrentSegment.P2 = fSegment.P2;
                                break;
                            }
                            if (fSegment.P2.Equals(m_dynamicData[saniType].CurrentSegment.P2, 1))
                            {
                                m_dynamicData[saniType].CurrentSegment.P1 = fSegment.P1;
                                break;
                            }
                        }
                    }
                }
                availablePlacePoints = m_dynamicData[saniType].AvailablePoints;
                // When the points are used up, the next queued segment and its points are taken;
                // with no queued segment the head entry is dropped and the loop goes on with the
                // next entry or the other list.
                if (availablePlacePoints == null || availablePlacePoints.Count == 0)
                {
                    if (m_dynamicData[saniType].AvailableSegments != null && m_dynamicData[saniType].AvailableSegments.Count > 0)
                    {
                        (Segment2D, List<PointsData>) nextSegment = m_dynamicData[saniType].AvailableSegments[0];
                        m_dynamicData[saniType].AvailablePoints = nextSegment.Item2;
                        availablePlacePoints = nextSegment.Item2;
                        m_dynamicData[saniType].CurrentSegment = nextSegment.Item1;
                        m_dynamicData[saniType].AvailableSegments.RemoveAt(0);
                    }
                    else
                    {
                        m_dynamicData[saniType].CurrentSegment = null;
                        indices.RemoveAt(0);
                        count = indices.Count;
                        if (count == 0)
                        {
                            if (helperData.OtherIndices.Count == 0)
                            {
                                return null;
                            }
                            indices = helperData.OtherIndices;
                            count = indices.Count;
                            // Set to -1 so that the loop increment starts the other list at 0.
                            i = -1;
                            continue;
                        }
                        i--;
                        continue;
                    }
                }
                // The current segment's unit vector is the wall direction used to rotate the
                // object areas and to tell on which side objects are stacked.
                prevSegment = m_dynamicData[saniType].CurrentSegment;
                vectorPrevSegment = prevSegment.Vector;
                vectorPrevSegment.Normalize();
                dTypesData = m_dynamicTypesSizeData[saniType].CombinationsData;
                mSegmentLength = prevSegment.Length;
                pCount = availablePlacePoints.Count;
                // Each pass takes availablePlacePoints[0] and removes it afterwards; j is stepped
                // back with the removal, so the loop ends when the list is empty or a result is
                // returned.
                for (int j = 0; j < pCount && j >= 0; j++)
                {
                    PointsData pointsData = availablePlacePoints[0];
                    bool isCenter = pointsData.IsCenter;
                    Point2D ptCurrent = pointsData.Point;
                    Vector2D vAvailable = pointsData.Direction;
                    // A negative dot product means the point's direction runs against the wall
                    // direction; pp2 is then P1, the end the objects are stacked toward, otherwise
                    // P2.
                    bool isVectorSimilar = vAvailable * vectorPrevSegment < 0;
                    // Each point works on fresh segment data and area clones, so a rejected point
                    // leaves the caller's layout data as it was.
                    List<RoomSegmentProperties> newPropertiesSegments = CopyPropertySegments(segmentsData);
                    Area tmpFloorArea = floorArea.Clone();
                    Area tmpWalkingArea = walkingArea.Clone();
                    Point2D pp2 = isVectorSimilar ? prevSegment.P1 : prevSegment.P2;
                    Point2D pointMiddle = saniType == SaniObjectType.Radiator ? ptCurrent : Point2D.GetMiddlePoint(ptCurrent, pp2);
                    if (saniType != SaniObjectType.Radiator)
                    {
                        // For non-radiators the usable length is the run from the point to pp2,
                        // not the whole segment.
                        mSegmentLength = ptCurrent.Distance(pp2);
                    }
                    // A center point shifts the first object by half the leftover length: with a
                    // run of 2000 and a check width of 800 the shift is 600 along vAvailable.
                    Vector2D vectorMove = isCenter ? (mSegmentLength - checkWidth) / 2 * vAvailable : Vector2D.Zero;
                    List<ObjectCombination> newCombinations = new List<ObjectCombination>();
                    Point2D pointOld = ptCurrent;
                    // A working copy of the free segment, adjusted after each placed combination
                    // so that later ones see the remaining free piece.
                    Segment2D _freeSegment = new Segment2D(freeSegment.P1, freeSegment.P2);
                    // The combinations are laid out in list order along vAvailable; after each one
                    // ptCurrent moves to pointOld, the start for the next.
                    for (int k = 0; k < dTypesData.Count; k++)
                    {
                        DynamicTypesData data = dTypesData[k];
                        ObjectCombination objCombination = data.ObjectCombination;
                        Point2D placePoint = ptCurrent;
                        Rectangle2D tmpWalkingRectangle = data.WalkAreaBounds;
                        Rectangle2D tmpMural = data.MuralBounds;
                        Rectangle2D tmpObject = data.ObjectBounds;
                        if (k == 0)
                        {
                            // A single centered combination is placed so that its width is
                            // centered on pointMiddle, and pointOld moves past its wider outline.
                            if (isCenter && dTypesData.Count == 1)
                            {
                                placePoint = pointMiddle - vectorPrevSegment * (tmpObject.Width / 2);
                                pointOld = pointOld + Math.Max(tmpMural.Width, tmpObject.Width) * vAvailable;
                            }
                            else
                            {
                                // For combinations without a mural, the object is pushed away from
                                // the point by the part of its walking rectangle outside the
                                // object. With MinX -150, walking width 1100 and object width 800
                                // the shift is 1100 - 150 - 800 = 150 when stacking against the
                                // wall direction, and |MinX| = 150 otherwise.
                                double backMural = objCombination.MuralType == SaniMuralTypes.No ? (isVectorSimilar ? tmpWalkingRectangle.Width - Math.Abs(tmpWalkingRectangle.MinX) - tmpObject.Width : Math.Abs(tmpWalkingRectangle.MinX)) : 0.0;
                                if (objCombination.BaseGroup != null && backMural > 0)
                                {
                                    // Only at an end of the main wall segment, the shift is
                                    // dropped when a base group mural whose width along the wall,
                                    // Width at 0° or 180° and Thickness at 90° or 270°, is within
                                    // 10 of the group width; murals at other angles are skipped.
                                    if (placePoint.Equals(mainSegment.P1, 1) || placePoint.Equals(mainSegment.P2, 1))
                                    {
                                        double checkMuralWidth = objCombination.BaseGroup.Width;
                                        foreach (Architect.Murals.Mural base_mural in objCombination.BaseGroup.Murals)
                                        {
                                            double angleZ = Math.Abs(base_mural.GlobalConnector.RotationZ);
                                            angleZ %= 360;
                                            double base_mural_witdh = 0;
                                            if (angleZ < 1 || Math.Abs(angleZ - 180) < 1)
                                            {
                                                base_mural_witdh = base_mural.Width;
                                            }
                                            else if (Math.Abs(angleZ - 90) < 1 || Math.Abs(angleZ - 270) < 1)
                                            {
                                                base_mural_witdh = base_mural.Thickness;
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                            if (Math.Abs(base_mural_witdh - checkMuralWidth) < 10)
                                            {
                                                backMural = 0.0;
                                                break;
                                            }
                                        }
                                    }
                                }
                                placePoint = placePoint + backMural * vAvailable + vectorMove;
                                // Against the wall direction the place point lies at the far side
                                // of the object, so it is moved by the wider of mural and object,
                                // and the next object starts there; otherwise the next start is
                                // that same distance ahead.
                                if (isVectorSimilar)
                                {
                                    placePoint = placePoint + Math.Max(tmpMural.Width, tmpObject.Width) * vAvailable;
                                    pointOld = placePoint;
                                }
                                else
                                {
                                    pointOld = placePoint + Math.Max(tmpMural.Width, tmpObject.Width) * vAvailable;
                                }
                            }
                        }
                        else
                        {
                            // Later combinations keep distanceBetweenObjects from the previous one
                            // only when they have no mural.
                            double combsObjectDist = objCombination.MuralType == SaniMuralTypes.No ? distanceBetweenObjects : 0.0;
                            placePoint = placePoint + combsObjectDist * vAvailable;
                            if (isVectorSimilar)
                            {
                                placePoint = placePoint + Math.Max(tmpMural.Width, tmpObject.Width) * vAvailable;
                                pointOld = placePoint;
                            }
                            else
                            {
                                pointOld = placePoint + Math.Max(tmpMural.Width, tmpObject.Width) * vAvailable;
                            }
                        }

                        // The prototype's corner angle is set to 0 before copying, so the placed
                        // copy starts with a corner angle of 0.
                        objCombination.CornerAngle = 0;
                        ObjectCombination newObjCombination = objCombination.Copy(objCombination.SaniSet);
                        newObjCombination.SetPlacePoint(placePoint);
                        // Against the wall direction the main object distance is measured from the
                        // other side: a back mural width of 1200, an object width of 800 and a
                        // distance of 100 give 300.
                        if (!double.IsNaN(newObjCombination.MainObjectDistanceX) & isVectorSimilar)
                        {
                            newObjCombination.MainObjectDistanceX = newObjCombination.BackMuralWidth - newObjCombination.SizeData.MaxObjectsWidth - newObjCombination.MainObjectDistanceX;
                        }
                        newObjCombination.SetSearchPoint(freeSegment.Center);
                        ptCurrent = pointOld;

                        // The copy carries the points, so the prototype is reset for the next
                        // point or call.
                        ResetCombinationPoints(objCombination);

                        Vector2D vCurrent = vectorPrevSegment;
                        // The object and walking rectangles are rotated by this angle to the wall
                        // direction and then moved to the place point.
                        double fAngle = -Vector2D.OrtX.GetAngle(vCurrent);
                        double backspaceFree = 0.0;
                        // For the second combination without a mural the object area is widened by
                        // distanceBetweenObjects - 10, at least 0, so that 150 adds 140; the extra
                        // goes on the front side unless stacking against the wall direction.
                        if (k == 1 && objCombination.MuralType == SaniMuralTypes.No)
                        {
                            backspaceFree = Math.Max(distanceBetweenObjects - 10, 0);
                        }
                        double addedAtFront = backspaceFree > 0.0 && !isVectorSimilar ? backspaceFree : 0.0;
                        Rectangle2D rectObject = new Rectangle2D(data.ObjectBounds.X - addedAtFront, data.ObjectBounds.Y, data.ObjectBounds.Width + backspaceFree, data.ObjectBounds.Height);
                        // Wash basin areas are made 200 deeper than their bounds before checking.
                        if (saniType == SaniObjectType.WashBasin)
                        {
                            rectObject.Height += 200;
                        }
                        Area areaObject = new Area(rectObject);
                        areaObject.Transform(AffineTransform.GetRotateInstance(fAngle));
                        areaObject.Transform(AffineTransform.GetTranslateInstance(placePoint.X, placePoint.Y));
                        Area areaWalking = new Area(data.WalkAreaBounds);
                        areaWalking.Transform(AffineTransform.GetRotateInstance(fAngle));
                        areaWalking.Transform(AffineTransform.GetTranslateInstance(placePoint.X, placePoint.Y));
                        newObjCombination.Connector = new DefaultConnector();
                        // The mural height is used when it is set and at least 1; otherwise the
                        // combination's size-data height is used.
                        double finalObjectHeight = double.IsNaN(data.MuralHeight) || data.MuralHeight < 1 ? newObjCombination.SizeData.Height : data.MuralHeight;
                        // A combination is kept only when both CheckCombination with the temporary
                        // areas and the preferred-point check pass.
                        if (CheckCombination(newObjCombination, areaObject, areaWalking, finalObjectHeight, data.MountingHeight, tmpFloorArea, tmpWalkingArea, true))
                            if (Util.CheckPrefferedPoint(newObjCombination, prevSegment))
                            {
                                newObjCombination.SetPlacePoint(placePoint);
                                newCombinations.Add(newObjCombination);
                                // The tracked free-piece index is clamped to the last existing
                                // piece before the object's area is cut out of the free pieces.
                                if (newPropertiesSegments[segmentIndex].FreeSegments.Count <= m_dynamicData[saniType].CurrentSegmentIndex)
                                {
                                    m_dynamicData[saniType].CurrentSegmentIndex = newPropertiesSegments[segmentIndex].FreeSegments.Count - 1;
                                }
                                SeparateSegments(_freeSegment, areaObject, newPropertiesSegments[segmentIndex].FreeSegments, 0);

                                // For sequences, the working free segment takes the end of the
                                // piece that shares its start when stacking against the wall
                                // direction, and otherwise the start of the piece that shares its
                                // end.
                                if (dTypesData.Count > 1)
                                {
                                    foreach (Segment2D fSegment in newPropertiesSegments[segmentIndex].FreeSegments)
                                    {
                                        if (isVectorSimilar)
                                        {
                                            if (!fSegment.P1.Equals(_freeSegment.P1, 1))
                                            {
                                                continue;
                                            }
                                            _freeSegment.P2 = fSegment.P2;
                                            break;
                                        }
                                        if (fSegment.P2.Equals(_freeSegment.P2, 1))
                                        {
                                            _freeSegment.P1 = fSegment.P1;
                                            break;
                                        }
                                    }
                                }
                                // When a following free piece exists, the tracked index moves on
                                // if that piece's matching end is closer to pointOld than the
                                // current one's, then it is clamped again.
                                if (dTypesData.Count > 1 && newPropertiesSegments[segmentIndex].FreeSegments.Count > m_dynamicData[saniType].CurrentSegmentIndex + 1)
                                {
                                    Segment2D currentSeg = newPropertiesSegments[segmentIndex].FreeSegments[m_dynamicData[saniType].CurrentSegmentIndex];
                                    Segment2D nextSeg = newPropertiesSegments[segmentIndex].FreeSegments[m_dynamicData[saniType].CurrentSegmentIndex + 1];
                                    if (isVectorSimilar)
                                    {
                                        double dCurrent = currentSeg.P2.Distance(pointOld);
                                        if (nextSeg.P2.Distance(pointOld) < dCurrent)
                                        {
                                            m_dynamicData[saniType].CurrentSegmentIndex += 1;
                                        }
                                    }
                                    else
                                    {
                                        double dCurrent = currentSeg.P1.Distance(pointOld);
                                        if (nextSeg.P1.Distance(pointOld) < dCurrent)
                                        {
                                            m_dynamicData[saniType].CurrentSegmentIndex += 1;
                                        }
                                    }

                                    if (newPropertiesSegments[segmentIndex].FreeSegments.Count <= m_dynamicData[saniType].CurrentSegmentIndex)
                                    {
                                        m_dynamicData[saniType].CurrentSegmentIndex = newPropertiesSegments[segmentIndex].FreeSegments.Count - 1;
                                    }
                                }

                                Vector2D vecMove = vectorPrevSegment * Math.Max(tmpObject.Width, tmpMural.Width);
                                // The placed object is recorded as a segment from its place point
                                // along the wall, as long as its wider outline, with its type and
                                // object depth.
                                newPropertiesSegments[segmentIndex].PlacedObjects.Add(new Tuple<Segment2D, SaniObjectType, double>(new Segment2D(newObjCombination.PlacePoint, vecMove), newObjCombination.SaniType, tmpObject.Height));
                                // Corner cuts use MaxThickness as depth and 300 as check length by
                                // default.
                                double wDistance = m_dynamicTypesSizeData[saniType].MaxThickness;
                                double wFCCheck = 300;
                                double wNCCheck = 300;
                                // For a WC between two neighbour segments without static types,
                                // the first wash basin combination is checked: if its main object
                                // is wider than the WC's distance to a segment end, that side's
                                // check length becomes the distance + 100 and the depth becomes
                                // the walk thickness. A WC 500 from P1 and a 600 wide basin give
                                // 600.
                                if (saniType == SaniObjectType.WC && StaticTypes.Count == 0 && newPropertiesSegments[segmentIndex].Prev != null && newPropertiesSegments[segmentIndex].Next != null)
                                {
                                    double minWChecked = newPropertiesSegments[segmentIndex].Prev != null ? newObjCombination.PlacePoint.Distance(newPropertiesSegments[segmentIndex].MainSegment.P1) : -1;
                                    double minWChecked2 = newPropertiesSegments[segmentIndex].Next != null ? (newObjCombination.PlacePoint + vecMove).Distance(newPropertiesSegments[segmentIndex].MainSegment.P2) : -1;
                                    foreach (ObjectCombination objComb in Combinations)
                                    {
                                        if (objComb.SaniType == SaniObjectType.WashBasin)
                                        {
                                            if (objComb.MainObjects.Count > 0)
                                            {
                                                if (objComb.MainObjects[0].Width > minWChecked && minWChecked > 0)
                                                {
                                                    wFCCheck = minWChecked + 100;
                                                    wDistance = m_dynamicTypesSizeData[saniType].WalkThichness;
                                                }
                                                if (objComb.MainObjects[0].Width > minWChecked2 && minWChecked2 > 0)
                                                {
                                                    wNCCheck = minWChecked2 + 100;
                                                    wDistance = m_dynamicTypesSizeData[saniType].WalkThichness;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                }
                                // Corner segments are reserved on the neighbour walls for
                                // non-radiators, with WC and wash basins always using the walk
                                // thickness; a NaN point means no cut on that side.
                                if (saniType != SaniObjectType.Radiator)
                                {
                                    if (saniType == SaniObjectType.WC || saniType == SaniObjectType.WashBasin)
                                    {
                                        wDistance = m_dynamicTypesSizeData[saniType].WalkThichness;
                                    }
                                    Point2D point = CutPrevCornerSegment(newObjCombination.PlacePoint, newPropertiesSegments[segmentIndex], wDistance, wFCCheck);
                                    if (!point.IsNaN())
                                    {
                                        newPropertiesSegments[segmentIndex].Prev.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(new Segment2D(point, newPropertiesSegments[segmentIndex].MainSegment.P1), newObjCombination.SaniType));
                                    }
                                    point = CutNextCornerSegment(newObjCombination.PlacePoint + vecMove, newPropertiesSegments[segmentIndex], wDistance, wNCCheck);
                                    if (!point.IsNaN())
                                    {
                                        newPropertiesSegments[segmentIndex].Next.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(new Segment2D(newPropertiesSegments[segmentIndex].Next.MainSegment.P1, point), newObjCombination.SaniType));
                                    }

                                    if (areaObject != null)
                                    {
                                        // The object's footprint is taken out of the temporary
                                        // floor area; radiators leave the floor area unchanged.
                                        tmpFloorArea.Subtract(areaObject);
                                    }
                                }
                            }
                    }
                    // The point is consumed whether or not any combination was placed.
                    availablePlacePoints.RemoveAt(0);
                    pCount = availablePlacePoints.Count;
                    j--;
                    if (newCombinations.Count > 0)
                    {
                        // A result is rejected only when a multi-combination sequence starts with
                        // a WC prototype but the first placed combination is not a WC.
                        if (dTypesData.Count <= 1 || (dTypesData[0].ObjectCombination.SaniType != SaniObjectType.WC || newCombinations[0].SaniType == SaniObjectType.WC))
                        {
                            // Non-main points are dropped up to the next main point, so the next
                            // call starts there.
                            for (int l = 0; l < pCount; l--, l++)
                            {
                                if (availablePlacePoints[0].IsMainPoint)
                                {
                                    break;
                                }
                                availablePlacePoints.RemoveAt(0);
                                pCount = availablePlacePoints.Count;
                            }
                            // With no point left, the state moves to the next queued segment or
                            // drops the head entry, so the next call resumes at the right place.
                            if (pCount == 0)
                            {
                                if (m_dynamicData[saniType].AvailableSegments != null && m_dynamicData[saniType].AvailableSegments.Count > 0)
                                {
                                    (Segment2D, List<PointsData>) nextSegment2 = m_dynamicData[saniType].AvailableSegments[0];
                                    m_dynamicData[saniType].AvailablePoints = nextSegment2.Item2;
                                    m_dynamicData[saniType].CurrentSegment = nextSegment2.Item1;
                                    m_dynamicData[saniType].AvailableSegments.RemoveAt(0);
                                }
                                else
                                {
                                    m_dynamicData[saniType].CurrentSegment = null;
                                    m_dynamicData[saniType].AvailablePoints = null;
                                    indices.RemoveAt(0);
                                }
                            }
                            // Only combinations that passed the checks are returned, with the
                            // segment data and areas changed by them.
                            return new Tuple<List<ObjectCombination>, List<RoomSegmentProperties>, Area, Area>(newCombinations, newPropertiesSegments, tmpFloorArea, tmpWalkingArea);
                        }
                    }
                }
                // No point of this segment gave a result: the state is cleared, the head entry is
                // dropped, and the search goes on with the next entry or the other list.
                m_dynamicData[saniType].AvailablePoints = null;
                m_dynamicData[saniType].CurrentSegment = null;
                indices.RemoveAt(0);
                count = indices.Count;
                if (count == 0)
                {
                    if (helperData.OtherIndices.Count == 0)
                    {
                        return null;
                    }
                    indices = helperData.OtherIndices;
                    count = indices.Count;
                    i = -1;
                }
                else
                {
                    i--;
                }
            }
            return null;
        }

        /// <summary>
        /// Places the furniture object at the first position that passes CheckAreas and adds it to
        /// layoutData.HelperObjects. The free pieces of layoutData's segments are trimmed in place
        /// beforehand.
        /// </summary>
        private void PlaceAdditionalObjects(LayoutData layoutData, Room room)
        {
            if (layoutData == null || Instance.Furniture == null)
            {
                return;
            }

            List<RoomSegmentProperties> segmentsData = layoutData.SegmentsData;
            Area floorArea = layoutData.FloorArea;
            Area walkingArea = layoutData.WalkingArea;

            // Types whose combinations have no mural; only their placed objects get the flank
            // trimming below.
            List<SaniObjectType> optimizedTypes = new List<SaniObjectType>();
            foreach (ObjectCombination objCombination in layoutData.Combinations)
            {
                if (objCombination.MuralType == SaniMuralTypes.No)
                {
                    optimizedTypes.Add(objCombination.SaniType);
                }
            }
            // A free piece that ends where such an object starts is shortened at its end by the
            // type's flank value, and one that starts where it ends is shortened at its start.
            // With free (0,0)-(1000,0), an object starting at (1000,0) and a flank of 200 the
            // piece becomes (0,0)-(800,0); with a flank of 1200 it would reverse and is removed
            // instead.
            foreach (RoomSegmentProperties propydea in layoutData.SegmentsData)
            {
                if (propydea.PlacedObjects.Count != 0)
                {
                    Vector2D mainVector = propydea.MainSegment.GetNormalizedVector();
                    foreach (Tuple<Segment2D, SaniObjectType, double> placKarta in propydea.PlacedObjects)
                    {
                        if (optimizedTypes.Contains(placKarta.Item2))
                        {
                            double walkFlankValue = ObjectCombination.GetWalkFlankValue(placKarta.Item2);
                            // The pieces are walked backwards so that RemoveAt does not shift
                            // pieces not yet visited.
                            for (int i = propydea.FreeSegments.Count - 1; i >= 0; i--)
                            {
                                Segment2D sageKarta = propydea.FreeSegments[i];
                                if (placKarta.Item1.P1.Equals(sageKarta.P2, 1))
                                {
                                    Point2D movedP1 = sageKarta.P2 - walkFlankValue * mainVector;
                                    if (new Vector2D(sageKarta.P1, movedP1) * mainVector > 0)
                                    {
                                        sageKarta.P2 = movedP1;
                                    }
                                    else
                                    {
                                        propydea.FreeSegments.RemoveAt(i);
                                    }
                                }
                                else if (placKarta.Item1.P2.Equals(sageKarta.P1, 1))
                                {
                                    Point2D movedP2 = sageKarta.P1 + walkFlankValue * mainVector;
                                    if (new Vector2D(movedP2, sageKarta.P2) * mainVector > 0)
                                    {
                                        sageKarta.P1 = movedP2;
                                    }
                                    else
                                    {
                                        propydea.FreeSegments.RemoveAt(i);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // checkWidth is the free length needed; checkWidth2 is the walking depth, the width
            // capped to 400 above 800 plus the thickness. A width of 1000 and a thickness of 450
            // give 850, and a width of 600 gives 1050.
            RoomObject roomObject = new RoomObject(Furniture, true);
            double checkWidth = roomObject.Width;
            double checkWidth2 = roomObject.Width;
            if (checkWidth2 > 800)
            {
                checkWidth2 = 400;
            }
            checkWidth2 += roomObject.Thickness;
            double checkHeight = roomObject.Height;
            double mountingHeight = roomObject.GetDefaultMountingHeight();
            Tuple<List<Tuple<int, Segment2D>>, List<Tuple<int, Segment2D>>> Indices = GetSegmentsForFurniture(segmentsData, checkWidth, checkWidth2);
            // The first candidate list is preferred; the second is used when the first is empty or
            // used up.
            List<Tuple<int, Segment2D>> indices = Indices.Item1.Count > 0 ? Indices.Item1 : Indices.Item2;
            int count = indices.Count;
            if (indices.Count == 0)
            {
                return;
            }
            // A null prevSegment means no segment is in progress, so a new one is taken from the
            // head entry.
            Segment2D prevSegment = null;
            for (int i = 0; i < count; i++)
            {
                // The point list is rebuilt on each pass; a new segment gets one point at its P1,
                // directed along the main segment, with both flags set.
                List<(Point2D, Vector2D, bool, bool)> availablePlacePoints = new List<(Point2D, Vector2D, bool, bool)>();
                int segmentIndex = indices[0].Item1;
                RoomSegmentProperties segmentData = segmentsData[segmentIndex];
                Vector2D mainVector = segmentData.MainSegment.Vector;
                Segment2D freeSegment = indices[0].Item2;
                if (prevSegment == null)
                {
                    if (freeSegment.Length < checkWidth)
                    {
                        // As in the sanitary search, the short head entry is not removed, so only
                        // i advances.
                        continue;
                    }
                    segmentData.FreeSegments.IndexOf(freeSegment);
                    prevSegment = freeSegment;
                    availablePlacePoints.Add((freeSegment.P1, mainVector, true, true));
                }
                List<(Point2D, Vector2D, bool, bool)> points = availablePlacePoints;
                if (points == null || points.Count == 0)
                {
                    prevSegment = null;
                    indices.RemoveAt(0);
                    count = indices.Count;
                    if (count == 0)
                    {
                        if (Indices.Item2.Count == 0)
                        {
                            return;
                        }
                        indices = Indices.Item2;
                        count = indices.Count;
                        i = -1;
                    }
                    else
                    {
                        i--;
                    }
                    continue;
                }
                // The chosen free segment's unit vector gives the wall direction for rotating the
                // object and walking areas.
                Segment2D segment = prevSegment;
                Vector2D vectorCurrent = segment.Vector;
                vectorCurrent.Normalize();
                double segmentLength = segment.Length;
                int pCount = points.Count;
                for (int j = 0; j < pCount && j >= 0; j++)
                {
                    bool isCenter = points[0].Item3;
                    Point2D ptCurrent = points[0].Item1;
                    Vector2D vAvailable = points[0].Item2;
                    // The direction test and the segment end used for the middle point follow the
                    // same rule as in the sanitary search.
                    bool isVectorSimilar = vAvailable * vectorCurrent < 0;
                    Area floorAreaOri = floorArea.Clone();
                    Area wAreaOri = walkingArea.Clone();
                    Point2D ptCurrentCenter = isVectorSimilar ? segment.P1 : segment.P2;
                    Point2D pointMiddle = Point2D.GetMiddlePoint(ptCurrent, ptCurrentCenter);
                    segmentLength = ptCurrent.Distance(ptCurrentCenter);
                    Vector2D vectorMove = !isCenter ? Vector2D.Zero : (segmentLength - checkWidth) / 2 * vAvailable;

                    Segment2D _freeSegment = new Segment2D(freeSegment.P1, freeSegment.P2);
                    Point2D placePoint = ptCurrent;
                    // The walking rectangle reaches 10 past each side of the object and
                    // checkWidth2 deep.
                    Rectangle2D tmpWalkingRectangle = new Rectangle2D(-10, 0, checkWidth + 20, checkWidth2);
                    Rectangle2D tmpObject = new Rectangle2D(0, 0, roomObject.Width, roomObject.Thickness);
                    // A center point places the object so that its width is centered between the
                    // point and the segment end.
                    if (isCenter)
                    {
                        placePoint = pointMiddle - vectorCurrent * (tmpObject.Width / 2);
                    }

                    Vector2D vAvailable2 = vectorCurrent;
                    double fAngle = -Vector2D.OrtX.GetAngle(vAvailable2);
                    Area area = new Area(new Rectangle2D(tmpObject.X, tmpObject.Y, tmpObject.Width, tmpObject.Height));
                    area.Transform(AffineTransform.GetRotateInstance(fAngle));
                    area.Transform(AffineTransform.GetTranslateInstance(placePoint.X, placePoint.Y));
                    Area areaObject = new Area(tmpWalkingRectangle);
                    areaObject.Transform(AffineTransform.GetRotateInstance(fAngle));
                    areaObject.Transform(AffineTransform.GetTranslateInstance(placePoint.X, placePoint.Y));
                    double finalObjectHeight = roomObject.Height;
                    // The first position that passes is recorded as (object, place point, middle
                    // point) and the method returns, so at most one furniture object is placed.
                    if (CheckAreas(area, areaObject, finalObjectHeight, mountingHeight, floorAreaOri, areaObject))
                    {
                        layoutData.HelperObjects.Add((roomObject, placePoint, pointMiddle));
                        return;
                    }

                    // A failed point is dropped, together with any non-main points up to the next
                    // main point.
                    points.RemoveAt(0);
                    pCount = points.Count;
                    j--;
                    for (int k = 0; k < pCount; k--, k++)
                    {
                        if (points[0].Item4)
                        {
                            break;
                        }
                        points.RemoveAt(0);
                        pCount = points.Count;
                    }
                }
                // The segment is done: the head entry is dropped and the search moves to the next
                // entry, or to the second list when the first is empty.
                availablePlacePoints = null;
                prevSegment = null;
                indices.RemoveAt(0);
                count = indices.Count;
                if (count == 0)
                {
                    if (Indices.Item2.Count == 0)
                    {
                        return;
                    }
                    indices = Indices.Item2;
                    count = indices.Count;
                    i = -1;
                }
                else
                {
                    i--;
                }
            }
        }
    }
}
