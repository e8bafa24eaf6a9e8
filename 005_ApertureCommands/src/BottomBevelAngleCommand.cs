using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Mural bottom bevel angle command
    /// </summary>
    public class BottomBevelAngleCommand : BevelAngleCommand
    {
        #region Constructors

        /// <summary>
        /// Create bottom bevel angle command
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="muralProperty">bottom bevel angle</param>
        public BottomBevelAngleCommand(string description, double muralProperty) : base(description, muralProperty)
        {
        }

        /// <summary>
        /// Create bottom bevel angle command for given mural
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="mural">mural property to edit</param>
        /// <param name="muralProperty">bottom bevel angle</param>
        public BottomBevelAngleCommand(string description, Mural mural, double muralProperty)
            : base(description, mural, muralProperty)
        {
        }

        #endregion

        #region BevelAngleCommand implementation

        /// <summary>
        /// Modify mural bottom bevel angle
        /// </summary>
        /// <param name="mural">mural</param>
        /// <returns>Undo command</returns>
        protected override Command ApplyBevelAngle(Mural mural)
        {
            // The old angle is read before assignment so the undo command can carry it.
            double oldBottomBevelAngle = mural.BottomBevelAngle;

            mural.BottomBevelAngle = MuralProperty;

            // The undo command is the same type aimed at the same mural with the old angle, so
            // undo and redo alternate through DoCommand.
            return new BottomBevelAngleCommand(Description, mural, oldBottomBevelAngle);
        }

        #endregion
    }
}
