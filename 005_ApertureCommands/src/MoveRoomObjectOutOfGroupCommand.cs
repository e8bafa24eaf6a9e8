/*
 * Moves a room object out of its group to sit directly under the effective room. If the old group
 * is left with no children, it is dropped from the room's group list. The RoomObjectGroupCommand
 * built before the move is returned as the undo.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	class MoveRoomObjectOutOfGroupCommand : RoomCommandBase3
	{
		private readonly RoomObject roomObject;

		public MoveRoomObjectOutOfGroupCommand(RoomObject roomObject)
			: base(CommandsStrings.MOVE_ROOM_OBJECT_FROM_GROUP_TO_TOP)
		{
			this.roomObject = roomObject;
		}

		protected override Command DoCommand()
		{
			if(EffectiveRoom == null)
				return Command.DoNothing;

			var commands = new RoomObjectGroupCommand(this, roomObject);
			// The group is read before SetParent, since reparenting changes what Group returns.
			var group = roomObject.Group;
			roomObject.SetParent(EffectiveRoom);
			if(group != null && EffectiveRoom.GroupObjects.Find(g => g == group).Children.Count == 0)
				EffectiveRoom.GroupObjects.Remove(group);
			ChangeManager.Invalidate(roomObject, ChangeAspect.Parent);
			return commands;
		}
	}
}
