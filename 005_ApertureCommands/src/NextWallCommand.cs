/*
 * Moves the level's current wall to the next wall in the level's wall collection. It records a
 * deselect and a command that reselects the old wall, so undo brings back the earlier selection.
 * When no wall is current, it does nothing.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;


namespace ApertureCommands
{
    /// <summary>
    /// Select next wall
    /// </summary>
    public class NextWallCommand : LevelEditCommand
    {
        public NextWallCommand(string description)
            : base(description)
        {
            base.Considerable = false;
        }

        public override Command BuildCommand(Level level)
        {
            if (level.CurrentWall == null)
            {
                return DoNothing;
            }

            UndoCumulativeCommand changes = new UndoCumulativeCommand(this) { Considerable = false };

            CancelActiveEditing();
            Wall oldWall = level.CurrentWall;
            changes.Add(new DeselectCommand("").BuildCommand(level));
            // The `as` cast leaves no current wall when the next item is not a Wall.
            level.CurrentWall = level.Walls.Next(level.CurrentWall) as Wall;
            changes.Add(new ReselectWallCommand(null, level, oldWall));
            return changes;
        }
    }
}
