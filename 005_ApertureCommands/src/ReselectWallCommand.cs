/*
 * Undo step that only makes the given wall the level's current wall.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для установки текущей стены
    /// </summary>
    internal class ReselectWallCommand : UndoCommand
    {
        private Wall wall;
        private Level level;

        public ReselectWallCommand(Command parent, Level level, Wall aWall)
          : base(parent)
        {
            this.wall = aWall;
            this.level = level;
            // Flagged as not considerable, like the other commands that only change the selection.
            base.Considerable = false;
        }

        protected override Command DoCommand()
        {
            this.level.CurrentWall = this.wall;
            return base.DoCommand();
        }
    }
}
