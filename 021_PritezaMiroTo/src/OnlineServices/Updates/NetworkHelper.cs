/*
 * Tracks whether the update service is reachable and tells listeners when a connection error
 * appears or clears. A download error from UpdateTaskManager is recorded as the connection
 * exception only when a general internet check also fails, and recording it raises
 * ConnectionError. A timer then checks every ten minutes; if the server is not counted as
 * connected but the internet check passes, it clears the exception and raises ConnectionRestored.
 * The file also turns service faults into user messages and probes whether a URL exists over HTTP
 * or FTP.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.DB.Price;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    public static class NetworkHelper
    {
        /// <summary>
        /// Held in a static field so the timer stays referenced and keeps firing.
        /// </summary>
        private static System.Threading.Timer timerChkConn;

        /// <summary>
        /// Runs once, on first use of the class, so the error subscription and the timer start only
        /// after some member is touched. The first tick comes one full period after that.
        /// </summary>
        static NetworkHelper()
        {
            UpdateTaskManager.DownloadError += UpdateTaskManager_DownloadError;

            // every 10 minutes
            NetworkHelper.timerChkConn = new System.Threading.Timer(new System.Threading.TimerCallback(tmrCheckConnection_Elapsed), null, 600000, 600000);
        }

        public static event EventHandler ConnectionError;
        public static event EventHandler ConnectionRestored;

        #region Properties
        public static Exception ConnectionException { get; private set; }
        #endregion

        #region Private functions
        /// <summary>
        /// Passes the current exception as the sender, so handlers read the failure from the first
        /// argument.
        /// </summary>
        private static void RaiseConnectionErrorEvent()
        {
            if (ConnectionError != null)
                ConnectionError(ConnectionException, new EventArgs());
        }

        static void UpdateTaskManager_DownloadError(Exception ex)
        {
            SetConnectionExceptionWithCheckNetwork(ex);
        }

        /// <summary>
        /// Hands the check to a task, so ConnectionRestored handlers run on a thread-pool thread.
        /// Nothing is raised when the server already counts as connected or when the internet check
        /// fails.
        /// </summary>
        private static void tmrCheckConnection_Elapsed(object state)
        {
            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(delegate() {
                if (!IsConnectedToServer() && CheckInternetConnection())
                {
                    ConnectionException = null;

                    if (ConnectionRestored != null)
                        ConnectionRestored(null, new EventArgs());
                }
            });

            task.Start();
        }
        #endregion

        #region Public functions and properties

        /// <summary>
        /// Records the exception only when the general internet check fails. If the internet is
        /// reachable, the error is not treated as a connection loss and the previous state is kept.
        /// </summary>
        public static void SetConnectionExceptionWithCheckNetwork(Exception ex)
        {
            if (!CheckInternetConnection())
            {
                ConnectionException = ex;

                RaiseConnectionErrorEvent();
            }
        }

        /// <summary>
        /// Always stores the given value. Passing null clears the error without raising any event.
        /// </summary>
        public static void SetConnectionException(Exception exception)
        {
            ConnectionException = exception;

            if (exception != null)
                RaiseConnectionErrorEvent();
        }

        /// <summary>
        /// Together with IsConnectingToServer this gives three states. Updates received with no
        /// error means connected, no updates yet with no error means connecting, and any stored
        /// exception means neither.
        /// </summary>
        public static bool IsConnectedToServer()
        {
            return UpdateItemManager.LatestAvailableUpdatesFromServer != null && ConnectionException == null;
        }

        public static bool IsConnectingToServer()
        {
            return UpdateItemManager.LatestAvailableUpdatesFromServer == null && ConnectionException == null;
        }

        /// <summary>
        /// For UpdateItemFault service faults, the ErrorCode is mapped to localized text, and some
        /// codes add lines for registration help and contact. An unlisted code falls back to the
        /// fault's own Message, and any other exception is passed to Priteza360Helper.
        /// </summary>
        public static string GetErrorMessage(Exception ex)
        {
            string errorMessage = String.Empty;
            if (ex is System.ServiceModel.FaultException<Priteza.Web.Services.Model.UpdateItemFault>)
            {
                var exception = ex as System.ServiceModel.FaultException<Priteza.Web.Services.Model.UpdateItemFault>;
                if (exception.Detail.ErrorCode == 20)
                {
                    errorMessage = ControlsStrings.AUTHENTICATION_FOR_INTERNET_UPDATE_FAILED;
                    errorMessage += "\n" + ControlsStrings.PLEASE_CHECK_YOUR_REGISTRATION_INFORMATION_OF_PRITEZA_PREMIUM;
                    errorMessage += "\n" + ControlsStrings.YOUR_CUSTOMER_ID_AND_A_VALID_SUPPORT_CONTRACT_ARE_REQUIRED_TO_USE_THIS_SERVICE;
                    errorMessage += "\n" + ControlsStrings.FOR_FURTHER_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE;
                }
                else if (exception.Detail.ErrorCode == 30)
                {
                    errorMessage = ControlsStrings.SUPPORT_DATE_IS_EXPIRED;
                    errorMessage += "\n" + ControlsStrings.FOR_FURTHER_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE;
                }
                else if (exception.Detail.ErrorCode == 10)
                {
                    errorMessage = ControlsStrings.AUTHENTICATION_FAILED;
                    errorMessage += "\n" + ControlsStrings.PLEASE_CHECK_YOUR_REGISTRATION_INFORMATION_OF_PRITEZA_PREMIUM;
                    errorMessage += "\n" + ControlsStrings.YOUR_CUSTOMER_ID_AND_A_VALID_SUPPORT_CONTRACT_ARE_REQUIRED_TO_USE_THIS_SERVICE;
                    errorMessage += "\n" + ControlsStrings.FOR_FURTHER_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE;
                }
                else if (exception.Detail.ErrorCode == 120)
                {
                    errorMessage = ControlsStrings.PRITEZA_360_ACCOUNT_DOESNT_EXIST;
                    errorMessage += "\n" + ControlsStrings.FOR_FURTHER_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE;
                }
                else if (exception.Detail.ErrorCode == 130)
                {
                    errorMessage = ControlsStrings.PRITEZA_360_ACCOUNT_DOESNT_HAVE_PERMISSION;
                    errorMessage += "\n" + ControlsStrings.FOR_FURTHER_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE;
                }
                else if (exception.Detail.ErrorCode == 100)
                {
                    errorMessage = ControlsStrings.OWN_TILE_BRAND_HAS_ALREADY_REGISTERED_FOR_THIS_CUSTOMER;
                    errorMessage += "\n" + ControlsStrings.FOR_FURTHER_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE;
                }
                else if (exception.Detail.ErrorCode == 140)
                {
                    errorMessage = ControlsStrings.EXCEEDED_LIMITS_OF_CREATING_OWN_DATABASES;
                    errorMessage += "\n" + ControlsStrings.FOR_FURTHER_INFORMATION_PLEASE_CONTACT_PRITEZA_HOTLINE;
                }
                else if (exception.Detail.ErrorCode == 160)
                {
                    errorMessage = ControlsStrings.TILE_BRAND_WITH_THE_SAME_NAME_EXISTS;
                }
                else if (exception.Detail.ErrorCode == 150)
                {
                    errorMessage = ControlsStrings.TILE_BRAND_WITH_THE_SAME_FOLDER_NAME_EXISTS;
                }
                else
                {
                    errorMessage = exception.Detail.Message;
                }
            }
            else
            {
                errorMessage = Priteza360Helper.GetErrorMessage(ex, false, false);
            }
            return errorMessage;
        }

        /// <summary>
        /// Check if a file exists on a FTP or HTTP server 
        /// </summary>
        public static bool UrlExists(String file, ICredentials credentials = null)
        {
            // Tries HTTP first and returns at once on success. FTP is tried only if the HTTP check
            // gives false.
            bool result = false;

            #region Try HTTP

            HttpWebResponse response = null;
            try
            {
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(file);
                // A HEAD request with a five-second timeout and redirects turned off, so only a
                // direct 200 response counts. A redirect status or any thrown error gives false.
                httpRequest.Method = "HEAD";
                httpRequest.Timeout = 5000;
                httpRequest.AllowAutoRedirect = false;

                if (credentials != null)
                    httpRequest.Credentials = credentials;

                response = (HttpWebResponse)httpRequest.GetResponse();
                result = (response.StatusCode == HttpStatusCode.OK);
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                if (response != null) response.Close();
            }

            if (result) return result;
            #endregion

            #region Try FTP
            FtpWebRequest ftpRequest = null;
            FtpWebResponse ftpResponse = null;

            try
            {
                // For a non-FTP address, WebRequest.Create returns another request type, so the
                // cast throws and the catch turns it into false. For FTP, a timestamp response
                // obtained without an exception counts as the file existing.
                Uri uri = new Uri(file);

                ftpRequest = (FtpWebRequest)WebRequest.Create(uri);

                if (credentials != null)
                    ftpRequest.Credentials = credentials;

                ftpRequest.Method = WebRequestMethods.Ftp.GetDateTimestamp;
                ftpRequest.UsePassive = true;
                ftpRequest.UseBinary = true;
                ftpRequest.KeepAlive = false;

                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                if (ftpResponse != null) ftpResponse.Close();
            }

            return result;
            #endregion
        }

        /// <summary>
        ///  check whether internet connection is available or not 
        /// </summary>
        /// <returns>"true" if interenet connection is available otherwise "false"</returns>
        public static bool CheckInternetConnection()
        {
            // Fails fast when no network is available, then opens a stream to a fixed public web
            // address. Reaching it means true, and any exception means false.
            try
            {
                var useProxy = PritezaSettings.UseCustomProxy;

                if (!NetworkInterface.GetIsNetworkAvailable()) return false;
                using (WebClient client = new WebClient())
                {
                    // With the custom proxy setting on, the default system proxy is used.
                    // Otherwise, the client's own proxy, if it has one, is given the current
                    // user's default credentials.
                    if (useProxy)
                    {
                        client.Proxy = WebRequest.DefaultWebProxy;
                    }
                    else if (client.Proxy != null)
                    {
                        client.Proxy.Credentials = CredentialCache.DefaultCredentials;
                    }

                    // The stream is disposed at once, because only the fact that it opened
                    // matters.
                    using (Stream stream = client.OpenRead("http://www.google.com"))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
