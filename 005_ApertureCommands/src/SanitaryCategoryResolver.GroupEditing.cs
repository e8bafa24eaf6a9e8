using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
	/// <summary>
	/// The steps of <see cref="SanitaryCategoryResolver"/> that the edit and group commands run on
	/// the current elements: the set-distance tool, the properties window and the group editing.
	/// </summary>
	internal static partial class SanitaryCategoryResolver
	{
		/// <summary>
		/// Switches the tool that sets the distances of the current element on, or off again when
		/// it is on; only in a work mode that the current view supports.
		/// </summary>
		public static void ToggleVisibilityOfTools(WorkModes workMode)
		{
			if (!Get.UIManager.IsCurrentlySupported(workMode))
			{
				return;
			}
			if (Get.UIManager.CurrentToolType == ToolTypes.SetRoomElementDistanceTool)
			{
				Get.UIManager.SetDefaultToolType();
			}
			else
			{
				Get.UIManager.SetCurrentToolType(ToolTypes.SetRoomElementDistanceTool);
			}
		}

		/// <summary>
		/// Selects the elements together with their group and toggles the set-distance tool for
		/// them.
		/// </summary>
		public static void ToggleVisibilityOfTools(List<RoomElement> elements)
		{
			RoomElement first = elements.FirstOrDefault();
			ToggleVisibilityOfTools(elements, first?.Group as GroupObject);
		}

		/// <summary>
		/// Selects the elements, makes the group current when one is given, and toggles the
		/// set-distance tool for them.
		/// </summary>
		public static void ToggleVisibilityOfTools(List<RoomElement> elements, GroupObject group)
		{
			new SelectRoomElementsCommand(elements).Invoke(true);
			if (group != null)
			{
				PlacementCommand.SetCurrentGroup(group);
			}
			ToggleVisibilityOfTools(Get.UIManager.WorkMode);
		}

		/// <summary>
		/// Opens the properties window of the current group, or else of the current object.
		/// </summary>
		public static void ShowModificationWindow()
		{
			GroupObject group = Get.GetCurrentGroupObject();
			if (group != null)
			{
				Get.OperationManager.Execute("void RoomEditor::ShowGroupObjectProperties(GroupObject)", group);
				return;
			}
			if (Get.CurRoomObject != null)
			{
				new SanitaryObjectPropertiesCommand().Invoke(true);
			}
		}

		/// <summary>
		/// Makes the first element of the group that is current in the work mode the one being
		/// edited.
		/// </summary>
		public static void EditFirstObjectInSelectedGroup(WorkModes workMode)
		{
			EditFirstObjectInEditedGroup(Get.GetCurrentGroupObject(workMode));
		}

		/// <summary>
		/// Makes the first element of the group the one being edited; nothing for no group or an
		/// empty one.
		/// </summary>
		public static void EditFirstObjectInEditedGroup(GroupObject group)
		{
			RoomElement first = group?.Children.OfType<RoomElement>().FirstOrDefault();
			if (first != null)
			{
				SwitchActiveMural(first);
			}
		}

		/// <summary>
		/// Goes back from the element being edited to its whole group, which becomes current.
		/// </summary>
		public static void OpenGroupEditor()
		{
			RoomElement element = Get.UIManager.WorkMode == WorkModes.RoomEditor ? (RoomElement)Get.CurMural : Get.CurRoomObject;
			if (element?.Group is GroupObject group)
			{
				SwitchActiveMural(group);
			}
		}
	}
}
