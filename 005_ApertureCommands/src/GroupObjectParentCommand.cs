using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Puts the group item back into its group.
	/// </summary>
	internal class GroupObjectParentCommand : UndoCommand
	{
		private readonly GroupObject group;

		// old group using us (could be scene )
		private readonly GroupObject oldScene;

		/// <summary>
		/// Constructor taking a parent command and a GroupObject
		/// </summary>
		/// <param name="parent">Command: the parent command.</param>
		/// <param name="group">GroupObject: the group object.</param>
		internal GroupObjectParentCommand(Command parent, GroupObject group) : base(parent)
		{
			this.group = group;
			// May be null; the parent is restored as captured here.
			oldScene = group.Group;
		}

		/// <summary>
		/// Sets the old group as parent and adds it to the room.
		/// </summary>
		/// <returns>Command: the command that ends up being destroyed.</returns>
		protected override Command DoCommand()
		{
			var room = Get.CurRoom;
			group.SetParent(oldScene);
			// A null old group is not added to the room.
			if (oldScene != null && !room.GroupObjects.Contains(oldScene))
			{
				room.GroupObjects.Add(oldScene);
			}

			ChangeManager.Invalidate(group, ChangeAspect.SiblingSelection);
			return base.DoCommand();
		}
	}
}
