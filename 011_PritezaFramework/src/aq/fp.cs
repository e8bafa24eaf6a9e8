using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using static Priteza.Framework.Get;

namespace aq
{
    /// <summary>
    /// Log of the trial checks made by TrialManager: each refusal is reported with one of the
    /// messages below. With SaveToFile the lines are also appended to "trial.log" in the user data
    /// folder. There is no licence server here: SendLogToServer sends nothing and the log stays.
    /// </summary>
    internal static class fp
    {
        internal const string jyr = "Trial file missing on first start: trial reset, activation code cleared.";
        internal const string jys = "Trial file missing.";
        internal const string jyt = "Trial days used up.";
        internal const string jyu = "Trial data missing in the database.";
        internal const string fQJ2sZfQJ2sZ = "Trial data in the database belongs to another computer.";
        internal const string jyv = "Trial code differs from the one in the database.";
        internal const string jyw = "Expiration day differs from the one in the database.";
        internal const string jyx = "Trial to be renewed after the server check.";
        internal const string jyy = "Trial code not confirmed by the server:";
        internal const string jyz = "Trial expired.";
        internal const string jza = "Dongle trial days used up.";
        internal const string jzb = "Database trial days used up.";
        internal const string jzc = "Trial days in the trial file and in the database differ.";
        internal const string jzd = "Dongle could not be read or written.";
        internal const string jze = "Dongle remaining days used up.";
        internal const string jzf = "Dongle run count exceeded while the remaining days did not change.";
        internal const string UA2r4ZUA2r4Z = "Dongle expiration day passed.";
        internal const string GwWzXZGwWzXZ = "Trial file unreadable.";
        internal const string wu5dFwu5dF = "Trial file was changed outside the program.";

        private static readonly List<string> lines = new List<string>();
        private static readonly object linesLock = new object();

        /// <summary>
        /// Whether the log may be sent to the licence server.
        /// </summary>
        internal static bool AllowReportToServer { get; set; }

        /// <summary>
        /// Whether reported lines are appended to the log file.
        /// </summary>
        internal static bool SaveToFile { get; set; }

        private static string LogFilePath
        {
            get { return Path.Combine(PritezaSettings.UserDataPath, "trial.log"); }
        }

        internal static void Report(string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message;
            lock (linesLock)
            {
                lines.Add(line);
                if (SaveToFile)
                {
                    try
                    {
                        File.AppendAllText(LogFilePath, line + Environment.NewLine);
                    }
                    catch (Exception)
                    {
                        // The log is an aid only; a write failure must not change the check.
                    }
                }
            }
        }

        /// <summary>
        /// Forgets the reported lines and deletes the log file on a worker thread, after a trial
        /// (re)started cleanly.
        /// </summary>
        internal static void ClearLogSapareteThread()
        {
            lock (linesLock)
            {
                lines.Clear();
            }
            string path = LogFilePath;
            Task.Run(() =>
            {
                lock (linesLock)
                {
                    try
                    {
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }

        /// <summary>
        /// The licence server is outside this machine: nothing is sent, the lines stay in the log.
        /// </summary>
        internal static void SendLogToServer()
        {
        }
    }
}
