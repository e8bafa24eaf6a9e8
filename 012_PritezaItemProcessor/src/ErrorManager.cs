/*
 * Collects error reports for the whole process through one shared instance. Report builds a
 * multi-line text entry, appends it to Errors.log inside LocalUpdateItem.StoragePath, and then
 * passes the raw location, message and exception to ReceiveErrorEvent subscribers. The log path is
 * fixed by the first write. That same write deletes any earlier log, so each run starts with an
 * empty file. File errors are swallowed, so writing to the log never throws to the caller.
 */
using System;
using System.IO;

namespace Priteza.ItemProcessor
{
    /// <summary>
    /// Менедже ошибок.
    /// Занимается составлением сообщения об ошибке,
    /// </summary>
    public class ErrorManager
    {
        /// <summary>
        /// Created lazily on first use of Instance, without locking.
        /// </summary>
        private static ErrorManager s_instance;
        public delegate void ReceiveErrorHandler(string location, string message, Exception exception);

        /// <summary>
        /// Subscribers get the unformatted arguments, not the text written to the file.
        /// </summary>
        public event ReceiveErrorHandler ReceiveErrorEvent;

        /// <summary>
        /// Конструктор.
        /// </summary>
        private ErrorManager()
        {
        }

        /// <summary>
        /// Возвращает экземпляр объекта.
        /// </summary>
        public static ErrorManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ErrorManager();
                }

                return s_instance;
            }
        }

        #region private

        /// <summary>
        /// Инициализирует менеджера ошибок.
        /// Создает файл отчета.
        /// </summary>
        private void Initialize()
        {
            // The path uses StoragePath as it stands at the first write; changing StoragePath
            // later does not move the log.
            try
            {
                m_fileName = LocalUpdateItem.StoragePath + "\\Errors.log";
                if (File.Exists(FileName))
                {
                    // Resetting the attributes to Archive clears flags such as ReadOnly that would
                    // block the delete.
                    File.SetAttributes(FileName, FileAttributes.Archive);
                    FileInfo info = new FileInfo(FileName);
                    info.Delete();
                }
            }
            catch{}
        }

        /// <summary>
        /// Имя файла, в котоом хранятся ошибки.
        /// </summary>
        private string FileName
        {
            get
            {
                return m_fileName;
            }
        }

        /// <summary>
        /// Static lock that serializes the lazy initialization and every append across threads.
        /// </summary>
        private static object LockObject = new object();
        private string m_fileName;

        /// <summary>
        /// Записывает сообщение в файл отчета.
        /// </summary>
        /// <param name="message">Текст сообщения.</param>
        private void WriteToFile(string message)
        {
            try
            {
                // FileName is null only before the first write, so the old log is removed exactly
                // once per process.
                lock (LockObject)
                {
                    if (FileName == null)
                    {
                        Initialize();
                    }

                    FileInfo info = new FileInfo(FileName);
                    // AppendText creates the file when it does not exist yet.
                    StreamWriter writer = info.AppendText();
                    writer.WriteLine(message);
                    writer.Close();
                }
            }
            catch{}
        }

        #endregion

        #region static

        public static void Report(string location, string message)
        {
            Report(location, message, null);
        }

        public static void Report(string location, Exception exception)
        {
            Report(location, string.Empty, exception);
        }

        /// <summary>
        /// The entry is written to the file before subscribers are notified, so the log already
        /// holds it when a handler runs.
        /// </summary>
        public static void Report(string location, string message, Exception exception)
        {

            string fullMessage = FormatErrorMessage(location, message, exception);


            Instance.WriteToFile(fullMessage);

            if (Instance.ReceiveErrorEvent != null)
            {
                Instance.ReceiveErrorEvent(location, message, exception);
            }

            ShortFormatErrorMessage(location, message, exception);
        }

        /// <summary>
        /// A non-empty message wins over the exception. For example, message null with an exception
        /// whose Message is "x" gives "Message: x", and with neither present the result is "".
        /// </summary>
        public static string ShortFormatErrorMessage(string location, string message, Exception exception)
        {
            if (message == null)
            {
                message = "";
            }
            string exceptionMessage = "";
            if (exception != null)
            {
                exceptionMessage += "Message: " + exception.Message;
            }

            if (message != "")
            {
                return message;
            }
            else
            {
                return exceptionMessage;
            }
        }

        public static string FormatErrorMessage(string location, string message, Exception exception)
        {
            if (location == null)
            {
                location = "";
            }

            if (message == null)
            {
                message = "";
            }

            // DateTime.Now is turned into text with the current culture's format.
            string fullMessage = 
                "-------------------------------------------------------------------------------\n" +
                "Error : [DATE:" + DateTime.Now + "]\r\n\t" +
                "Location: " + location + "\r\n\t" +
                "MEssage: " + message;

            // Adds the exception's type name, message, stack trace and source; without an
            // exception the entry ends after the message line.
            if (exception != null)
            {
                string exceptionMessage = "";
                exceptionMessage += "\n" + exception.GetType().FullName;
                exceptionMessage += "\n\n" + "Message: " + exception.Message;
                exceptionMessage += "\n" + "StackTrace: " + "\n" + exception.StackTrace;
                exceptionMessage += "\n" + "Source: " + exception.Source + "\n";
                fullMessage += "\r\n\t" + "Description:" + "\n" + exceptionMessage;
            }

            return fullMessage;
        }
        #endregion
    }
}
