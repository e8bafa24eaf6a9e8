/*
 * Opens the sanitary info form, owned by the current edition's main form, for the current room
 * object. It is offered only when that object has a sanitary object and no room elements are
 * selected.
 */
namespace ApertureCommands;

using Priteza.Datamodel.Architect;
using Priteza.Framework;

public class SanitaryEditorAction : ActionBase
{
    public override bool IsAvailable
    {
        get
        {
            RoomObject roomObject = Get.CurRoomObject;
            if (roomObject == null)
                return false;

            if (roomObject.SanitaryObject == null)
                return false;

            return Get.CurRoom.GetSelectedElements().Count == 0;
        }
    }

    protected override void OnInitialize()
    {
        SanitaryCategoryResolver.ShowSanitaryInfoForm(Get.EditionManager.CurrentEdtion.MainForm);
    }
}
