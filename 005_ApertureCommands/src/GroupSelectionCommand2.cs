/*
 * Menu command that toggles the auxiliary tools for a set of room elements, or clears the
 * selection when the selected elements do not share one group. IsAvailable checks either the
 * selection or, when nothing is selected, the single element the current work mode points at. Both
 * paths require that an X or Y distance can be changed. OnInitialize follows the same split
 * between a non-empty selection and the current room element.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class GroupSelectionCommand2 : BasketCommandBase
    {
        #region Overridden methods
        public override bool IsAvailable
        {
            get
            {
                if (Get.CurRoom == null)
                    return false;
                var __allSelected = Get.CurRoom.GetSelectedElements();
                if (!__allSelected.Any())
                {
                    // With no selection, availability depends on the element picked by the current
                    // work mode.
                    return _ToolCheckIfIMeasureLineArea();
                }
                return _ToolCheckIfIMeasureLineSelectedElements(__allSelected);
            }
        }

        private bool _ToolCheckIfIMeasureLineSelectedElements(List<RoomElement> __allSelected)
        {
            // One corner or roof corner mural anywhere in the selection makes the command
            // unavailable. Beyond that, every element must allow changing its X or Y distance.
            if (__allSelected.Any(item => item is CornerMural || item is RoofCornerMural))
                return false;

            foreach (var vItem in __allSelected)
            {
                if (!vItem.CanModifyDistanceX && !vItem.CanModifyDistanceY)
                    return false;
            }
            return true;
        }

        private bool _ToolCheckIfIMeasureLineArea()
        {
            RoomElement __element = null;
            // Only GroupEditor, CheckStructure and TurnCommandsEditor yield an element. In any
            // other work mode __element stays null and the result is false.
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.GroupEditor:
                    __element = Get.CurMural;
                    break;
                case WorkModes.CheckStructure:
                case WorkModes.TurnCommandsEditor:
                    __element = Get.CurRoomObject;
                    break;
            }

            if (__element == null)
            {
                return false;
            }

            if (__element is Impact)
            {
                return false;
            }

            if (!(__element.CanModifyDistanceX || __element.CanModifyDistanceY))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Toggles the auxiliary tools for the selected elements or deselects them.
        /// </summary>
        protected override void OnInitialize()
        {
            var __allSelected = Get.CurRoom.GetSelectedElements();
            if (__allSelected.Any())
            {
                if (GroupedTogether(__allSelected))
                {
                    SanitaryCategoryResolver.ToggleVisibilityOfTools(__allSelected);
                }
                else
                {
                    // Invoking a select command with an empty list clears the selection when the
                    // elements do not share one group.
                    new SelectRoomElementsCommand(new List<RoomElement>()).Invoke(true);
                }
            }
            else
            {
                RoomElement __selectedElement = Get.GetCurrentRoomElement();
                // On this branch the list fetched above is empty, so adding the current element
                // gives a one-element list.
                __allSelected.Add(__selectedElement);
                if(__selectedElement.Group != null)
                {
                    SanitaryCategoryResolver.ToggleVisibilityOfTools(__allSelected);
                }
                else
                {
                    // An ungrouped element goes to the two-argument overload, with null as the
                    // second argument.
                    SanitaryCategoryResolver.ToggleVisibilityOfTools(__allSelected,null);
                }             
            }           
        }

        private bool GroupedTogether(List<RoomElement> allSelected)
        {
            foreach (var item in allSelected)
            {
                // True only when every element has a non-null group equal to the first element's
                // group. E.g. two members of group g give true, while g plus an ungrouped element
                // gives false.
                if(item.Group == null || ( item.Group != null && item.Group != allSelected[0].Group))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion //Overridden methods
    }
}
