/*
 * Names two sides, primary and secondary, for internal use.
 */
namespace ApertureCommands
{
    internal enum ConnectionSide
    {
        Primary,
        Secondary,
    }
}
