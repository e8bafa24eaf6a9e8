/*
 * Stops and restarts repainting of a WinForms control by sending WM_SETREDRAW to its window handle
 * through user32 SendMessage.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalmeRel;

namespace Priteza.Framework.Util
{
    public static class UIUtil
    {
        private const int WM_SETREDRAW = 11;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        /// <summary>
        /// Call this after SuspendDrawing; it turns redraw back on, then Refresh repaints the
        /// control.
        /// </summary>
        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            parent.Refresh();
        }

        public static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }
    }
}
