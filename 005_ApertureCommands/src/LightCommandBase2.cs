/*
 * Empty abstract base grouping light menu commands; it adds nothing to MenuCommand.
 */
namespace ApertureCommands
{
    public abstract class LightCommandBase2 : MenuCommand
    {
    }
}
