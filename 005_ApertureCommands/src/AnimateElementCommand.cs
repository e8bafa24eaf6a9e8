/*
 * Menu entry that animates the current room element, optionally switching the view to animation
 * mode first through the operation manager.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands;

public class AnimateElementCommand : MenuCommand
{
    private readonly bool switchToAnimationView;

    public AnimateElementCommand(bool switchToAnimationView)
    {
        this.switchToAnimationView = switchToAnimationView;
    }

    public override bool IsAvailable
    {
        get
        {
			// In the form-work modes an impact can't be animated; in simple wall mode any current
			// wall can.
			if (Get.UIManager.WorkMode == WorkModes.FormWorkAddElements || Get.UIManager.WorkMode == WorkModes.FormWorkEdit)
			{
				if (Get.CurRoomObject != null)
				{
					return !(Get.CurRoomObject is Impact);
				}
				return false;
			}
			if (Get.UIManager.WorkMode == WorkModes.SimpleWall)
			{
				return Get.CurMural != null;
			}
			return false;
        }
    }

    protected override void OnInitialize()
    {
		RoomElement roomElement = Get.GetCurrentRoomElement();
		// The view mode is changed before the animate operation runs, so the animation starts in
		// that view.
		if (switchToAnimationView)
		{
			Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", ViewModes.Animation);
		}
		Get.OperationManager.Execute("void AnimateElement(RoomElement roomElement)", roomElement);
    }
}
