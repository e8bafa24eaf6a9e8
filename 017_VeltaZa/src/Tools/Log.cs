/*
 * Gives one process-wide logger that writes to a file in the working directory and empties any
 * earlier content when first used. Messages pass through a severity filter in WriteError,
 * WriteWarning and WriteInformation, then through WriteFormed, which wraps them in a timestamped
 * banner. Write finally formats and flushes each entry. If the file cannot be opened, logging is
 * switched off and every write silently does nothing.
 */
using System;
using System.IO;

namespace VeltaZa.Tools
{
    /// <summary>
    /// Write information, warning and error.
    /// </summary>
    public class Log
    {
        /// <summary>
        /// A relative name, so the file lands in the process's current directory.
        /// </summary>
        private const string m_LogFileName = "Errors-3D.log";

        /// <summary>
        /// Represent log output level.
        /// </summary>
        public int OutputLevel { get; set; }

        private readonly StreamWriter m_outputStream;
        /// <summary>
        /// Set only when the stream was opened; Write checks it before every write.
        /// </summary>
        private readonly bool m_canLog;
        private static Log m_log;

        #region Constractor

        private Log()
        {
            // The default of 2 lets errors and warnings through and drops information messages; 0
            // silences everything.
            OutputLevel = 2;
            try
            {
                // Both branches open the file empty: an existing file is overwritten, not appended
                // to.
                m_outputStream = File.Exists(m_LogFileName) ?
                                     new StreamWriter(m_LogFileName, false) :
                                     new StreamWriter(File.Create(m_LogFileName));

                m_canLog = true;
            }
            catch (Exception e)
            {
                // The failure is reported only on the console; the instance is still created, with
                // m_canLog left false.
                Console.WriteLine("3D Logging disabled because of " + e.Message);
            }
        }

        #endregion

        #region Static Members

        /// <summary>
        /// Gets a singleton instance of the <see cref="Log"/> object.
        /// </summary>
        public static Log Instance
        {
            get
            {
                // Created on first access; every later call gets the same instance and therefore
                // the same open stream.
                if (m_log == null)
                    m_log = new Log();
                return m_log;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the string value of the specified object to the log.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg">An object array used to format the object.</param>
        public void Write(string format, params object[] arg)
        {
            if (!m_canLog) return;
            try
            {
                // Braces in the text are always read as format items, even when arg is empty.
                // Flushing after each line keeps the file current if the process ends abruptly,
                // and any write error is swallowed.
                m_outputStream.WriteLine(format, arg);
                m_outputStream.Flush();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes the string value of the specified object to the log.
        /// </summary>
        /// <param name="title">The title string.</param>
        /// <param name="format">The format string.</param>
        /// <param name="arg">An object array used to format the object.</param>
        public void WriteFormed(string title, string format, params object[] arg)
        {
            // The caller's format text is embedded in a larger format string, so placeholders such
            // as {0} still bind to arg. The timestamp and title go through the same formatting.
            string str = "\r\n*************************************************\r\n" +
                         "[" + DateTime.Now + "]\t" + title + "\r\n-------------------------------------------------\r\n"
                         + format + "\r\n*************************************************";
            Write(str, arg);
        }

        /// <summary>
        /// Writes the string value of the specified object to the log.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg">An object array used to format the object.</param>
        public void WriteInformation(string format, params object[] arg)
        {
            // Information needs OutputLevel of at least 3.
            if (OutputLevel > 2)
                WriteFormed("Information", format, arg);
        }

        /// <summary>
        /// Writes the string value of the specified object to the log.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg">An object array used to format the object.</param>
        public void WriteWarning(string format, params object[] arg)
        {
            // Warnings need OutputLevel of at least 2.
            if (OutputLevel > 1)
                WriteFormed("Warning", format, arg);
        }

        /// <summary>
        /// Writes the string value of the specified object to the log.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg">An object array used to format the object.</param>
        public void WriteError(string format, params object[] arg)
        {
            // Errors need OutputLevel of at least 1.
            if (OutputLevel > 0)
                WriteFormed("Error", format, arg);
        }

        #endregion
    }
}
