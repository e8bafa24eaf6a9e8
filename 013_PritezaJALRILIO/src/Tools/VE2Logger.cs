using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Priteza.JALRILIO.Tools
{
    /// <summary>
    /// Writes string into file or external output.
    /// </summary>
    public static class VE2Logger
    {
        #region Fields
        /// <summary>
        /// log file name.
        /// </summary>
        private const string LOG_FILE_NAME = "VE2Log.txt";

        /// <summary>
        /// Init buffer size of <see cref="s_stringBuilder" />
        /// </summary>
        private const int STRING_BUILDER_BUFFER_SIZE = 4096;

        /// <summary>
        /// The locker.
        /// </summary>
        private static readonly object s_locker = new object();

        /// <summary>
        /// Indicates that weather first write to file logic had been called! If't true then delete file even file existed. If false simply append to file.
        /// </summary>
        private static bool s_firstWriteToFile = true;

        /// <summary>
        /// The string builder class.
        /// </summary>
        private static readonly StringBuilder s_stringBuilder = new StringBuilder(STRING_BUILDER_BUFFER_SIZE);
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value of the logger
        /// </summary>
        public static bool IsEnabled { get; set; } = false;

        /// <summary>
        /// Gets a value of the time appending.
        /// </summary>
        public static bool AppendTime { get; set; } = false;

        /// <summary>
        /// Gets a value of the time difference appending.
        /// </summary>
        public static bool AppendTimeDifference { get; set; } = true;

        /// <summary>
        /// Gets a value of buffer appending.
        /// If set to true then messages are collected and only written out once the buffer size is exceeded.
        /// </summary>
        public static bool IsBufferringEnabled { get; set; } = false;

        /// <summary>
        /// Gets a value of the writing to debug output.
        /// </summary>
        public static bool WriteToDebugOutput { get; set; } = true;

        /// <summary>
        /// Gets a value of the writing to file.
        /// </summary>
        public static bool WriteToFile { get; set; } = false;

        /// <summary>
        /// Gets a value of the writing to the external using <see cref="OnWrite" /> event.
        /// </summary>
        public static bool WriteExternalOutput { get; set; } = true;

        /// <summary>
        /// Some applications doesn't have conole. Just for information purposes.
        /// In other implementations may be used for development and testing purposes.
        /// </summary>
        public static bool ShowUIMessageWhenNeedCompilingShaders { get; set; } = false;

        /// <summary>
        /// Indicates current Log File path.
        /// </summary>
        private static string LogFilePath
        {
            get
            {
                // The UserData folder next to the executable is used only if it already exists.
                // Otherwise the log goes to the per-user application data folder.
                var checkDir = Path.Combine(Application.StartupPath, "UserData");
                if (Directory.Exists(checkDir))
                {
                    return Path.Combine(Application.StartupPath, "UserData", LOG_FILE_NAME);
                }
                else
                {
                    return Path.Combine(Application.UserAppDataPath, LOG_FILE_NAME);
                }
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Occures on Write.
        /// </summary>
        public static event EventHandler<string> OnWrite;

        #endregion

        #region Methods

        /// <summary>
        /// Shows a simple MessageBox when needed shader compiling.
        /// Need <see cref="ShowUIMessageWhenNeedCompilingShaders" /> and <see cref="IsEnabled" /> to be true.
        /// </summary>
        /// <param name="details">The details.</param>
        public static void ShowMessageBoxWhenNeedCompilingShaders(string details)
        {
            if (IsEnabled && ShowUIMessageWhenNeedCompilingShaders)
            {
                // The text starts with a literal quote character.
                MessageBox.Show("\"Compiling shader! \n" + details);
            }
        }

        /// <summary>
        /// Contains relevant date/time information that the logger internally created in the last call to write
        /// </summary>
        private static DateTime s_prevDateTime = DateTime.Now;

        /// <summary>
        /// Writes the specified string.
        /// </summary>
        /// <param name="message">The string.</param>
        public static void Write(string message)
        {
            if (!IsEnabled)
                return;

            // The timestamp and difference are built outside the lock. Concurrent writers can
            // therefore see the same previous time.
            var now = DateTime.Now;

            // [08:21:01.479] [00:02:710] [00000] Reading the configuration file finished in 0.0410447 s!
            var timeDif = now - s_prevDateTime;

            // Sample output: [08:21:01.479] [02:710] message. The difference shows only seconds
            // and milliseconds, so gaps of a minute or more wrap around.
            message = "[" + now.ToLongTimeString() + "." + now.Millisecond.ToString("000") + "] " +
                      (AppendTimeDifference
                          ? "[" + timeDif.ToString("ss':'fff") + "] "
                          : "") +
                      message;

            s_prevDateTime = now;

            lock (s_locker)
            {
                string messageToWrite = string.Empty;

                // Appends string buffer into string builder
                if (IsBufferringEnabled)
                {
                    // Once the buffered total passes 4096 characters, the whole buffer is flushed
                    // as one message. Smaller amounts stay held until a later write pushes past
                    // the limit.
                    var indexBeforeAppending = s_stringBuilder.Length;
                    s_stringBuilder.Append(message);
                    if (indexBeforeAppending + message.Length > STRING_BUILDER_BUFFER_SIZE)
                    {
                        messageToWrite = s_stringBuilder.ToString();
                        s_stringBuilder.Clear();
                    }
                }
                else
                {
                    messageToWrite = message;
                }

                if (!string.IsNullOrEmpty(messageToWrite))
                {
                    if (WriteToFile)
                    {
                        // The first file write of the process overwrites any old log. Later writes
                        // append.
                        if (s_firstWriteToFile)
                        {
                            File.WriteAllText(LogFilePath, messageToWrite + Environment.NewLine);
                            s_firstWriteToFile = false;
                        }
                        else File.AppendAllText(LogFilePath, messageToWrite + Environment.NewLine);
                    }

                    if (WriteExternalOutput)
                    {
                        // The sender is null because the logger is static. Handlers run inside the
                        // lock, so they must not call Write in a way that waits on another thread.
                        OnWrite?.Invoke(null, messageToWrite);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the specified string and appends a new a new line.
        /// </summary>
        /// <param name="message">The string.</param>
        public static void WriteLine(string message)
        {
            // Adds "\n" on top of the Environment.NewLine that file writes already append.
            Write(message + "\n");
        }

        /// <summary>
        /// Debug assert
        /// </summary>
        /// <param name="condition">if false, the assert is logged</param>
        [Conditional("DEBUG")]
        public static void Assert(bool condition)
        {
            if (!condition)
            {
                WriteLine("Assert occurred at:\n" + Environment.StackTrace);
            }
        }

        /// <summary>
        /// Debug Assert
        /// </summary>
        /// <param name="condition">if false, the assert is logged</param>
        /// <param name="message">the message</param>
        [Conditional("DEBUG")]
        public static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                WriteLine("Assert with message:\n" + message + "\noccurred at:\n" + Environment.StackTrace);
            }
        }
        #endregion
    }
}
