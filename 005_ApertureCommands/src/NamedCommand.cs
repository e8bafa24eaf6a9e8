/*
 * Abstract placement command that only forwards its title to PlacementCommand.
 */
namespace ApertureCommands
{
    public abstract class NamedCommand : PlacementCommand
    {
        public NamedCommand(string title) : base(title)
        {

        }
    }
}
