using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Updates the visibility of the walls in the plan.
	/// </summary>
	public class SetWallVisibility : LevelEditCommand
	{
		private bool showObjectsOn;
		private Wall targetWall;

		public SetWallVisibility(string name, bool showObjectsOn) : base(name)
		{
			// On an undo instance this holds the state to restore, not the value the user asked
			// for.
			Visible = showObjectsOn;
		}

		public bool Visible { get { return showObjectsOn; } set { showObjectsOn = value; } }

		/// <summary>
		/// Builds the command for the specified level.
		/// </summary>
		/// <param name="level">The level.</param>
		/// <returns>Undo Command.</returns>
		public override Command BuildCommand(Level level)
		{
			//Early escape
			if (level == null)
			{
				return DoNothing;
			}

			UndoCumulativeCommand rv = new UndoCumulativeCommand(this);
			// Only the selected-walls branch invalidates contextual items.
			if (targetWall != null)
			{
				rv.Insert(SetVisible(level, targetWall));
			}
			else if (level.Walls.Selected.Count == 0)
			{
				//If no wall is selected, uses the current wall
				rv.Insert(SetVisible(level, GetOrCreateCurrentWall(level)));
			}
			else
			{
				foreach (Wall wall in level.Walls.Selected)
				{
					rv.Insert(SetVisible(level, wall));
					if (level == Get.CurLevel)
					{
						ChangeManager.Invalidate(wall, ChangeAspect.ContextualItems);
					}
				}
			}

			return rv;
		}

		/// <summary>
		/// Sets the visibility of the specified wall.
		/// </summary>
		/// <param name="level">The level.</param>
		/// <param name="wall">The wall.</param>
		/// <returns>Command.</returns>
		protected Command SetVisible(Level level, Wall wall)
		{
			// The old state goes into a new SetWallVisibility, so undoing sets the wall back to
			// it.
			bool toogleState = wall.Visible;
			wall.Visible = Visible;
			return new SetWallVisibility("", toogleState) { targetWall = wall };
		}
	}
}
