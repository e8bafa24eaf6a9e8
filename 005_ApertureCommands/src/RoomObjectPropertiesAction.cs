/*
 * Runs the properties command for the current room object and is enabled only when no group object
 * is current. Any exception is reported through ErrorManager instead of escaping the action.
 */
namespace ApertureCommands;

using Priteza.Framework;
using Priteza.Framework.Diagnostics;

public class RoomObjectPropertiesAction : ActionBase
{
    public override bool IsAvailable => Get.CurRoomObject != null;

    public override bool IsEnabled => (Get.GetCurrentGroupObject() == null);

    protected override void OnInitialize()
    {
        try {
            var op = new SanitaryObjectPropertiesCommand();
            op.Invoke(true);
        }
        catch (System.Exception ex) {
            ErrorManager.Report("DralaVan::Actions::RoomObjectActions::Invoke()", "Error showing DRAMETRO properties", ex, "", true);
        }
    }
}
