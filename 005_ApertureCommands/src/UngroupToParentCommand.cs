using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Common;

namespace ApertureCommands
{
    /// <summary>
    /// This command dissolves a group and moves its objects to the parent of the group. 
    /// The command can chose the group by <see cref="WorkModes"/> and if you use this the most adequate group of this <see cref="WorkModes"/> is choosed.
    /// Or you can set the group by the constructor;
    /// </summary>
    internal sealed class UngroupToParentCommand : GroupCommandBase
    {
        private readonly WorkModes _forMode;
        private readonly GroupObject _group;

        /// <summary>
        /// Creates a new instance of the command.
        /// </summary>
        public UngroupToParentCommand(WorkModes forMode)
            : base(CommandsStrings.UNGROUPIN_GOBJECTS)
        {
            _forMode = forMode;
        }

        /// <summary>
        /// The group must hold at least one child.
        /// </summary>
        public UngroupToParentCommand(GroupObject group)
            : base(CommandsStrings.UNGROUPIN_GOBJECTS)
        {
            if (group == null)
                throw new System.ArgumentNullException("group");

            if (group.Children.Count == 0)
                throw new System.ArgumentException("Group contains no elements");

            _group = group;
        }

        /// <summary>
        /// Performs the command
        /// </summary>
        protected override Command DoCommand()
        {
            var group = _group ?? Get.GetCurrentRoomElement(_forMode) as GroupObject;

            if (group == null)
                return Command.DoNothing;

            return Ungroup(group);
        }

        private Command Ungroup(GroupObject group)
        {
            var room = Get.CurRoom;
            var prevChildren = new List<AbstractChild>(group.Children);

            // it is cumulative command the undo command starts 
            // when one of contained objects is going to undo whole cumulative command is to undo
            var restoreGroupCommand = new RestoreGroupCommand(this, group, prevChildren);

            List<RoomObject> cutOverObjectContainingMurals = null;
            foreach (var child in prevChildren.OfType<RoomElement>())
            {
                // Children move to the group's own parent instead of the room, keeping the nesting
                // one level up.
                child.SetParent(group.Parent);
                var roomObject = child as RoomObject;
                if (roomObject != null && roomObject.CutOutFillingInMurals)
                {
                    if (cutOverObjectContainingMurals == null)
                        cutOverObjectContainingMurals = new List<RoomObject>();
                    cutOverObjectContainingMurals.Add(roomObject);
                }

                var groupObject = child as GroupObject;
                if (groupObject != null)
                {
                    if (cutOverObjectContainingMurals == null)
                        cutOverObjectContainingMurals = new List<RoomObject>();
                    // Room objects inside nested groups are collected too, so their cut outs are
                    // applied with the rest.
                    CreateGroupCommand.CollectRoomObjects(groupObject, cutOverObjectContainingMurals);
                }
                ChangeManager.Invalidate(child, ChangeAspect.Location);
            }

            if (cutOverObjectContainingMurals != null)
                CreateGroupCommand.ApplyCutOutToObjects(cutOverObjectContainingMurals);

            room.GroupObjects.Remove(group);

            ChangeManager.Invalidate(group, ChangeAspect.Removed);

            // Only the restore command is returned, so undo puts the children back, returns the
            // group to the room and sets its parent again.
            return restoreGroupCommand;
        }
    }
}
