/*
 * Abstract base for roof commands that adds only a protected constructor to MenuCommand.
 */
namespace ApertureCommands
{

    public abstract class RoofCommandBase : MenuCommand
    { 
        protected RoofCommandBase()
        {
        }
    }
    
}
