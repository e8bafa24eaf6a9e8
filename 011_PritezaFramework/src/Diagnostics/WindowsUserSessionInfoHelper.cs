using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Priteza.Framework.Diagnostics
{
    /// <summary>
    /// A session of the Windows terminal services: its id, station, user and connection state.
    /// </summary>
    public class WindowsUserSessionInfo
    {
        public string UserSessionID { get; set; }
        public string StationName { get; set; }
        public string UserName { get; set; }
        public WindowsUserConnectsState ConnectState { get; set; }
    }

    /// <summary>
    /// Lists the Windows sessions through the terminal services API. Where that API is missing,
    /// only the session of this process is known, with its state unknown.
    /// </summary>
    public static class WindowsUserSessionInfoHelper
    {
        private const int WTSUserName = 5;
        private const int WTSDomainName = 7;

        [StructLayout(LayoutKind.Sequential)]
        private struct WTS_SESSION_INFO
        {
            public int SessionID;
            [MarshalAs(UnmanagedType.LPStr)]
            public string WinStationName;
            public int State;
        }

        [DllImport("wtsapi32.dll", SetLastError = true)]
        private static extern bool WTSEnumerateSessions(IntPtr server, int reserved, int version, out IntPtr sessionInfo, out int count);

        [DllImport("wtsapi32.dll", SetLastError = true)]
        private static extern bool WTSQuerySessionInformation(IntPtr server, int sessionId, int infoClass, out IntPtr buffer, out int bytes);

        [DllImport("wtsapi32.dll")]
        private static extern void WTSFreeMemory(IntPtr memory);

        /// <summary>
        /// The session this process runs in.
        /// </summary>
        public static WindowsUserSessionInfo GetCurrentUserSessionInfo()
        {
            string id = Process.GetCurrentProcess().SessionId.ToString();
            foreach (WindowsUserSessionInfo session in GetUsersSessionsInfo())
            {
                if (session.UserSessionID == id)
                {
                    return session;
                }
            }
            return new WindowsUserSessionInfo { UserSessionID = id, StationName = string.Empty, UserName = WindowsIdentity.GetCurrent().Name, ConnectState = WindowsUserConnectsState.Unknown };
        }

        /// <summary>
        /// The sessions of one user, named domain\user.
        /// </summary>
        public static List<WindowsUserSessionInfo> GetUserSessionsInfo(string userName)
        {
            return GetUsersSessionsInfo().FindAll(s => string.Equals(s.UserName, userName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// All sessions of this machine.
        /// </summary>
        public static List<WindowsUserSessionInfo> GetUsersSessionsInfo()
        {
            List<WindowsUserSessionInfo> sessions = new List<WindowsUserSessionInfo>();
            try
            {
                IntPtr buffer;
                int count;
                if (!WTSEnumerateSessions(IntPtr.Zero, 0, 1, out buffer, out count))
                {
                    return sessions;
                }
                int size = Marshal.SizeOf(typeof(WTS_SESSION_INFO));
                for (int i = 0; i < count; i++)
                {
                    WTS_SESSION_INFO info = (WTS_SESSION_INFO)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(WTS_SESSION_INFO));
                    string user = QueryString(info.SessionID, WTSUserName);
                    string domain = QueryString(info.SessionID, WTSDomainName);
                    sessions.Add(new WindowsUserSessionInfo
                    {
                        UserSessionID = info.SessionID.ToString(),
                        StationName = info.WinStationName,
                        UserName = string.IsNullOrEmpty(domain) ? user : domain + "\\" + user,
                        // The API counts its states from 0 (active); this program's states are
                        // that count plus one, times ten.
                        ConnectState = (WindowsUserConnectsState)((info.State + 1) * 10)
                    });
                }
                WTSFreeMemory(buffer);
            }
            catch (Exception)
            {
                // No terminal services API on this system.
            }
            return sessions;
        }

        private static string QueryString(int sessionId, int infoClass)
        {
            IntPtr buffer;
            int bytes;
            if (!WTSQuerySessionInformation(IntPtr.Zero, sessionId, infoClass, out buffer, out bytes))
            {
                return string.Empty;
            }
            string value = Marshal.PtrToStringAnsi(buffer);
            WTSFreeMemory(buffer);
            return value;
        }
    }

    /// <summary>
    /// The logon session of the user running the program.
    /// </summary>
    public static class ClsLookupAccountName
    {
        private const int TokenStatistics = 10;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetTokenInformation(IntPtr token, int infoClass, IntPtr info, int length, out int returnLength);

        /// <summary>
        /// The logon id of the current user's token as "high-low" in hex; empty where it cannot be
        /// read.
        /// </summary>
        public static string GetLogonId()
        {
            try
            {
                IntPtr token = WindowsIdentity.GetCurrent().Token;
                // TOKEN_STATISTICS begins with the token id and then the authentication (logon)
                // id, two 8 byte LUIDs.
                int length = 64;
                IntPtr info = Marshal.AllocHGlobal(length);
                try
                {
                    int returned;
                    if (!GetTokenInformation(token, TokenStatistics, info, length, out returned))
                    {
                        return string.Empty;
                    }
                    uint low = (uint)Marshal.ReadInt32(info, 8);
                    int high = Marshal.ReadInt32(info, 12);
                    return high.ToString("X") + "-" + low.ToString("X");
                }
                finally
                {
                    Marshal.FreeHGlobal(info);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
