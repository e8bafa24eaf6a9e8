/*
 * Takes a group out of the current room. It drops the group from the room's group list, clears its
 * connector, deletes the document light tied to each of its room objects and signals a
 * parent-child change. Afterwards selection moves to whichever of the given mural, room object or
 * aperture is not null.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Command that removes a group object from the room.
	/// </summary>
	internal class GroupObjectRemoveCommand : UndoCommand
	{
		private readonly Aperture aperture;
		private readonly GroupObject group;
		private readonly Mural mural;
		private readonly RoomObject roomObject;

		public GroupObjectRemoveCommand(Command parent, GroupObject group, Mural mural,
		                                RoomObject roomObject, Aperture aperture)
			: base(parent)
		{
			this.group = group;
			this.mural = mural;
			this.roomObject = roomObject;
			this.aperture = aperture;
		}

		protected override Command DoCommand()
		{
			var room = Get.CurRoom;

			room.GroupObjects.Remove(group);
			group.Connector = null;
			// Lights are looked up per room object, and objects with no matching light are
			// skipped.
			foreach (RoomObject item in group.RoomObjects)
			{
				RoomObjectLight light = RoomObjectLight.GetRoomObjectLight(room.Document.Lights, item);
				if (light != null)
				{
					room.Document.Lights.Remove(light);
				}
			}

			ChangeManager.Invalidate(group, ChangeAspect.ParentChild);

			// The three selection steps are independent, so more than one can apply in turn.
			if (mural != null)
			{
				PlacementCommand.SetCurrentMural(mural);
			}

			if (roomObject != null)
			{
				PlacementCommand.SetCurrentRoomObject(roomObject);
			}

			if (aperture != null)
			{
				room.Level.CurrentAperture = aperture;
			}

			return base.DoCommand();
		}
	}
}
