using Priteza.Framework;
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{
    public class RoomElementCommand : MuralCommandBase
    {
        #region Components

        #region Constructors
        #endregion //Constructors

        #endregion //Components

        #region Overridden methods
        public override bool CanExecute
        {
            get
            {
                // Shares the distance-edit rule, which also guarantees a non-null current mural
                // for Execute.
                return DistanceEditCommand.CanEditDistance;
            }
        }
        /// <summary>
        /// Switches to the current mural.
        /// </summary>
        protected override void Execute()
        {
            SanitaryCategoryResolver.SwitchActiveMural((RoomElement)(Get.CurMural)); //Get.CurMural is checked for not null in CanExecute
        }
        #endregion //Overridden methods
    }
}
