/*
 * Undo step that restores a saved level snapshot and then runs the base command.
 */
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class ExecuteActionCommand : UndoCommand
    {
        private LevelSnapshot snapshot;

        public ExecuteActionCommand(Command parent, LevelSnapshot snapshot)
          : base(parent)
        {
            this.snapshot = snapshot;
            // Flagged as not considerable, like the selection-only commands here.
            base.Considerable = false;
        }

        protected override Command DoCommand()
        {
            this.snapshot.Restore();
            return base.DoCommand();
        }
    }
}
