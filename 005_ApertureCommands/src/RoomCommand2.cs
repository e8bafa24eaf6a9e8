using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Toggles the work mode's auxiliary tools whenever a room exists.
    /// </summary>
    public class RoomCommand2 : RoomCommandBase2
    {
        /// <summary>
        /// Called when [precondition satisfied] method
        /// of <see cref="AbstractCommand"/>
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                return Get.CurRoom != null;
            }
        }
        /// <summary>
        /// Toggles the auxiliary tools for the current work mode.
        /// </summary>
        protected override void OnInitialize()
        {
            SanitaryCategoryResolver.ToggleVisibilityOfTools(Get.UIManager.WorkMode);
        }
    }
}
