/*
 * Holds a keyboard toggle for showing one diagnostics buffer kind. A key press that matches the
 * configured character and modifier keys flips IsActive, and no mouse input is ever consumed.
 */
using Priteza.JALRILIO.Scene;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls
{
    public class DiagnosticsBufferPresenterInputProcessor : IInputProcessable
    {
        public RenderViewFlags DiagnosticsBufferKind { get; }

        public char ShortcutChar { get; }
        public bool ShortcutControl { get; }
        public bool ShortcutAlt { get; }
        public bool ShortcutShift { get; }

        public bool IsActive { get; private set; }

        public DiagnosticsBufferPresenterInputProcessor(RenderViewFlags diagnosticsBufferKind, char shortcutChar, bool shortcutControl, bool shortcutAlt, bool shortcutShift)
        {
            // Rejects any kind that carries no diagnostics-buffer flag by throwing
            // ArgumentOutOfRangeException.
            if(!(diagnosticsBufferKind.HasAnyDiagnosticsBufferFlag()))
                throw new System.ArgumentOutOfRangeException(nameof(diagnosticsBufferKind));

            DiagnosticsBufferKind = diagnosticsBufferKind;
            ShortcutChar = shortcutChar;
            ShortcutControl = shortcutControl;
            ShortcutAlt = shortcutAlt;
            ShortcutShift = shortcutShift;
        }

        public bool ProcessKeyPressed(int keyCode, char keyChar, bool control, bool alt, bool shift)
        {
            // Control, Alt and Shift must all match exactly, so Ctrl+Shift+D does not trigger a
            // Ctrl+D shortcut. keyCode is ignored; only the character is compared.
            if(keyChar == ShortcutChar && control == ShortcutControl && ShortcutAlt == alt && ShortcutShift == shift)
            {
                // Each matching press flips the state, so pressing the shortcut twice returns to
                // the starting state. Returning true reports the key as handled.
                IsActive = !(IsActive);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Every mouse handler here returns false, reporting the event as not handled.
        /// </summary>
        public bool ProcessMouseMove(int x, int y)
        {
            return false;
        }

        public bool ProcessMouseDown(int x, int y)
        {
            return false;
        }

        public bool ProcessMouseUp(int x, int y)
        {
            return false;
        }

        public bool ProcessMouseClick(int x, int y)
        {
            return false;
        }

        public bool ProcessMouseDoubleClick(int x, int y)
        {
            return false;
        }

        public bool ProcessMouseDoubleClick(int x, int y, int delta)
        {
            return false;
        }

    }
}
