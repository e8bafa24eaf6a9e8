/*
 * Merges each selected wall knot with another knot at the same point that it reports as adjacent.
 * Every merge goes into one undoable command, and both knots' connections are marked changed when
 * the edited level is the current one.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;

namespace ApertureCommands;

public class ConnectKnotsCommand : LevelEditCommand
{
    public ConnectKnotsCommand(string name) : base(name)
    {
    }

    public override Command BuildCommand(Level levell)
    {
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        // The loop walks from the last knot to the first, so a merge that removes a knot at or
        // after the current index leaves the knots not yet visited in place.
        for (int num = levell.Knots.Count - 1; num >= 0; num--)
        {
            WallKnot wallKnot = levell.Knots[num];
            if (levell.Knots.IsSelected(wallKnot))
            {
                WallKnot adjacentKnot = null;
                // Only the first matching knot is taken, and a knot at the same point that is not
                // adjacent is passed over.
                foreach (WallKnot item in KnotsAt(levell, wallKnot.Point))
                {
                    if (wallKnot != item && wallKnot.IsAdjacent(item))
                    {
                        adjacentKnot = item;
                        break;
                    }
                }
                if (adjacentKnot != null)
                {
                    undoCumulativeCommand.Insert(this.MergeKnots(levell, adjacentKnot, wallKnot));
                    if (levell == Get.CurLevel)
                    {
                        ChangeManager.Invalidate(wallKnot, ChangeAspect.Connexion);
                        ChangeManager.Invalidate(adjacentKnot, ChangeAspect.Connexion);
                    }
                }
            }
        }
        return undoCumulativeCommand;
    }
}
