/*
 * Delegates both the availability check and the toggle itself to SanitaryCategoryResolver, passing
 * the current room object each time.
 */
namespace ApertureCommands;


using Priteza.Datamodel.Architect;
using Priteza.Framework;

public class SanitaryToggleAction : ActionBase
{
    public override bool IsAvailable
    {
        get
        {
            RoomObject roomObject = Get.CurRoomObject;
            return SanitaryCategoryResolver.CanToggle(roomObject);
        }
    }

    protected override void OnInitialize()
    {
        SanitaryCategoryResolver.Toggle(Get.CurRoomObject);
    }
}
