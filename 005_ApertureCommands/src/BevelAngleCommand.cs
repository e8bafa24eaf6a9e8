using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Mural bevel angle command base
    /// </summary>
    public abstract class BevelAngleCommand : MuralCommandBase2
    {
        #region Private members

        /// <summary>
        /// Null when built without a mural; the current mural is then resolved at execution time.
        /// </summary>
        private readonly Mural targetMural;
        #endregion

        #region Constructors

        /// <summary>
        /// Create mural property command
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="muralProperty">mural property to set</param>
        protected BevelAngleCommand(string description, double muralProperty) : base(description)
        {
            MuralProperty = muralProperty;
        }

        /// <summary>
        /// Create mural property command
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="mural">mural property to edit</param>
        /// <param name="muralProperty">mural property to set</param>
        protected BevelAngleCommand(string description, Mural mural , double muralProperty) : this(description, muralProperty)
        {
            targetMural = mural;
        }
        #endregion

        #region UndoCommand implementation

        /// <summary>
        /// Execute the command. Called by Undo()/Do()/Redo()
        /// </summary>
        /// <returns>Undo command</returns>
        protected override Command DoCommand()
        {
            // An explicit mural wins over the current one, so undo commands, which always name
            // their mural, still act on it after the current mural changes.
            Mural mural = targetMural ?? EffectiveRoom.CurrentMural;
            if (mural == null)
            {
                return DoNothing;
            }

            // Subclasses apply the angle and return their undo; size invalidation is done here
            // once for both top and bottom.
            Command command = ApplyBevelAngle(mural);

            ChangeManager.Invalidate(mural, ChangeAspect.Size);
            return command;
        }

        /// <summary>
        /// Get Mural property
        /// </summary>
        public double MuralProperty { get; set; }

        /// <summary>
        /// Modify mural property.
        /// </summary>
        /// <param name="mural">mural</param>
        /// <returns>Undo command</returns>
        protected abstract Command ApplyBevelAngle(Mural mural);
        #endregion
    }
}
