/*
 * Takes over browser downloads: each file is saved without a dialog under a random name in a
 * Downloads folder beneath the temp path, while a progress form is shown modally on the browser's
 * UI thread. Update callbacks push percentage progress to that form and close it when the download
 * completes, is cancelled or stops. For a completed download, DownloadCompleted is raised only
 * after the form has closed. OnBeforeDownloadFired and OnDownloadUpdatedFired fire before the
 * handler's own work in each callback.
 */
using System;
using CefSharp;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.Web;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.OnlineServices.Sketchup
{
    public class SketchupDownloadHandler : IDownloadHandler
    {
        private readonly SketchupWebBrowser _webBrowser;
        /// <summary>
        /// One form serves every download this handler sees; all calls on it go through
        /// _webBrowser's Invoke or BeginInvoke.
        /// </summary>
        private DownloadProgressForm downloadProgressForm;

        public SketchupDownloadHandler(SketchupWebBrowser webBrowser)
        {
            _webBrowser = webBrowser;
            downloadProgressForm = new DownloadProgressForm();
        }

        public event EventHandler<DownloadItem> OnBeforeDownloadFired;

        public event EventHandler<DownloadItem> OnDownloadUpdatedFired;

        public event EventHandler<DownloadItem> DownloadCompleted;

        /// <summary>
        /// Runs the public overload and reports true to the browser for every download.
        /// </summary>
        bool IDownloadHandler.OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            this.OnBeforeDownload(chromiumWebBrowser, browser, downloadItem, callback);
            return true;
        }

        public void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            OnBeforeDownloadFired?.Invoke(this, downloadItem);

            // A disposed callback can't take a path, so the download is left alone and no form
            // appears; otherwise the using block disposes the callback after Continue.
            if (!callback.IsDisposed)
            {
                using (callback)
                {
                    string downloadPath = GetDownloadPath(downloadItem.SuggestedFileName);
                    callback.Continue(downloadPath, showDialog: false);

                    // BeginInvoke queues the modal ShowDialog and returns at once, so this
                    // callback does not wait for the form to close.
                    _webBrowser.BeginInvoke(new Action(() => downloadProgressForm.ShowDialog()));
                }
            }
        }

        /// <summary>
        /// Builds a unique target such as &lt;TempPath&gt;\Downloads\&lt;32 hex digits&gt;.zip for
        /// a suggested "chair.zip"; only the extension of the suggested name survives, after
        /// RemoveProhibitedChars.
        /// </summary>
        private string GetDownloadPath(string suggestedFileName)
        {
            string fileName = Guid.NewGuid().ToString("N").Replace("-", "");
            string downloadPath = System.IO.Path.Combine(PritezaSettings.TempPath, "Downloads");

            string extension = System.IO.Path.GetExtension(suggestedFileName);
            extension = IOUtils.RemoveProhibitedChars(extension);

            // When the cleaned extension is empty, it is taken again from the whole cleaned name;
            // a name with no extension gives a file without one.
            if (String.IsNullOrEmpty(extension))
                extension = System.IO.Path.GetExtension(IOUtils.RemoveProhibitedChars(suggestedFileName));

            //nếu không có thì tạo mới
            if (!System.IO.Directory.Exists(downloadPath))
                System.IO.Directory.CreateDirectory(downloadPath);

            string downloadFullPath = downloadPath + "\\" + fileName + extension;

            return downloadFullPath;
        }

        public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
        {
            OnDownloadUpdatedFired?.Invoke(this, downloadItem);

            // Both counts must be positive, so a zero total never reaches the division. Example:
            // 512 of 2048 bytes gives 51200 / 2048 = 25 percent.
            if (downloadItem.ReceivedBytes > 0 && downloadItem.TotalBytes > 0)
            {
                int progress = (int)(downloadItem.ReceivedBytes * 100 / downloadItem.TotalBytes);

                _webBrowser.BeginInvoke(new Action(() =>
                {
                    downloadProgressForm.DownloadProgressChanged(progress);
                }));
            }

            if (downloadItem.IsComplete)
            {
                // Invoke blocks until the form has handled completion, so the DownloadCompleted
                // event queued next runs after that.
                _webBrowser.Invoke(new Action(() =>
                {
                    downloadProgressForm.DownloadCompleted();
                }));

                _webBrowser.BeginInvoke(new Action(() =>
                {
                    DownloadCompleted?.Invoke(this, downloadItem);
                }));
            }
            else if (downloadItem.IsCancelled || !downloadItem.IsInProgress)
            {
                // A cancelled or failed download also closes the progress form; DownloadCompleted
                // closes it without the web client that a plain Close would cancel.
                _webBrowser.Invoke(new Action(() =>
                {
                    downloadProgressForm.DownloadCompleted();
                }));
            }
        }

        public bool CanDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, string url, string requestMethod)
        {
            return true;
        }
    }
}
