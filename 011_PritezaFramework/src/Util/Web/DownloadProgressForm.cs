/*
 * Modal dialog that downloads one URI into the temp Downloads folder while showing progress.
 * DownloadFile starts an asynchronous WebClient transfer and then blocks in ShowDialog. WebClient
 * events drive the bar, and on completion they record any error and close the form, which returns
 * control to DownloadFile. Closing the form early sets Cancel and cancels the transfer.
 * DownloadFileCompleted, DownloadError and Cancel are reset at the start of each call and are
 * shared between DownloadFile, OnClosing and the event handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.Util.FileUtils;
using System.IO;
using System.Net;

namespace Priteza.Framework.Util.Web
{
    public class DownloadProgressForm : Form
    {
        public DownloadProgressForm()
        {
            InitializeComponent();
        }

        System.Net.WebClient WebClient { get; set; }

        /// <summary>
        /// True when the form closed before the download finished; WebDownloader.DownloadFile
        /// checks it in addition to the returned path.
        /// </summary>
        public bool Cancel { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Text = Priteza.Framework.FrameworkStrings.DOWNLOADING;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;


            //Ustawiamy ikonę
            try
            {
                // A failed icon lookup is swallowed so the dialog still opens with its default
                // icon.
                this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch
            {
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                this.BringToFront();
            }
            //Jeśli zamykamy okno to ustawiamy dobry styl progress bara
            else if (m_progressBar.Style == ProgressBarStyle.Marquee)
            {
                // Putting the bar back to Blocks when hidden means a reused form starts from a
                // determinate style.
                m_progressBar.Style = ProgressBarStyle.Blocks;
            }
        }

        /// <summary>
        /// Returns the full path of the downloaded file, or an empty string if setup throws or the
        /// completion event carried an error; after a user cancel the path may still be returned,
        /// so callers check Cancel.
        /// </summary>
        public string DownloadFile(Uri uri, NetworkCredential credentials = null)
        {
            string filePath = String.Empty;
            try
            {
                WebClient = new System.Net.WebClient();

                WebClient.DownloadProgressChanged += 
                    new DownloadProgressChangedEventHandler(WebClient_DownloadProgressChanged);
                WebClient.DownloadFileCompleted += 
                    new AsyncCompletedEventHandler(OnWebClient_DownloadFileCompleted);

                if (credentials != null)
                {
                    WebClient.Credentials = credentials;
                }

                string fileName = Guid.NewGuid().ToString("N").Replace("-", "");
                
                var tempDownloadFolder = Path.Combine(Get.PritezaSettings.TempPath, "Downloads");

                var extension = Path.GetExtension(uri.LocalPath);
                // The raw extension is cleaned first; if that leaves nothing, the whole local path
                // is cleaned and the extension is taken from that result.
                extension = IOUtils.RemoveProhibitedChars(extension);
                if (String.IsNullOrEmpty(extension))
                {
                    extension = Path.GetExtension(IOUtils.RemoveProhibitedChars(uri.LocalPath));                    
                }

                if (!System.IO.Directory.Exists(tempDownloadFolder))
                {
                    System.IO.Directory.CreateDirectory(tempDownloadFolder);
                }
                
                filePath = tempDownloadFolder + "\\" + fileName + extension;

                // Reset before starting, so that state left from an earlier call on the same form
                // cannot stop OnClosing from cancelling or make this call report an old error.
                DownloadFileCompleted = false;
                Cancel = false;
                DownloadError = null;

                // Returns at once; ShowDialog then runs a modal loop until DownloadCompleted or
                // the user closes the form.
                WebClient.DownloadFileAsync(uri, filePath);
                m_progressBar.Style = ProgressBarStyle.Marquee;
                ShowDialog();
                if (DownloadError != null)
                {
                    filePath = string.Empty;
                }
            }
            catch (Exception ex)
            {
                Close();
                return string.Empty;
            }
            finally
            {
                // Each call creates its own WebClient, so it is disposed on every path, including
                // cancel and failure.
                if (WebClient != null)
                {
                    WebClient.Dispose();
                }
            }
            return filePath;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an unfinished download counts as a cancel; a close started by DownloadCompleted
            // has already set the flag.
            if (!DownloadFileCompleted)
            {
                Cancel = true;
                WebClient.CancelAsync();
            }
        }

        private Boolean DownloadFileCompleted { get; set; }

        private Exception DownloadError { get; set; }

        public void OnWebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Error is null on success; it is stored before closing so DownloadFile can read it
            // after ShowDialog returns.
            DownloadError = e.Error;
            DownloadCompleted();        
        }

        public void DownloadCompleted()
        {
            // Set before Close so OnClosing treats this close as normal completion rather than a
            // cancel.
            DownloadFileCompleted = true;
            if (WebClient != null)
            {
                // Removing with new delegate instances works because delegate equality compares
                // target and method.
                WebClient.DownloadProgressChanged -=
                    new DownloadProgressChangedEventHandler(WebClient_DownloadProgressChanged);

                WebClient.DownloadFileCompleted -=
                    new AsyncCompletedEventHandler(OnWebClient_DownloadFileCompleted);
            }
            Close();
        }

        private void WebClient_DownloadProgressChanged(object source, DownloadProgressChangedEventArgs e)
        {
            DownloadProgressChanged(e.ProgressPercentage);
        }

        /// <summary>
        /// Zero shows Marquee and a positive value shows Blocks with that Value. For example, 150
        /// with Maximum 100 first switches to Blocks, then goes back to Marquee and leaves Value
        /// unchanged.
        /// </summary>
        public void DownloadProgressChanged(int progressPercentage)
        {
            if (m_progressBar.Style != System.Windows.Forms.ProgressBarStyle.Blocks && 
                progressPercentage > 0)
            {
                m_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
            }
            else if (m_progressBar.Style != ProgressBarStyle.Marquee && 
                progressPercentage == 0)
                { 
                    m_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee; 
                }
            if (progressPercentage > m_progressBar.Maximum)
            {
                m_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            }
            else
            {
                m_progressBar.Value = progressPercentage;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_progressBar = new Priteza.Framework.UI.AdvancedProgressBar();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.Location = new System.Drawing.Point(9, 11);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(341, 22);
            this.m_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
            this.m_progressBar.TabIndex = 0;
            // 
            // DownloadProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 43);
            this.Controls.Add(this.m_progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DownloadProgressForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Download";
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private Priteza.Framework.UI.AdvancedProgressBar m_progressBar;
    }
}
