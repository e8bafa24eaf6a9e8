// The debug log of a program session, which MainPritezaForm opens at start, ModuleImpl closes at
// exit, and the form marks when Windows ends the user's session. The first commit lacks it.
using System;
using System.IO;
using Priteza.Framework.Settings;

namespace Priteza.MiroTo
{
    internal sealed class DebugLogManager
    {
        private static readonly DebugLogManager m_instance = new DebugLogManager();
        private readonly object m_sync = new object();
        private bool m_sessionStarted;

        public static DebugLogManager Instance { get { return m_instance; } }

        private static string LogFilePath
        {
            get { return Path.Combine(AllUsersDataPaths.GetDefaultUserDataPath(), "DebugLog.txt"); }
        }

        /// <summary>True until a session of this program run has been started.</summary>
        public bool NeedStartSession()
        {
            lock (m_sync)
            {
                return !m_sessionStarted;
            }
        }

        public void StartSession()
        {
            lock (m_sync)
            {
                m_sessionStarted = true;
            }
            Write("Session started");
        }

        public void EndSession()
        {
            if (NeedStartSession())
            {
                return;
            }
            Write("Session ended");
            lock (m_sync)
            {
                m_sessionStarted = false;
            }
        }

        public void CurrentWindowsSessionEnded()
        {
            Write("Windows session ended");
        }

        private void Write(string text)
        {
            lock (m_sync)
            {
                try
                {
                    File.AppendAllText(LogFilePath, DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
