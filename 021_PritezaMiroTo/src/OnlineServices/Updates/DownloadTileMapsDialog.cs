/*
 * Downloads tile maps for every tile in a collection on a background task while the dialog shows a
 * progress bar. The first paint starts StartUpdateProcces, which runs RunUpdateProccess on a Task
 * and pumps UI messages until the task ends or the token source is cancelled. DoDownload hands
 * each tile and the shared token source to TileMapsDownloader and pushes progress back to the UI
 * thread through Invoke-based helpers. A caught exception is kept in OccurException and shown
 * afterwards, where Retry starts a fresh task. OnClosing always sets e.Cancel, so the dialog is
 * hidden and reused rather than destroyed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

using Priteza.Framework.Skin;
using Priteza.Framework;
using System.ComponentModel;
using Priteza.Framework.UI;
using Priteza.MiroTo.OnlineServices.Updates.TileUpdate;
using Priteza.Datamodel.Tiles;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    public class DownloadTileMapsDialog : Form
    {
        #region Fields

        /// <summary>
        /// Task running RunUpdateProccess; replaced by each start and each Retry.
        /// </summary>
        private Task m_threadRunUpdateProccess;

		/// <summary>
		/// Passed both to the Task and to the downloader; recreated on Retry and cancelled by
		/// OnClosing when the user closes the dialog.
		/// </summary>
		private CancellationTokenSource m_cts;

        #endregion

        #region Presentation Properties & Methods

        private System.ComponentModel.IContainer components;
        private AdvancedProgressBar m_progressBar;
        #endregion

        #region Instance Constructors

        public DownloadTileMapsDialog()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// Written by RunUpdateProccess on the worker thread and read by StartUpdateProcces only
        /// after the task has completed.
        /// </summary>
        private Exception OccurException
        {
            get;
            set;
        }

        /// <summary>
        /// Reset to null before each run and shown as an information box when non-empty.
        /// </summary>
        private string InfoMessage
        {
            get;
            set;
        }

        /// <summary>
        /// True when StartUpdateProcces hides the form itself, so OnClosing does not treat that as
        /// a user cancel.
        /// </summary>
        private bool CloseFormInternal
        {
            get;
            set;
        }

        /// <summary>
        /// When set and the download is not completed, OnClosing calls CancelAsync on it and
        /// swallows any exception.
        /// </summary>
        private WebClient WebClient
        {
            get;
            set;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Reset to false on load; set true by OnClosing while DownloadFileCompleted is false.
        /// </summary>
        public bool Cancel
        {
            get;
            private set;
        }

        private bool DownloadFileCompleted
        {
            get;
            set;
        }

        /// <summary>
        /// Must run before the dialog is painted, since the first paint starts downloading Tiles.
        /// </summary>
        public void Init(TileCollection tiles)
        {
            this.Tiles = tiles;
            this.Text = FrameworkStrings.DOWNLOADING_TILE_MAPS;
            this.m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
          
        }

        public TileCollection Tiles
        {
            get;set;
        }
        #endregion

        #region Private Methods

        private void StartUpdateProcces()
        {
            try
            {
                this.DialogResult = DialogResult.None;
                this.m_progressBar.Value = 0;
                this.m_progressBar.Style = ProgressBarStyle.Marquee;
                this.m_progressBar.Visible = true;
                this.m_progressBar.Update();
                this.OccurException = null;
                this.InfoMessage = null;
                this.m_cts = new CancellationTokenSource();
                this.m_threadRunUpdateProccess = new Task(new Action(this.RunUpdateProccess), this.m_cts.Token);
                this.m_threadRunUpdateProccess.Start();
                // Repeats only when the user picks Retry after an error; every other path leaves
                // with break or return.
                while (true)
                {
                    while (!this.m_threadRunUpdateProccess.IsCompleted)
                    {
                        // Keeps the dialog responsive and lets a user close reach OnClosing, whose
                        // token cancel ends this wait without waiting for the task.
                        Application.DoEvents();
                        if(this.m_cts.IsCancellationRequested)
                            break;
                    }

                    //	Operation canceled by user
                    if (this.m_cts.IsCancellationRequested)
                        return;

                    // Any result other than Retry ends the run with the error only shown.
                    if (this.OccurException != null)
                    {
                        string message = string.Empty;
                        if (OccurException != null)
                            message = NetworkHelper.GetErrorMessage(OccurException);
                        DialogResult result = PritezaMessageBox.Show(this, message, PritezaMessageBoxTypes.Error, false, false, null);
                        if (result == DialogResult.Retry)
                        {
                            OccurException = null;
                            // A new source is needed because the previous token may already be
                            // cancelled.
                            this.m_cts = new CancellationTokenSource();
                            this.m_threadRunUpdateProccess = new Task(new Action(this.RunUpdateProccess), this.m_cts.Token);
                            this.m_threadRunUpdateProccess.Start();
                            continue;
                        }
                        break;
                    }

                    if (!string.IsNullOrEmpty(this.InfoMessage))
                    {
                        DialogResult result = PritezaMessageBox.Show(this, this.InfoMessage, PritezaMessageBoxTypes.Information, false, false, null);
                    }
                    break;
                }
            }
            finally
            {
                // Setting complete back to true lets a later paint, such as when the dialog is
                // shown again, start a new run.
                this.CloseFormInternal = true;
                this.Hide();
                this.complete = true;
            }
        }
        #endregion

        #region Event Handling

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Cancel = false;
            try
            {
                this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Set false while a run is active so that paints during the DoEvents loop do not start a
        /// second run.
        /// </summary>
        bool complete = true;
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.complete && !this.DesignMode)
            {
                this.CloseFormInternal = false;
                this.complete = false;
                this.m_progressBar.Refresh();
                this.StartUpdateProcces();
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// A user close cancels the token and sets DialogResult.Cancel; an internal close just
        /// passes through.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!this.DownloadFileCompleted)
            {
                this.Cancel = true;
                if (this.WebClient != null)
                {
                    try
                    {
                        this.WebClient.CancelAsync();
                    }
                    catch { }
                }
            }

            if (!this.CloseFormInternal)
            {
                this.m_cts.Cancel();
                this.Hide();
                this.DialogResult = DialogResult.Cancel;
                this.complete = true;
            }
            // Always cancelled, so the form is hidden instead of destroyed and the caller can
            // still read DialogResult.
            e.Cancel = true;
            base.OnClosing(e);
        }
        #endregion

        /// <summary>
        /// Runs on the task's thread, so any exception is stored rather than thrown to the UI.
        /// </summary>
        public void RunUpdateProccess()
        {      
            this.OccurException = null;
            try
            {
                this.DoDownload(this.Tiles);
            }
            catch (Exception ex)
            {
                this.OccurException = ex;
            }
        }

        #region Private Methods

        private void DoDownload(TileCollection tiles)
        {
           
            this.ChangeProgressBarStyle(ProgressBarStyle.Marquee);
           
            int i = 0;
            foreach (Priteza.Datamodel.Tiles.Tile tile in tiles)
            {
                // The shared token source lets a user close reach the downloader.
                Priteza.MiroTo.OnlineServices.Updates.TileUpdate.TileMapsDownloader.Instance.DownloadMaps(tile,this.m_cts);
                i++;
                // Integer percentage: with 4 tiles, after the third, 100*3/4 = 75. For an empty
                // collection the loop body never runs, so nothing is divided by zero.
                this.ProgressBarValue(100 * i / tiles.Count);
            }                
           

        }

        /// <summary>
        /// Re-invokes itself on the UI thread when called from the worker, then switches the bar
        /// from Marquee to Blocks so the value is shown.
        /// </summary>
        private void ProgressBarValue(int value)
        {
            if (this.m_progressBar.InvokeRequired)
            {
                SetProgressBarValueDelegate d = new SetProgressBarValueDelegate(ProgressBarValue);
                this.m_progressBar.Invoke(d, new object[] { value });
            }
            else
            {
                if (this.m_progressBar.Style != ProgressBarStyle.Blocks)
                    this.m_progressBar.Style = ProgressBarStyle.Blocks;
                this.m_progressBar.Value = value;
            }
        }

        /// <summary>
        /// Same UI-thread marshalling as ProgressBarValue, for the bar's style.
        /// </summary>
        private void ChangeProgressBarStyle(ProgressBarStyle style)
        {
            if (this.m_progressBar.InvokeRequired)
            {
                SetProgressBarStyleDelegate d = new SetProgressBarStyleDelegate(ChangeProgressBarStyle);
                this.m_progressBar.Invoke(d, new object[] { style });
            }
            else
                this.m_progressBar.Style = style;
        }

        /// <summary>
        /// Marshals a title change onto the form's own thread.
        /// </summary>
        private void ChangeDialogText(string text)
        {
            if (this.InvokeRequired)
            {
                SetDialogTextDelegate d = new SetDialogTextDelegate(ChangeDialogText);
                this.Invoke(d, new object[] { text });
            }
            else
                this.Text = text;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out a single progress bar in a fixed, centred dialog; Init replaces the title set
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_progressBar = new Priteza.Framework.UI.AdvancedProgressBar();
            this.SuspendLayout();

            this.m_progressBar.Location = new System.Drawing.Point(12, 11);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(394, 23);
            this.m_progressBar.Style = ProgressBarStyle.Marquee;
            this.m_progressBar.TabIndex = 4;
 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 46);
            this.Controls.Add(this.m_progressBar);
 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadTileMapsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Online Activation";
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Delegate types that let the helpers above call themselves again through Invoke.
        /// </summary>
        private delegate void SetDialogTextDelegate(string text);
        private delegate void SetProgressBarStyleDelegate(ProgressBarStyle style);
        private delegate void SetProgressBarValueDelegate(int value);
        #endregion
    }
}
