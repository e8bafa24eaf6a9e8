using System.Collections.Generic;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;

namespace DralaVan
{
	/// <summary>
	/// The room elements explorer's edits of the room: selection, deleting, grouping and moving
	/// elements between groups, each through the program's command of the same job.
	/// </summary>
	public static class Executor
	{
		public static void ExecuteSelectElementCommand(List<RoomElement> elements)
		{
			new SelectRoomElementsCommand(elements).Invoke(true);
		}

		public static void ExecuteSelectElementCommand(RoomElement element)
		{
			ExecuteSelectElementCommand(new List<RoomElement> { element });
		}

		/// <summary>
		/// Removes the current room object.
		/// </summary>
		public static void ExecuteDeleteObjectCommand()
		{
			if (Get.CurRoomObject != null)
				new RemoveRoomObjectCommand(Get.CurRoomObject).Invoke(true);
		}

		public static void CreateGroup(List<RoomElement> elements)
		{
			new CreateGroupCommand(elements).Invoke(true);
		}

		/// <summary>
		/// Groups the room's selected elements.
		/// </summary>
		public static void GroupElements()
		{
			new GroupSelectionCommand().Invoke(true);
		}

		/// <summary>
		/// Dissolves the group into its parent.
		/// </summary>
		public static void UngroupElements(GroupObject group)
		{
			new UngroupToParentCommand(group).Invoke(true);
		}

		/// <summary>
		/// Takes the mural out of its group into the room.
		/// </summary>
		public static void UngroupElements(Mural mural)
		{
			new MoveMuralFromGroupToTopCommand(mural).Invoke(true);
		}

		/// <summary>
		/// Takes the room object out of its group into the room (the group goes when left empty).
		/// </summary>
		public static void RemoveRoomObjectFromGroup(RoomObject roomObject)
		{
			new MoveRoomObjectOutOfGroupCommand(roomObject).Invoke(true);
		}

		/// <summary>
		/// Takes the group out of its parent group into the room.
		/// </summary>
		public static void RemoveGroupFromGroup(GroupObject group)
		{
			new MoveGroupObjectToTopCommand(group).Invoke(true);
		}

		public static void MoveToNewGroup(Mural mural, GroupObject group)
		{
			new MoveMuralToGroupCommand(mural, group).Invoke(true);
		}

		public static void MoveToNewGroup(RoomObject roomObject, GroupObject group)
		{
			new MoveRoomObjectToGroupCommand(roomObject, group).Invoke(true);
		}

		public static void MoveToNewGroup(GroupObject child, GroupObject group)
		{
			new MoveGroupObjectToGroupCommand(child, group).Invoke(true);
		}
	}

	/// <summary>
	/// Grouping the selected elements (Ctrl+G in the explorer).
	/// </summary>
	public class CreateGroupElementsExtender : CommandGroup
	{
		public bool ConfirmExecution()
		{
			return true;
		}
	}

	/// <summary>
	/// Renames the current element in the program's rename dialog.
	/// </summary>
	public class ChangeNameExtender : CommandAction
	{
		private string m_name;

		public ChangeNameExtender() : base(CommandsStrings.RENAME) { }

		public void LoadDefaultCaption(string name)
		{
			m_name = name;
		}

		public override void Execute()
		{
			Get.OperationManager.Execute("void MiroTo::ShowRenameElementDialog(string name, object curObject)", m_name, Get.GetCurrentRoomElement());
		}
	}

	public class StartAnimationExtender : ActionItem
	{
		public StartAnimationExtender() : base(CommandsStrings.ANIMATE, new AnimateElementCommand(false)) { }
	}

	public class DisplayExtender : ActionItem
	{
		public DisplayExtender() : base(CommandsStrings.UNHIDE, new ShowElementCommand()) { }
	}

	public class DisplayWithSurfacesExtender : DisplayExtender { }

	public class DisplayWithoutSurfacesExtender : DisplayExtender { }
}
