// Public entry to the internal room element rename command, for MiroTo's RenameRoomElementDialog
// (the setup and tiles explorers rename the current room element). The first commit lacks it.
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{
    public static class Item3DExtensions
    {
        /// <summary>Renames the room element as one undoable command.</summary>
        public static void MyRename(RoomElement element, string newName)
        {
            new RenameCommand(element, newName).Invoke(true);
        }
    }
}
