/*
 * Moves one group under another group in the current room and returns a GroupObjectUnparentCommand
 * to reverse the move. The previous parent is recorded before re-parenting; if the move leaves it
 * with no children, it is removed from the room's group list. The target group's location is
 * recomputed because its contents changed.
 */
using DralaVan;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Command Move the specified group to respective group.
    /// </summary>
    internal class MoveGroupObjectToGroupCommand : GroupCommandBase
    {
        private readonly GroupObject childObject;
        private readonly GroupObject parentObject;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="childObject">Child group needed to be moved</param>
        /// <param name="parentObject">Parent group to which the child needed to be linked</param>
        internal MoveGroupObjectToGroupCommand(GroupObject childObject, GroupObject parentObject)
            : base(CommandsStrings.MOVE_GROUP_OBJECT_TO_GROUP)
        {
            this.childObject = childObject;
            this.parentObject = parentObject;
        }

        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
            {
                return Command.DoNothing;
            }
            // The reversing command is created before anything in the model changes.
            GroupObjectUnparentCommand moveToGroupActualCommand = new GroupObjectUnparentCommand(this, childObject, parentObject);
            // Read before SetParent, because afterwards Parent would already be the new group.
            GroupObject formerGroup = childObject.Parent as GroupObject;
            childObject.SetParent(parentObject);
            parentObject.SetupLocation(true);
            if (formerGroup != null)
            {
                GroupObject formerParent = EffectiveRoom.GroupObjects.Find(g => g == formerGroup);
                // A group whose only child was just moved out has zero children and is dropped
                // from the room, e.g. a group holding a single subgroup.
                if (formerParent.Children.Count == 0)
                {
                    EffectiveRoom.GroupObjects.Remove(formerGroup);
                }
            }

            ChangeManager.Invalidate(childObject, ChangeAspect.PrintedView);
            return moveToGroupActualCommand;
        }
    }
}
