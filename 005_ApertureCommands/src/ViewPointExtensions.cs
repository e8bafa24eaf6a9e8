// Public entry to the internal viewpoint rename command, for MiroTo's RenameRoomElementDialog (the
// viewpoints explorer renames the viewpoint handed in). The first commit lacks it.
using Priteza.Datamodel.Viewpoints;

namespace ApertureCommands
{
    public static class ViewPointExtensions
    {
        /// <summary>Renames the viewpoint as one undoable command.</summary>
        public static void MyRename(string newName, Viewpoint viewpoint)
        {
            new RenameViewpointCommand(newName, viewpoint).Invoke(true);
        }
    }
}
