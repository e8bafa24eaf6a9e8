using System.Collections;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Command that takes the items out of the object group and restores their connectors.
	/// </summary>
	internal class GroupRestoreConnectorsCommand : UndoCommand
	{
		// Old parents
		private readonly ICollection parents;
		private readonly GroupObject targetGroup;

		/// <summary>
		/// Constructor taking a parent command and a group.
		/// </summary>
		/// <param name="parent">Command: the parent command.</param>
		/// <param name="group">GroupObject: the group.</param>
		public GroupRestoreConnectorsCommand(Command parent, GroupObject group, ICollection objectList) : base(parent)
		{
			// One connector per element, murals first, then room objects; for example a group with
			// 2 murals and 3 objects needs 5 entries, with indices 0 and 1 for murals and 2 to 4
			// for objects.
			parents = objectList;
			targetGroup = group;
		}

		/// <summary>
		/// Removes the grouped items from the group.
		/// </summary>
		/// <returns>Command: the command that ends up being executed.</returns>
		protected override Command DoCommand()
		{
			var i = 0;
			var list = new ArrayList(parents);
			// Copies are iterated because the group's own collections are changed inside the
			// loops.
			var murals = new ArrayList(targetGroup.Murals);
			var objects = new ArrayList(targetGroup.RoomObjects);

			foreach (Mural element in murals)
			{
				targetGroup.Murals.Remove(element);
				// An entry that is not a connector becomes null; fewer entries than elements
				// throws out of range.
				element.Connector = list[i] as AbstractConnector;
				++i;
			}

			foreach (RoomObject element in objects)
			{
				targetGroup.RoomObjects.Remove(element);
				element.Connector = list[i] as AbstractConnector;
				++i;
			}

			// The group leaves the room only after every child has its own connector again.
			targetGroup.Room.GroupObjects.Remove(targetGroup);
			targetGroup.Connector = null;

			ChangeManager.Invalidate(targetGroup, ChangeAspect.ParentChild);
			// Only the current selections that exist are refreshed.
			if (Get.CurMural != null)
			{
				ChangeManager.Invalidate(Get.CurMural, ChangeAspect.SiblingSelection);
			}

			if (Get.CurRoomObject != null)
			{
				ChangeManager.Invalidate(Get.CurRoomObject, ChangeAspect.SiblingSelection);
			}

			return base.DoCommand();
		}
	}
}
