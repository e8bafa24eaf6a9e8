/*
 * Exchanges the current room object's sanitary object for one from the browser, and is offered
 * only when the current object carries a sanitary object.
 */
namespace ApertureCommands;


using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Sanitary.IDM.Helpers;

public class ExchangeSanitaryObjectAction : ActionBase
{
    public override bool IsAvailable
    {
        get
        {
            var currentRoomObject = Get.CurRoomObject;

            return currentRoomObject != null && currentRoomObject.SanitaryObject != null;
        }
    }

    protected override void OnInitialize()
    {
        var currentRoomObject = Get.CurRoomObject;
        if (currentRoomObject == null) {
            return;
        }

        // When the object belongs to an IDM group, the group's main object stands in, so both
        // operations below act on it rather than on the picked part.
        var IDMObject = IDMUtils.GetMainIDMGroupObject(currentRoomObject);
        if (IDMObject != null) {
            currentRoomObject = IDMObject;
        }

        // The selected sanitary object is set first, and only then is the exchange with the
        // browser object executed.
        Get.OperationManager.Execute("void ElneNo::SetSelectedSanitaryObject(ISanitary)", currentRoomObject.SanitaryObject);
        Get.OperationManager.Execute("void ElneNo::ExchangeObjectWithObjectFromBrowser(RoomObject)", currentRoomObject);
    }
}
