/*
 * Entry used by the hidden-selection menus for one element. It is always available and passes the
 * element to ShowHiddenElementCommand as that command's fixed element.
 */
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{
    public partial class ShowHiddenRoomObjectCommand : ShowHiddenElementCommand
    {
        private RoomObject roomObject;

        public ShowHiddenRoomObjectCommand(RoomElement element)
            : base(element)
        {
            roomObject = element as RoomObject;
        }

        /// <inheritdoc />
        public override bool IsAvailable => true;
    }
}
