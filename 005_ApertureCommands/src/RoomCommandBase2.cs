/*
 * Empty abstract base grouping room menu commands; it adds nothing to MenuCommand.
 */
namespace ApertureCommands
{
    public abstract class RoomCommandBase2 : MenuCommand
    {
    }
}
