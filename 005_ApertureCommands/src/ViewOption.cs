/*
 * Lists four ordered choices, first through fourth.
 */
namespace ApertureCommands
{
    public enum ViewOption
    {
        First,
        Second,
        Third,
        Fourth,
    }
}
