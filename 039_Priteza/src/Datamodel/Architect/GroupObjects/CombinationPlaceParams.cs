/*
 * Bundles the inputs for placing an object combination in a room: the room, the combination, the
 * previous placement, a wall segment with its neighbouring segments, and optional snap points. All
 * values are set once in the constructor and are read-only afterwards.
 */
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Geom2D;
using Point2D = Priteza.Geom2D.Point2D;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.GroupObjects;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    public class CombinationPlaceParams
    {
        /// <summary>
        /// Arguments are stored without null checks, so any of them may be null.
        /// </summary>
        public CombinationPlaceParams(Room room, ObjectCombination combination, CombinationPlace previousPlace, Segment2D segment, Segment2D prevSegment, Segment2D nextSegment, Point2DCollection snapPoints)
        {
            this.Room = room;
            Combination = combination;
            PreviousPlace = previousPlace;
            Segment = segment;
            PrevSegment = prevSegment;
            NextSegment = nextSegment;
            SnapPoints = snapPoints;
        }

        public Room Room { get; }

        public ObjectCombination Combination { get; }

        public CombinationPlace PreviousPlace { get; }

        public Segment2D Segment { get; }

        public Segment2D PrevSegment { get; }

        public Segment2D NextSegment { get; }

        public Point2DCollection SnapPoints { get; }

        /// <summary>
        /// Returns false both when no snap points were supplied and when the collection is empty,
        /// so callers cannot tell those two cases apart.
        /// </summary>
        public bool SnapPointsCalculated()
        {
            return SnapPoints != null && SnapPoints.Count > 0;
        }
    }
}
