/*
 * Sets the proxy that WinINet uses, either for this process through an INTERNET_PROXY_INFO or as
 * per-connection options (a flags value and a server string). Each path fills managed structs,
 * copies them into unmanaged buffers, passes those to InternetSetOption with a zero handle, and
 * frees every buffer in a finally block. SetConnectionProxy picks the path, and RestoreSystemProxy
 * sends the process path back to the preconfigured setting.
 */
using System;
using System.Runtime.InteropServices;

namespace Priteza.Framework.Util.Web.WebBrowser
{
    /// <summary>
    /// Sets the proxy that WinINet, and so the WebBrowser control, uses.
    /// </summary>
    public static class WinINet
    {
        /// <summary>
        /// Option numbers for dwOption; REFRESH and SETTINGS_CHANGED take no buffer and are sent
        /// only after the per-connection change.
        /// </summary>
        private const int INTERNET_OPTION_REFRESH = 37;
        private const int INTERNET_OPTION_PROXY = 38;
        private const int INTERNET_OPTION_SETTINGS_CHANGED = 39;
        private const int INTERNET_OPTION_PER_CONNECTION_OPTION = 75;

        /// <summary>
        /// Values for dwAccessType: PRECONFIG passes no strings, while PROXY comes with the server
        /// string in lpszProxy.
        /// </summary>
        private const int INTERNET_OPEN_TYPE_PRECONFIG = 0;
        private const int INTERNET_OPEN_TYPE_PROXY = 3;

        /// <summary>
        /// Per-connection option IDs; the PROXY_TYPE bits are ORed into the value of the FLAGS
        /// option.
        /// </summary>
        private const int INTERNET_PER_CONN_FLAGS = 1;
        private const int INTERNET_PER_CONN_PROXY_SERVER = 2;
        private const int PROXY_TYPE_DIRECT = 0x1;
        private const int PROXY_TYPE_PROXY = 0x2;

        [StructLayout(LayoutKind.Sequential)]
        private struct INTERNET_PROXY_INFO
        {
            public int dwAccessType;
            /// <summary>
            /// ANSI string pointers owned by SetProcessProxy, which frees them after the call.
            /// </summary>
            public IntPtr lpszProxy;
            public IntPtr lpszProxyBypass;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct INTERNET_PER_CONN_OPTION
        {
            public int dwOption;
            /// <summary>
            /// Holds a plain number for the FLAGS option, or a pointer to a Unicode string for the
            /// PROXY_SERVER option.
            /// </summary>
            public IntPtr value;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct INTERNET_PER_CONN_OPTION_LIST
        {
            /// <summary>
            /// Must be the marshalled size of this struct; it is set from Marshal.SizeOf before the
            /// list is copied out.
            /// </summary>
            public int dwSize;
            public IntPtr pszConnection;
            public int dwOptionCount;
            public int dwOptionError;
            public IntPtr pOptions;
        }

        [DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);

        /// <summary>
        /// With isMachineSetting the proxy becomes the LAN setting of the user's Internet options;
        /// otherwise it holds for this process only.
        /// </summary>
        public static bool SetConnectionProxy(bool isMachineSetting, string proxyServer)
        {
            return isMachineSetting ? SetMachineProxy(proxyServer) : SetProcessProxy(INTERNET_OPEN_TYPE_PROXY, proxyServer);
        }

        /// <summary>
        /// This process goes back to the proxy of the Internet options.
        /// </summary>
        public static bool RestoreSystemProxy()
        {
            return SetProcessProxy(INTERNET_OPEN_TYPE_PRECONFIG, null);
        }

        private static bool SetProcessProxy(int accessType, string proxyServer)
        {
            INTERNET_PROXY_INFO info = new INTERNET_PROXY_INFO();
            info.dwAccessType = accessType;
            // A null server leaves both pointers zero, which is the case RestoreSystemProxy uses;
            // any non-null server gets the bypass list "local".
            info.lpszProxy = proxyServer == null ? IntPtr.Zero : Marshal.StringToHGlobalAnsi(proxyServer);
            info.lpszProxyBypass = proxyServer == null ? IntPtr.Zero : Marshal.StringToHGlobalAnsi("local");
            int size = Marshal.SizeOf(info);
            IntPtr buffer = Marshal.AllocCoTaskMem(size);
            try
            {
                Marshal.StructureToPtr(info, buffer, false);
                return InternetSetOption(IntPtr.Zero, INTERNET_OPTION_PROXY, buffer, size);
            }
            finally
            {
                Marshal.FreeCoTaskMem(buffer);
                // Freeing IntPtr.Zero does nothing, so the null-server case needs no separate
                // check here.
                Marshal.FreeHGlobal(info.lpszProxy);
                Marshal.FreeHGlobal(info.lpszProxyBypass);
            }
        }

        private static bool SetMachineProxy(string proxyServer)
        {
            INTERNET_PER_CONN_OPTION[] options = new INTERNET_PER_CONN_OPTION[2];
            options[0].dwOption = INTERNET_PER_CONN_FLAGS;
            // E.g. "host:8080" gives flags 0x3 (direct plus proxy); null or "" gives 0x1, direct
            // only.
            options[0].value = new IntPtr(string.IsNullOrEmpty(proxyServer) ? PROXY_TYPE_DIRECT : PROXY_TYPE_DIRECT | PROXY_TYPE_PROXY);
            options[1].dwOption = INTERNET_PER_CONN_PROXY_SERVER;
            // A null server is still passed as an empty string, so the pointer is valid and can be
            // freed at the end.
            options[1].value = Marshal.StringToHGlobalUni(proxyServer ?? string.Empty);

            int optionSize = Marshal.SizeOf(typeof(INTERNET_PER_CONN_OPTION));
            IntPtr optionsBuffer = Marshal.AllocCoTaskMem(optionSize * options.Length);
            INTERNET_PER_CONN_OPTION_LIST list = new INTERNET_PER_CONN_OPTION_LIST();
            int listSize = Marshal.SizeOf(list);
            IntPtr listBuffer = Marshal.AllocCoTaskMem(listSize);
            try
            {
                for (int i = 0; i < options.Length; i++)
                    Marshal.StructureToPtr(options[i], new IntPtr(optionsBuffer.ToInt64() + i * optionSize), false);
                list.dwSize = listSize;
                // A zero connection pointer targets the LAN setting, as the SetConnectionProxy
                // summary describes.
                list.pszConnection = IntPtr.Zero;
                list.dwOptionCount = options.Length;
                list.pOptions = optionsBuffer;
                Marshal.StructureToPtr(list, listBuffer, false);
                // Only this call's result is returned; the results of the two notifications that
                // follow are ignored.
                bool result = InternetSetOption(IntPtr.Zero, INTERNET_OPTION_PER_CONNECTION_OPTION, listBuffer, listSize);
                InternetSetOption(IntPtr.Zero, INTERNET_OPTION_SETTINGS_CHANGED, IntPtr.Zero, 0);
                InternetSetOption(IntPtr.Zero, INTERNET_OPTION_REFRESH, IntPtr.Zero, 0);
                return result;
            }
            finally
            {
                // The buffers are freed only here, after every InternetSetOption call has read
                // them.
                Marshal.FreeCoTaskMem(listBuffer);
                Marshal.FreeCoTaskMem(optionsBuffer);
                Marshal.FreeHGlobal(options[1].value);
            }
        }
    }
}
