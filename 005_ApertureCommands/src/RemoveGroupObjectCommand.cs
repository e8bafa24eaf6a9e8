using System;
using System.Linq;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.GroupObjects;

namespace ApertureCommands
{
	/// <summary>
	/// This class defines the command to undo the adding of an object to the room.
	/// </summary>
	internal sealed class RemoveGroupObjectCommand : UndoCommand
	{
		/// <summary>
		/// Creates a new instance of the command.
		/// </summary>
		/// <param name="cmd">The cumulative command the command belongs to.</param>
		/// <param name="group">The object to be removed.</param>
		/// <param name="prevGroup">Previous group.</param>
		public RemoveGroupObjectCommand(Command cmd, GroupObject group, GroupObject prevGroup)
			: base(cmd)
		{
            this.PrevGroup = prevGroup;
            Group = group;
        }

        private GroupObject PrevGroup { get; set; }
        private GroupObject Group { get; set; } 

		/// <summary>
		/// Performs the command.
		/// </summary>
		protected override Command DoCommand()
		{
			var room = Get.CurRoom;
			if (room == null)
				return Command.DoNothing;

            // Lights tied to the group's objects are taken out of the document before the group is
            // removed.
            foreach (var roomObject in Group.RoomObjects)
			{
				var roomObjectLight = RoomObjectLight.GetRoomObjectLight(
					room.Document.Lights, roomObject);
				if (roomObjectLight != null)
					room.Document.Lights.Remove(roomObjectLight);
			}

            room.GroupObjects.Remove(Group);
			// The connector is cleared after the group leaves the collection, and before the
			// removal is published to listeners.
			Group.Connector = null;
            ChangeManager.Invalidate(Group, ChangeAspect.Removed);
            // The update is flushed before the current group changes, so listeners see the removal
            // first.
            ChangeManager.PerformUpdate();

            // The previous group becomes current again only if it is still in the room.
            if (PrevGroup != null && room.GroupObjects.Contains(PrevGroup))
            {
                room.GroupObjects.Current = PrevGroup;
            }

            return base.DoCommand();
		}
	}
}
