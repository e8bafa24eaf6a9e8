/*
 * Applies a per-wall edit, here setting thickness, as one undoable command:
 * WallEditCommand.BuildCommand picks the walls and collects whatever ApplyToWall returns, and
 * SetWallThickness supplies the edit.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	public abstract class WallEditCommand : LevelEditCommand
	{
		private double thickness;

		protected abstract Command ApplyToWall(Level level, Wall wall);

		protected WallEditCommand(string name, double distance) : base(name)
		{
			Thickness = distance;
		}

		public override Command BuildCommand(Level level)
		{
			UndoCumulativeCommand command = new UndoCumulativeCommand(this);

			// With no selection the current wall is used, created if needed, and the walls at its
			// knots are redrawn only when it is the current wall on the current level.
			if (level.Walls.Selected.Count == 0)
			{
				Wall wall = GetOrCreateCurrentWall(level);
				command.Insert(ApplyToWall(level, wall));

				if ((wall == level.CurrentWall) && (level == Get.CurLevel))
				{
					ChangeManager.Invalidate(wall.StartKnot.Walls, ChangeAspect.Renderable);
					ChangeManager.Invalidate(wall.EndKnot.Walls, ChangeAspect.Renderable);
				}
			}
			else
			{
				// Otherwise every selected wall is edited, with redraw requested only when this
				// level is the current one.
				foreach (Wall wall in level.Walls.Selected)
				{
					command.Insert(ApplyToWall(level, wall));

					if (level == Get.CurLevel)
					{
						ChangeManager.Invalidate(wall.StartKnot.Walls, ChangeAspect.Renderable);
						ChangeManager.Invalidate(wall.EndKnot.Walls, ChangeAspect.Renderable);
					}
				}
			}

			return command;
		}

		public double Thickness
		{
			get { return thickness; }
			set { thickness = value; }
		}
	}

	public class SetWallThickness : WallEditCommand
	{
		public SetWallThickness(string name, double distance) : base(name, distance)
		{
		}

		/// <summary>
		/// Writes the new value at once and returns a command holding the old one; for example, 0.2
		/// becomes 0.3 and the command keeps 0.2.
		/// </summary>
		protected override Command ApplyToWall(Level level, Wall wall)
		{
			double rv = wall.Thickness;
			wall.Thickness = Thickness;

			if (level.CurrentWall == null)
				return DoNothing;

			return new ChangeWallThicknessCommand(wall, rv);
		}
	}
}
