/*
 * Moves a room object into a given group, then recomputes the group's location to fit its new
 * member. If the group the object left is now empty, it is removed from the room. A
 * ReparentRoomObjectCommand created before the move is returned as the undo.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	class MoveRoomObjectToGroupCommand : RoomCommandBase3
	{
		private readonly RoomObject roomObject;
		private readonly GroupObject groupObject;

		internal MoveRoomObjectToGroupCommand(RoomObject roomObject, GroupObject groupObject)
			: base(CommandsStrings.MOVE_ROOM_OBJECT_TO_GROUP)
		{
			this.roomObject = roomObject;
			this.groupObject = groupObject;
		}

		protected override Command DoCommand()
		{
			if(EffectiveRoom == null)
				return Command.DoNothing;

			var commands = new ReparentRoomObjectCommand(this, roomObject, groupObject);
			// Null when the object's parent was not a group, and in that case the cleanup below is
			// skipped.
			var group = roomObject.Parent as GroupObject;
			roomObject.SetParent(groupObject);
			// SetupLocation runs after the reparent so the group's location accounts for the added
			// object.
			groupObject.SetupLocation(true);
			if(group != null && EffectiveRoom.GroupObjects.Find(g => g == group).Children.Count == 0)
				EffectiveRoom.GroupObjects.Remove(group);
			ChangeManager.Invalidate(roomObject, ChangeAspect.Parent);
			return commands;
		}
	}
}
