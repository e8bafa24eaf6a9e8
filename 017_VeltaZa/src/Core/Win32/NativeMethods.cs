using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace VeltaZa.Core.Win32
{
    /// <summary>
    /// The Win32 calls of the engine's window wrapper.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "GetClientRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetClientRect(IntPtr hWnd, out NativeRectangle lpRect);

        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowRect(IntPtr hWnd, out NativeRectangle lpRect);

        /// <summary>Whether a message is waiting in the thread's queue; flags 0 leaves it there.</summary>
        [DllImport("user32.dll", EntryPoint = "PeekMessage")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PeekMessage(out NativeMessage message, IntPtr hWnd, uint messageFilterMin, uint messageFilterMax, uint flags);

        /// <summary>The client area of the window, at (0, 0).</summary>
        public static Rectangle GetClientRectangle(IntPtr handle)
        {
            // user32 exists only on Windows; elsewhere the control of the handle tells it.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return System.Windows.Forms.Control.FromHandle(handle)?.ClientRectangle ?? Rectangle.Empty;
            NativeRectangle rect;
            GetClientRect(handle, out rect);
            return Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
        }

        /// <summary>The window's bounds in screen coordinates.</summary>
        public static Rectangle GetWindowRectangle(IntPtr handle)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                System.Windows.Forms.Control control = System.Windows.Forms.Control.FromHandle(handle);
                return control == null ? Rectangle.Empty : control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
            }
            NativeRectangle rect;
            GetWindowRect(handle, out rect);
            return Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
        }
    }
}
