/*
 * Shows the element most recently hidden, as reported by the hidden-elements manager. Availability
 * checks only that the current room has a hidden room object or mural. When the manager has no
 * last element, the command does nothing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.HiddenElements;

namespace ApertureCommands
{
    public class ShowLastHiddenCommand : MenuCommand
    {
        /// <inheritdoc />
        public override bool IsAvailable
        {
            get
            {
                return Get.CurRoom != null
                        && (Get.CurRoom.RoomObjects.Any(roomObject => roomObject.Hidden)
                          || Get.CurRoom.Murals.Any(mural => mural.Hidden));
            }
        }

        protected override void OnInitialize()
        {
            RoomElement lastElement = HiddenElementsManager.Instance.GetLastElement();
            if (lastElement == null)
                return;
            new ShowHiddenElementCommand(lastElement).OnClick(this, EventArgs.Empty);
        }
    }
}
