/*
 * Finds where wall-parallel sanitary objects of dynamic size, such as WC, bidet and wash basin,
 * can be anchored on a wall segment, and trims neighbouring walls' free segments at corners.
 * GetDynamicPoints first pulls the segment's ends inwards using the neighbouring walls' free
 * pieces, corner groups, placed objects and doors. It then chooses anchor points and directions
 * from the door, shower and static-type situation. For a wash basin it also calls itself for a WC
 * and records the WC's walk span in m_dynamicData. GetOppositePoint supplies a point aligned with
 * an object on an antiparallel wall, and the two Cut methods change FreeSegments of the previous
 * or next wall, which alters what later GetDynamicPoints calls see.
 */
using MIConvexHull;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom2D;
using GalmeRel;

namespace Priteza.Datamodel.Architect.Layouts
{
    public sealed partial class LayoutCalculator
    {
        #region Get group points
        /// <summary>
        /// Gest the sani points that are parllel to the wall. Eg bidet and wc.
        /// It considers the opposite group for the empty space to the left and right of the segment.
        /// </summary>
        private Tuple<Segment2D, List<PointsData>> GetDynamicPoints(RoomSegmentProperties curProp, Segment2D segment, SaniObjectType saniType)
        {
            // Size data of the requested type; its walk, check and thickness widths drive every
            // later test, and the type is expected to be present in the map.
            var typeData = m_dynamicTypesSizeData[saniType];

            var prev = curProp.Prev;
            var next = curProp.Next;
            // The previous wall contributes its last free segment and the next wall its first, the
            // pieces nearest the shared corners; a wall with no free segments contributes none.
            Segment2D prevF = prev != null && prev.FreeSegments.Count > 0 ? prev.FreeSegments[prev.FreeSegments.Count - 1] : null;
            Segment2D nextF = next != null && next.FreeSegments.Count > 0 ? next.FreeSegments[0] : null;

            // A neighbour's free piece only counts when it meets this segment's end, tested by
            // Equals with tolerance argument 1, so from here on a non-null prevF or nextF means
            // free space continues around that corner.
            prevF = prevF != null && prevF.P2.Equals(segment.P1, 1) ? prevF : null;
            nextF = nextF != null && nextF.P1.Equals(segment.P2, 1) ? nextF : null;

            // Unit vector along the segment; anchors placed from P1 face wall and anchors placed
            // from P2 face -wall.
            var wall = segment.Vector;
            wall.Normalize();

            // dir and curPoint form the default anchor, starting at P1 and moving along the wall;
            // later branches may switch them to P2 and -wall.
            var dir = wall;

            var curPoint = segment.P1;

            // Working copy whose ends are pulled inwards and which is returned as Item1; segment
            // keeps the original ends, which serve as the origin of every offset.
            var manipSeg = new Segment2D(segment.P1, segment.P2);
            bool oneSideHasDoor = false;//checks to see if the thickness of the room is < than the one taken into consideration

            // Only computed when the segment is the whole main wall; e.g. a 1200 wall with
            // CheckWidth 800 leaves 400 < 500, so it is true, which drops the extra door flank
            // diff below and, for a wash basin, forces nextSegPointCheck on.
            if (curProp.MainSegment.P1.Equals(manipSeg.P1, 1) && curProp.MainSegment.P2.Equals(manipSeg.P2, 1))
                oneSideHasDoor = curProp.MainSegment.Length - typeData.CheckWidth < 500;

            // First combination of the type; its walk-flank values and mural type steer both the
            // trimming and the anchor choice.
            var obj = m_dynamicTypesSizeData[saniType].CombinationsData[0].ObjectCombination;

            bool returnDoors = false;
            // For a grouped WC, a left walk-flank value under 1 ignores the next corner when the
            // right value is at least 1, and a right value under 1 ignores the previous corner; in
            // both cases, and when both are under 1, the method ends in the returnDoors branch.
            if (obj.BaseGroup != null && saniType == SaniObjectType.WC)
            {
                var leftWFValue = obj.GetWalkFlankValueLeft();
                var rightWFValue = obj.GetWalkFlankValueRight();
                if (leftWFValue < 1)
                {
                    if (rightWFValue >= 1)
                    {
                        nextF = null;
                        next = null;
                    }
                    returnDoors = true;
                }
                else if (rightWFValue < 1)
                {
                    prevF = null;
                    prev = null;
                    returnDoors = true;
                }
            }

            // The start is trimmed only when the previous wall's free corner piece is shorter than
            // WalkThichness; a longer piece leaves prevF set, so P1 stays a usable free corner.
            if (prevF != null && prev != null)//closes the segment with walk and spacing
            {
                bool doorSaniFound = false;
                double lenA = prevF.Length;
                if (lenA < typeData.WalkThichness)
                {
                    double minDist = typeData.WalkThichness;
                    double wfA = 0;

                    // Looks for a corner group on the previous wall whose segment ends where prevF
                    // starts and lies within minDist of that wall's end.
                    foreach (var item in prev.CornerSegments)
                    {
                        var seg = item.Item1;
                        if (prevF.P1.Equals(seg.P2, 1))
                        {
                            var dist = seg.P2.Distance(prev.MainSegment.P2);
                            if (dist < minDist)
                            {
                                // The partner object is matched by type on prev.Prev; its segment
                                // length plus this object's walk flank becomes the offset of P1
                                // from the original start.
                                var oppositePrev = prev.Prev;
                                if (oppositePrev != null)
                                    foreach (var placedObject in oppositePrev.PlacedObjects)
                                    {
                                        if (placedObject.Item2 == item.Item2)
                                        {
                                            wfA = placedObject.Item1.Length;
                                            minDist = dist;
                                            doorSaniFound = true;
                                            manipSeg.P1 = segment.P1 + dir * (wfA + obj.GetWalkFlankValue());


                                            // If the offset pushed P1 past P2 (negative dot
                                            // product with dir) or left less than CheckWidth, the
                                            // type does not fit and the method returns null.
                                            if ((new Vector2D(manipSeg.P1, manipSeg.P2) * dir) < 0)
                                                return null;
                                            else if (manipSeg.Length < typeData.CheckWidth)
                                                return null;
                                            // Clearing prevF marks the start as closed, which the
                                            // anchor choice below relies on.
                                            prevF = null;

                                            curPoint = manipSeg.P1;
                                            break;
                                        }
                                    }
                            }
                            // Stops scanning corner segments after the first matched group.
                            if (doorSaniFound)//if the door door sanitari was found, break the loop
                                break;
                        }
                    }

                    // Without a corner group, the offset wfA comes from the nearest placed object
                    // or door near the previous wall's end, within WalkThichness of it.
                    if (!doorSaniFound)
                    {
                        //checks if there is opposite group

                        //search the segment for something
                        foreach (var placedObject in prev.PlacedObjects)
                        {
                            // Item3 of the nearest placed object is taken as the offset; minDist
                            // shrinks, so only closer doors can override it.
                            var dist = placedObject.Item1.P2.Distance(prev.MainSegment.P2);
                            if (dist < minDist)
                            {
                                wfA = placedObject.Item3;
                                minDist = dist;
                            }
                        }
                        foreach (var aperturePair in prev.Apertures)
                        {
                            if (aperturePair.Item1.OpeningType == OpeningType.Door)
                            {
                                var dist = aperturePair.Item2.P2.Distance(prev.MainSegment.P2);
                                if (dist < minDist)
                                {
                                    // An inward door uses its own opening length as offset; an
                                    // outward door next to a thin free piece (below MaxThickness)
                                    // reserves FlankWalkDoor without tightening minDist.
                                    if (aperturePair.Item1.OpeningDirection == OpeningDirections.Inside)
                                    {
                                        wfA = aperturePair.Item2.Length;
                                        minDist = dist;
                                    }
                                    else if (lenA < typeData.MaxThickness)//wall is not thick and the swing of the door is outside
                                        wfA = AutoLayoutParams.Instance.FlankWalkDoor;
                                }
                            }
                        }

                        // diff is the part of FlankWalkDoor not already covered by the object's
                        // walk flank; e.g. FlankWalkDoor 600 and flank 200 give 400, a flank of
                        // 700 gives 0 after clamping, and back-side objects or a short wall with
                        // oneSideHasDoor also get 0.
                        var spacing = obj.GetWalkFlankValue();
                        var diff = AutoLayoutParams.Instance.FlankWalkDoor - spacing;
                        if (obj.MuralType == SaniMuralTypes.BackSide)
                            diff = 0;
                        diff = System.Math.Max(diff, 0);

                        if (diff > 0 && oneSideHasDoor)
                            diff = 0;

                        // P1 moves along the wall by wfA + diff from the original start; when
                        // nothing was found wfA is 0 and only diff applies.
                        manipSeg.P1 = segment.P1 + dir * (wfA + diff); //snap to segment

                        if ((new Vector2D(manipSeg.P1, manipSeg.P2) * dir) < 0)
                            return null;
                        else if (manipSeg.Length < typeData.CheckWidth)
                            return null;

                        curPoint = manipSeg.P1;
                        prevF = null;
                    }
                }
            }

            // Mirror of the start trimming for the corner at P2: it searches the next wall from
            // its start and next.Next, and pulls P2 back along -dir.
            if (nextF != null && next != null)
            {
                bool doorSaniFound = false;

                double lenA = nextF.Length;
                if (lenA < typeData.WalkThichness)
                {
                    double minDist = typeData.WalkThichness;
                    double wfA = 0;

                    foreach (var item in next.CornerSegments)
                    {
                        var seg = item.Item1;
                        if (nextF.P2.Equals(seg.P1, 1))
                        {
                            // Distance is measured from the next wall's start, the corner shared
                            // with this segment.
                            var dist = seg.P1.Distance(next.MainSegment.P1);
                            if (dist < minDist)
                            {
                                var oppositeNext = next.Next;
                                if (oppositeNext != null)
                                    foreach (var placedObject in oppositeNext.PlacedObjects)
                                    {
                                        if (placedObject.Item2 == item.Item2)
                                        {
                                            wfA = placedObject.Item1.Length;
                                            minDist = dist;
                                            doorSaniFound = true;
                                            // Unlike the start side, curPoint is not moved here;
                                            // it stays at P1 unless changed below.
                                            manipSeg.P2 = segment.P2 - dir * (wfA + obj.GetWalkFlankValue());

                                            if ((new Vector2D(manipSeg.P1, manipSeg.P2) * dir) < 0)
                                                return null;
                                            else if (manipSeg.Length < typeData.CheckWidth)
                                                return null;
                                            nextF = null;

                                            break;
                                        }
                                    }
                            }
                            if (doorSaniFound)//if the door door sanitari was found, break the loop
                                break;
                        }
                    }



                    if (!doorSaniFound)
                    {
                        //checks if there is opposite group

                        //search the segment for something
                        foreach (var placedObject in next.PlacedObjects)
                        {
                            var dist = placedObject.Item1.P1.Distance(next.MainSegment.P1);
                            if (dist < minDist)
                            {
                                wfA = placedObject.Item3;
                                minDist = dist;
                            }
                        }
                        foreach (var aperturePair in next.Apertures)
                        {
                            if (aperturePair.Item1.OpeningType == OpeningType.Door)
                            {
                                var dist = aperturePair.Item2.P1.Distance(next.MainSegment.P1);
                                if (dist < minDist)
                                {
                                    if (aperturePair.Item1.OpeningDirection == OpeningDirections.Inside)
                                    {
                                        wfA = aperturePair.Item2.Length;
                                        minDist = dist;
                                    }
                                    else if (lenA < typeData.MaxThickness)//wall is not thick and the swing of the door is outside
                                        wfA = AutoLayoutParams.Instance.FlankWalkDoor;
                                }
                            }
                        }

                        var spacing = obj.GetWalkFlankValue();
                        var diff = AutoLayoutParams.Instance.FlankWalkDoor - spacing;
                        if (obj.MuralType == SaniMuralTypes.BackSide)
                            diff = 0;
                        diff = System.Math.Max(diff, 0);
                        if (diff > 0 && oneSideHasDoor)
                            diff = 0;

                        // Same offset rule as at the start, measured back from the original P2.
                        manipSeg.P2 = segment.P2 - dir * (wfA + diff);//snap to segment

                        if ((new Vector2D(manipSeg.P1, manipSeg.P2) * dir) < 0)
                            return null;
                        else if (manipSeg.Length < typeData.CheckWidth)
                            return null;

                        // Clearing nextF marks the end as closed.
                        nextF = null;
                    }
                }
            }

            // Points are returned only for corners whose free piece survived, being long enough
            // and not dropped, each facing into the segment; when both corners are closed or
            // dropped, null is returned.
            if (returnDoors)
            {
                var pointsDooorsDataA = new List<PointsData>();
                if (prevF != null)
                    pointsDooorsDataA.Add(new PointsData(manipSeg.P1, wall, false, true));
                if (nextF != null)
                    pointsDooorsDataA.Add(new PointsData(manipSeg.P2, -wall, false, true));

                if (pointsDooorsDataA.Count > 0)
                    return new Tuple<Segment2D, List<PointsData>>(manipSeg, pointsDooorsDataA);
                else
                    return null;
            }

            // With no previous wall the anchor is P1; with only the end corner free it is P2
            // facing -wall, except that a wash basin beside a previous wall with a door stays at
            // P1 facing wall.
            if (prev == null)
                curPoint = manipSeg.P1;//snap to first available point
            else if (prevF == null && nextF != null)
            {
                if (saniType == SaniObjectType.WashBasin && prev.HasDoor)
                {
                    curPoint = manipSeg.P1;
                    dir = wall;
                }
                else
                {
                    curPoint = manipSeg.P2; //left over space is next wall secton
                    dir = -wall;
                }
            }
            // checkSwitch records that a WC or bidet with both corners closed was pushed away from
            // a door on a neighbouring wall; e.g. a door on the previous wall makes it start at P2
            // facing -wall.
            bool checkSwitch = false;
            if (prevF == null && nextF == null)
            {
                if (saniType == SaniObjectType.WC || saniType == SaniObjectType.Bidet)
                {
                    if (prev != null && prev.HasDoor)
                    {
                        curPoint = manipSeg.P2; //left over space is next wall secton
                        dir = -wall;
                        checkSwitch = true;
                    }
                    else if (next != null && next.HasDoor)
                    {
                        curPoint = manipSeg.P1;
                        dir = wall;
                        checkSwitch = true;
                    }
                }
            }

            //Small hack to check the width using dynamic sizes
            var len = manipSeg.Length;
            // margin is the length left after one walk width; e.g. a 2000 segment with WalkWidth
            // 1500 leaves 500, which is under 601 and sets the flag.
            var margin = len - typeData.WalkWidth;

            bool nextSegPointCheck = false;
            // The flag starts true when little room is left or when the wash basin has a single
            // combination.
            if (margin < 601 || (saniType == SaniObjectType.WashBasin && m_dynamicTypesSizeData[saniType].CombinationsData.Count == 1))
            {
                nextSegPointCheck = true;

            }
            if (nextSegPointCheck)
            {
                // For a wash basin the flag is cleared again when no static types are placed or
                // none of them is a bathtub or shower, but oneSideHasDoor forces it back on.
                if (saniType == SaniObjectType.WashBasin) //It check it the wash basin is the only thing that will be placed on the segment
                {
                    if (StaticTypes.Count == 0)//It checks if there is something placed in the segment
                    {
                        nextSegPointCheck = false;
                    }
                    else
                    {
                        if (!StaticTypes.Contains(SaniObjectType.BathTub) && !StaticTypes.Contains(SaniObjectType.Shower))
                            nextSegPointCheck = false;
                    }
                    if (oneSideHasDoor)
                        nextSegPointCheck = true;
                }
            }
            // A WC that is not yet flagged becomes flagged when no static types exist, or when its
            // combination is non-mural and no door-driven switch happened.
            if (saniType == SaniObjectType.WC)
            {
                if (!nextSegPointCheck)
                {
                    if (StaticTypes.Count == 0 || (m_dynamicTypesSizeData[saniType].CombinationsData[0].ObjectCombination.MuralType == SaniMuralTypes.No && !checkSwitch))//It checks if there is something placed in the segment
                        nextSegPointCheck = true;
                }
            }

            // Each PointsData holds a point, a facing direction and two flags; the third
            // constructor argument is the flag later read back as IsCenter.
            List<PointsData> pointsData = new List<PointsData>();
            if (nextSegPointCheck)
            {
                Segment2D wsWalkF = null;
                bool notSet = true;
                // Shower snapping applies only when the first shower combination has a Drain type
                // and the wall has a shower corner segment.
                if (StaticTypes.Contains(SaniObjectType.Shower))
                {
                    bool snapToOppositeShower = false;
                    foreach (var item in Combinations)
                    {
                        if (item.SaniType == SaniObjectType.Shower)
                        {
                            snapToOppositeShower = item.ShowerType == ShowerTypes.Drain;
                            break;
                        }
                    }

                    if (snapToOppositeShower)//checks for the opposite shower point
                    {
                        //snap to joint the shower
                        foreach (var item in curProp.CornerSegments)
                        {
                            if (item.Item2 == SaniObjectType.Shower)
                            {
                                // Any shower corner segment marks the points as set, so the
                                // wash-basin branch below adds no anchor of its own.
                                notSet = false;
                                // Shower corner at the wall start: the object is anchored at P2
                                // facing back, and its walk span wsWalkF runs from P1 up to
                                // WalkWidth before P2.
                                if (item.Item1.P1.Equals(curProp.MainSegment.P1, 1))
                                {
                                    if (item.Item1.P2.Equals(manipSeg.P1, 1))
                                    {
                                        // When the shower corner ends exactly at the trimmed
                                        // start, the segment must still hold CheckWidth after
                                        // removing FrontWalkShower minus FlankWalkWCBidet,
                                        // otherwise null is returned.
                                        var dummy = AutoLayoutParams.Instance.FrontWalkShower - AutoLayoutParams.Instance.FlankWalkWCBidet;

                                        if (len - dummy < typeData.CheckWidth)
                                            return null;

                                    }

                                    pointsData.Add(new PointsData(manipSeg.P2, -wall, false, true));

                                    wsWalkF = new Segment2D(manipSeg.P1, manipSeg.P2 - typeData.WalkWidth * wall);
                                    break;
                                }
                                else if (item.Item1.P1.Equals(manipSeg.P2, 1))
                                {
                                    // Shower corner starting at the trimmed end: the same
                                    // remaining-length check runs before anchoring at P1.
                                    var dummy = AutoLayoutParams.Instance.FrontWalkShower - AutoLayoutParams.Instance.FlankWalkWCBidet;

                                    if (len - dummy < typeData.CheckWidth)
                                        return null;
                                }


                                // Otherwise the object is anchored at P1 facing along the wall and
                                // wsWalkF starts WalkWidth after P1; the span is dropped if that
                                // overshoots P2.
                                pointsData.Add(new PointsData(manipSeg.P1, wall, false, true));
                                wsWalkF = new Segment2D(manipSeg.P1 + typeData.WalkWidth * wall, manipSeg.P2);
                                if ((new Vector2D(wsWalkF.P1, wsWalkF.P2) * wall) < 0)
                                    wsWalkF = null;
                                break;
                            }
                        }
                    }
                }

                if (saniType == SaniObjectType.WashBasin)
                {
                    if (notSet)
                    {
                        // The wash basin always gets its default anchor, with the third flag set.
                        pointsData.Add(new PointsData(curPoint, dir, true, true));

                        // If WC sizes are known and at least one WC walk width fits in margin, a
                        // WC is evaluated on a copy of the same trimmed segment; the recursion is
                        // one level deep because only the wash-basin case calls back, and it does
                        // so with WC.
                        if (m_dynamicTypesSizeData.ContainsKey(SaniObjectType.WC) && margin >= (m_dynamicTypesSizeData[SaniObjectType.WC].WalkWidth ))
                        {
                            var otherSide = GetDynamicPoints(curProp, new Segment2D(manipSeg), SaniObjectType.WC);

                            if (otherSide != null && otherSide.Item2.Count > 0)
                            {
                                // The WC's first point and its direction pick the side: the
                                // inserted front point lies one WC walk width beyond it in its
                                // facing direction, and wsWalkF is the span between; e.g. a WC
                                // point at 0 facing wall with WalkWidth 900 gives a point at 900
                                // and a span of 0 to 900.
                                if (otherSide.Item2[0].Direction * wall > 0)
                                {
                                    var val2add = m_dynamicTypesSizeData[SaniObjectType.WC].WalkWidth;
                                    pointsData.Insert(0, new PointsData(otherSide.Item2[0].Point + val2add * wall, wall, true, true));
                                    wsWalkF = new Segment2D(otherSide.Item2[0].Point, otherSide.Item2[0].Point + m_dynamicTypesSizeData[SaniObjectType.WC].WalkWidth * wall);
                                }
                                else
                                {
                                    var val2add = m_dynamicTypesSizeData[SaniObjectType.WC].WalkWidth;
                                    pointsData.Insert(0, new PointsData(otherSide.Item2[0].Point - val2add * wall, -wall, true, true));
                                    wsWalkF = new Segment2D(otherSide.Item2[0].Point - m_dynamicTypesSizeData[SaniObjectType.WC].WalkWidth * wall, otherSide.Item2[0].Point);

                                }

                            }

                            // When no WC dynamic data exists yet, one is created from this span: a
                            // single segment with index 0, an empty second list, one available
                            // point, the span as current segment and one best index.
                            if (!m_dynamicData.ContainsKey(SaniObjectType.WC))
                            {
                                if (wsWalkF != null)
                                {
                                    var extraSeg = new Tuple<int, Segment2D>(0, wsWalkF);
                                    m_dynamicData.Add(SaniObjectType.WC, new HelperDynamicLayoutData(SaniObjectType.WC, new List<Tuple<int, Segment2D>> { extraSeg }, new List<Tuple<int, Segment2D>>()));
                                    var availablePoints = new List<PointsData>();
                                    // The WC's start is the span start when the first point is
                                    // flagged IsCenter, otherwise the span end matching the first
                                    // point's direction.
                                    if (pointsData[0].IsCenter)
                                    {
                                        availablePoints.Add(new PointsData(wsWalkF.P1, wall, false, true));
                                    }
                                    else
                                    {
                                        var startPoint = (wall * pointsData[0].Direction > 0) ? wsWalkF.P1 : wsWalkF.P2;
                                        availablePoints.Add(new PointsData(startPoint, pointsData[0].Direction, false, true));
                                    }
                                    m_dynamicData[SaniObjectType.WC].AvailablePoints = availablePoints;
                                    m_dynamicData[SaniObjectType.WC].CurrentSegment = wsWalkF;

                                    // Index of this wall in BaseProperties.SegmentsData, matched
                                    // by face or by start point; it stays -1 when nothing matches.
                                    int propIndex = -1;
                                    for (int i = 0; i < BaseProperties.SegmentsData.Count; i++)
                                    {
                                        if (BaseProperties.SegmentsData[i].MainFace == curProp.MainFace || BaseProperties.SegmentsData[i].MainSegment.P1.Equals(curProp.MainSegment.P1, 1))
                                        {
                                            propIndex = i;
                                            break;
                                        }
                                    }

                                    m_dynamicData[SaniObjectType.WC].BestIndices = new List<Tuple<int, Segment2D>>();
                                    m_dynamicData[SaniObjectType.WC].BestIndices.Add(new Tuple<int, Segment2D>(propIndex, wsWalkF));
                                }
                            }
                        }
                    }
                }
                else if (pointsData.Count == 0)
                {
                    // Neither a wash basin nor a shower snap: tries to align with a wash basin on
                    // an antiparallel wall, and baseCheck is true only when no such point was
                    // found.
                    var manipPoint = GetOppositePoint(curProp, manipSeg, SaniObjectType.WashBasin, typeData.MaxWidth, typeData.CheckWidth);
                    if (!manipPoint.IsNaN())
                        pointsData.Add(new PointsData(manipPoint, wall, false, true));

                    bool baseCheck = pointsData.Count == 0;
                    // A back-side mural WC looks for a back-side or bottom mural object already
                    // placed against either trimmed end, so that it sits next to that object
                    // instead of at the default anchor.
                    if (nextSegPointCheck && saniType == SaniObjectType.WC && m_dynamicTypesSizeData[saniType].CombinationsData[0].ObjectCombination.MuralType == SaniMuralTypes.BackSide)
                    {
                        //try to climb over the existing types to see if the normal is not inverted
                        //if the angle is near 180 deg calculataed the two normals and xor them
                        Point2D endP = Point2D.NaN;
                        Point2D startP = Point2D.NaN;

                        foreach (var item in curProp.PlacedObjects)
                        {
                            var match1 = item.Item1.P2.Equals(manipSeg.P1, 1);
                            var match2 = item.Item1.P1.Equals(manipSeg.P2, 1);

                            if (match1 || match2)
                            {
                                var objCombination = GetCombination(item.Item2, Combinations);
                                if (objCombination != null)
                                {
                                    if (objCombination.MuralType != SaniMuralTypes.BackSide && objCombination.MuralType != SaniMuralTypes.Bottom)
                                        objCombination = null;

                                }

                                if (objCombination != null)
                                {
                                    // An object ending at P1 anchors at P1 facing wall and one
                                    // starting at P2 anchors at P2 facing -wall; P1 wins when both
                                    // exist, and either match clears the flag.
                                    if (match1)
                                        endP = manipSeg.P1;
                                    else
                                        startP = manipSeg.P2;
                                }
                            }
                        }

                        if (!endP.IsNaN())
                        {
                            curPoint = endP;
                            dir = wall;
                            nextSegPointCheck = false;
                        }
                        else if (!startP.IsNaN())
                        {
                            curPoint = startP;
                            dir = -wall;
                            nextSegPointCheck = false;
                        }
                        // With nothing placed on the wall, the flag survives only while the
                        // segment is still the whole main wall.
                        if (nextSegPointCheck && curProp.PlacedObjects.Count == 0)
                        {
                            if (!(curProp.MainSegment.P1.Equals(manipSeg.P1, 1) && curProp.MainSegment.P2.Equals(manipSeg.P2, 1)))
                                nextSegPointCheck = false;
                        }
                        // The third flag is true only when the flag survived and the wall holds no
                        // placed objects.
                        pointsData.Add(new PointsData(curPoint, dir, nextSegPointCheck && curProp.PlacedObjects.Count == 0, baseCheck));
                    }
                    else
                        pointsData.Add(new PointsData(curPoint, dir, true, baseCheck));
                }
                else
                    pointsData.Add(new PointsData(curPoint, dir, true, saniType != SaniObjectType.WC));
            }
            else
            {
                // When dynamic data for this type exists but has no best indices, the default
                // anchor is offered; if more than a second walk width remains, a second anchor
                // with the third flag set and the far end facing back are added too.
                if (m_dynamicData.ContainsKey(saniType) && m_dynamicData[saniType].BestIndices.Count == 0)
                {
                    pointsData.Add(new PointsData(curPoint, dir, false, true));


                    if (margin > typeData.WalkWidth)
                    {
                        pointsData.Add(new PointsData(curPoint, dir, true, true));
                        var center = dir * wall > 0 ? manipSeg.P2 : manipSeg.P1; //the dynamic search cannot find the wall segment so we add it manually
                        pointsData.Add(new PointsData(center, -dir, false, true));
                    }
                }
                else if (prevF != null && nextF != null)
                {
                    // Both corners are still free, so one point goes at each end, each facing into
                    // the segment.
                    pointsData.Add(new PointsData(manipSeg.P1, wall, false, true));
                    pointsData.Add(new PointsData(manipSeg.P2, -wall, false, true));
                }
                else if (saniType == SaniObjectType.WC || saniType == SaniObjectType.Bidet)
                {
                    // A back-side WC or bidet without a door switch sits against the first shower
                    // on this wall: at P2 facing back when the shower ends at P1, otherwise at the
                    // default anchor.
                    if (!checkSwitch)
                    {
                        if (m_dynamicTypesSizeData[saniType].CombinationsData[0].ObjectCombination.MuralType == SaniMuralTypes.BackSide)
                        {

                            foreach (var item in curProp.PlacedObjects)
                            {
                                if (item.Item2 == SaniObjectType.Shower)
                                {
                                    if (item.Item1.P2.Equals(manipSeg.P1, 1))
                                        pointsData.Add(new PointsData(manipSeg.P2, -wall, false, true));
                                    else
                                        pointsData.Add(new PointsData(curPoint, dir, false, true));
                                    break;
                                }
                            }
                        }
                    }

                    // An aligned wash-basin point is added when the list is empty; otherwise it
                    // takes first place only when within MAX_DISTANCE of the existing first point,
                    // which moves to second place with its fourth flag false, and a distant
                    // aligned point is discarded.
                    var manipPoint = GetOppositePoint(curProp, manipSeg, SaniObjectType.WashBasin, typeData.MaxWidth, typeData.CheckWidth);
                    if (!manipPoint.IsNaN())
                    {
                        if (pointsData.Count == 0)
                            pointsData.Add(new PointsData(manipPoint, wall, false, true));
                        else
                        {
                            var priorPoint = pointsData[0];
                            if (priorPoint.Point.Distance(manipPoint) < MAX_DISTANCE)
                            {
                                pointsData.RemoveAt(0);
                                pointsData.Insert(0, new PointsData(manipPoint, wall, false, true));
                                pointsData.Insert(1, new PointsData(priorPoint.Point, priorPoint.Direction, false, false));
                            }
                        }

                    }
                    else
                    {
                        // Without an aligned point, the default anchor is offered together with P1
                        // facing wall, with the third flag set and the fourth cleared.
                        pointsData.Add(new PointsData(curPoint, dir, false, true));
                        pointsData.Add(new PointsData(manipSeg.P1, wall, true, false));
                    }
                }
                else
                    pointsData.Add(new PointsData(curPoint, dir, false, true));
            }

            // Item1 is the trimmed segment the returned points refer to.
            return new Tuple<Segment2D, List<PointsData>>(manipSeg, pointsData);
        }
        /// <summary>
        /// Walks the ring of walls from curProp.Next until it returns to curProp or runs out, using
        /// only the first object of oppositeType it meets; the result is a point on segment aligned
        /// with that object, or NaN.
        /// </summary>
        private Point2D GetOppositePoint(RoomSegmentProperties curProp, Segment2D segment, SaniObjectType oppositeType, double objWidth, double walkWidth)
        {
            var next = curProp.Next;
            var normalizedVector = curProp.MainSegment.GetNormalizedVector();
            while (next != null && next != curProp)
            {
                foreach (var item in next.PlacedObjects)
                {
                    if (item.Item2 == oppositeType)
                    {
                        // The object counts only when its segment runs exactly opposite to this
                        // wall (dot product -1 within 1e-6); otherwise the search still stops.
                        if (System.Math.Abs(item.Item1.GetNormalizedVector() * normalizedVector + 1) < 0.000001)
                        {
                            var center = item.Item1.Center;
                            var point = segment.Project(center);
                            if (!point.IsNaN())
                            {
                                var v1 = new Vector2D(segment.P1, point);
                                var v2 = new Vector2D(segment.P2, point);

                                var pd = walkWidth / 2;
                                // The projection must lie strictly inside the segment and at least
                                // half of walkWidth from each end; the result moves back by that
                                // half along the wall, e.g. segment 0 to 2000, projection 1000 and
                                // walkWidth 800 give 600.
                                if (v1 * v2 < 0 && v1.Length() >= pd && v2.Length() >= pd)
                                {
                                    return point - (walkWidth / 2) * normalizedVector;
                                }
                            }
                        }
                        // Clearing next ends both loops after the first object of the type,
                        // whether or not a point was found.
                        next = null;
                        break;
                    }
                }

                if (next != null)
                    next = next.Next;
            }

            return Point2D.NaN;

        }
        #endregion Get group points

