/*
 * Menu entry that applies a HiddenVisibilityCommand to one element or a set of them. The target
 * comes, in order, from the element given to the constructor, the selection, the current group
 * object and finally the current room element. Reset clears the given element. IsAvailable follows
 * a similar order and checks the Hidden flag of what it finds.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands;

public partial class ShowElementCommand : MenuCommand
{
    private RoomElement targetElement;

    public ShowElementCommand()
    {
    }

    public ShowElementCommand(RoomElement roomElement) : this()
    {
	    targetElement = roomElement;
    }

    public override void Reset()
    {
	    base.Reset();
	    targetElement = null;
    }

    public override bool IsAvailable
    {
        get
        {
			if (Get.CurRoom == null)
			{
				return false;
			}
			// A given element decides alone, ignoring selection and work mode.
			if (targetElement != null)
			{
				return !targetElement.Hidden;
			}
			List<RoomElement> list = Get.CurRoom.GetSelectedElements();
			if (list.Any())
			{
				return AllVisible(list);
			}
			if (Get.UIManager.WorkMode == WorkModes.FormWorkAddElements || Get.UIManager.WorkMode == WorkModes.Animation || Get.UIManager.WorkMode == WorkModes.FormWorkEdit)
			{
				if (Get.CurRoom.CurrentRoomObject != null)
				{
					return !Get.CurRoom.CurrentRoomObject.Hidden;
				}
				return false;
			}
			if (Get.UIManager.WorkMode == WorkModes.SimpleWall)
			{
				if (Get.CurRoom.CurrentMural != null)
				{
					return !Get.CurRoom.CurrentMural.Hidden;
				}
				return false;
			}
			return false;
        }
    }

    protected override void OnInitialize()
    {
	    if (targetElement != null)
	    {
		    new HiddenVisibilityCommand(targetElement, false).Invoke(true);
		    return;
	    }
	    if (Get.CurRoom.GetSelectedElements().Any())
	    {
		    new HiddenVisibilityCommand(Get.CurRoom.GetSelectedElements(), false).Invoke(true);
		    return;
	    }
	    // With no selection, a set current group object is the target rather than the current
	    // element.
	    if (Get.CurRoom.CurrentGroupObject != null)
	    {
		    new HiddenVisibilityCommand(Get.CurRoom.CurrentGroupObject, false).Invoke(true);
		    return;
	    }
	    RoomElement currentRoomElement = Get.GetCurrentRoomElement();
	    new HiddenVisibilityCommand(currentRoomElement, false).Invoke(true);
    }

    /// <summary>
    /// Only walls, room objects and groups are checked; any other child type passes, and an empty
    /// sequence yields true.
    /// </summary>
    private bool AllVisible(IEnumerable<AbstractChild> elements)
    {
	    foreach (AbstractChild item in elements)
	    {
		    if (item is Mural mural)
		    {
			    if (!mural.Hidden)
			    {
				    continue;
			    }
			    return false;
		    }
		    if (item is RoomObject roomObject)
		    {
			    if (!roomObject.Hidden)
			    {
				    continue;
			    }
			    return false;
		    }
		    if (item is GroupObject groupObject && groupObject.Hidden)
		    {
			    return false;
		    }
	    }
	    return true;
    }
}
