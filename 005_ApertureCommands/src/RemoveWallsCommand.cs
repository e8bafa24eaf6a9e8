/*
 * Deletes every wall on a level from last to first, so removing one wall does not shift those
 * still to visit, and gathers the deletions into one undoable command. A null level or a level
 * with no walls gives DoNothing.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands;

public class RemoveWallsCommand : LevelEditCommand
{
    public RemoveWallsCommand(string name) : base(name)
    {
    }

    public override Command BuildCommand(Level levell)
    {
        if (levell == null)
        {
            return Command.DoNothing;
        }
        if (levell.Walls.Count == 0)
        {
            return Command.DoNothing;
        }
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        for (int i = levell.Walls.Count - 1; i >= 0; i--)
        {
            Wall wall = levell.Walls[i];
            undoCumulativeCommand.Insert(DeleteWall(levell, wall));
        }
        return undoCumulativeCommand;
    }
}
