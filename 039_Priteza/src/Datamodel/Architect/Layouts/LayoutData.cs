/*
 * Builds the per-wall data for an automatic room layout. Each RoomSegmentProperties takes one wall
 * face between two points and projects every aperture of that face onto the wall line. From each
 * projection it builds a rectangular floor zone in front of the aperture, and around doors it cuts
 * the wall into usable pieces. Those pieces become StartSegments, and FreeSegments begins as an
 * independent copy of them. Neighbouring walls are chained through Prev and Next, whose setters
 * keep both directions linked. LayoutData bundles the wall list with the floor area, walking area,
 * object combinations and helper objects.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;



namespace Priteza.Datamodel.Architect.Layouts
{
    /// <summary>
    /// Holds one layout state. Combinations and WalkingArea start as empty instances unless the
    /// four-argument constructor supplies them.
    /// </summary>
    public class LayoutData
    {
        /// <summary>
        /// Each entry pairs a room object with a position and its shift from the object's origin.
        /// HelperObjects hands out this same list, so callers can add to it but cannot replace it.
        /// </summary>
        private List<(RoomObject roomObject, Point2D position, Point2D shiftFromRoomObjectOrigin)> m_helperObjects = new List<(RoomObject, Point2D, Point2D)>();
        public List<ObjectCombination> Combinations = new List<ObjectCombination>();
        public Area WalkingArea { get; set; } = new Area();

        public LayoutData(List<RoomSegmentProperties> segmentsData, Area floorArea)
        {
            FloorArea = floorArea;
            SegmentsData = segmentsData;
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so FloorArea and SegmentsData are set
        /// before combinations and walking area.
        /// </summary>
        public LayoutData(List<ObjectCombination> combinations, List<RoomSegmentProperties> segmentsData, Area floorArea, Area walkingArea) : this(segmentsData, floorArea)
        {
            Combinations = combinations;
            WalkingArea = walkingArea;
        }

        public List<RoomSegmentProperties> SegmentsData { get; set; }

        public Area FloorArea { get; set; }

        public List<(RoomObject roomObject, Point2D position, Point2D shiftFromRoomObjectOrigin)> HelperObjects => m_helperObjects;
    }

    /// <summary>
    /// Floor footprint and heights of one aperture. Type, areas and heights are fixed at
    /// construction, while opening and hinge directions are assigned afterwards, for doors and
    /// windows only.
    /// </summary>
    internal sealed class AperturePosition
    {
        public AperturePosition(OpeningType openingType, Area areaOnFloor, Area exactArea ,double mountingHeight, double height)
        {
            AreaOnFloor = areaOnFloor;
            ExactAreaOnFloor = exactArea;
            MountingHeight = mountingHeight;
            Height = height;
            OpeningType = openingType;
        }

        public OpeningType OpeningType { get; }

        public OpeningDirections OpeningDirection { get; set; }

        public HingesDirections HingesDirection { get; set; }

        public Area AreaOnFloor { get; }

        public Area ExactAreaOnFloor { get; }

        public double MountingHeight { get; }

        public double Height { get; }
    }

    public class RoomSegmentProperties
    {
        private RoomSegmentProperties m_prev;
        private RoomSegmentProperties m_next;

        public List<Segment2D> StartSegments = new List<Segment2D>();

        public List<Segment2D> FreeSegments = new List<Segment2D>();
        public List<Tuple<Segment2D, SaniObjectType>> CornerSegments = new List<Tuple<Segment2D, SaniObjectType>>();

        /// <summary>
        /// Each entry pairs an aperture's position data with its projected segment along the wall,
        /// oriented like the main segment and widened at both ends.
        /// </summary>
        internal List<Tuple<AperturePosition, Segment2D>> Apertures = new List<Tuple<AperturePosition, Segment2D>>();
        public List<Tuple<Segment2D, SaniObjectType, double>> PlacedObjects = new List<Tuple<Segment2D, SaniObjectType, double>>();

        public RoomSegmentProperties(ConstructionFace mainFace, Point2D start, Point2D end)
        {
            MainFace = mainFace;
            MainSegment = new Segment2D(start, end);
            Vector2D mainSegmentVector = MainSegment.Vector;
            // The negated normal, scaled to unit length, is the side of the wall on which every
            // aperture zone is extruded.
            Vector2D normalMainSegmentVector = -mainSegmentVector.Normal();
            normalMainSegmentVector.Normalize();
            // The whole wall is the single usable piece until doors cut it, and it is a new
            // segment, so MainSegment itself is never modified.
            StartSegments.Add(new Segment2D(MainSegment.P1, MainSegment.P2));
            foreach (var halfAperture in mainFace.HalfsApertures)
            {
                Point2D outerStart = halfAperture.Aperture.OuterStartPoint;
                Point2D outerEnd = halfAperture.Aperture.OuterEndPoint;
                Point2D projectionStart = MainSegment.Project(outerStart);
                Point2D projectionEnd = MainSegment.Project(outerEnd);

                // Two outer points 900 apart give 904; this value also serves as the zone depth
                // for inward-opening doors.
                double distanceStartEnd = projectionStart.Distance(projectionEnd) + 4;

                if (distanceStartEnd > 1)
                {
                    var newSegment2D = new Segment2D(projectionStart, projectionEnd);
                    // A negative dot product means the projection runs against the wall direction.
                    // Swapping the ends keeps aperture segments oriented like the main segment,
                    // which the door split test below depends on.
                    if (newSegment2D.Vector*mainSegmentVector < 0)
                    {
                        newSegment2D = new Segment2D(projectionEnd, projectionStart);
                    }
                    var path = new GeneralPath();
                    // Zone depth: an inward StandardAperture door gets its width plus 4, another
                    // door type gets the FlankWalkDoor parameter, a window gets 200, anything else
                    // stays 0.
                    double offset = 0;
                    if (halfAperture.Aperture.OpeningType == OpeningType.Door)
                    {
                        if (halfAperture.Aperture is StandardAperture)
                        {
                            if (((StandardAperture)halfAperture.Aperture).OpeningDirection == OpeningDirections.Inside)
                            {
                                offset = distanceStartEnd;
                            };
                        }
                        else
                        {
                            offset = AutoLayoutParams.Instance.FlankWalkDoor;
                        }
                    }
                    else if (halfAperture.Aperture.OpeningType == OpeningType.Window)
                    {
                        offset = 200;
                    }

                    // With a unit vector the segment grows by exactly 2 at each end, so a door
                    // from 1000 to 1900 along the wall becomes 998 to 1902.
                    mainSegmentVector.Normalize();
                    newSegment2D.P1 -= (2 * mainSegmentVector);
                    newSegment2D.P2 += (2 * mainSegmentVector);
                    // Traces a rectangle from P1 out by the offset, across to P2's side and back
                    // to the wall. With offset 0 it is flat.
                    path.MoveTo(newSegment2D.P1);
                    path.LineTo(newSegment2D.P1 + offset * normalMainSegmentVector);
                    path.LineTo(newSegment2D.P2 + offset * normalMainSegmentVector);
                    path.LineTo(newSegment2D.P2);
                    path.ClosePath();

                    // The same path feeds two separate Area objects, one for AreaOnFloor and one
                    // for ExactAreaOnFloor.
                    AperturePosition aperturePosition = new AperturePosition(halfAperture.Aperture.OpeningType, new Area(path), new Area(path), halfAperture.Aperture.MountingHeight, halfAperture.Aperture.Height);

                    if (halfAperture.Aperture.OpeningType == OpeningType.Door || halfAperture.Aperture.OpeningType == OpeningType.Window)
                    {
                        if (halfAperture.Aperture is StandardAperture standardApp)
                        {
                            aperturePosition.OpeningDirection = standardApp.OpeningDirection;
                            aperturePosition.HingesDirection = standardApp.HingesDirection;
                        }
                        else if(halfAperture.Aperture is global::Priteza.Datamodel.Architect.Apertures.Constructive.ConstructiveAperture constructionApp)
                        {
                            aperturePosition.HingesDirection = constructionApp.HingesDirection;
                            if(constructionApp.OpeningType == OpeningType.Window)
                            {
                                aperturePosition.OpeningDirection = constructionApp.OpeningDirection;
                            }
                        }
                    }

                    Apertures.Add(new Tuple<AperturePosition, Segment2D>(aperturePosition, newSegment2D));

                    if (halfAperture.Aperture.OpeningType == OpeningType.Door)
                    {
                        for (int i = StartSegments.Count - 1; i >= 0; i--)
                        {
                            Segment2D item = StartSegments[i];
                            // Only wall pieces whose start is at or before the door start and whose
                            // end is at or past the door end are split, walking backwards so removal
                            // and insertion do not shift unvisited indices.
                            if ((new Vector2D(newSegment2D.P2, item.P2) * mainSegmentVector >= 0) &&
                                (new Vector2D(item.P1, newSegment2D.P1) * mainSegmentVector >= 0))
                            {
                                // A wall piece from 0 to 4000 with a door at 998–1902 gives a left
                                // piece of 998 and a right piece of 2098. Both exceed 150 and are
                                // kept.
                                Segment2D leftPart = new Segment2D(item.P1, newSegment2D.P1);
                                Segment2D rightPart = new Segment2D(newSegment2D.P2, item.P2);
                                StartSegments.RemoveAt(i);
                                // A leftover piece of 150 or less is dropped. Inserting the right
                                // part and then the left part at the same index keeps them in wall
                                // order.
                                var space = 150;
                                if (rightPart.Length > space)
                                {
                                    StartSegments.Insert(i, rightPart);
                                }
                                if (leftPart.Length > space)
                                {
                                    StartSegments.Insert(i, leftPart);
                                }
                            }
                        }
                    }
                }
            }
            // Separate copies keep later changes to FreeSegments from altering StartSegments.
            foreach (var item in StartSegments)
            {
                FreeSegments.Add(new Segment2D(item.P1, item.P2));
            }
        }

        /// <summary>
        /// Used by Copy. It leaves every list empty, so Copy fills them itself.
        /// </summary>
        private RoomSegmentProperties(ConstructionFace mainFace, Segment2D mainSegment)
        {
            MainFace = mainFace;
            MainSegment = mainSegment;
        }

        public Segment2D MainSegment { get; }
        public ConstructionFace MainFace { get; }

        /// <summary>
        /// Setting A.Prev to B also sets B.Next to A. The inequality check ends the exchange once
        /// both links agree, preventing the setters from calling each other endlessly.
        /// </summary>
        public RoomSegmentProperties Prev
        {
            get => m_prev;
            set
            {
                m_prev = value;
                if (value.Next != this)
                {
                    value.Next = this;
                }
            }
        }

        public RoomSegmentProperties Next
        {
            get => m_next;
            set
            {
                m_next = value;
                if (value.Prev != this)
                {
                    value.Prev = this;
                }
            }
        }

        /// <summary>
        /// Segments are cloned, while MainFace and each AperturePosition instance are shared with
        /// the original. Prev and Next are not copied, so the copy starts unlinked.
        /// </summary>
        public RoomSegmentProperties Copy()
        {
            RoomSegmentProperties returnValue = new RoomSegmentProperties(MainFace, MainSegment.Clone());
            foreach (var segment in StartSegments)
            {
                returnValue.StartSegments.Add(segment.Clone());
            }
            foreach (var segment in FreeSegments)
            {
                returnValue.FreeSegments.Add(segment.Clone());
            }
            foreach (var aperture in Apertures)
            {
                returnValue.Apertures.Add(new Tuple<AperturePosition, Segment2D>(aperture.Item1, aperture.Item2.Clone()));
            }
            foreach (var corner in CornerSegments)
            {
                returnValue.CornerSegments.Add(new Tuple<Segment2D, SaniObjectType>(corner.Item1.Clone(), corner.Item2));
            }
            foreach (var placement in PlacedObjects)
            {
                returnValue.PlacedObjects.Add(new Tuple<Segment2D, SaniObjectType, double>(placement.Item1.Clone(), placement.Item2, placement.Item3));
            }
            return returnValue;
        }

        /// <summary>
        /// Linear scan of Apertures; returns at the first door found.
        /// </summary>
        public bool HasDoor
        {
            get
            {
                foreach (var aperture in Apertures)
                {
                    if (aperture.Item1.OpeningType == OpeningType.Door)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool HasWindow
        {
            get
            {
                foreach (var aperture in Apertures)
                {
                    if (aperture.Item1.OpeningType == OpeningType.Window)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool HasAperture => Apertures.Count > 0;
    }
}
