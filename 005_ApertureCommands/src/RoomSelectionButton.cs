using Priteza.Framework;

namespace ApertureCommands
{
    /// <summary>
    /// Menu entry that selects every mural, room object and group of the current room.
    /// </summary>
    public class RoomSelectionButton : MenuCommand
    {
        public override bool IsAvailable => Get.CurRoom != null;

        /// <summary>
        /// Gives the entry its caption before it is put in a menu.
        /// </summary>
        public void Initialize()
        {
            Title = FrameworkStrings.SELECT_ALL;
        }

        protected override void OnInitialize()
        {
            new SelectRoomElementsCommand(Get.CurRoom.GetRoomElements()).Invoke(true);
        }
    }
}
