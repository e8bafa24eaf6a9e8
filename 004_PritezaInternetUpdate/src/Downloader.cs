/*
 * Downloads update items one at a time, writing each to a ".tmp" file beside its target path and
 * then giving it the final name. ProcessItem creates a new WebClient for each item and starts an
 * asynchronous download. The client's progress and completion events are forwarded to the base
 * processor, and the completion handler disposes the client before it reports the result.
 * Completion can come from the WebClient or from a one-minute watchdog task, so the WebClient
 * field and the cancel flag decide which of the two is acted on. After each item,
 * OnProcessItemCompleted renames the file, saves the item and clears leftover temporary files from
 * the storage folder.
 */
using System;

using Priteza.ItemProcessor;
using System.ComponentModel;
using System.Net;

using Priteza.Framework.Diagnostics;
using System.Threading;

using System.Windows.Forms;
using Priteza.Framework.Util;
using System.IO;
using Priteza.CommonInternet.TransferData;
using System.Threading.Tasks;
using Priteza.Framework.Coding;
using Priteza.CommonInternet;
using ErrorManager = Priteza.Framework.Diagnostics.ErrorManager;

namespace Priteza.InternetUpdate
{
    public class Downloader : ItemProcessor.ItemProcessor
    {
        #region members

        /// <summary>
        /// Suffix added to the target path while a download runs. When the folder is swept, any
        /// file ending in it counts as unfinished and is deleted along with its item.
        /// </summary>
        private const string TEMP_EXTENSION = ".tmp";

        /// <summary>
        /// Null whenever no download is running. DisposeWebClient resets it, and the handlers test
        /// it so they can ignore late or duplicate events.
        /// </summary>
        private WebClient m_webClient;
        #endregion

        #region init/deinit

        /// <summary>
        /// The proxy comes from PritezaUpdateProtocol.LoadProxy, which receives the client's
        /// default proxy. When the dialog-wide credential is set, it replaces the user's default
        /// Windows credentials.
        /// </summary>
        void InitWebClient()
        {
            m_webClient = new WebClient();
            WebClient.Proxy = PritezaUpdateProtocol.LoadProxy(WebClient.Proxy);
            WebClient.DownloadFileCompleted += new AsyncCompletedEventHandler(OnWebClient_DownloadFileCompleted);
            WebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnWebClient_DownloadProgressChanged);
            if (InternetUpdateDialog.Credential != null)
            {
                WebClient.UseDefaultCredentials = false;
                WebClient.Credentials = InternetUpdateDialog.Credential;
            }
            else
            {
                WebClient.UseDefaultCredentials = true;
            }
        }
        /// <summary>
        /// Returns at once when there is no client, so repeated calls do nothing. Exceptions from
        /// Dispose are swallowed, and the field is cleared only when Dispose returns normally.
        /// </summary>
        void DisposeWebClient()
        {
            try
            {
                if (WebClient == null)
                    return;

                WebClient.Dispose();
                m_webClient = null;
            }
            catch { }
        }
        #endregion

        #region public members

        WebClient WebClient
        {
            get { return m_webClient; }
        }
        #endregion

