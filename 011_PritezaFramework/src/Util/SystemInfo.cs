/*
 * Runs dxdiag.exe hidden to write a text report, and keeps the started process so callers can
 * watch it. It also opens a troubleshooting page in the browser. GetDataForTroubleshootingPage
 * gathers product, machine, customer and exception fields into one form string, and
 * GetToolRedirectUrl posts it to a report service and reads a RedirectUrl from the JSON reply.
 * ShowTroubleshootingPage then opens that address, or a query-string address built from the same
 * IDs. Most failures along the way are caught and dropped.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Priteza.Datamodel;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Edition;
using static Priteza.Framework.Get;
using Process = System.Diagnostics.Process;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Class to handle dxdiag.
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// Activates a new dxdiag instance.
        /// </summary>
        /// <param name="filename">Report-file name.</param>
        public static void SaveToFile(string filename)
        {
            try
            {
                ProcessStartInfo startinfo = new ProcessStartInfo
                {
                    FileName = "dxdiag.exe",
                    WindowStyle = ProcessWindowStyle.Hidden
                };
                string argument = "";
                // On a 64-bit platform /64bit is passed first, and /t then names the text report
                // file.
                if (ApplicationPlatform.GetPlatform() == Platform.X64)
                {
                    argument += "/64bit ";
                }
                // The file name is appended in quotes, so it reaches dxdiag as one argument
                // even if it has spaces.
                argument += "/t \"" + filename + "\"";
                startinfo.Arguments = argument;
                // Each successful start replaces the stored process. Process returns the last one
                // started, or null before any start succeeded.
                s_dxproc = Process.Start(startinfo);
            }
            catch (Exception e)
            {
                // Start failures are passed to ErrorManager rather than thrown.
                ErrorManager.Report("SystemInfo::SaveToFile", "", e, "", true);
            }
        }

        public static Process Process
        {
            get
            {
                return s_dxproc;
            }
        }

        //Method for communication
        public static void ShowTroubleshootingPage(string errorType, string error = "", Exception exception = null)
        {
            string clientID, hardwareID;
            // The IDs are also returned separately, so the fallback address below can use them.
            var sendData = GetDataForTroubleshootingPage(errorType, error, exception, out clientID, out hardwareID);

            string url = GetToolRedirectUrl("https://licenses.example/Troubleshooting/Report", sendData);

            // Only an absolute http or https address from the service is used. An empty reply, a
            // missing RedirectUrl (null), a relative path or any other scheme all fall back to a
            // direct query-string address.
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out Uri redirectUri)
                || (redirectUri.Scheme != Uri.UriSchemeHttp && redirectUri.Scheme != Uri.UriSchemeHttps))
            {
                // clientID and hardwareID may be empty here if their lookups failed; they are then
                // sent as empty parameters.
                url = "https://support.example/troubleshooting/index" +
                    "?productversion=" + ProductVersionInfo.ProductVersion +
                    "&productname=" + ProductVersionInfo.ProductName +
                    "&CustomerID=" + clientID +
                    "&hardwareID=" + hardwareID +
                    "&errorType=" + errorType;
            }

            try
            {
                // UseShellExecute hands the address to the shell so the default browser opens it.
                // A failure to launch is ignored.
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch
            { }
        }


        private static string GetDataForTroubleshootingPage(string errorType, string error, Exception exception, out string clientID, out string hardWareID)
        {
            string parsedData = string.Empty;
            clientID = "";
            hardWareID = "";

            // The outer try keeps whatever fields were appended before a failure, so the result
            // may be partial or empty but is never null.
            try
            {
                hardWareID = StringCoderHelper.GetLongHardwareID();
                parsedData += "HardwareID=" + hardWareID +
                "&ProductName=" + ProductVersionInfo.ProductName +
                "&ProductVersion=" + ProductVersionInfo.ProductVersion;
                clientID = string.Empty;
                // Settings access has its own try, so a failure there only drops Language and
                // SystemAccount, plus clientID if it was not yet read, and leaves the other fields
                // intact.
                try
                {
                    clientID = PritezaSettings.CurrentUserSettings.CurrentCustomerID;
                    parsedData += "&Language=" + PritezaSettings.CurrentUserSettings.CurrentLanguage +
                        "&SystemAccount=" + PritezaSettings.GetLicensePriteza360AccountName();
                }
                catch
                { }

                // When the current settings give no customer ID, it is read straight from the
                // settings XML on disk, if that file exists.
                if (string.IsNullOrEmpty(clientID))
                {
                    try
                    {
                        string settingsFolder = Framework.Instance.GetSettingsFolder();
                        string settingsFile = Framework.Instance.GetSettingsXMLName();
                        string currentSettingsPath = System.IO.Path.Combine(settingsFolder, settingsFile);
                        if (System.IO.File.Exists(currentSettingsPath))
                        {
                            clientID = FastSettingsLoader.GetSettingsStringById("current-customerID", currentSettingsPath);
                        }
                    }
                    catch { }
                }

                // customerid is appended even when empty. error is added only when non-empty.
                parsedData += "&customerid=" + clientID;
                parsedData += "&errorType=" + errorType;

                if (!string.IsNullOrEmpty(error))
                {
                    parsedData += "&error=" + error;
                }

                parsedData += "&MachineName=" + Environment.MachineName;

                // Exception type, source and stack trace are added only when an exception is
                // given.
                if (exception != null)
                {
                    parsedData += "&exceptionType=" + exception.GetType().FullName;
                    parsedData += "&exceptionSource=" + exception.Source;
                    parsedData += "&stackTrace=" + exception.StackTrace;
                }

                // Position comes from the unhandled-exception manager, or is the fixed text
                // before-initialize when that manager is not initialised yet.
                if (UnhandledExceptionManager.IsInit)
                {
                    parsedData += "&Position=" + UnhandledExceptionManager.Instance.GetPriteZaPosition();
                }
                else
                {
                    parsedData += "&Position=before-initialize";
                }
            }
            catch
            { }

            return parsedData;
        }


        /// <summary>
        /// Returns true with the parsed object. For null input, or any text JObject.Parse rejects
        /// (including a JSON array at the root), it returns false with json set to null.
        /// </summary>
        public static bool TryParseJson(string str, out JObject json)
        {
            try
            {
                json = JObject.Parse(str);

                return true;
            }
            catch (Exception)
            {
                json = null;
                return false;
            }
        }

        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private SystemInfo()
        {
        }

        private static string GetToolRedirectUrl(string baseUrl, string getDataString)
        {
            string url = string.Empty;

            try
            {
                // The form string is sent as a UTF-8 POST body. ContentLength is taken from the
                // byte count rather than the character count, so multi-byte characters are counted
                // correctly.
                byte[] parsedContent = Encoding.UTF8.GetBytes(getDataString);
                WebRequest webRequest = WebRequest.Create(new Uri(baseUrl));
                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.ContentLength = parsedContent.Length;

                using (Stream stream = webRequest.GetRequestStream())
                {
                    stream.Write(parsedContent, 0, parsedContent.Length);
                }

                // GetResponse throws on most error statuses, and the catch below turns that into
                // an empty result. The OK check screens out the remaining non-OK replies.
                using (HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                string respvalue = reader.ReadToEnd();
                                if (TryParseJson(respvalue, out var jsonRes))
                                {
                                    // A reply without RedirectUrl yields null here, so the method
                                    // can return null as well as empty. The caller treats both the
                                    // same.
                                    url = jsonRes.GetValue("RedirectUrl")?.ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }

            return url;
        }

        /// <summary>
        /// Object of the dxdiag process.
        /// </summary>
        private static Process s_dxproc;
    }
}
