using System.Collections.Generic;
using System.Linq;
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
    /// This command dissolves a group and puts its objects directly into the room. 
    /// The command can chose the group by <see cref="WorkModes"/> and if you use this the most adequate group of this <see cref="WorkModes"/> is choosed.
    /// Or you can set the group by the constructor;
    /// </summary>
    internal sealed class UngroupCommand : UndoCommand
    {
        private readonly WorkModes _forMode;
        private readonly GroupObject _group;

        /// <summary>
        /// Creates a new instance of the command.
        /// </summary>
        public UngroupCommand(Command cmd, WorkModes forMode)
            : base(cmd)
        {
            _forMode = forMode;
        }

        public UngroupCommand(Command cmd, GroupObject group)
            : base(cmd)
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
            // A group passed to the constructor wins; otherwise the current element for the work
            // mode is used, and anything that is not a group does nothing.
            var group = _group ?? Get.GetCurrentRoomElement(_forMode) as GroupObject;

            if (group == null)
                return Command.DoNothing;

            return Ungroup(group);
        }

        private Command Ungroup(GroupObject group)
        {
            var room = Get.CurRoom;
            // The child list is copied, because SetParent changes group.Children while the loop
            // runs.
            var prevChildren = new List<AbstractChild>(group.Children);

            List<RoomObject> cutOverObjectContainingMurals = null;
            foreach (var child in prevChildren.OfType<RoomElement>())
            {
                var roomObject = child as RoomObject;
                // Read before SetParent, so the value comes from the object as it was inside the
                // group.
                var cutsOutMurals = roomObject != null && roomObject.CutOutFillingInMurals;
                child.SetParent(room);
                if (cutsOutMurals)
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
                    // Nested groups give their room objects too, so cut outs are applied to
                    // objects at every depth.
                    CreateGroupCommand.CollectRoomObjects(groupObject, cutOverObjectContainingMurals);
                }
                ChangeManager.Invalidate(child, ChangeAspect.Location);
            }

            // Cut outs are applied once, after all children are moved, and only when at least one
            // object was collected.
            if (cutOverObjectContainingMurals != null)
                CreateGroupCommand.ApplyCutOutToObjects(cutOverObjectContainingMurals);

            // The group is removed only after all its children have left it.
            room.GroupObjects.Remove(group);

            ChangeManager.Invalidate(group, ChangeAspect.Removed);

            return base.DoCommand();
        }
    }
}
