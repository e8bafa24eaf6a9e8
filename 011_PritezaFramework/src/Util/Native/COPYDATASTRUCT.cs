using System;
using System.Runtime.InteropServices;

namespace Priteza.Framework.Util.Native
{
    /// <summary>
    /// The lParam of a WM_COPYDATA message.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        public IntPtr lpData;

        /// <summary>
        /// Puts the text as a null-terminated Unicode string into unmanaged memory; the receiver
        /// reads cbData bytes and trims the terminating null.
        /// </summary>
        public static COPYDATASTRUCT CreateForString(int dwData, string value)
        {
            COPYDATASTRUCT result = new COPYDATASTRUCT();
            result.dwData = new IntPtr(dwData);
            result.lpData = Marshal.StringToHGlobalUni(value);
            result.cbData = (value.Length + 1) * 2;
            return result;
        }
    }
}
