/*
 * Builds undoable commands that delete walls from a level: DeleteLastWall selects the last wall in
 * the level's list and then reuses DeleteSelectedWalls, which deletes the selection or, with none,
 * the current wall.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	public class DeleteLastWall : DeleteSelectedWalls
	{
		public DeleteLastWall(string name) : base(name) {}

		public override Command BuildCommand(Level level)
		{
			if (level.Walls.Count == 0)
				return DoNothing;

			Wall wall = level.Walls[level.Walls.Count - 1];

			UndoCumulativeCommand rv = new UndoCumulativeCommand(this);
			DeselectCommand t1 = new DeselectCommand("");
			rv.Insert(t1.BuildCommand(level));
			SelectionCommand t2 = new SelectionCommand("", wall);
			rv.Insert(t2.BuildCommand(level));
			rv.Insert(base.BuildCommand(level));
			return rv;
		}
	}

	public class DeleteSelectedWalls : LevelEditCommand
	{
		public DeleteSelectedWalls(string name) : base(name) {}

		public override Command BuildCommand(Level level)
		{
			UndoCumulativeCommand rv = new UndoCumulativeCommand(this);
			// With nothing selected, only the current wall is deleted and no selection is restored
			// afterwards.
			if ((level.Walls.Selected.Count == 0) && (level.CurrentWall != null))
			{
				rv.Insert(DeleteWall(level, level.CurrentWall));
				rv.Insert(new DeselectCommand(string.Empty).BuildCommand(level));

				return rv;
			}

			// The snapshot is taken before any deletion or deselection, so the SelectionCommand
			// added at the end still lists the walls that were selected.
			Wall[] wallsForDeletion = new Wall[level.Walls.Selected.Count];
			level.Walls.Selected.CopyTo(wallsForDeletion, 0);

			// Walking from the end keeps the indices still to be visited valid if a deletion
			// removes the wall from level.Walls.
			for (int i = level.Walls.Count - 1; i >= 0; --i)
			{
				Wall wall = level.Walls[i];
				if (level.Walls.IsSelected(wall))
				{
					rv.Insert(DeleteWall(level, wall));
				}
			}

			rv.Insert(new DeselectCommand(string.Empty).BuildCommand(level));
			rv.Add(new SelectionCommand(string.Empty, new List<Wall>(wallsForDeletion)));
			return rv;
		}
	}
}