        #region Cut segement pr units
        /// <summary>
        /// Shortens the previous wall's free segments so they stop where an object of depth
        /// maxThickness at this wall's start would reach; it acts only when startPoint is within
        /// distance of this wall's start and a previous wall exists, otherwise it returns NaN.
        /// </summary>
        private Point2D CutPrevCornerSegment(Point2D startPoint, RoomSegmentProperties prop, double maxThickness, double distance = 300)
        {
            if (startPoint.Distance(prop.MainSegment.P1) < distance)
            {
                if (prop.Prev != null)
                {
                    // The start corner is moved by maxThickness against MainSegment.Normal and
                    // projected onto the previous wall's main segment.
                    var p = prop.MainSegment.P1 - prop.MainSegment.Normal * maxThickness;
                    var p2 = prop.Prev.MainSegment.Project(p);

                    // The projection is clamped to the previous main segment: a point before its
                    // P1 snaps to P1 and one beyond its P2 snaps to P2.
                    var normVec = prop.Prev.MainSegment.Vector;
                    Vector2D v1 = new Vector2D(prop.Prev.MainSegment.P1, p2);
                    if (normVec * v1 < 0)
                        p2 = prop.Prev.MainSegment.P1;
                    else
                    {
                        Vector2D v2 = new Vector2D(prop.Prev.MainSegment.P2, p2);
                        if (normVec * v2 > 0)
                            p2 = prop.Prev.MainSegment.P2;
                    }

                    // Free segments are walked from the last one, nearest the corner; those
                    // starting at or after p2 are removed, and the first one starting before p2
                    // has its end cut to p2 when it reaches past it.
                    for (int i = prop.Prev.FreeSegments.Count - 1; i >= 0; i--)
                    {
                        var seg = prop.Prev.FreeSegments[i];
                        Vector2D v = new Vector2D(seg.P1, p2);
                        if (normVec * v <= 0)
                        {
                            prop.Prev.FreeSegments.RemoveAt(i);

                        }
                        else
                        {
                            Vector2D v2 = new Vector2D(p2, seg.P2);
                            if (normVec * v2 > 0)
                                prop.Prev.FreeSegments[i].P2 = p2;
                            return p2;
                        }
                    }

                    // Reached when every free segment was removed.
                    return p2; //faster solution almost the same result
                }
            }

            return Point2D.NaN;
        }
        /// <summary>
        /// Mirror of CutPrevCornerSegment for the corner at this wall's end, working on the next
        /// wall's free segments from the first one; here the projection is not clamped.
        /// </summary>
        private Point2D CutNextCornerSegment(Point2D endPoint, RoomSegmentProperties prop, double maxThickness, double distance = 300)
        {

            if (endPoint.Distance(prop.MainSegment.P2) < distance)
            {
                if (prop.Next != null)
                {
                    var p = prop.MainSegment.P2 - prop.MainSegment.Normal * maxThickness;
                    var p2 = prop.Next.MainSegment.Project(p);

                    var normVec = prop.Next.MainSegment.Vector;
                    var size = prop.Next.FreeSegments.Count;

                    // size counts the remaining segments; removing an entry that ends at or before
                    // p2 shifts the next one to index 0.
                    while (size > 0)
                    {
                        var seg = prop.Next.FreeSegments[0];
                        Vector2D v2 = new Vector2D(p2, seg.P2);
                        if (normVec * v2 <= 0)
                        {
                            prop.Next.FreeSegments.RemoveAt(0);
                            size--;
                        }
                        else
                        {
                            Vector2D v1 = new Vector2D(seg.P1, p2);
                            // A surviving segment that starts before p2 gets its start moved to
                            // p2.
                            if (normVec * v1 > 0)
                                prop.Next.FreeSegments[0].P1 = p2;
                            return p2;
                        }
                    }

                    // Reached when all free segments were removed.
                    return p2; //solution faster but it creates overrides in prev
                }
            }

            return Point2D.NaN;
        }


        #endregion Cut segement pr units
    }
}
