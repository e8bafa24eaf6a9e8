/*
 * Declares a parameterless callback that returns nothing.
 */
namespace ApertureCommands
{
    public delegate void VoidCallback();
}
