/*
 * Makes a wall, given directly or found at a point, the level's current wall, and returns a
 * command that holds the previous current wall.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
	internal class SelectWall : LevelEditCommand
	{
		private readonly Point2D point;
		private readonly Wall wall;

		public SelectWall(string name, Point2D point) : base(name)
		{
			this.point = point;
			Considerable = false;
		}

		public SelectWall(string name, Wall wall) : base(name)
		{
			this.wall = wall;
			Considerable = false;
		}

		public override Command BuildCommand(Level level)
		{
			Wall target = wall;
			if (target == null)
				target = FindWallAt(level, point);

			if (target == null)
				return DoNothing;

			CancelActiveEditing();
			Wall previousWall = level.CurrentWall;
			// Walls are deselected before the same-wall check, so even a DoNothing result leaves
			// the wall selection cleared.
			level.Walls.DeselectAll();
			if (previousWall == target)
			{
				// Choosing the wall that is already current instead selects its front face, or
				// else its back face, in the current room, but only when the room's current face
				// is not a wall face.
				if ((level.CurrentRoom != null) && !(level.CurrentRoom.CurrentFace is WallFace))
				{
					WallFace face;
					if (level.CurrentRoom.WallFaces.Contains(target.FrontFace))
						face = target.FrontFace;
					else if (level.CurrentRoom.WallFaces.Contains(target.BackFace))
						face = target.BackFace;
					else
						return DoNothing;

					return new SelectWallFaceCommand(face).Perform();
				}

				return DoNothing;
			}

			level.Knots.DeselectAll();
			level.CurrentWall = target;
			ChangeManager.Invalidate(target, ChangeAspect.Selection);
			return new ReselectWallCommand(this, level, previousWall);
		}
	}
}
