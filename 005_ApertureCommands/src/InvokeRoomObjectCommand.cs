using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{

    /// <summary>
    /// Outside 2D edit mode it is always available. In 2D edit mode it is available only when the
    /// stored object is not already current.
    /// </summary>
    public class InvokeRoomObjectCommand : ActionBase
    {
        private RoomObject roomObject;

        /// <summary>
        /// An entry of the pick list; <paramref name="group"/> makes it the entry that stands for
        /// the object's whole group, titled with the group's name.
        /// </summary>
        public InvokeRoomObjectCommand(RoomObject roomObject, bool group)
        {
            this.roomObject = roomObject;
            Title = group && roomObject.Group != null ? roomObject.Group.Name : roomObject.Name;
        }

        /// <summary>
        /// Флаг возможности команды: <see cref="InvokeRoomObjectCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                if (Priteza.Framework.Get.UIManager.WorkMode != WorkModes.edit2D) return true;
                return roomObject != Priteza.Framework.Get.CurRoomObject;
            }
        }

        protected override void OnInitialize()
        {
            // Selection goes through PointerSelectCommand, so it follows the same path as a
            // pointer click.
            new PointerSelectCommand(roomObject).Invoke(true);
        }

        public override void Reset()
        {
            base.Reset();
            roomObject = null;
        }
    }
}
