/*
 * Active only when the mural qualifies for free conversion, clean-editing mode is off and nothing
 * in the room is selected; it adds no action of its own.
 */
namespace ApertureCommands
{
    public class NoSelectionToolCommand : MuralCommandBase
    {
        public override bool IsActive
        {
            get
            {
                return (ConvertMuralToFreeCommand.IsEligible()
                    && (Priteza.Framework.Get.UIManager.ViewMode != Priteza.Framework.UI.ViewModes.CleanEditing)
                    && (Priteza.Framework.Get.CurRoom.GetSelectedElements().Count == 0)
                    );
            }
        }
    }
}
