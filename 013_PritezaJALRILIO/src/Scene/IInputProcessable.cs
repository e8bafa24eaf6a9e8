namespace Priteza.JALRILIO.Scene
{
    /// <summary>
    /// Represents that an object can process keyboard events.
    /// </summary>
    public interface IInputProcessable
    {
        /// <summary>
        /// Called when user presses a key.
        /// </summary>
        /// <param name="keyCode">Key pressed.</param>
        /// <param name="keyChar">Specified wheter a printable key are pressed.</param>
        /// <param name="control">Control pressed.</param>
        /// <param name="alt">Alt pressed.</param>
        /// <param name="shift">Shift pressed.</param>
        /// <returns>True if processed, false otherwise.</returns>
        bool ProcessKeyPressed(int keyCode, char keyChar, bool control, bool alt, bool shift);

        /// <summary>
        /// Called when user moves a mouse.
        /// </summary>
        /// <param name="x">Cursor x.</param>
        /// <param name="y">Cursor y.</param>
        /// <returns>True if processed, false otherwise.</returns>
        bool ProcessMouseMove(int x, int y);

        /// <summary>
        /// Called when user clicks a mouse.
        /// </summary>
        /// <param name="x">Cursor x.</param>
        /// <param name="y">Cursor y.</param>
        /// <returns>True if processed, false otherwise.</returns>
        bool ProcessMouseDown(int x, int y);

        /// <summary>
        /// Called when user releases a mouse.
        /// </summary>
        /// <param name="x">Cursor x.</param>
        /// <param name="y">Cursor y.</param>
        /// <returns>True if processed, false otherwise.</returns>
        bool ProcessMouseUp(int x, int y);

        /// <summary>
        /// Called when user makes a mouse down/up sequence.
        /// </summary>
        /// <param name="x">Cursor x.</param>
        /// <param name="y">Cursor y.</param>
        /// <returns>True if processed, false otherwise.</returns>
        bool ProcessMouseClick(int x, int y);

        /// <summary>
        /// Called when user makes two mouse down/up sequences for a short time.
        /// </summary>
        /// <param name="x">Cursor x.</param>
        /// <param name="y">Cursor y.</param>
        /// <returns>True if processed, false otherwise.</returns>
        bool ProcessMouseDoubleClick(int x, int y);

        /// <summary>
        /// Called when mouse wheel scrolled.
        /// </summary>
        /// <param name="x">Cursor x.</param>
        /// <param name="y">Cursor y.</param>
        /// <param name="delta">Wheel delta. Positive means forward scroll. Negative means backward scroll.</param>
        /// <returns>True if processed, false otherwise.</returns>
        bool ProcessMouseDoubleClick(int x, int y, int delta);
    }
}
