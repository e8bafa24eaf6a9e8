/*
 * Collects error reports from the whole application into one lazily created singleton. Each Report
 * overload wraps its input in an ErrorMessageItem and passes it to _reportInternal. That method
 * prefixes the application name and formats a full text block. It appends the block to the error
 * log file under a shared lock, optionally raises ReceiveErrorEvent for listeners, and passes a
 * short form of the message to UserInteractionAnalyzer. The log file names come either from
 * SetOutputFileName or from settings on the first write; on that first write, any existing log is
 * deleted.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Diagnostics;

using Priteza.Datamodel.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;


namespace Priteza.Framework.Diagnostics
{
    /// <summary>
    /// Handles error information for vsc projects
    /// </summary>
    public class ErrorManager
    {
        // receives location, message, errorMessageItem, decription
        public delegate void ReceiveErrorHandler(string location, string message, ErrorMessageItem errorMessageItem,
                                                   string decription);

        /// <summary>
        /// A static objet is required to make it a singleton
        /// </summary>
        private static ErrorManager _instance;


        /// <summary>
        /// Name of the running application
        /// </summary>
        private readonly string applicationName;

        /// <summary>
        /// Error file name
        /// </summary>
        private string _errorsLogFilename;

        /// <summary>
        /// Error archive file name
        /// </summary>
        private string _errorsLogArchiveFilename;

        private ErrorManager()
        {
            // The application name is the executable's file name without its extension, for
            // example "App" for App.exe.
            applicationName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
        }

        /// <summary>
        /// Makes this a singleton
        /// </summary>
        public static ErrorManager Instance
        {
            get
            {
                // The instance is created on first access and then kept for the life of the
                // process.
                if (_instance == null)
                {
                    _instance = new ErrorManager();
                }

                return _instance;
            }
        }


        /// <summary>
        /// Event to receive error
        /// </summary>
        public event ReceiveErrorHandler ReceiveErrorEvent;

        #region properties

        private string m_applicationName => applicationName;

        #endregion properties

        /// <summary>
        /// This procedure initializes the member variables of this class
        /// </summary>
        private void Initialize()
        {
            try
            {
                _errorsLogFilename = Get.PritezaSettings.ErrorsLogFilename;
                _errorsLogArchiveFilename = Get.PritezaSettings.ErrorsLogArchiveFilename;

                // Setting the attributes to Archive alone also clears ReadOnly, so the delete does
                // not fail on a read-only log. As a result, each process starts with an empty log.
                if (File.Exists(m_errorLogFileName))
                {
                    File.SetAttributes(m_errorLogFileName, FileAttributes.Archive);

                    FileInfo fi = new FileInfo(m_errorLogFileName);
                    fi.Delete();
                }

                if (!Directory.Exists(Path.GetDirectoryName(m_errorLogFileName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(m_errorLogFileName));
                }
            }
            catch (Exception)
            {
            }
        }

        private string m_errorLogFileName
        {
            get
            {
                return _errorsLogFilename;
            }
        }

        private string m_errorArchiveFileName => _errorsLogArchiveFilename;

        /// <summary>
        /// Reports an error to error manager singleton
        /// </summary>
        public static void Report(string location, string message, bool stackTrace = true,
                                  bool sendOnline = true, string decription = "") {
            ErrorMessageItem errorItem = null;

            if (stackTrace) {
                errorItem = new ErrorMessageItem(new StackTrace());
            } else {
                errorItem = new ErrorMessageItem();
            }

            _reportInternal(location, message, errorItem, sendOnline, decription);
        }


        /// <summary>
        /// Reports an expection to error manager singleton
        /// </summary>
        private static void _reportInternal(string location, string message, ErrorMessageItem errorItem,
                                           bool sendOnline = true, string decription = "") {
            // Reports are dropped entirely when running inside the devenv process, the Visual
            // Studio host.
            if (Process.GetCurrentProcess ().ProcessName == "devenv")
                return;

            if (string.IsNullOrEmpty(location)) {
                location = string.Empty;
            }

            // For example, location "Save" in App.exe becomes "App::Save", and a null or empty
            // location becomes "App::".
            location = Instance.m_applicationName + "::" + location;

            string errorText = FormatErrorMessage(location, message, errorItem, decription);
            Instance._writeToFile(errorText);

            // Only the event depends on sendOnline; the file write above and the RecordError call
            // below always happen.
            if (sendOnline) {
                if (Instance.ReceiveErrorEvent != null)
                    Instance.ReceiveErrorEvent(location, message, errorItem, decription);

            }

            var shortMessage = ShortFormatErrorMessage(location, message, errorItem);

            UserInteractionAnalyzer.Instance.RecordError(errorItem, shortMessage);
        }

        /// <summary>
        /// Reports a basic error exception
        /// </summary>
        public static void Report(string location, Exception exception) {

            Report(location, string.Empty, exception, "");
        }

        /// <summary>
        /// Reports an error to error manager singleton
        /// </summary>
        public static void Report(string location, string message, Exception exception, string decription = "",
                                          bool sendOnline = true) {

            _reportInternal(location, message, new ErrorMessageItem(exception), sendOnline, decription);
        }
        /// <summary>
        /// A non-empty message is returned as it is. Otherwise the text is built from the exception
        /// message and the stack trace; for example, an exception "Oops" with no stack trace gives
        /// "Message: Oops". errorItem must not be null.
        /// </summary>
        public static string ShortFormatErrorMessage(string location, string message, ErrorMessageItem errorItem)
        {
            if (message == null)
                message = "";

            string detailMessage = string.Empty;

            if (errorItem.Exception != null)
            {
                detailMessage += "Message: " + errorItem.Exception.Message;
            }

            if (errorItem.StackTrace != null)
            {
                detailMessage += "\nStackTrace: \n" + errorItem.StackTrace.ToString();
            }

            if (message != "")
            {
                return message;
            }
            return detailMessage;
        }

        /// <summary>
        /// Sets the output log file name
        /// </summary>
        public void SetOutputFileName(string fileName) {
            try {
                // Both files go into an ErrorLog folder next to the executable; for example,
                // "Client" gives ErrorLog\Client.log. Because this sets the log name, Initialize
                // is then skipped, so an existing log is appended to rather than deleted.
                string directoryPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ErrorLog");
                if (!Directory.Exists(directoryPath))
                    Directory.CreateDirectory(directoryPath);

                _errorsLogArchiveFilename = Path.Combine(directoryPath, "ErrorsArchive.log");
                _errorsLogFilename = Path.Combine(directoryPath, fileName + ".log");
            } catch (Exception) {
            }
        }

        #region helper functions

        /// <summary>
        /// Couple all errors into one text
        /// </summary>
        public static string FormatErrorMessage(string location, string message, ErrorMessageItem errorItem, string description) {
            if (location == null)
                location = "";

            if (message == null)
                message = "";


            string customerID = string.Empty;
            try
            {
                // The customer ID stays empty if the settings lookup throws, so formatting itself
                // does not fail there.
                customerID = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
            }
            catch { }

            string errorMsg = "-------------------------------------------------------------------------------" +
                                "\n" + "ERROR : [DATE:" + DateTime.Now + "]" +
                                "\r\n" + "VERSION : " + ProductVersionInfo.ProductName + " " + ProductVersionInfo.ProductVersion + " Build [" + ProductVersionInfo.GetBuildName() + "] CID [" + customerID + "]" +
                                "\r\n" + "LOCATION: " + location +
                                "\r\n" + "MESSAGE: " + message;

            if (!string.IsNullOrEmpty(description))
            {
                description = DescriptionFilter(description);
                errorMsg += "\r\n" + "DETAILS: " + description;
            }


            // One DESCRIPTION block is added for each exception in the InnerException chain,
            // outermost first, and a captured stack trace follows as a separate block.
            for (Exception item = errorItem.Exception; item != null; item = item.InnerException) {
                string detailMessage = "";
                detailMessage += "\n" + item.GetType().FullName;
                detailMessage += "\n\nMessage: " + item.Message;
                detailMessage += "\nStackTrace: \n" + item.StackTrace;
                detailMessage += "\nSource: " + item.Source + "\n";
                errorMsg += "\r\n\t" + FrameworkStrings.DESCRIPTION + ":\n" + detailMessage;
            }


            if (errorItem.StackTrace != null) {
                string detailMessage = "";
                detailMessage += "\nStackTrace: \n" + errorItem.StackTrace.ToString ();
                errorMsg += "\r\n\t" + FrameworkStrings.DESCRIPTION + ":\n" + detailMessage;
            }

            return errorMsg;
        }

        /// <summary>
        /// Cuts the text at the first "Jet OLEDB" and then at the first "Password", dropping
        /// everything after each match. For example, "Data Source=x;Password=abc" becomes "Data
        /// Source=x;".
        /// </summary>
        private static string DescriptionFilter(string description) {

            // Remove connections string
            int connectionIndex = description.IndexOf("Jet OLEDB");
            if (connectionIndex != -1) {
                description = description.Substring(0, connectionIndex);
            }
            // Remove Password string
            int passwordIndex = description.IndexOf("Password");
            if (passwordIndex != -1) {
                description = description.Substring(0, passwordIndex);
            }

            return description;
        }


        /// <summary>
        /// This one static lock serializes file writes and the lazy Initialize call across threads.
        /// </summary>
        private static object lockLogEvent = new Object();

        /// <summary>
        /// Writes error to file
        /// </summary>
        /// <param name="errorMessage">The formatted error text</param>
        private void _writeToFile(string errorMessage) {
            try {
                lock (lockLogEvent) {
                    // A null name means neither SetOutputFileName nor a successful settings read
                    // has run yet, so Initialize is tried again on each write until the name is
                    // set.
                    if (m_errorLogFileName == null)
                        Initialize();

                    FileInfo fi = new FileInfo(m_errorLogFileName);
                    // AppendText creates the file if it is missing. Any failure is swallowed, so
                    // reporting an error never throws.
                    using (StreamWriter f1 = fi.AppendText()) {
                        f1.WriteLine(errorMessage);
                        f1.Close();
                    }
                }
            } catch {
            }
        }
        #endregion
    }
}
