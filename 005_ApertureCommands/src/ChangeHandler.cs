/*
 * Declares the callback signature for events that carry ErrorSelectedEventArgs.
 */
namespace ApertureCommands
{
    public delegate void ChangeHandler(object sender, ErrorSelectedEventArgs args);
}
