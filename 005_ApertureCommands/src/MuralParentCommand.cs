using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Command that puts a mural back under its previous parent.
	/// </summary>
	internal class MuralParentCommand : UndoCommand
	{
		private readonly Mural mural;
		private readonly AbstractChild oldParent;
		private readonly GroupObject group;
		private readonly List<RoomElement> oldSiblings;

		internal MuralParentCommand(Command parent, Mural mural, GroupObject group) : base(parent)
		{
			this.mural = mural;
			// Parent and sibling list are captured at construction, before the mural is moved.
			oldParent = mural.Parent;
			var oldGroup = mural.Parent as GroupObject;
			if (oldGroup != null)
			{
				// oldSiblings stays null when the parent is not a group; DoCommand reads it only
				// in that same case.
				oldSiblings = new List<RoomElement>();
				foreach (RoomElement element in oldGroup.Children)
				{
					oldSiblings.Add(element);
				}
			}
			this.group = group;
		}

		/// <summary>
		/// Restores the old parent and sets up the group locations.
		/// </summary>
		/// <returns>Command: the new command that ends up being executed.</returns>
		protected override Command DoCommand()
		{
			Room room = Get.CurRoom;
			mural.SetParent(oldParent);
			var oldGroup = oldParent as GroupObject;
			if (oldGroup != null)
			{
				foreach (RoomElement element in oldSiblings)
				{
					// Siblings are reattached too, so the old group gets all its children back and
					// not only the mural.
					element.SetParent(oldParent);
				}
				// Location is set after all children are back, so it covers the whole group.
				oldGroup.SetupLocation(true);
				if (!room.GroupObjects.Contains(oldGroup))
				{
					room.GroupObjects.Add(oldGroup);
				}
			}
			// The group the mural left is relaid out as well.
			group.SetupLocation(true);
			ChangeManager.Invalidate(mural, ChangeAspect.SiblingSelection);
			return base.DoCommand();
		}
	}
}
