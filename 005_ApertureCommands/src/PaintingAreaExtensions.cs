// Public entry to the internal aperture rename command, for MiroTo's RenameRoomElementDialog (the
// painting area work mode renames the current aperture). The first commit lacks it.
namespace ApertureCommands
{
    public static class PaintingAreaExtensions
    {
        /// <summary>Renames the aperture as one undoable command.</summary>
        public static void MyRename(Priteza.Datamodel.Architect.Apertures.Aperture aperture, string newName)
        {
            new RenameApertureCommand(aperture, newName).Invoke(true);
        }
    }
}
