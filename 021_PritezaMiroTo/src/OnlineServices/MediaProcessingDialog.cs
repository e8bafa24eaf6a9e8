/*
 * A modal progress dialog that runs the "Output::SaveToPdf" operation for a given PDF path and
 * configuration file. Callers use the three-argument ShowDialog, which resets state, stores both
 * paths and shows the form. OnShown then colors the progress bar and calls OnWork. OnWork waits
 * briefly on a pool task, then posts the operation back to the UI thread with BeginInvoke, passing
 * a progress handler built on the bar. When Execute returns, the dialog sets DialogResult.OK,
 * hides itself and clears the paths. Closing the form sets the shared upload-cancel flag.
 */
using Priteza.Framework.UI;
using System.ComponentModel;
using System;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using System.Threading.Tasks;
using System.Threading;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.Skin;

namespace Priteza.MiroTo.OnlineServices
{
    public class MediaProcessingDialog : PritezaDialog
    {
        /// <summary>
        /// Holds the most recent work task so a later OnWork can wait on it if it is still running.
        /// </summary>
        private Task m_workThread;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        internal AdvancedProgressBar m_progressBar;

        
        public MediaProcessingDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set only by the three-argument ShowDialog and cleared again once the operation finishes.
        /// </summary>
        string PdfFilePath { get; set; }
        string ConfigurationFilePath { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico",32);
        }


        /// <summary>
        /// ResetState clears both paths, so the paths must be assigned after it and before ShowDialog
        /// starts the work in OnShown.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, string filename,string configurationFilePath)
        {
            ResetState();
            PdfFilePath = filename;
            ConfigurationFilePath = configurationFilePath;
            return this.ShowDialog(owner);
        }

        private void ResetState()
        {
            this.DialogResult = DialogResult.No;
            ConfigurationFilePath = string.Empty;
            PdfFilePath = string.Empty;
        }

        private void OnWork()
        {
            // Waits up to 5 seconds for a still-running earlier task. The result is ignored, so
            // the new run starts even after a timeout.
            if (m_workThread != null &&
                m_workThread.Status == TaskStatus.Running)
            {
                bool bSuccess = m_workThread.Wait(new TimeSpan(0, 0, 0, 5));
            }
            // A value of 0 takes the else branch in SetProgressBarValue and puts the bar into
            // Marquee style.
            SetProgressBarValue(0);
            m_workThread = Task.Run(() =>
            {
                Thread.Sleep(200);

                // BeginInvoke runs the whole operation on the UI thread, where the progress
                // handler can touch the bar directly. The pool task finishes as soon as it has
                // posted this.
                this.BeginInvoke(new Action(() =>
                {
                    ProgressHandler progress = new ProgressHandler(m_progressBar, null, 1);
                    this.Text = "Generate pdf file.";
                    OperationManager.Execute("void Output::SaveToPdf(string, string)", PdfFilePath, ConfigurationFilePath, progress);

                    // Setting DialogResult and hiding the form ends the modal ShowDialog call with
                    // OK.
                    this.DialogResult = DialogResult.OK;
                    this.Hide();

                    // Clearing the paths here means reusing the dialog requires the three-argument
                    // ShowDialog, which sets them again.
                    ConfigurationFilePath = string.Empty;
                    PdfFilePath = string.Empty;

                }));
            });
       }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
            OnWork();
        }

        void SetProgressBarValue(int value)
        {
            if (m_progressBar != null)
            {
                this.m_progressBar.Invoke(new Action(() =>
                {
                    // The value only chooses the branch and never sets the position. With Maximum
                    // 100, a value of 5 switches to Blocks and advances one Step. A value of 0, a
                    // negative value, or one at or above Maximum gives Marquee.
                    if (value > 0 &&
                        m_progressBar.Maximum > value)
                    {
                        if (m_progressBar.Style != ProgressBarStyle.Blocks)
                            m_progressBar.Style = ProgressBarStyle.Blocks;
                        m_progressBar.PerformStep();
                    }
                    else
                    {
                        m_progressBar.Style = ProgressBarStyle.Marquee;
                    }
                }));
            }

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Sets a static cancel flag on UploadPriteza360ServiceUtils whenever this form closes,
            // for whatever code checks that flag.
            UploadPriteza360ServiceUtils.CancelUpload = true;
            base.OnClosing(e);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBar.Location = new System.Drawing.Point(15, 29);
            this.m_progressBar.Margin = new System.Windows.Forms.Padding(6);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(748, 40);
            this.m_progressBar.Step = 1;
            this.m_progressBar.TabIndex = 1;
            // 
            // MediaProcessingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(778, 102);
            this.Controls.Add(this.m_progressBar);
            this.Name = "MediaProcessingDialog";
            this.Text = "MediaProcessingDialog";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
