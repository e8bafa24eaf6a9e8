/*
 * Holds a rectangle as four integer edges: left, top, right, bottom.
 */
using System.Runtime.CompilerServices;

namespace VeltaZa.Core.Win32
{
    internal struct NativeRectangle
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
