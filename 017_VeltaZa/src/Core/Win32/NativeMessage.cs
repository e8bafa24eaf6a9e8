/*
 * Plain sequential fields describing one window message: handle, id, parameters, time and point.
 */
using System;
using System.Drawing;

namespace VeltaZa.Core.Win32
{
    internal struct NativeMessage
    {
        public IntPtr hWnd;
        public uint msg;
        public IntPtr wParam;
        public IntPtr lParam;
        public uint time;
        public Point p;
    }
}
