using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Creates a group from the current selection; when all children of a group are selected,
    /// the group itself is grouped instead of its children.
    /// </summary>
    internal sealed class GroupSelectionCommand : PlacementCommand
    {
        /// <summary>
        /// Holds the raw room selection so AllGroupChildrenSelected can test membership against it.
        /// </summary>
        private List<RoomElement> selectedElements;

        /// <summary>
        /// Constructor
        /// </summary>
        public GroupSelectionCommand()
            : base(CommandsStrings.GROUPIN_GOBJECTS)
        {
            selectedElements = new System.Collections.Generic.List<RoomElement>();
        }

        protected override Command DoCommand()
        {
            selectedElements = new List<RoomElement>();
            List<RoomElement> elementList = GetCurrentSelectedElementList();

            var workMode = Get.UIManager.WorkMode;
            switch (workMode)
            {
                case WorkModes.RoomAndMural:
                case WorkModes.RoomAndRoomObject:
                case WorkModes.RoomAndGroup:
                    // Grouping is only offered in the three room work modes; with nothing selected
                    // the command does nothing.
                    if (elementList.Count <= 0) return DoNothing;

                    CreateGroupCommand command = new CreateGroupCommand(elementList);
                    return command.Perform();
            }

            return DoNothing;
        }

        /// <summary>
        /// Grouping objects previously grouped (subgroup) is said to be dangerous, here
        /// applied rule selects the parent group instead of the element itself.
        /// </summary>
        private List<RoomElement> GetCurrentSelectedElementList()
        {
            selectedElements = EffectiveRoom.GetSelectedElements();

            // Without the explorer the selection is grouped exactly as selected, with no
            // substitution of parent groups.
            if (!Get.UIManager.ExplorerActivated()) return selectedElements;

            List<RoomElement> elementList = new List<RoomElement>();
            foreach (RoomElement elem in selectedElements)
            {
                if (elem.Group != null)
                {
                    if (AllGroupChildrenSelected(elem.Group))   //Select the group if all of its elements are selected
                    {
                        // Several selected children of one group map to the same group, so it is
                        // added only once.
                        if (!elementList.Contains(elem.Group))
                        {
                            elementList.Add(elem.Group);
                        }
                    }
                    else
                    {
                        elementList.Add(elem);
                    }
                }
                else
                {
                    elementList.Add(elem);
                }
            }

            return elementList;
        }

        /// <summary>
        /// True only if every direct child is in the selection; a group with no children counts as
        /// fully selected.
        /// </summary>
        private bool AllGroupChildrenSelected(GroupObject group)
        {
            foreach (RoomElement child in group.Children)
            {
                if (!selectedElements.Contains(child))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
