/*
 * Merges two wall knots into one. The knot with the lower InternalID is kept and moved to
 * newLeftPoint, the first wall of the other knot is rewired onto it, and that other knot is
 * removed from the level's list. The returned InsertWallKnotCommand carries the old point and the
 * list index needed to reverse this.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Geom2D = Priteza.Geom2D;
using ModuleCommunications = Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    class MergeKnotsCommand : LevelEditCommand
    {
        WallKnot lK, rK;
        Geom2D.Point2D newLeftPoint;

        public MergeKnotsCommand(string name, WallKnot leftKnot, WallKnot rightKnot, Geom2D.Point2D newLeftPoint)
            : base(name)
        {
            lK = leftKnot;
            rK = rightKnot;
            this.newLeftPoint = newLeftPoint;
        }

        public override Command BuildCommand(Level level)
        {
            // Despite its name, knotToDelete is the knot that is kept. With IDs 7 and 12, knot 7
            // stays and knot 12 is removed.
            WallKnot knotToDelete = (lK.InternalID > rK.InternalID) ? rK : lK;
            WallKnot leftKnot = (knotToDelete == lK) ? rK : lK;
            Wall connectingWall = leftKnot.Walls[0];
            Geom2D.Point2D oldLeftPoint = knotToDelete.Point;
            knotToDelete.Point = newLeftPoint;
            if (leftKnot == connectingWall.StartKnot)
                connectingWall.StartKnot = knotToDelete;
            else
                connectingWall.EndKnot = knotToDelete;

            // The index, which is -1 when the knot is not listed, is handed to the returned
            // command so the list position can be restored.
            int indexOfKnotToDele = level.Knots.IndexOf(leftKnot);
            if (indexOfKnotToDele >= 0)
                level.Knots.RemoveAt(indexOfKnotToDele);
            else
                level.Knots.Remove(leftKnot);

            if (level == Get.CurLevel)
            {
                ModuleCommunications.ChangeManager.Invalidate(knotToDelete, ModuleCommunications.ChangeAspect.DisplayWallKont);
                ModuleCommunications.ChangeManager.Invalidate(leftKnot, ModuleCommunications.ChangeAspect.UpdateEditObjType);
            }
            return new InsertWallKnotCommand(this, knotToDelete, connectingWall, leftKnot, oldLeftPoint, indexOfKnotToDele);
        }
    }
}
