/*
 * Exports the caller's MediaFiles as documents to the request linked to the current project. On
 * each show, the request links and the hint are switched by whether the project has a
 * SharedProcessId. The upload button runs a chain of checks (room, project name, request id,
 * planning id), then an authorization dialog, and then starts a background task that drives
 * UploadDalvazaService. That service's events come back on the worker thread, so every handler
 * marshals its UI changes through BeginInvoke. A cancellation token source per upload is shared
 * between the task and the cancel button, and the link labels open request pages in the default
 * browser.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

#endregion

namespace Priteza.MiroTo.BriraLixsCenter
{
    public class DirectUploadingToBriraLixCenterForm : Form
    {
        #region Member

        /// <summary>
        /// The most recent background upload, or null before the first one; it is checked so that a
        /// new upload first stops a running one.
        /// </summary>
        Task m_loadingTask;
        System.Threading.CancellationToken m_cancellationToken;
        /// <summary>
        /// A new source is created for every upload, and the cancel button cancels whichever one is
        /// current.
        /// </summary>
        System.Threading.CancellationTokenSource m_cancellationTokenSource;

        private IContainer components;
        private LinkLabel m_linkLabelAnfrage_Suchen_Anzeigen;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonUploadData;
        private ProgressBar m_progressBar;
        private Label m_labelDescription;
        private Label m_labelProjectIsNotAssinedInfo;
        private LinkLabel m_linkLabelAnfrageErstellen;

        #endregion

        #region Properties

        /// <summary>
        /// Must be set by the caller before the upload button is clicked; it is passed unchanged to
        /// the upload service.
        /// </summary>
        public List<string> MediaFiles { get; set; }

        #endregion

        #region Konstruktoren

        public DirectUploadingToBriraLixCenterForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Überschriebene Funktionen

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Refreshed on every show, so the links reflect a request linked while the form was
            // hidden.
            RefreshAnfrageIdInControls();
            var foreColor = Color.FromArgb(232, 100, 30);
            m_linkLabelAnfrage_Suchen_Anzeigen.LinkColor = foreColor;
            m_linkLabelAnfrageErstellen.LinkColor = foreColor;
            m_buttonUploadData.ForeColor = foreColor;
            m_buttonUploadData.Enabled = true;
            // The bar stays hidden until an upload actually starts.
            m_progressBar.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Funktionen

        /// <summary>
        /// A null or empty SharedProcessId, including a missing BriraLixsCenterInfo, counts
        /// as "no request linked". In that case the link offers search, and the create link and
        /// hint are shown. Otherwise the link shows the request details.
        /// </summary>
        public void RefreshAnfrageIdInControls()
        {
            if (string.IsNullOrEmpty(DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId))
            {
                m_linkLabelAnfrage_Suchen_Anzeigen.Text = "Anfrage suchen";
            }
            else
            {
                m_linkLabelAnfrage_Suchen_Anzeigen.Text = "Anfrage anzeigen";
            }
            m_linkLabelAnfrageErstellen.Visible = string.IsNullOrEmpty(DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId);
            // The hint label mirrors the create link, so both appear or vanish together.
            m_labelProjectIsNotAssinedInfo.Visible = m_linkLabelAnfrageErstellen.Visible;
        }

        /// <summary>
        /// Each failed check shows a message, or asks for a project name, and returns before the
        /// button is disabled or any task starts, so the user must click again after fixing the
        /// cause.
        /// </summary>
        void UploadMedia(List<string> mediaFiles)
        {
            if (CurRoom == null)
            {
                PritezaMessageBox.Show(ControlsStrings.YOUR_PROJECT_IS_EMPTY, PritezaMessageBoxTypes.Info);
                return;
            }
            // The comparison ignores case, so "untitled" and "UNTITLED" also trigger the naming
            // prompt.
            if (Get.Document.FileName.Equals("Untitled", StringComparison.OrdinalIgnoreCase))
            {
                MainPritezaOperations.AskUserToNameUntitledProjectIfNeeded(this);
                return;
            }
            else if (string.IsNullOrEmpty(DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId))
            {
                PritezaMessageBox.Show(this, "Mit diesem Projekt ist aktuell keine Anfrage zugewiesen. Bitte verknüpfen Sie eine neue oder bestehende Anfrage über das Beratungscenter.", PritezaMessageBoxTypes.Info);
                return;
            }
            //exportierbare Planungsergebnisse beim BC erforderlich?
            else if (string.IsNullOrEmpty(DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.PlanningId))
            {
                PritezaMessageBox.Show(this, "Bevor Sie die ausgewähle(n) Datei(en) ins BC exportiert werden können, müssen die Planungsergebnisse ins Beratungscenter exportiert werden.\r\nBitte exportieren Sie zunächst Ihre Planung ins BC zu Ihrer Anfrage.\r\n", PritezaMessageBoxTypes.Info);
                return;
            }

            //Task abbrechen
            if (m_loadingTask != null && m_loadingTask.Status == TaskStatus.Running)
            {
                m_cancellationTokenSource?.Cancel();
                m_loadingTask.Wait(new TimeSpan(0, 0, 0, 5));
            }
            // A fresh source keeps an earlier cancel from affecting this upload.
            m_cancellationTokenSource = new System.Threading.CancellationTokenSource();
            m_cancellationToken = m_cancellationTokenSource.Token;


            var settings = BriraLixCenterSettings.LoadBeratungCenterSettings(true);
            // The button stays disabled until the finished event re-enables it, or is re-enabled
            // right away when authorization is not confirmed.
            m_buttonUploadData.Enabled = false;
            var authorizeSSOForm = new DalvazaProcessingDialog();
            var authorizeResult = authorizeSSOForm.ShowDialogAuthorization(this, settings);
            if (authorizeResult != DialogResult.OK)
            {
                m_buttonUploadData.Enabled = true;
                return;
            }

            // The bar is reset to 0 and shown before the task starts, so old progress never
            // flashes.
            m_progressBar.Visible = true;
            m_progressBar.Value = 0;

            // The upload runs on the thread pool and returns immediately, so the dialog stays
            // responsive.
            m_loadingTask = Task.Run(async () =>
            {
                using (var uploadDalvazaService = new UploadDalvazaService(settings))
                {
                    try
                    {
                        // Handlers are attached before the await and detached in finally, so even
                        // a failed or cancelled upload leaves no subscriptions on the service the
                        // using block disposes.
                        uploadDalvazaService.UploadProcessingEvent += UploadDalvazaService_UploadProcessingEvent;
                        uploadDalvazaService.UpdateProgressBarEvent += UploadDalvazaService_ProgressInfo;
                        uploadDalvazaService.UploadFinishedEvent += UploadDalvazaService_FinishedProgressInfo;
                        // The continuation does not need the UI thread, because every UI change
                        // goes through the handlers' BeginInvoke.
                        await uploadDalvazaService.UploadingMedia(mediaFiles, this, m_cancellationToken).ConfigureAwait(false);
                    }
                    finally
                    {
                        uploadDalvazaService.UploadProcessingEvent -= UploadDalvazaService_UploadProcessingEvent;
                        uploadDalvazaService.UpdateProgressBarEvent -= UploadDalvazaService_ProgressInfo;
                        uploadDalvazaService.UploadFinishedEvent -= UploadDalvazaService_FinishedProgressInfo;
                    }
                }
            });
        } 

        private void InitializeComponent()
        {
            m_linkLabelAnfrage_Suchen_Anzeigen = new LinkLabel();
            m_buttonCancel = new AdvancedButton();
            m_buttonUploadData = new AdvancedButton();
            m_progressBar = new ProgressBar();
            m_labelDescription = new Label();
            m_labelProjectIsNotAssinedInfo = new Label();
            m_linkLabelAnfrageErstellen = new LinkLabel();
            SuspendLayout();
            // m_linkLabelAnfrage_Suchen_Anzeigen
            m_linkLabelAnfrage_Suchen_Anzeigen.AutoSize = true;
            m_linkLabelAnfrage_Suchen_Anzeigen.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_linkLabelAnfrage_Suchen_Anzeigen.LinkColor = Color.FromArgb(255, 128, 0);
            m_linkLabelAnfrage_Suchen_Anzeigen.Location = new Point(14, 91);
            m_linkLabelAnfrage_Suchen_Anzeigen.Margin = new Padding(2, 0, 2, 0);
            m_linkLabelAnfrage_Suchen_Anzeigen.Name = "m_linkLabelAnfrage_Suchen_Anzeigen";
            m_linkLabelAnfrage_Suchen_Anzeigen.Size = new Size(96, 13);
            m_linkLabelAnfrage_Suchen_Anzeigen.TabIndex = 24;
            m_linkLabelAnfrage_Suchen_Anzeigen.TabStop = true;
            m_linkLabelAnfrage_Suchen_Anzeigen.Text = "Anfrage suchen";
            m_linkLabelAnfrage_Suchen_Anzeigen.LinkClicked += new LinkLabelLinkClickedEventHandler(OnAnfrage_Suchen_Anzeigen_Click);
            // m_buttonCancel
            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = Color.Transparent;
            m_buttonCancel.BackColorGradient = Color.White;
            m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonCancel.BorderStyleLeft = BorderStyles.None;
            m_buttonCancel.BorderStyleRight = BorderStyles.None;
            m_buttonCancel.BottomColorGradient = Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.FlatStyle = FlatStyle.Popup;
            m_buttonCancel.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_buttonCancel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.Location = new Point(252, 177);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.OneLine = false;
            m_buttonCancel.Orientation = Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new Size(149, 36);
            m_buttonCancel.Style = ButtonStyles.DialogButton;
            m_buttonCancel.TabIndex = 26;
            m_buttonCancel.Text = "Abbrechen";
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;
            m_buttonCancel.Click += new EventHandler(OnButtonCancel_Click);
            // m_buttonUploadData
            m_buttonUploadData.ActiveTextColor = false;
            m_buttonUploadData.AdvancedMode = false;
            m_buttonUploadData.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonUploadData.AutoCheck = false;
            m_buttonUploadData.AutoScaleIcon = false;
            m_buttonUploadData.BackColor = Color.Transparent;
            m_buttonUploadData.BackColorGradient = Color.White;
            m_buttonUploadData.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonUploadData.BorderStyleLeft = BorderStyles.None;
            m_buttonUploadData.BorderStyleRight = BorderStyles.None;
            m_buttonUploadData.BottomColorGradient = Color.Empty;
            m_buttonUploadData.Checked = false;
            m_buttonUploadData.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonUploadData.Description = "";
            m_buttonUploadData.DisabledIcon = null;
            m_buttonUploadData.FlatStyle = FlatStyle.Popup;
            m_buttonUploadData.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_buttonUploadData.ForeColor = Color.FromArgb(255, 125, 0);
            m_buttonUploadData.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonUploadData.Icon = null;
            m_buttonUploadData.IconMouseDown = null;
            m_buttonUploadData.IconMouseOver = null;
            m_buttonUploadData.Id = null;
            m_buttonUploadData.IgnoreSkin = false;
            m_buttonUploadData.Location = new Point(415, 177);
            m_buttonUploadData.Name = "m_buttonUploadData";
            m_buttonUploadData.OneLine = false;
            m_buttonUploadData.Orientation = Orientation.Horizontal;
            m_buttonUploadData.ShowDialogIndicator = false;
            m_buttonUploadData.ShowMenuIndicator = false;
            m_buttonUploadData.ShowSettingsIndicator = false;
            m_buttonUploadData.Size = new Size(149, 36);
            m_buttonUploadData.Style = ButtonStyles.DialogButton;
            m_buttonUploadData.TabIndex = 25;
            m_buttonUploadData.Text = "Exportieren";
            m_buttonUploadData.TextAntiAlias = false;
            m_buttonUploadData.TextOffset = 0;
            m_buttonUploadData.UseOverline = false;
            m_buttonUploadData.UseRightLine = false;
            m_buttonUploadData.UseVisualStyleBackColor = false;
            m_buttonUploadData.Click += new EventHandler(OnButtonUploadData_Click);
            // m_progressBar
            m_progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_progressBar.Location = new Point(14, 152);
            m_progressBar.Margin = new Padding(2);
            m_progressBar.Name = "m_progressBar";
            m_progressBar.Size = new Size(549, 5);
            m_progressBar.TabIndex = 27;
            m_progressBar.Visible = false;
            // m_labelDescription
            m_labelDescription.Location = new Point(14, 21);
            m_labelDescription.Margin = new Padding(2, 0, 2, 0);
            m_labelDescription.Name = "label1";
            m_labelDescription.Size = new Size(560, 48);
            m_labelDescription.TabIndex = 28;
            m_labelDescription.Text = "Die ausgewählte(n) Datei(en) werden zur u.g. Anfrage als Dokumente exportiert. Bitte stellen Sie sicher, dass keine Dateien anderer Kunden oder fremder Projekte zur Anfrage exportiert werden.";
            m_labelDescription.TextAlign = ContentAlignment.MiddleLeft;
            // m_labelProjectIsNotAssinedInfo
            m_labelProjectIsNotAssinedInfo.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_labelProjectIsNotAssinedInfo.Location = new Point(310, 69);
            m_labelProjectIsNotAssinedInfo.Margin = new Padding(2, 0, 2, 0);
            m_labelProjectIsNotAssinedInfo.Name = "m_labelProjectIsNotAssinedInfo";
            m_labelProjectIsNotAssinedInfo.Size = new Size(248, 59);
            m_labelProjectIsNotAssinedInfo.TabIndex = 30;
            m_labelProjectIsNotAssinedInfo.Text = "Diesem Projekt ist aktuell keine Anfrage zugewiesen. Bitte verknüpfen Sie eine neue oder bestehende Anfrage über das Beratungscenter.";
            m_labelProjectIsNotAssinedInfo.TextAlign = ContentAlignment.MiddleLeft;
            m_labelProjectIsNotAssinedInfo.Visible = false;
            // m_linkLabelAnfrageErstellen
            m_linkLabelAnfrageErstellen.AutoSize = true;
            m_linkLabelAnfrageErstellen.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_linkLabelAnfrageErstellen.LinkColor = Color.Gray;
            m_linkLabelAnfrageErstellen.Location = new Point(146, 91);
            m_linkLabelAnfrageErstellen.Margin = new Padding(2, 0, 2, 0);
            m_linkLabelAnfrageErstellen.Name = "m_linkLabelAnfrageErstellen";
            m_linkLabelAnfrageErstellen.Size = new Size(103, 13);
            m_linkLabelAnfrageErstellen.TabIndex = 29;
            m_linkLabelAnfrageErstellen.TabStop = true;
            m_linkLabelAnfrageErstellen.Text = "Anfrage erstellen";
            m_linkLabelAnfrageErstellen.Visible = false;
            m_linkLabelAnfrageErstellen.Click += new EventHandler(OnButtonAnfrage_Erstellen_Click);
            // DirectUploadingToBriraLixCenterForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(585, 236);
            Controls.Add(m_labelProjectIsNotAssinedInfo);
            Controls.Add(m_linkLabelAnfrageErstellen);
            Controls.Add(m_labelDescription);
            Controls.Add(m_progressBar);
            Controls.Add(m_buttonCancel);
            Controls.Add(m_buttonUploadData);
            Controls.Add(m_linkLabelAnfrage_Suchen_Anzeigen);
            Margin = new Padding(1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DirectUploadingToBriraLixCenterForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Medien ins Beratungscenter exportieren";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Events

        private void UploadDalvazaService_UploadProcessingEvent(object sender, EventArgs e)
        {

            // Marquee shows activity while the service reports processing without a percentage.
            m_progressBar.BeginInvoke((Action)(() =>
            {
                m_progressBar.Style = ProgressBarStyle.Marquee;
            }));
        }

        private void UploadDalvazaService_FinishedProgressInfo(object sender, EventArgs e)
        {
            // Runs on any ending the service reports; it restores the button and hides the bar
            // without telling success from failure.
            this.BeginInvoke((Action)(() =>
            {
                m_buttonUploadData.Enabled = true;
                m_progressBar.Visible = false;
            }));
        }

        private void UploadDalvazaService_ProgressInfo(object sender, int e)
        {
            m_progressBar.BeginInvoke((Action)(() =>
            {
                // Values outside Minimum..Maximum (0..100 here by default) are ignored, because
                // setting Value out of range throws; for example, 150 leaves the bar unchanged,
                // while 40 switches back to Blocks and shows 40.
                if (e >= m_progressBar.Minimum && e <= m_progressBar.Maximum)
                {
                    m_progressBar.Style = ProgressBarStyle.Blocks;
                    m_progressBar.Value = e;
                }
            }));
        }

        private void OnButtonUploadData_Click(object sender, EventArgs e)
        {
            UploadMedia(this.MediaFiles);
        }

        private void OnButtonCancel_Click(object sender, EventArgs e)
        {
            // Before any upload the source is null and nothing is cancelled; otherwise the running
            // upload gets a cancellation request, and the form hides without waiting for it to
            // end.
            m_cancellationTokenSource?.Cancel();
            this.Hide();
        }

        private void OnButtonAnfrage_Erstellen_Click(object sender, EventArgs e)
        {
            try
            {
                var settings = BriraLixCenterSettings.LoadBeratungCenterSettings(false);
                // The create URL from the settings opens in the default handler, and any failure,
                // such as a missing URL, is shown as an error message.
                var sInfo = new ProcessStartInfo(settings.BC_Anfrage_Erstellen_Url);
                Process.Start(sInfo);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error, false);
            }
        }

        private void OnAnfrage_Suchen_Anzeigen_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                var settings = BriraLixCenterSettings.LoadBeratungCenterSettings(false);


                // With no request linked, the search URL opens; otherwise the details URL gets the
                // id appended, with a slash added only if it is missing, so "base" and "base/"
                // both become "base/id".
                var url = settings.BC_Anfrage_Suchen_Url;
                if (!string.IsNullOrEmpty(DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId))
                {
                    url = settings.BC_Anfrage_Details_Url;
                    if (url.EndsWith("/"))
                    {
                        url += DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId;
                    }
                    else
                    {
                        url += "/" + DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId;
                    }
                }

                var sInfo = new ProcessStartInfo(url);
                Process.Start(sInfo);
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(this, ex.Message, PritezaMessageBoxTypes.Error, false);
            }
        }
        #endregion
    }
}
