/*
 * Acts on the current room object when nothing else is selected: in local editing mode it snaps
 * the view to its connector and stops, otherwise it opens the modification window.
 */
namespace ApertureCommands;

using System.Linq;

using Priteza.Framework;

public class EditOrExitLocalEditingAction : ActionBase
{
    public override bool IsAvailable
    {
        get
        {
            return (Get.CurRoomObject != null && Get.CurRoom.GetSelectedElements().Any() == false);
        }
    }

    protected override void OnInitialize()
    {
        if (View != null && View.IsLocalEditingMode) {
            TransformHelper.SnapToConnector(View);
            return;
        }

        SanitaryCategoryResolver.ShowModificationWindow();
    }
}
