/*
 * Exports the current scene to a file while a modal progress bar is shown. The caller opens it
 * with ShowDialog(owner, path), which stores the target path; OnShown then calls StartProcess,
 * which runs the export on a thread-pool task and sends every UI change (bar style and value,
 * warning box, hiding) back through BeginInvoke. A CancellationTokenSource made for each run is
 * cancelled from OnClosing when the user confirms. The export call never receives the token, so a
 * cancel only suppresses the error, progress and hide steps that follow it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Document;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.Export
{
    /// <summary>
    /// Scene export progress dialog
    /// </summary>
    public class ExportProgressDialog : PritezaDialog
    {
        /// <summary>
        /// The running export task. StartProcess and OnClosing check it to tell whether an export
        /// is still in progress.
        /// </summary>
        private Task m_uploadProcessTask;
        /// <summary>
        /// Replaced on every StartProcess, so OnClosing always cancels the current run.
        /// </summary>
        private CancellationTokenSource m_cancellation;
        /// <summary>
        /// Set by ShowDialog(owner, path) and read on the background task.
        /// </summary>
        private string m_pathToFile;
        private System.ComponentModel.IContainer components = null;
        internal Framework.UI.AdvancedProgressBar m_progressBar;

        /// <summary>
        /// Default .ctor
        /// </summary>
        public ExportProgressDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised when dialog is loaded
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Icon = SkinManager.GetIconById("MainApp.ico", 32);
            m_progressBar.ProgressBarColor = Framework.Skin.ColorSchema.ActiveControlColor;
        }

        /// <summary>
        /// Shows an export progress dialog form
        /// </summary>
        /// <param name="owner">Owner object</param>
        /// <param name="pathToFile">Target file path</param>
        /// <returns>Dialog result</returns>
        public DialogResult ShowDialog(IWin32Window owner, string pathToFile)
        {
            m_progressBar.Value = 0;
            // This must be stored before ShowDialog below, because OnShown starts the export that
            // reads it.
            m_pathToFile = pathToFile;

            return ShowDialog(owner);
        }

        private void StartProcess()
        {
            // If an earlier export is still running, this waits up to 5 seconds for it. After the
            // timeout the new run starts anyway.
            if (m_uploadProcessTask != null && m_uploadProcessTask.Status == TaskStatus.Running)
            {
                m_uploadProcessTask.Wait(new TimeSpan(0, 0, 0, 5));
            }

            Text = " " + Strings.PREPARE_SCENE_FOR_PRITEZA_VIMOTION + " ...";
            m_cancellation = new CancellationTokenSource();
            var token = m_cancellation.Token;
            m_uploadProcessTask = Task.Run(() =>
            {
                // A cancel requested during this 100 ms pause skips the export entirely.
                Thread.Sleep(100);
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // 0 switches the bar to marquee. Nothing updates it again until the finish.
                SetProgressValue(0);

                try
                {
                    // Runs the named export operation with the target path and false for its
                    // second argument. The task blocks here until the call returns.
                    OperationManager.Execute("void Irrlicht3DView::ExportSceneToFile(string filename, bool useDracoCompression)", new object[] { m_pathToFile, false });
                }
                catch (Exception e)
                {
                    // Errors are shown only when the user has not cancelled. After a cancel the
                    // dialog is closing, so no warning appears.
                    if (!token.IsCancellationRequested)
                    {
                        ExportError(e.Message);
                    }
                }
                finally
                {
                    // Runs after both success and failure: the bar is filled and held for 100 ms,
                    // then the dialog hides. A cancel skips both steps.
                    if (!token.IsCancellationRequested)
                    {
                        SetProgressValue(100);
                        Thread.Sleep(100);
                    }
                    if (!token.IsCancellationRequested)
                    {
                        OnExportFinished();
                    }
                }
            });
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            StartProcess();
        }

        private void OnExportFinished()
        {
            // This is called from the background task, so the hide is queued onto the UI thread.
            BeginInvoke(new Action(() =>
              {
                  Hide();
              })
              );
        }

        private void SetMaximumValue(int value)
        {
            var m_value = value;
            m_progressBar.BeginInvoke(new Action(() =>
            {
                m_progressBar.Maximum = m_value;
            }));
        }

        /// <summary>
        /// Values of 0 or below switch to marquee and leave Value untouched. Positive values switch
        /// to blocks once and set Value; for example, 100 gives a block bar at 100.
        /// </summary>
        private void SetProgressValue(int value)
        {
            var m_value = value;
            m_progressBar.BeginInvoke(new Action(() =>
            {
                if (m_value <= 0)
                {
                    m_progressBar.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    if (m_progressBar.Style != ProgressBarStyle.Blocks)
                    {
                        m_progressBar.Style = ProgressBarStyle.Blocks;
                    }

                    m_progressBar.Value = m_value;
                }
            }));
        }

        private void ExportError(string message)
        {
            BeginInvoke(new Action(() =>
            {
                // The warning box is owned by this dialog.
                PritezaMessageBox.Show(this, message, PritezaMessageBoxTypes.Warning);
            }));
        }

        private void OnError(Exception e)
        {
            Hide();
        }

        private void ExportError(Exception e)
        {
            // Reports the exception under a fixed source tag, then hides the dialog on the UI
            // thread through OnError.
            Framework.Diagnostics.ErrorManager.Report("OnlineFilesUploadingDialog", e);

            BeginInvoke(new Action(() =>
            {
                OnError(e);
            }));
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // While the export task runs, closing asks the user first. Yes cancels the token and
            // lets the close go on; No sets e.Cancel and keeps the dialog open. With no running
            // task the close proceeds without asking.
            if (m_uploadProcessTask != null && m_uploadProcessTask.Status == TaskStatus.Running)
            {
                DialogResult questionResult = PritezaMessageBox.Show(this, Strings.DO_YOU_WANT_CANCEL_OPERATION, PritezaMessageBoxTypes.YesNo);

                if (questionResult == DialogResult.Yes)
                {
                    m_cancellation?.Cancel();
                    base.OnClosing(e);
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                base.OnClosing(e);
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

        /// <summary>
        /// The bar is anchored to the bottom, left and right, so it stretches with the form width.
        /// The title set here is replaced when the export starts.
        /// </summary>
        private void InitializeComponent() 
        {
            this.m_progressBar = new Framework.UI.AdvancedProgressBar();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBar.Location = new System.Drawing.Point(8, 12);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(366, 21);
            this.m_progressBar.Step = 1;
            this.m_progressBar.TabIndex = 0;
            // 
            // UploadingItemProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 48);
            this.Controls.Add(this.m_progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UploadingItemProgressDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Uploading";
            this.ResumeLayout(false);

        }
    }
}
