/*
 * Toggles local editing for the current room object, except that objects inside a light container
 * are switched to rotation work mode instead. A group passed at construction restricts
 * availability and is cleared by Reset.
 */
namespace ApertureCommands;


using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom3D;

public partial class LocalEditToggleAction : ActionBase
{
    private GroupObject _roomObjectsGroup;

    public LocalEditToggleAction()
    {
    }

    public LocalEditToggleAction(GroupObject roomObjectsGrp)
		:this()
	{
        _roomObjectsGroup = roomObjectsGrp;
	}

    public override bool IsEnabled => View != null;

    public override bool IsAvailable
    {
	    get
        {
            // An action built for a group that itself sits inside another group is never offered.
            if (_roomObjectsGroup != null && _roomObjectsGroup.Group != null)
                return false;

            if (Get.CurRoomObject == null || Get.UIManager.ViewMode == ViewModes.Presentation || Get.CurRoom.GetSelectedElements().Count > 0)
                return false;

            // The object's connector Z axis must match the global Z axis within 0.01, so only
            // upright objects qualify.
            if (!(Get.CurRoomObject.Connector.OrtZ.Equals(Vector3D.OrtZ,0.01)))
                return false;

            // With the explorer active, grouped objects are offered only when the action was built
            // for a group.
            if (Get.UIManager.ExplorerActivated() && Get.CurRoomObject.Group != null && _roomObjectsGroup == null)
                return false;

            return true;
        }
    }

    protected override void OnInitialize()
    {
        if (Get.CurRoomObject.GetRoomObjectLight()?.Container != null) {
            // The mode message is sent only if rotation mode is not already active.
            if (Get.UIManager.WorkMode != WorkModes.Rotation) {
                Get.UIManager.SendMessage(new Priteza.Framework.UI.Messages.ChangeUIModeMessage(this, WorkModes.Rotation));
            }
        }
        else {
            Get.UIManager.StandardToolBar.WorkView.ToolManager.SwitchEditingMode();
        }
    }

    public override void Reset()
    {
        base.Reset();
        _roomObjectsGroup = null;
    }
}
