using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Mural top bevel angle command
    /// </summary>
    public class TopBevelAngleCommand : BevelAngleCommand
    {
        #region Constructors

        /// <summary>
        /// Create top bevel angle command
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="muralProperty">top bevel angle</param>
        public TopBevelAngleCommand(string description, double muralProperty) : base(description, muralProperty)
        {
        }

        /// <summary>
        /// Create top bevel angle command for given mural
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="mural">mural property to edit</param>
        /// <param name="muralProperty">top bevel angle</param>
        public TopBevelAngleCommand(string description, Mural mural, double muralProperty)
            : base(description, mural, muralProperty)
        {
        }

        #endregion

        #region BevelAngleCommand implementation

        /// <summary>
        /// Modify mural top bevel angle
        /// </summary>
        /// <param name="mural">mural</param>
        /// <returns>Undo command</returns>
        protected override Command ApplyBevelAngle(Mural mural)
        {
            double oldTopBevelAngle = mural.TopBevelAngle;

            mural.TopBevelAngle = MuralProperty;

            return new TopBevelAngleCommand(Description, mural, oldTopBevelAngle);
        }

        #endregion
    }
}
