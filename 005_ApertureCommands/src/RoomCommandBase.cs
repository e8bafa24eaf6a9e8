/*
 * Shared base for the room hide and unhide menu commands; it adds no members.
 */
namespace ApertureCommands
{
    internal abstract class RoomCommandBase : MenuCommand
    {
    }
}
