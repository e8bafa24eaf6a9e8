/*
 * Merges the two walls that meet at a given knot. The wall ending at the knot is kept and the
 * other is deleted. The kept wall's end knot is then selected, snapped to the deleted wall's far
 * end and connected. Each step runs at once, and the command it returns is collected into one
 * cumulative command.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework;
using Geom2D = Priteza.Geom2D;

namespace ApertureCommands
{
    public class JoinWallsCommand2 : LevelEditCommand
    {
        private WallKnot restoreConnectednes;

        public JoinWallsCommand2(string description, WallKnot restore) : base(description) { restoreConnectednes = restore; }

        public override Command BuildCommand(Level da)
        {
            var ufc = new UndoCumulativeCommand(this);
            ufc.Insert(new DeselectCommand(string.Empty).InvokeWithUndo(true));

            if (restoreConnectednes.Walls.Count != 2)
                return Command.DoNothing;

            // The wall whose EndKnot is the given knot becomes first, and second is whichever of
            // the two walls is not first.
            Wall first = restoreConnectednes.Walls[0].EndKnot == restoreConnectednes ? restoreConnectednes.Walls[0] : restoreConnectednes.Walls[1];
            Wall second = restoreConnectednes.Walls[0] == first ? restoreConnectednes.Walls[1] : restoreConnectednes.Walls[0];
            // This is read before second is deleted, because the snap below uses it as the new
            // position for first's end knot.
            Geom2D.Point2D oldSecondCorner = second.EndPoint;
            
            ufc.Insert(DeleteWall(da, second));
            ufc.Insert(new SelectionCommand(string.Empty, first.EndPoint, false).InvokeWithUndo(true));
            ufc.Insert(new SnapKnotCommand(oldSecondCorner, false, false).InvokeWithUndo(true));
            ufc.Insert(new ConnectKnotsCommand(string.Empty).InvokeWithUndo(true));

            if (da == Get.CurLevel)
            {
                ChangeManager.Invalidate(first, ChangeAspect.FollowingWallKnot);
            }
            return ufc;
        }
    }
}