        #region Event Invoke even if WebClient.DownloadFileCompleted does not fire
        /// <summary>
        /// The watchdog task and the flag that stops it. Completion and cancellation set the flag
        /// so the task exits without reporting anything.
        /// </summary>
        Task TaskInvokeEvenDownloadComplete { get; set; }
        bool CancelTaskInvokeEvenDownloadComplete { get; set; }
        /// <summary>
        /// Polls every 100 ms. If the flag is not set within one minute, it raises a completion
        /// with no error and no cancellation, so the item is treated as successfully downloaded.
        /// </summary>
        void InvokeEventDownloadFileCompleted()
        {
            DateTime startTimer = DateTime.Now;
            while (true)
            {
                if (CancelTaskInvokeEvenDownloadComplete)
                    break;

                // Minutes is the minutes part of the elapsed time, so this test becomes true once
                // at least 60 seconds have passed.
                if ((DateTime.Now - startTimer).Minutes >= 1)
                {
                    OnWebClient_DownloadFileCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(null, false, null));
                    break;
                }
                else
                    Thread.Sleep(100);
            }
        }

        #endregion
        #region downloader handlers

        private void OnWebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // A negative total means the server sent no content length, so the percentage is
            // worked out from the item's known size; for example, 50 of 200 bytes gives 25.
            if (e.TotalBytesToReceive < 0)
            {
                int percentage = (int)System.Math.Round((double)(e.BytesReceived * 100f / CurrentItem.Size));
                PerformProgressChanged(new ProgressChangedEventArgs(percentage, e.UserState));

                // HACK: e.BytesReceived vs. CurrentItem.Size
                // not invoked DownloadFileCompleted if e.BytesReceived == 187 while CurrentItem.Size == 186
                // workaround: use a task to invoke DownloadFileCompleted
                if (e.BytesReceived >= CurrentItem.Size)
                {
                    // The flag is cleared before Start so the new task does not exit at once
                    // because of an earlier completion or cancellation.
                    CancelTaskInvokeEvenDownloadComplete = false;
                    TaskInvokeEvenDownloadComplete = new Task(InvokeEventDownloadFileCompleted);
                    TaskInvokeEvenDownloadComplete.Start();
                }
                // HACK: end
            }
            else
            {
                // When the total is known, the WebClient's own percentage is passed on unchanged.
                PerformProgressChanged(e);
            }
       }

        /// <summary>
        /// Reached from the WebClient event or from the watchdog. Whichever arrives first disposes
        /// the client, so the second one finds WebClient null and returns without reporting a
        /// second time.
        /// </summary>
        private void OnWebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            CancelTaskInvokeEvenDownloadComplete = true;
            if (WebClient == null)
                return;

            DisposeWebClient();
            PerformProcessItemCompleted(e);
        }

        /// <summary>
        /// Only a download that was neither cancelled nor failed is renamed and saved. The sweep
        /// for leftover temporary files runs in every case, so a failed or cancelled item's partial
        /// file and folder are removed.
        /// </summary>
        protected override void OnProcessItemCompleted(ItemProcessor.LocalUpdateItem item, AsyncCompletedEventArgs e)
        {
            // DO NOT dispose WebClient here, because this method used as event for other WebClient's event (for progress)
            // assert it's enclosed inside of InvokeRequired
            base.OnProcessItemCompleted(item, e);

            using (new WaitCursor())
            {
                if (!e.Cancelled && e.Error == null)
                {
                    TryRenameDownloadedFile(item);

                    ItemManager.SaveItem(item);
                }

                DeleteInvalidItems();
            }
        }

        /// <summary>
        /// Stops the watchdog and asks the client to cancel. It then waits up to about five seconds
        /// (100 polls of 50 ms) for IsBusy to clear, reporting an error if it does not, and finally
        /// disposes the client. The loop also stops if the client has already been released.
        /// </summary>
        protected override void OnCancel()
        {
            CancelTaskInvokeEvenDownloadComplete = true;
            if (WebClient == null)
                return;

            WebClient.CancelAsync();

            int loopCount = 0;
            while (WebClient != null && WebClient.IsBusy)
            {
                Thread.Sleep(50);
                loopCount++;
                if (loopCount > 100)
                {
                    ErrorManager.Report("Downloader::OnCancel", "while (WebClient.IsBusy) overflow", true, true);
                    break;
                }
            }
            DisposeWebClient();
        }
        #endregion

        #region work with files

        /// <summary>
        /// The comparison is ordinal and case-sensitive, so only an exact ".tmp" extension marks a
        /// file as unfinished.
        /// </summary>
        private static bool IsFileValid(String fileName)
        {
            if(Path.GetExtension(fileName).Equals(TEMP_EXTENSION))
                return false;

            return true;
        }

        /// <summary>
        /// Walks each item folder directly under the storage path. For every temporary file it
        /// deletes that file, the same name without ".tmp", that name plus ".lui", and then the
        /// folder itself; for example, "X\setup.exe.tmp" also removes "X\setup.exe" and
        /// "X\setup.exe.lui". Directory.Delete is not recursive, so if other files remain it
        /// throws, the error is reported and the folder stays.
        /// </summary>
        private static void DeleteInvalidItems()
        {
            string[] directories = Directory.GetDirectories(LocalUpdateItem.StoragePath);
            foreach (string dir in directories)
            {
                string[] files = Directory.GetFiles(dir);

                foreach (string fileName in files)
                {
                    if (!IsFileValid(fileName))
                    {
                        try
                        {
                            File.Delete(fileName);

                            string itemDirectory = Path.GetDirectoryName(fileName);
							string realFileName = itemDirectory + "\\" + Path.GetFileNameWithoutExtension(fileName);
							if(File.Exists(realFileName))
								File.Delete(realFileName);
                            
                            string updateFile = realFileName + ".lui";
                            if(File.Exists(updateFile))
                                File.Delete(updateFile);
                            
                            Directory.Delete(itemDirectory); // also delete directory for generation ID of Update
                        }
                        catch (Exception e)
                        {
                            ErrorManager.Report("Downloader::DeleteInvalidItems", e);
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Tries a move first. If the move fails, the temporary file is copied over the target
        /// instead and the ".tmp" file stays in place.
        /// </summary>
        private static void TryRenameDownloadedFile(LocalUpdateItem item)
        {
            if (!RenameDownloadedFile(item))
            {
                CopyTMPDownloadedFile(item);
            }
        }

        /// <summary>
        /// An existing target is deleted first because File.Move fails when the destination already
        /// exists. Failures are reported and give false.
        /// </summary>
        private static bool RenameDownloadedFile(LocalUpdateItem item)
        {
            bool retVal = false;

            String sourceName = item.AbsoluteFileName + TEMP_EXTENSION;
            String destinationName = item.AbsoluteFileName;

            try
            {
                if (File.Exists(destinationName))
                    File.Delete(destinationName);

                File.Move(sourceName, destinationName);

                retVal = true;
            }
            catch (Exception e)
            {
                ErrorManager.Report("Downloader::RenameDownloadedFile", e);
            }

            return retVal;
        }

        /// <summary>
        /// Overwrites any existing target. Errors are reported and give false.
        /// </summary>
        private static bool CopyTMPDownloadedFile(LocalUpdateItem item)
        {
            bool retVal = false;

            String sourceName = item.AbsoluteFileName + TEMP_EXTENSION;
            String destinationName = item.AbsoluteFileName;

            try
            {
                File.Copy(sourceName, destinationName, true);

                retVal = true;
            }
            catch (Exception e)
            {
                ErrorManager.Report("Downloader::CopyDownloadedFile", e);
            }

            return retVal;
        }
        #endregion

        #region processing method
        /// <summary>
        /// Starts one asynchronous download; the result arrives later through the completion
        /// handler. If anything fails before the download starts (empty URL, malformed URI, folder
        /// creation, client setup), the client is released and the item completes with that
        /// exception, so the processor still moves on.
        /// </summary>
        protected override void ProcessItem(LocalUpdateItem item)
        {
            try
            {
                if (item.URL == null || item.URL.Length == 0)
                {
                    throw new ArgumentException("URL of the item is empty");
                }
                Uri url = new Uri(item.URL);

                // The target folder is created on demand because the download cannot write into a
                // missing folder.
                String dirPath = Path.GetDirectoryName(item.AbsoluteFileName);
                if(!Directory.Exists(dirPath))
                    Directory.CreateDirectory(dirPath);


                InitWebClient();

                // Per-item credentials, decoded by StringCoderHelper, take precedence. Otherwise
                // the dialog-wide credential is applied again, replacing whatever InitWebClient
                // set, even when that credential is null.
                if (!String.IsNullOrEmpty(item.Credentials))
                {
                    WebClient.Credentials = StringCoderHelper.CreateNetworkCredential(item.Credentials);
                }
                else
                {
                    WebClient.Credentials = InternetUpdateDialog.Credential;
                }

                WebClient.DownloadFileAsync(url, item.AbsoluteFileName + TEMP_EXTENSION);
            }
            catch (System.Exception ex)
            {
                DisposeWebClient();
                PerformProcessItemCompleted(new System.ComponentModel.AsyncCompletedEventArgs(ex, false, null));
            }
        }
        #endregion
    }
}
