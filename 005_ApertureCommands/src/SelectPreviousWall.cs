/*
 * Makes the wall before the current one in the level's list the current wall, after clearing the
 * selection, and bundles a command that holds the old current wall; Considerable is false on both
 * the command and its bundle.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	public class SelectPreviousWall : LevelEditCommand
	{
		public SelectPreviousWall(string name) : base(name)
		{
			Considerable = false;
		}

		public override Command BuildCommand(Level level)
		{
			if (level.CurrentWall == null)
				return DoNothing;

			UndoCumulativeCommand command = new UndoCumulativeCommand(this);
			command.Add(new DeselectCommand("").BuildCommand(level));
			command.Considerable = false;
			CancelActiveEditing();
			Wall lastCurrentWall = level.CurrentWall;
			level.CurrentWall = level.Walls.Prev(level.CurrentWall) as Wall;
			command.Add(new ReselectWallCommand(null, level, lastCurrentWall));
			return command;
		}
	}
}
