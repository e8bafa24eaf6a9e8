/*
 * Extends the back-side murals of placed sanitary objects along their wall segment, then evens out
 * mural thicknesses where murals meet. CheckConnectedMurals is the entry point. For each object
 * type it looks up the combination and the room segment that owns it, then calls ExtendMural,
 * running CheckConnectedMuralsThickness after the wash basin and before the other types.
 * ExtendMural moves the endpoints of the object's segment inside the segment's PlacedObjects list
 * and writes the new width and place point back into the shared ObjectCombination. The
 * dynamic-point helpers at the end build, for each object type, the usable sub-segments and points
 * stored in m_dynamicData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIConvexHull;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom2D;

namespace Priteza.Datamodel.Architect.Layouts
{
    public sealed partial class LayoutCalculator
    {
        #region [ ExtendMural  ] 
        /// <summary>
        /// Stretches the object's back mural toward the ends of its main segment. It first tries
        /// the wall ends, when the neighbouring wall can carry the mural, and then, except for
        /// showers, an adjacent corner piece or placed object of another mural type. Each accepted
        /// extension rewrites the placed segment in place and recomputes BackMuralWidth from its
        /// new length.
        /// </summary>
        private static void ExtendMural(LayoutData layoutData, RoomSegmentProperties curProp, ObjectCombination combination)
        {
            // Only back-side murals are stretched; bottom murals are left as placed.
            if (combination.MuralType != SaniMuralTypes.BackSide)
                return;

            // Only the first placed object of the combination's type on this segment is
            // considered.
            Tuple<Segment2D, SaniObjectType, double> placedObject = null;
            foreach (var objData in curProp.PlacedObjects)
            {
                if (objData.Item2 == combination.SaniType)
                {
                    placedObject = objData;
                    break;
                }
            }

            if (placedObject == null)
                return;

            // A shower's offset stays 0 unless the start extension below records how far its mural
            // start moved.
            if (combination.SaniType == SaniObjectType.Shower)
                combination.MainObjectDistanceX = 0;

            // objectSegment and placedObject.Item1 are the same segment object, because the
            // language only allows assigning P1 through the tuple property when the type is a
            // reference type. So once an end is moved, later distance checks measure from the
            // moved point.
            var objectSegment = placedObject.Item1;
            const double tolerance = 0.1;

            // ----- Start -----
            var mainSegment = curProp.MainSegment;
            var mainVector = mainSegment.GetNormalizedVector();
            var addStart = Point2D.NaN;
            // The 0.01 lower bound skips an object that already starts at the wall start;
            // MAX_DISTANCE caps how large a gap may be bridged.
            var distanceStart = mainSegment.P1.Distance(objectSegment.P1);
            if (distanceStart < MAX_DISTANCE && distanceStart > 0.01)
            {
                var canExtExtend = false;
                
                // With no previous segment the start is free. Otherwise the previous segment's
                // last start piece must end at this wall's start, within 0.1, and be at least as
                // long as the mural is thick, so the mural can wrap onto it.
                if (curProp.Prev == null)
                    canExtExtend = true;
                else if (curProp.Prev.StartSegments.Count > 0)
                {
                    var prevSegment = curProp.Prev.StartSegments[curProp.Prev.StartSegments.Count - 1];

                    canExtExtend = prevSegment.P2.Equals(mainSegment.P1, tolerance) &&
                                   prevSegment.Length >= combination.BackMuralThickness;
                }

                if (canExtExtend)
                {
                    // The place point moves with the start, and BackMuralWidth is read after P1 is
                    // rewritten. Example: main P1 at 0 and the object running from 300 to 900 give
                    // distanceStart 300; afterwards the segment runs from 0 to 900 and the width
                    // is 900.
                    addStart = mainSegment.P1;
                    combination.SetPlacePoint(addStart);
                    placedObject.Item1.P1 = addStart;
                    combination.BackMuralWidth = placedObject.Item1.Length;
                    // For a shower the bridged gap becomes its offset from the new mural start,
                    // 300 in the example above.
                    if (combination.SaniType == SaniObjectType.Shower)
                        combination.MainObjectDistanceX = distanceStart;
                }
            }

            // ----- End -----
            var addEnd = Point2D.NaN;
            // Mirrors the start check, using the next segment's first start piece, which must
            // begin at this wall's end. The place point is not changed because only P2 moves.
            var distanceEnd = mainSegment.P2.Distance(objectSegment.P2);
            if (distanceEnd < MAX_DISTANCE && distanceEnd > 0.01)
            {
                var canExtExtend = false;
                if (curProp.Next == null)
                    canExtExtend = true;
                else if (curProp.Next.StartSegments.Count > 0)
                {
                    var nextSegment = curProp.Next.StartSegments[0];
                    canExtExtend = nextSegment.P1.Equals(mainSegment.P2, tolerance) &&
                                   nextSegment.Length >= combination.BackMuralThickness;
                }

                if (canExtExtend)
                {
                    addEnd = mainSegment.P2;
                    placedObject.Item1.P2 = addEnd;
                    combination.BackMuralWidth = placedObject.Item1.Length;
                }
            }

            // Showers stop here, so they only ever extend to wall ends.
            if (combination.SaniType == SaniObjectType.Shower)
                return;

            // Nothing more to do when both ends already reached the wall ends.
            if (!addStart.IsNaN() && !addEnd.IsNaN())
                return;

            // Collects the types of other combinations whose murals are bottom or back-side. Only
            // objects of these types can serve as a neighbour the mural is extended up to; with
            // none, the method ends.
            var switchTypes = new List<SaniObjectType>();
            foreach (var comb in layoutData.Combinations)
            {
                if (comb.MuralType == SaniMuralTypes.Bottom || comb.MuralType == SaniMuralTypes.BackSide)
                {
                    if (comb.SaniType != combination.SaniType)
                        switchTypes.Add(comb.SaniType);
                }
            }

            if (switchTypes.Count == 0)
                return;

            // --------- CornerSegments ------------
            foreach (var cornerData in curProp.CornerSegments)
            {
                // A corner piece ending near the object's start extends the start to the corner's
                // P2, and one beginning near the object's end extends the end to its P1. The
                // continue keeps one corner piece from setting both ends.
                if (switchTypes.Contains(cornerData.Item2))
                {
                    if (addStart.IsNaN())
                    {
                        distanceStart = cornerData.Item1.P2.Distance(objectSegment.P1);
                        if (distanceStart < MAX_DISTANCE)
                        {
                            addStart = cornerData.Item1.P2;
                            combination.SetPlacePoint(addStart);
                            placedObject.Item1.P1 = addStart;
                            combination.BackMuralWidth = placedObject.Item1.Length;

                            continue;
                        }
                    }

                    if (addEnd.IsNaN())
                    {
                        distanceEnd = cornerData.Item1.P1.Distance(objectSegment.P2);
                        if (distanceEnd < MAX_DISTANCE)
                        {
                            addEnd = cornerData.Item1.P1;
                            placedObject.Item1.P2 = addEnd;
                            combination.BackMuralWidth = placedObject.Item1.Length;

                            continue;
                        }
                    }
                }
            }

            // After the corner pieces, stop if both ends are set; otherwise try the other placed
            // objects on the same segment.
            if (!addStart.IsNaN() && !addEnd.IsNaN())
                return;

            // --------- placedObjects ------------
            foreach (var placed in curProp.PlacedObjects)
            {
                if (switchTypes.Contains(placed.Item2))
                {
                    // ----- Start -----
                    if (addStart.IsNaN())
                    {
                       var vector = new Vector2D(placed.Item1.P2, objectSegment.P1);
                       // A positive dot product with the main direction requires the other
                       // object's P2 to lie before this object's start along the wall. Only a
                       // preceding neighbour can therefore extend the start.
                       if (vector * mainVector > 0)
                       {
                           distanceStart = placed.Item1.P2.Distance(objectSegment.P1);
                           if (distanceStart < MAX_DISTANCE)
                           {
                               addStart = placed.Item1.P2;
                               combination.SetPlacePoint(addStart);
                               placedObject.Item1.P1 = addStart;
                               combination.BackMuralWidth = placedObject.Item1.Length;
                               
                               continue;
                           }
                       }
                    }

                    // ----- End -----
                    if (addEnd.IsNaN())
                    {
                        // Likewise, the end only reaches a neighbour whose P1 lies after this
                        // object's end along the wall.
                        var vector = new Vector2D(objectSegment.P2, placed.Item1.P1);
                        if (vector * mainVector > 0)
                        {
                            distanceEnd = placed.Item1.P1.Distance(objectSegment.P2);
                            if (distanceEnd < MAX_DISTANCE)
                            {
                                addEnd = placed.Item1.P1;
                                placedObject.Item1.P2 = addEnd;
                                combination.BackMuralWidth = placedObject.Item1.Length;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs ExtendMural for the wash basin, bidet, WC and shower in that order. A type with no
        /// combination, or with no segment holding one of its objects, is skipped. Because
        /// CheckConnectedMuralsThickness runs right after the wash basin, the bidet, WC and shower
        /// extensions test neighbouring wall lengths against the already evened-out
        /// BackMuralThickness.
        /// </summary>
        private static void CheckConnectedMurals(LayoutData layoutData)
        {
            var washBasinCombination = GetCombination(SaniObjectType.WashBasin, layoutData.Combinations);
            if (washBasinCombination != null)
            {
                var segmentProp = GetSegmentProperties(layoutData.SegmentsData,SaniObjectType.WashBasin);
                if (segmentProp != null)
                    ExtendMural(layoutData, segmentProp, washBasinCombination);
            }

            CheckConnectedMuralsThickness(layoutData);

            var bidetCombination = GetCombination(SaniObjectType.Bidet, layoutData.Combinations);
            if (bidetCombination != null)
            {
                var segmentProp = GetSegmentProperties(layoutData.SegmentsData, SaniObjectType.Bidet);
                if (segmentProp != null)
                    ExtendMural(layoutData, segmentProp, bidetCombination);
            }

            var wcCombination = GetCombination(SaniObjectType.WC, layoutData.Combinations);
            if (wcCombination != null)
            {
                var segmentProp = GetSegmentProperties(layoutData.SegmentsData, SaniObjectType.WC);
                if (segmentProp != null)
                    ExtendMural(layoutData, segmentProp, wcCombination);
            }

            var showerCombination = GetCombination(SaniObjectType.Shower, layoutData.Combinations);
            if (showerCombination != null)
            {
                var segmentProp = GetSegmentProperties(layoutData.SegmentsData, SaniObjectType.Shower);
                if (segmentProp != null)
                    ExtendMural(layoutData, segmentProp, showerCombination);
            }
        }

        /// <summary>
        /// Returns the first segment in list order that holds a placed object of the given type, or
        /// null.
        /// </summary>
        private static RoomSegmentProperties GetSegmentProperties(List<RoomSegmentProperties> segmentsData, SaniObjectType saniType)
        {
            foreach (var prop in segmentsData)
            {
                foreach (var objectData in prop.PlacedObjects)
                    if (objectData.Item2 == saniType)
                        return prop;
            }

            return null;
        }
        #endregion

        #region [ Helper  ]    
        /// <summary>
        /// For each segment holding at least two placed objects, gathers the back-side murals. When
        /// their thicknesses differ, it spreads the thickest one's thickness along chains of
        /// touching murals.
        /// </summary>
        private static void CheckConnectedMuralsThickness(LayoutData layoutData)
        {
            foreach (var prop in layoutData.SegmentsData)
            {
                var placedObjects = prop.PlacedObjects;

                if (placedObjects.Count >= 2)
                {
                    var lineStart = prop.MainSegment.P1;
                    var sortedSegments = new List<(Segment2D , ObjectCombination , double )>();
                    // sortData becomes true only if some thickness differs from the first
                    // collected one by more than 0.1; otherwise the segment is left unchanged.
                    var sortData = false;
                    double thickness = -1;
                    foreach (var placed in placedObjects)
                    {
                        var comb = GetCombination(placed.Item2, layoutData.Combinations);
                        if (comb != null)
                        {
                            if (comb.MuralType == SaniMuralTypes.BackSide)
                            {
                                if (sortedSegments.Count == 0)
                                    thickness = comb.BackMuralThickness;
                                else if (!sortData)
                                    sortData = Math.Abs(thickness - comb.BackMuralThickness) > 0.1;

                                sortedSegments.Add((placed.Item1, comb, comb.BackMuralThickness));
                            }
                        }
                    }


                    if (sortData)
                    {
                        // Sorting ascending and then reversing gives descending thickness, so the
                        // thickest mural starts the first chain.
                        sortedSegments.Sort((x, y) => x.Item3.CompareTo(y.Item3));
                        sortedSegments.Reverse();


                        var currentSegment1 = new Tuple<Segment2D, ObjectCombination, double>(
                                sortedSegments[0].Item1, sortedSegments[0].Item2, sortedSegments[0].Item3);
                        sortedSegments.RemoveAt(0);

                        var sortedSegments1 = new List<(Segment2D, ObjectCombination, double)>();
                        // p1 and p2 hold the span of the current mural and widen as touching
                        // murals (ends within 1) are found, so one pass can take in a run on
                        // either side. Example: A spans 0–600 at thickness 100, B spans 600–1200
                        // at 150, and C spans 1200–1800 at 100. B leads, A matches at 600 and C at
                        // 1200, both get 150, and the list empties.
                        while (currentSegment1 != null && sortedSegments.Count > 0)
                        {

                            var p1 = currentSegment1.Item1.P1;
                            var p2 = currentSegment1.Item1.P2;

                            for (int i = 0; i < sortedSegments.Count; i++)
                            {
                                var placedSeg = sortedSegments[i];
                                var extendStart = p1.Equals(placedSeg.Item1.P2, 1);
                                var extendEnd = p2.Equals(placedSeg.Item1.P1, 1);

                                if (extendStart)
                                    p1 = placedSeg.Item1.P1;
                                if (extendEnd)
                                    p2 = placedSeg.Item1.P2;

                                if (extendStart || extendEnd)
                                {
                                    // The thickness is written to the combination itself, which
                                    // every object of that type shares, and the matched entry
                                    // moves to sortedSegments1. The i-- keeps the index on the
                                    // next element after the removal.
                                    sortedSegments[i].Item2.BackMuralThickness = currentSegment1.Item3;
                                    sortedSegments1.Add(sortedSegments[i]);
                                    sortedSegments.RemoveAt(i);
                                    i--;
                                }
                            }
                            
                            if (sortedSegments.Count == 0)
                                break;

                            // The next chain continues from the first matched mural, using its
                            // updated thickness. If none matched and more than one mural remains,
                            // the thickest remaining one starts a fresh chain. With exactly one
                            // left and nothing matched, currentSegment1 stays null and the loop
                            // ends.
                            currentSegment1 = null;
                            if (sortedSegments1.Count > 0)
                            {
                                currentSegment1 = new Tuple<Segment2D, ObjectCombination, double>(
                                    sortedSegments1[0].Item1, sortedSegments1[0].Item2, sortedSegments1[0].Item2.BackMuralThickness);
                                sortedSegments1.RemoveAt(0);

                            }
                            else if (sortedSegments.Count > 1)
                            {
                                sortedSegments.Sort((x, y) => x.Item3.CompareTo(y.Item3));
                                sortedSegments.Reverse();

                                currentSegment1 = new Tuple<Segment2D, ObjectCombination, double>(
                                        sortedSegments[0].Item1, sortedSegments[0].Item2, sortedSegments[0].Item3);
                                sortedSegments.RemoveAt(0);
                                
                                // After the thickest is removed, this reversal leaves the
                                // remaining murals in ascending thickness order for the next scan.
                                sortedSegments.Reverse(); 
                            }
                        
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first combination of the given type in list order, or null.
        /// </summary>
        private static ObjectCombination GetCombination(SaniObjectType saniType, List<ObjectCombination> combinations)
        {
            foreach (var comb in combinations)
            {
                if (comb.SaniType == saniType)
                    return comb;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Clears AvailablePoints, then makes the first sub-segment with points the current one and
        /// keeps the rest as AvailableSegments. When no sub-segment yields points, AvailablePoints
        /// stays null while CurrentSegment and AvailableSegments keep their earlier values.
        /// </summary>
        private void FillDynamicPoints(RoomSegmentProperties curProp, Segment2D segment, SaniObjectType saniType)
        {
            m_dynamicData[saniType].AvailablePoints = null;
            var dataList = GetDynamicSegmentsData(curProp, segment, saniType);
            if (dataList != null && dataList.Count > 0)
            {
                m_dynamicData[saniType].AvailablePoints = dataList[0].Item2;
                m_dynamicData[saniType].CurrentSegment = dataList[0].Item1;
                dataList.RemoveAt(0);
                m_dynamicData[saniType].AvailableSegments = dataList;
            }
        }   
        /// <summary>
        /// Builds an ordered list of (segment, points) pairs from GetDynamicPoints, dropping null
        /// results.
        /// </summary>
        private List<(Segment2D ,List<PointsData>)> GetDynamicSegmentsData(RoomSegmentProperties curProp, Segment2D segment, SaniObjectType saniType)
        {
            var typeData = m_dynamicTypesSizeData[saniType];
            var list = new List<(Segment2D, List<PointsData>)>();

            // WC and bidet get a cap of 1200 and the wash basin no cap. Any other type keeps -1
            // and skips the splitting.
            var maxSegmentWidth = -1.0;
            if (saniType == SaniObjectType.WC || saniType == SaniObjectType.Bidet)
                maxSegmentWidth = 1200;
            else if (saniType == SaniObjectType.WashBasin)
                maxSegmentWidth = double.MaxValue;

            if (maxSegmentWidth > 0)
            {
              // The wall is cut into pieces by GetSegmentsWithoutApertures, using the apertures,
              // the main direction, the type's CheckWidth and the cap. Each piece is then
              // evaluated on its own.
              var segments = GetSegmentsWithoutApertures(segment, curProp.Apertures, curProp.MainSegment.Vector, 
                    typeData.CheckWidth, 0, maxSegmentWidth);  

              foreach (var innerSegment in segments)
                {
                    var data = GetDynamicPoints(curProp, innerSegment, saniType);
                    
                    if (data != null)
                        list.Add((data.Item1, data.Item2));
                }
            }
            else
            {
                // Other types are evaluated on the whole segment as given.
                var data = GetDynamicPoints(curProp, segment, saniType);
                if (data != null)
                    list.Add((data.Item1, data.Item2));
            }

            return list;
        }
    }
}
