/*
 * Shows a small wait box with a marquee bar that the user cannot close; it closes itself once both
 * waits have finished. OnLoad sets the message and starts a background thread. That thread calls
 * SingleInstanceVerifier.WaitWhileFinished first for the product name and then for the server
 * name, switching the message in between. It then sets m_enableClose and closes the form on the UI
 * thread.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Priteza.CommonInternet;
using Priteza.Framework.Util;
using Priteza.Framework;

namespace Priteza.InternetUpdate
{
    public class WaitingDialog : Form
    {
        private delegate void SimpleDelegate();

        /// <summary>
        /// Only the waiting thread sets this; while it is false, OnClosing cancels every close
        /// request, including closes started in code.
        /// </summary>
        bool m_enableClose = false;
        
        System.Threading.Thread m_waitingThread;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar m_progressBar;
        private System.Windows.Forms.Label m_labelWaiting;

        public WaitingDialog()
        {
            InitializeComponent();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !m_enableClose;
            base.OnClosing(e);
        }

        /// <summary>
        /// Uses the "InstallerIsWaiting" resource as a format string with {0} for the quoted
        /// product name, and falls back to built-in English text when the resource is missing.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string InstallerIsWaiting = Priteza.CommonInternet.IUResourceManager.Instance.GetString("InstallerIsWaiting");
            if (InstallerIsWaiting == null)
                InstallerIsWaiting = "The installer is waiting till {0} is closed.";

            string pritezaName = "\"" + ProductVersionInfo.ProductName + "\"";
            InstallerIsWaiting = string.Format(InstallerIsWaiting, pritezaName);
            m_labelWaiting.Text = InstallerIsWaiting;

            m_waitingThread = new System.Threading.Thread(this.StartWaitingThread);
            // As a background thread, it does not keep the process alive if the process exits
            // while it is still waiting.
            m_waitingThread.IsBackground = true;
            m_waitingThread.Start();
        }

        private void StartWaitingThread()
        {
            try
            {
                SingleInstanceVerifier.WaitWhileFinished(ProductVersionInfo.ProductName);
                ShowMessageToCloseServer();
                SingleInstanceVerifier.WaitWhileFinished("Priteza Server");
            }
            catch (Exception) { }

            // Any exception during the waits is ignored, so the dialog still becomes closable and
            // closes.
            m_enableClose = true;
            CloseEx();
        }

        private void ShowMessageToCloseServer()
        {
            // Called from the waiting thread, so it runs itself again on the UI thread through a
            // blocking Invoke before it touches the label.
            if (this.InvokeRequired)
            {
                SimpleDelegate dlg = new SimpleDelegate(ShowMessageToCloseServer);
                this.Invoke(dlg);
                return;
            }

            string InstallerIsWaiting = Priteza.CommonInternet.IUResourceManager.Instance.GetString("InstallerIsWaiting");
            if (InstallerIsWaiting == null)
                InstallerIsWaiting = "The installer is waiting till {0} is closed.";

            string pritezaServer = "\"Priteza Server\"";
            InstallerIsWaiting = String.Format(InstallerIsWaiting, pritezaServer);
            m_labelWaiting.Text = InstallerIsWaiting;
        }

        /// <summary>
        /// Uses the same UI-thread marshalling; m_enableClose must already be true, or OnClosing
        /// cancels this close.
        /// </summary>
        private void CloseEx()
        {
            if (this.InvokeRequired)
            {
                SimpleDelegate dlg = new SimpleDelegate(CloseEx);
                this.Invoke(dlg);
                return;
            }

            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_labelWaiting = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBar.Location = new System.Drawing.Point(8, 36);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(378, 20);
            this.m_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.m_progressBar.TabIndex = 0;
            // 
            // m_labelWaiting
            // 
            this.m_labelWaiting.Location = new System.Drawing.Point(8, 3);
            this.m_labelWaiting.Name = "m_labelWaiting";
            this.m_labelWaiting.Size = new System.Drawing.Size(378, 26);
            this.m_labelWaiting.TabIndex = 1;
            this.m_labelWaiting.Text = "Please wait...";
            this.m_labelWaiting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitingDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(394, 64);
            this.ControlBox = false;
            this.Controls.Add(this.m_labelWaiting);
            this.Controls.Add(this.m_progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitingDialog";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
