/*
 * Makes hidden room elements visible again. It works on a fixed element when built with one;
 * otherwise it works on the current room's selection, the current group's children, or the current
 * room element. Each element is shown through its own HiddenVisibilityCommand, and the
 * hidden-elements manager is refreshed once at the end. Reset drops the fixed element, which
 * returns the command to selection-driven behavior.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.HiddenElements;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public partial class ShowHiddenElementCommand : MenuCommand
    {
        /// <summary>
        /// Element given at construction; null means the command follows the current selection.
        /// </summary>
        private RoomElement element;

        public ShowHiddenElementCommand()
        {
        }

        public ShowHiddenElementCommand(RoomElement aRoomElement)
          : this()
        {
            element = aRoomElement;
        }

        protected RoomElement HiddenElement => element;

        public override void Reset()
        {
            base.Reset();
            element = null;
        }

        /// <inheritdoc />
        public override bool IsAvailable
        {
            get
            {
                if (Get.CurRoom == null)
                    return false;
                // With a fixed element, the only question is whether that element is still hidden.
                if (element != null)
                    return element.Hidden;
                IEnumerable<AbstractChild> roomSelectedElements = Get.CurRoom.GetSelectedElements();
                // Any selection decides by itself: the command is available if at least one
                // selected mural, room object or group is hidden.
                if (roomSelectedElements.ToList().Count > 0)
                    return AnyHidden(roomSelectedElements);
                // With nothing selected: in Object mode the current room object must be hidden,
                // and in Mural mode the current mural must be hidden. In any other work mode, such
                // as Default, the command is available.
                return Get.UIManager.WorkMode == WorkModes.Object 
                    ? Get.CurRoom.CurrentRoomObject != null && Get.CurRoom.CurrentRoomObject.Hidden 
                    : Get.UIManager.WorkMode != WorkModes.Mural
                      || Get.CurRoom.CurrentMural != null && Get.CurRoom.CurrentMural.Hidden;
            }
        }

        protected override void OnInitialize()
        {
            if (Get.CurRoom.GetSelectedElements().Any())
            {
                foreach (RoomElement getSelectedElement in Get.CurRoom.GetSelectedElements())
                    ShowElement(getSelectedElement);
            }
            else if (Get.CurRoom.CurrentGroupObject != null)
            {
                foreach (RoomElement child in Get.CurRoom.CurrentGroupObject.Children)
                    ShowElement(child);
            }
            // The fixed or current element is shown after the selection or group pass, so it is
            // handled even when a selection was also present.
            RoomElement roomElement = element ?? Get.GetCurrentRoomElement();
            var mural = roomElement as Mural;
            var roomObject = roomElement as RoomObject;
            var groupObject = roomElement as GroupObject;
            if (roomObject != null)
                ShowElement(roomObject);
            else if (mural != null)
                ShowElement(mural);
            else if (groupObject != null)
                ShowElement(groupObject);
            HiddenElementsManager.Instance.Refresh();
        }

        protected void ShowElement(RoomElement a)
        {
            new HiddenVisibilityCommand(a, true).Invoke(true);
        }

        private void UnhideGroup(GroupObject theGroupObject)
        {
            if (!theGroupObject.Hidden)
                return;
            theGroupObject.Hidden = false;
            if (theGroupObject.Group != null)
                UnhideGroup(theGroupObject.Group);
        }

        /// <summary>
        /// Returns true on the first hidden mural, room object or group; other element kinds are
        /// passed over.
        /// </summary>
        private bool AnyHidden(IEnumerable<AbstractChild> a)
        {
            foreach (RoomElement roomElement in a)
            {
                if (roomElement is Mural mural)
                {
                    if (!mural.Hidden)
                        continue;
                    return true;
                }
                if (roomElement is RoomObject roomObject)
                {
                    if (!roomObject.Hidden)
                        continue;
                    return true;
                }
                if (roomElement is GroupObject groupObject && groupObject.Hidden)
                    return true;
            }
            return false;
        }
    }
}
