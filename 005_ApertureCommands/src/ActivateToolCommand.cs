/*
 * Switches the current UI tool to the cut-out tool. The command is active only while distance
 * editing is allowed and the UI is not in clean-editing view mode.
 */
using Priteza.Framework.Util;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    public class ActivateToolCommand : MuralCommandBase
    {
        public override bool IsActive
        {
            get
            {
                if (!DistanceEditCommand.CanEditDistance)
                {
                    return false;
                }

                return (Priteza.Framework.Get.UIManager.ViewMode != Priteza.Framework.UI.ViewModes.CleanEditing);
            }
        }

        protected override void Execute()
        {
            Priteza.Framework.Get.UIManager.SetCurrentToolType(Priteza.Framework.UI.Tools.ToolTypes.MakeCutOut);
        }
    }
}
