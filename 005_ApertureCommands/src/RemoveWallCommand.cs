/*
 * Undo step that removes a wall from a level by passing it to LevelEditCommand.DeleteWall.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class RemoveWallCommand : UndoCommand
    {
        private Level level;
        private Wall wall;

        public RemoveWallCommand(Command parent, Level level, Wall wall)
          : base(parent)
        {
            this.level = level;
            this.wall = wall;
        }

        protected override Command DoCommand()
        {
            // DeleteWall's result is returned as-is instead of base.DoCommand();
            // RestoreWallCommand returns this class in turn.
            return LevelEditCommand.DeleteWall(this.level, this.wall);
        }
    }
}
