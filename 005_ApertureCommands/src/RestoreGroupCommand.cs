using System.Collections.Generic;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Common;

namespace ApertureCommands
{
    /// <summary>
    /// This class defines the command to undo the ungrouping of a group.
    /// </summary>
    internal class RestoreGroupCommand : UndoCommand
    {
		/// <summary>
		/// Creates a new instance of the command.
		/// </summary>
		/// <param name="cmd">The cumulative command the command belongs to.</param>
		/// <param name="group">The group to be restored.</param>
		/// <param name="children">The objects to be put back into the group.</param>
		public RestoreGroupCommand(Command cmd, GroupObject group, List<AbstractChild> children)
			: base(cmd)
		{
            Group = group;
            Children = children;
            // The parent is captured when the command is built, so it holds the group's parent
            // from before the ungroup.
            Parent = group.Parent;
        }

        private GroupObject Group { get; set; }
        private List<AbstractChild> Children { get; set; }
        private AbstractChild Parent { get; set; }

		/// <summary>
		/// Performs the command.
		/// </summary>
		protected override Command DoCommand()
		{
			var room = Get.CurRoom;
			if (room == null)
				return Command.DoNothing;

            // The children go back into the group before it returns to the room's collection and
            // its old parent.
            foreach (var child in Children)
            {
                child.SetParent(Group);
            }

			room.GroupObjects.Add(Group);

            Group.SetParent(Parent);
            // The restore is reported through the Channel aspect.
            ChangeManager.Invalidate(Group, ChangeAspect.Channel);
            return base.DoCommand();
		}
	}
}
