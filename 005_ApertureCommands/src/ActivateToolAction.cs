/*
 * Switches the active UI tool to room-object mounting, offered only while a room object is current
 * and the view is not in presentation mode.
 */
namespace ApertureCommands;

using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

public class ActivateToolAction : ActionBase
{
    public override bool IsAvailable
    {
        get
        {
            if (Get.CurRoomObject == null)
                return false;

            if (Get.UIManager.ViewMode == ViewModes.Presentation)
                return false;

            return true;
        }
    }

    protected override void OnInitialize()
    {
        Get.UIManager.SetCurrentToolType(ToolTypes.MountRoomObject);
    }
}
