/*
 * Activates a given object or switches the work mode. Built with a room object, it passes that
 * object, or its root parent group when the object has a group, to
 * SanitaryCategoryResolver.SwitchActiveMural. This happens only while the current room has no
 * selected elements. Otherwise, it switches to room-object mode when in the 3D library editor, and
 * to 2D editing in any other mode. Reset clears the stored object.
 */
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI;
using Priteza.Framework.Clipboard;
using System.Collections.Generic;
using System.Linq;
namespace ApertureCommands
{
	public class RoomObjectSelectCommand : ActionBase
	{
        /// <summary>
        /// Object given at construction. When it is null, after Reset or when built with the
        /// parameterless constructor, OnInitialize always takes the mode-switch branch.
        /// </summary>
        private RoomObject meet = null;

        public RoomObjectSelectCommand() : this(null)
        {
        }

        public RoomObjectSelectCommand(RoomObject obj) : base()
        {
            meet = obj;
        }

        /// <summary>
        /// Флаг возможности команды: <see cref="RoomObjectSelectCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get 
            {
                return Priteza.Framework.Get.CurRoomObject != null;
            }
        }

        public override void Reset()
        {
            base.Reset();
            meet = null;
        }

        protected override void OnInitialize()
        {
            // Needs a current room, because IsAvailable checks only the current room object.
            List<RoomElement> elements = Priteza.Framework.Get.CurRoom.GetSelectedElements();
            // Any selected element sends control to the mode switch, even when an object was
            // stored.
            if ((meet != null) && (!elements.Any()))
            {
                if (meet.Group != null)
                {
                    var group = meet.GetRootParentGroup();
                    SanitaryCategoryResolver.SwitchActiveMural(group);
                }
                else
                {
                    SanitaryCategoryResolver.SwitchActiveMural(meet);
                }
            }
            else
            {
                if (Priteza.Framework.Get.UIManager.WorkMode == Priteza.Framework.UI.WorkModes.libEdit3D)
                {
                    MuralSizing.SwitchToRoomObjectMode();
                }
                else
                {
                    Priteza.Framework.Get.UIManager.SwitchWorkMode(Priteza.Framework.UI.WorkModes.edit2D);
                }
            }
        }
    }
}
