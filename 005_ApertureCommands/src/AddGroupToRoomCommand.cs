/*
 * Builds a new group in the current room from a list of elements and nests it inside the group
 * that the first element already belonged to. DoCommand adds the empty group to the room, moves
 * the elements into it, places it and picks its connector, attaches it to that parent, clears
 * every selection, and then brings the group into view in the UI. The MergeGroupCommand it
 * returns, built from the new group and the parent, is the command used to reverse the grouping.
 */
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Creates a new group from the given elements inside the group the first element belongs to.
    /// </summary>
    internal class AddGroupToRoomCommand : GroupCommandBase
    {
        private List<RoomElement> elements;
        private readonly GroupObject parentGroup;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="elements">Elements to be grouped</param>
        public AddGroupToRoomCommand(List<RoomElement> elements)
            : base(CommandsStrings.GROUP)
        {
            this.elements = elements;
            // The parent is taken from the first element only, at construction time, so the list
            // must not be empty; other elements' groups are not consulted.
            parentGroup = elements[0].Group;
        }

        protected override Command DoCommand()
        {
            var room = EffectiveRoom;
            var newGroup = new GroupObject();
            room.GroupObjects.Add(newGroup);

            // Elements are added in descending InternalID order, e.g. IDs 3, 7, 5 are added as 7,
            // 5, 3; the field is replaced by the sorted copy.
            elements = new List<RoomElement>(elements.OrderByDescending(e => e.InternalID));
            foreach (var element in elements)
            {
                newGroup.Add(element);
            }

            newGroup.SetupLocation(true);
            // The nearest connector is looked up only after SetupLocation, so it is based on the
            // group's computed location.
            newGroup.Connector = ConnectorUtil.GetNearestConnectorForGroup(room, newGroup, true);
            newGroup.SetParent(parentGroup);

            room.Murals.DeselectAll();
            room.RoomObjects.DeselectAll();
            room.GroupObjects.DeselectAll();

            ShowGroupInUI(newGroup);

            Enumerator.RegisterNewInstance(newGroup);
            ChangeManager.Invalidate(newGroup, ChangeAspect.UI);
            // The parent is invalidated as Structure because it gained a child, while the new
            // group only needs a UI refresh.
            ChangeManager.Invalidate(parentGroup, ChangeAspect.Structure);

            return new MergeGroupCommand(this, newGroup, parentGroup);
        }

        /// <summary>
        /// Chooses what to show by priority: room objects first, then murals, then nested groups.
        /// For objects or murals it switches work mode if needed and makes the first one current;
        /// single element mode is turned off in every case.
        /// </summary>
        private void ShowGroupInUI(GroupObject group)
        {
            if (group.RoomObjects.Any())
            {
                if (Get.UIManager.WorkMode != WorkModes.RoomAndRoomObject)
                {
                    Get.UIManager.SwitchWorkMode(WorkModes.RoomAndRoomObject);
                }
                PlacementCommand.SetCurrentRoomObject(group.RoomObjects[0]);
            }
            else if (group.Murals.Any())
            {
                if (Get.UIManager.WorkMode != WorkModes.RoomAndMural)
                {
                    Get.UIManager.SwitchWorkMode(WorkModes.RoomAndMural);
                }
                PlacementCommand.SetCurrentMural(group.Murals[0]);
            }
            else if (group.Children.OfType<GroupObject>().Any())
            {
                EffectiveRoom.CurrentGroupObject = group;
            }
            Get.UIManager.SingleElementMode = false;
        }
    }
}
