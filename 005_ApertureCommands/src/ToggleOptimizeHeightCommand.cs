using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Free mural optimize height command
    /// </summary>
    public class ToggleOptimizeHeightCommand : MuralCommandBase2
    {
        #region Private members

        private readonly bool optimizeHeight;
        private readonly Mural mural;

        #endregion

        #region Constructors


        /// <summary>
        /// Create new automatic mural height command
        /// </summary>
        /// <param name="description">Command description</param>
        /// <param name="mural">mural</param>
        /// <param name="optimizeHeight">boolean value that is set to property</param>
        public ToggleOptimizeHeightCommand(string description, Mural mural, bool optimizeHeight) : base(description)
        {
            this.optimizeHeight = optimizeHeight;
            this.mural = mural;
        }
        #endregion

        #region UndoCommand implementation

        /// <summary>
        /// Execute the command. Called by Undo()/Do()/Redo()
        /// </summary>
        /// <returns>Undo command</returns>
        protected override Command DoCommand()
        {
            // A null mural makes the command do nothing, with no undo step.
            if (mural == null)
            {
                return DoNothing;
            }

            // The previous flag is kept so undo can restore it.
            bool oldOptimzeHeight = mural.OptimizeHeight;

            mural.OptimizeHeight = optimizeHeight;
            // Size is invalidated because the flag affects the mural's computed height.
            ChangeManager.Invalidate(mural, ChangeAspect.Size);

            return new UndoOptimizeHeightCommand(this, mural, oldOptimzeHeight);
        }

        #endregion
    }
}
