/*
 * Deletes every room object in the effective room that has IDM data, collecting each removal in
 * one undoable command. The room list is walked backwards. The first member met of each group
 * decides how that group is handled. If IsHaveEquipment accepts the group, the whole group goes
 * through RemoveGroupCommand; otherwise its members are removed one by one.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Command;
using System.Collections.Generic;
using Priteza.Framework;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Common;
using Priteza.Geom2D;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace ApertureCommands
{
    class DeleteAllCommand : CabinetPlacementBase
    {
        public DeleteAllCommand() :
            base(Priteza.Framework.FrameworkStrings.DELETE_ALL)
        {
        }
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            var undoCommand = new UndoCumulativeCommand(this);
            var handledGroups = new List<GroupObject>();
            // Walking backwards keeps removals from shifting the indices of items not yet visited.
            for (int index = this.EffectiveRoom.RoomObjects.Count - 1; index >= 0; index--)
            {
                var roomObject = this.EffectiveRoom.RoomObjects[index];
                if (roomObject.SanitaryObject?.GetIDMObjectData() != null)
                {
                    if (roomObject.Group != null)
                    {
                        if (handledGroups.Contains(roomObject.Group))
                        {
                            // The group was already handled when a later member was visited, so
                            // this member is removed on its own.
                            undoCommand.Insert(new RemoveRoomObjectCommand(roomObject).InvokeWithUndo(true));
                            continue;
                        }
                        handledGroups.Add(roomObject.Group);
                        if (this.IsHaveEquipment(roomObject.Group))
                        {
                            // temp counts the items after index. Removing the group shrinks the
                            // list, so index is rebuilt from the new count and the loop's
                            // decrement lands on the next unvisited item. Example: 10 items, index
                            // 6 gives temp 3. If the group removal leaves 8 items, index becomes 5
                            // and then decrements to 4.
                            int temp = this.EffectiveRoom.RoomObjects.Count - index - 1;
                            undoCommand.Insert(new RemoveGroupCommand(roomObject.Group).InvokeWithUndo(true));
                            index = this.EffectiveRoom.RoomObjects.Count - temp;
                            continue;
                        }
                    }
                    undoCommand.Insert(new RemoveRoomObjectCommand(roomObject).InvokeWithUndo(true));
                }
            }
            return undoCommand;
        }
        /// <summary>
        /// An empty group counts as true, and any murals make it false. Child groups are checked
        /// recursively, and a room-object child without IDM data makes it false.
        /// </summary>
        bool IsHaveEquipment(GroupObject group)
        {
            var children = group.Children;
            if (children.Count == 0)
            {
                return true;
            }
            if (group.Murals.Count > 0)
            {
                return false;
            }
            foreach (AbstractChild child in children)
            {
                var childGroup = child as GroupObject;
                if (childGroup != null)
                {
                    if (!this.IsHaveEquipment(childGroup))
                    {
                        return false;
                    }
                }
                var childRoomObject = child as RoomObject;
                if (childRoomObject != null)
                {
                    if (childRoomObject.SanitaryObject?.GetIDMObjectData() == null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
