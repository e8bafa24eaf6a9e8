/*
 * Takes an object combination apart. Each of its murals still in a room is disconnected and
 * removed through RemoveMuralCommand with undo, each room object still in a room is removed from
 * it, and both lists are cleared. A shower enclosure also has its first child group removed. Then
 * the combination itself leaves the room's groups, and selection moves to the given mural or room
 * object.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Command that removes an object combination with its murals and room objects.
	/// </summary>
	internal class ObjectCombinationRemoveCommand : UndoCommand
	{
		private readonly Mural mural;
		private readonly RoomObject roomObject;
		private readonly ObjectCombination combination;

		public ObjectCombinationRemoveCommand(Command parent, ObjectCombination combination, Mural mural,
		                                      RoomObject roomObject)
			: base(parent)
		{
			this.mural = mural;
			this.roomObject = roomObject;
			this.combination = combination;
		}

		protected override Command DoCommand()
		{
			Room room = Get.CurRoom;

			foreach (Mural item in combination.Murals)
			{
				// Murals that are already outside any room only lose their connector.
				if (item.Room != null)
				{
					item.DisconectSurfaces();
					new RemoveMuralCommand(item).InvokeWithUndo(true);
				}
				item.Connector = null;
			}
			combination.Murals.Clear();

			foreach (RoomObject item in combination.RoomObjects)
			{
				if (item.Room != null)
				{
					item.Room.RoomObjects.Remove(item);
				}
				item.Connector = null;
				ChangeManager.Invalidate(item, ChangeAspect.ParentChild);
			}
			combination.RoomObjects.Clear();

			// Only a shower combination of the enclosure type with at least one child qualifies,
			// and only if that first child is a group still in a room.
			if (combination.SaniType == SaniObjectType.Shower &&
			    combination.ShowerType == ShowerTypes.Enclosure &&
			    combination.Children.Count > 0)
			{
				var childGroup = combination.Children[0] as GroupObject;
				if (childGroup != null && childGroup.Room != null)
				{
					new RemoveGroupCommand(childGroup).BlankInvoke();
				}
			}

			combination.Connector = null;
			if (room.GroupObjects.Contains(combination))
			{
				room.GroupObjects.Remove(combination);
			}

			if (mural != null)
			{
				PlacementCommand.SetCurrentMural(mural);
			}

			if (roomObject != null)
			{
				PlacementCommand.SetCurrentRoomObject(roomObject);
			}

			ChangeManager.Invalidate(combination, ChangeAspect.ParentChild);
			return base.DoCommand();
		}
	}
}
