/*
 * Writes timing lines to one log file in the Logs subfolder of the user data folder, through a
 * single instance created when the type is first used. The file is truncated on every start, and
 * each Write formats, writes and flushes one line. If the file cannot be opened, every later Write
 * does nothing.
 */
using System;
using System.IO;
using Priteza.Framework;

namespace Priteza.Framework.Diagnostics
{
    public class TimeProfilerLogger
    {
        #region TimeProfiler
        private const string TimeProfilerLoggerFile = "TimeProfiler.log";
        private readonly StreamWriter streamWriter;
        /// <summary>
        /// Stays false when opening the file throws, for example when the Logs folder does not
        /// exist, which turns Write into a no-op.
        /// </summary>
        private readonly bool isCreatedTimeProfilerLog = false;
        private static TimeProfilerLogger _instance;
        private TimeProfilerLogger()
        {
            try
            {
                string timeProfilerLoggerFullPath = Path.Combine(Get.PritezaSettings.UserDataPath, "Logs",TimeProfilerLoggerFile);
                if (!File.Exists(timeProfilerLoggerFullPath))
                {
                    Stream stream = File.Create(timeProfilerLoggerFullPath);
                    streamWriter = new StreamWriter(stream);
                }
                else
                    streamWriter = new StreamWriter(timeProfilerLoggerFullPath,false);
                isCreatedTimeProfilerLog = true;
            }
            catch (Exception) { }

        }

        public static TimeProfilerLogger Instance { get; } = _instance ?? (_instance = new TimeProfilerLogger());

        public void Write(string format, params object[] arg)
        {
            if (!isCreatedTimeProfilerLog)
                return;
            try
            {
                streamWriter.WriteLine(format, arg);
                streamWriter.Flush();
            }
            catch (Exception) { }
        }
        #endregion
    }
}
