/*
 * Removes a room object from the current room, optionally recomputing its cutouts in surrounding
 * constructions first. It then pushes the parent-child change through at once and may restore the
 * previous room object as current.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Command that removes a room object from the current room.
	/// </summary>
	internal class RoomObjectRemoveCommand : UndoCommand
	{
		private readonly RoomObject previousRoomObject;
		private readonly RoomObject roomObject;

		public RoomObjectRemoveCommand(Command parent, RoomObject roomObject, RoomObject previousRoomObject)
			: base(parent)
		{
			this.previousRoomObject = previousRoomObject;
			this.roomObject = roomObject;
			// Restoring the previous selection is on by default, while UpdateCutout stays false
			// unless it is set.
			RestorePreviousSelection = true;
		}

		public bool RestorePreviousSelection { get; set; }

		public bool UpdateCutout { get; set; }

		protected override Command DoCommand()
		{
			Room room = Get.CurRoom;
			// Without a current room nothing is changed, and DoNothing is returned.
			if (room == null)
			{
				return Command.DoNothing;
			}

			if (UpdateCutout)
			{
				roomObject.CutOutFillingInMurals = false;
				ConstructionCollection constructions = roomObject.UpdateCutOut();
				if (constructions != null)
				{
					foreach (Construction construction in constructions)
					{
						ChangeManager.Invalidate(construction, ChangeAspect.Regions);
					}
				}
			}

			room.RoomObjects.Remove(roomObject);
			roomObject.Connector = null;
			ChangeManager.Invalidate(roomObject, ChangeAspect.ParentChild);
			// The update runs immediately, before the previous room object is made current, and
			// that object is selected only if it is still in the room.
			ChangeManager.PerformUpdate();

			if (RestorePreviousSelection && previousRoomObject != null &&
			    room.RoomObjects.Contains(previousRoomObject))
			{
				room.CurrentRoomObject = previousRoomObject;
			}

			return base.DoCommand();
		}
	}
}
