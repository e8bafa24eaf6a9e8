using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Command that moves an object group back to its previous parent.
	/// </summary>
	internal class GroupObjectUnparentCommand : UndoCommand
	{
		private readonly GroupObject source;

		// old parent
		private readonly AbstractChild oldParent;

		private readonly GroupObject newParent;

		/// <summary>
		/// Constructor that takes a parent command, the source object group and the parent group.
		/// </summary>
		/// <param name="parent">Command: the parent command.</param>
		/// <param name="source">GroupObject: the object group to be moved back.</param>
		/// <param name="newParent">GroupObject: the group whose location is set up again.</param>
		internal GroupObjectUnparentCommand(Command parent, GroupObject source, GroupObject newParent) :
			base(parent)
		{
			this.source = source;
			// The parent is captured when the command is built, so undo restores the parent held
			// at that moment, not at execution.
			oldParent = source.Parent;
			this.newParent = newParent;
		}

		/// <summary>
		/// Puts the object group back under its old parent.
		/// </summary>
		/// <returns>Command: the command can be destroyed.</returns>
		protected override Command DoCommand()
		{
			Room room = Get.CurRoom;
			source.SetParent(oldParent);

			// A parent that is not a group (null or another kind of child) is not added to the
			// room's group list.
			var oldGroup = oldParent as GroupObject;
			// The Contains check keeps the group from being listed twice when undo runs again.
			if (oldGroup != null && !room.GroupObjects.Contains(oldGroup))
			{
				room.GroupObjects.Add(oldGroup);
			}

			// The group the source left is relaid out after losing it.
			newParent.SetupLocation(true);
			ChangeManager.Invalidate(source, ChangeAspect.SiblingSelection);

			return base.DoCommand();
		}
	}
}
