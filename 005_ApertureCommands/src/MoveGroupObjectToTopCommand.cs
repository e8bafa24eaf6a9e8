/*
 * Detaches a group from its parent group and makes the room its parent, returning a
 * GroupObjectParentCommand to reverse the change. As with the move into a group, the former parent
 * group is removed from the room's group list when it is left with no children.
 */
using DralaVan;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Command Move the specified group to the Top of room.
    /// </summary>
    internal class MoveGroupObjectToTopCommand : GroupCommandBase
    {
        private readonly GroupObject group;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="group">Group to be moved to the top of Room</param>
        internal MoveGroupObjectToTopCommand(GroupObject group)
            : base(CommandsStrings.MOVE_GROUP_OBJECT_FROM_GROUP_TO_TOP)
        {
            this.group = group;
        }

        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
            {
                return Command.DoNothing;
            }
            GroupObjectParentCommand moveToTopGroupCommand = new GroupObjectParentCommand(this, group);
            // Captured before SetParent so that the former group is still known after the room
            // becomes the parent.
            GroupObject formerGroup = group.Group as GroupObject;
            group.SetParent(EffectiveRoom);
            if (formerGroup != null)
            {
                GroupObject formerParent = EffectiveRoom.GroupObjects.Find(g => g == formerGroup);
                // Only an emptied former group is removed; a group that still has other children
                // stays in the room.
                if (formerParent.Children.Count == 0)
                {
                    EffectiveRoom.GroupObjects.Remove(formerGroup);
                }
            }

            ChangeManager.Invalidate(group, ChangeAspect.PrintedView);
            return moveToTopGroupCommand;
        }
    }
}
