using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Restores the optimize height flag of a mural
    /// </summary>
    internal class UndoOptimizeHeightCommand : UndoCommand
    {
        #region Private members

        private Mural mural;
        private bool optimizeHeight;

        #endregion

        #region Constructors

        /// <summary>
        /// Create undo command for the optimize height flag
        /// </summary>
        /// <param name="command">command to undo</param>
        /// <param name="mural">mural</param>
        /// <param name="optimizeHeight">value to restore</param>
        public UndoOptimizeHeightCommand(Command command, Mural mural, bool optimizeHeight) : base(command)
        {
            this.mural = mural;
            this.optimizeHeight = optimizeHeight;
        }

        #endregion

        #region UndoCommand implementation

        /// <summary>
        /// Execute the command. Called by Undo()/Do()/Redo()
        /// </summary>
        /// <returns>Redo command</returns>
        protected override Command DoCommand()
        {
            // Restores the saved flag and invalidates size as the forward command does, so the
            // height is recomputed both ways.
            mural.OptimizeHeight = optimizeHeight;
            ChangeManager.Invalidate(mural, ChangeAspect.Size);
            // Redo replays the original command.
            return base.GetRedoCommand();
        }

        #endregion
    }
}
