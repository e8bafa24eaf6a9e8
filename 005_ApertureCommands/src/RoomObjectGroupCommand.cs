using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Command that puts a room object back into its group.
	/// </summary>
	internal class RoomObjectGroupCommand : UndoCommand
	{
		private readonly RoomObject roomObject;
		private readonly GroupObject group;

		internal RoomObjectGroupCommand(Command parent, RoomObject roomObject) : base(parent)
		{
			this.roomObject = roomObject;
			// The group is captured now because the object may be out of any group when undo runs.
			group = roomObject.Group;
		}

		/// <summary>
		/// Sets the parent group and its location.
		/// </summary>
		/// <returns>Command: the new command that ends up being executed.</returns>
		protected override Command DoCommand()
		{
			Room room = Get.CurRoom;
			roomObject.SetParent(group);
			// Guards against adding the group to the room twice.
			if (!room.GroupObjects.Contains(group))
			{
				room.GroupObjects.Add(group);
			}
			group.SetupLocation(true);
			ChangeManager.Invalidate(roomObject, ChangeAspect.SiblingSelection);
			return base.DoCommand();
		}
	}
}
