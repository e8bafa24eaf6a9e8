/*
 * Shows a progress bar while a project or a file is uploaded on a background Task by an
 * UploadPriteza360ServiceUtils instance. A ShowDialog overload prepares the upload item, OnShown
 * calls Upload, and the service's events return through handlers that marshal to the UI thread
 * before they touch the bar or show a message. The static CancelUpload flag is shared state:
 * Upload clears it before starting, while errors and closing set it. When the upload finishes, its
 * Url goes into PublishItemID and the dialog hides; after an error the bar is reset and the dialog
 * hides too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Thumbnails;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Skin;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;
using Priteza.Web.Services.Model;
using Priteza.Framework.Panorama;
using Priteza.Framework.Panorama.Rendering;

namespace Priteza.MiroTo.OnlineServices
{
    public partial class UploadingItemProgressDialog : PritezaDialog
    {
        #region Variables

        /// <summary>
        /// Built by a ShowDialog overload, completed by Upload, then read by the background task.
        /// </summary>
        UploadPriteza360Item m_uploadingItem;
        /// <summary>
        /// Set only by the file overload; when not null, a panorama is rendered from this viewpoint
        /// before the upload.
        /// </summary>
        Viewpoint m_viewpoint;
        /// <summary>
        /// Last task started by Upload, checked on the next start so that a still running upload
        /// gets the cancel flag first.
        /// </summary>
        Task m_uploadingTask;
        UploadPriteza360ServiceUtils m_uploadingServiceUtils;
        Image m_previewImage;

        #endregion

        #region Constructor
        public UploadingItemProgressDialog()
        {
            InitializeComponent();

            m_uploadingServiceUtils = new UploadPriteza360ServiceUtils();
            // Events raised while the upload procedures run on the task thread arrive off the UI
            // thread, which is why every handler checks InvokeRequired.
            m_uploadingServiceUtils.UpdateProgressBarEvent += Service_UpdateProgressBarEvent;
            m_uploadingServiceUtils.SetMaxProgressBarEvent += Service_SetMaxProgressBarEvent;
            m_uploadingServiceUtils.ShowWarningMessageBoxEvent += Service_ShowWarningMessageBoxEvent;
            m_uploadingServiceUtils.ShowQuestionMessageBoxEvent += Service_ShowQuestionMessageBoxEvent;
            m_uploadingServiceUtils.UploadingErrorEvent += Service_UploadingErrorEvent;
            // UploadFinishedEvent binds to the (string, UploadingModes) overload of
            // Service_ShowQuestionMessageBoxEvent, which forwards to OnUploadFinished rather than
            // asking a question.
            m_uploadingServiceUtils.UploadFinishedEvent += Service_ShowQuestionMessageBoxEvent;
        }

        #endregion

        #region On Load
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
            m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
        }
        #endregion

        #region public ShowDialog
        public DialogResult ShowDialog(IWin32Window owner, ProjectRecord projectRecord, AlbumInfo[] userAlbums)
        {
            m_viewpoint = null;
            m_progressBar.Value = 0;
            m_uploadingItem = UploadPriteza360ServiceUtils.CreateUploadItem(projectRecord);
            // The preview is cloned before scaling, so the record's own image is not the one
            // handed to the scaler.
            Image previewImage = (Image)projectRecord.PreviewImage.Clone();
            m_previewImage = ImageUtil.ScaleToCubicImage(previewImage, 300);

            // The item name is the record name without its extension, e.g. "Kitchen.prj" gives
            // "Kitchen".
            m_uploadingItem.Name = Path.GetFileNameWithoutExtension(projectRecord.Name);

            return base.ShowDialog(owner);
        }
        public DialogResult ShowDialog(IWin32Window owner, string filePath, AlbumInfo[] userAlbums, SharedElementPrivacyTypes privacyType = SharedElementPrivacyTypes.Public, string password = null, Viewpoint viewpoint = null)
        {
            m_viewpoint = viewpoint;
            m_progressBar.Value = 0;
            m_uploadingItem = UploadPriteza360ServiceUtils.CreateUploadItem(filePath);
            m_uploadingItem.PrivacyType = privacyType;
            m_uploadingItem.Password = password;
            m_uploadingItem.Name = Path.GetFileNameWithoutExtension(filePath);
            // The item goes into the first album, so userAlbums must hold at least one entry; an
            // empty array throws IndexOutOfRangeException before the dialog appears.
            m_uploadingItem.Album = userAlbums[0];

            return base.ShowDialog(owner);
        }
        #endregion

        #region Upload on shown + private methods

        #region OnShown
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Upload starts only once the form is on screen, so the handlers have a window handle
            // to Invoke on.
            Upload();
        }
        #endregion

        #region Upload()
        void Upload()
        {
            // Cleared at each start so that a failed or cancelled run leaves an empty id instead
            // of the previous one.
            PublishItemID = string.Empty;

            m_uploadingItem.Description = string.Empty;
            m_uploadingItem.RoomType = RoomTypes.LivingRoom;
            m_uploadingItem.Company = PritezaSettings.CurrentUserSettings?.CurrentCompany;
            m_uploadingItem.Collection = string.Empty;
            m_uploadingItem.Keywords = string.Empty;
            // For customers matched by this check, AdditionalInfo carries an email, taken from the
            // document's customer info or, when that is empty, from the email dialog.
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex() == true)
            {
                string email = Document?.CustomerInfo?.EMail;
                if (string.IsNullOrEmpty(email))
                {
                    email = SystemDialogController.Instance.InputCustomerEmailDialog.Email;
                }
                m_uploadingItem.AdditionalInfo = email;
            }

            // The wait is capped at five seconds, and the flag is cleared afterwards whether or
            // not the old task has ended.
            if ((m_uploadingTask != null) && (m_uploadingTask.Status == TaskStatus.Running))
            {
                UploadPriteza360ServiceUtils.CancelUpload = true;
                m_uploadingTask.Wait(new TimeSpan(0, 0, 0, 5)); // seconds
            }

            UploadPriteza360ServiceUtils.CancelUpload = false;

            // Project model data goes through UploadingProjectModel3DProcedure, with a title
            // chosen per customer; panoramas go through the branch below.
            if (m_uploadingItem.UploadingMode == UploadingModes.ProjectModel3D)
            {
                Text = ControlsStrings.UPLOADING_PROJECT_AR_DATA_TO_PRITEZA360;

                if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() == true)
                {
                    Text = ControlsStrings.UPLOADING_PROJECT_AR_DATA_TO_BRIVALIA360;
                }
                else if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex() == true)
                {
                    Text = ControlsStrings.UPLOADING_PROJECT_AR_DATA_TO_PELVABEX360;
                }

                m_uploadingTask = Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(100);
                        m_uploadingServiceUtils.UploadingProjectModel3DProcedure(m_uploadingItem, true);
                    });
            }
            else if (m_uploadingItem.UploadingMode == UploadingModes.Panorama)
            {
                Text = ControlsStrings.UPLOADING_PANORAMA_TO_PRITEZA360;
                // A step count of 0 switches the bar to Marquee until the upload reports real
                // steps.
                Service_UpdateProgressBarEvent(0);

                m_uploadingTask = Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(200);
                    try
                    {
                    if (m_viewpoint != null)
                    {
                        Guid panoramaGuid = Guid.Empty;
                        // The Guid of an existing file is passed to the renderer, so the file
                        // rendered over it keeps the same id; without a file, Guid.Empty is
                        // passed.
                        if (File.Exists(m_uploadingItem.FilePath))
                        {
                            using (FileStream fileStream = File.OpenRead(m_uploadingItem.FilePath))
                            {
                                PanoramaFile panoFile = PanoramaFile.FromFile(fileStream);
                                panoramaGuid = new Guid(panoFile.Guid);
                                panoFile.Dispose();
                            }
                        }
                        // Invoke runs this block on the UI thread and blocks the task until it
                        // returns, so activating the viewpoint, making the 600x600 thumbnail and
                        // rendering with the bar as progress all finish before the upload starts.
                        Invoke(new Action(() =>
                        {
                            Text = ControlsStrings.GENERATE_PANORAMA;

                            Get.DocumentManager.ViewpointManager.ActivateViewpoint(m_viewpoint, Get.CurRoom);
                            m_uploadingItem.PreviewImage = ProjectThumbnailMaker.GetThumbnail3DViewSize(new Size(600, 600), m_viewpoint, true);

                            PanoramaRenderer pr = new PanoramaRenderer();
                            List<Viewpoint> vpList = new List<Viewpoint>();
                            vpList.Add(m_viewpoint);
                            var panoPath = pr.Render3DPanoramaFromViewpoints(vpList, m_uploadingItem.FilePath, RenderQuality.Preview, new ProgressHandler(m_progressBar, null, 1), true, panoramaGuid);

                            Text = ControlsStrings.UPLOADING_PANORAMA_TO_PRITEZA360;
                        }));
                    }
                    }
                    catch (Exception ex)
                    {
                        // A failure while reading or rendering is reported through the error
                        // handler, and the return skips the upload.
                        Service_UploadingErrorEvent(ex);
                        return;
                    }

                    // The second argument is true only when a panorama was rendered above.
                    m_uploadingServiceUtils.UploadingPanoramaProcedure(m_uploadingItem, m_viewpoint != null);
                });
            }
        }
        #endregion

        #region Service event handlers
        private void Service_SetMaxProgressBarEvent(int max)
        {
            // When called off the UI thread, the handler sends the same call to the bar's thread,
            // and the maximum is set there.
            if (m_progressBar.InvokeRequired)
            {
                var action = new UploadPriteza360ServiceUtils.SetMaxProgressBarDelegate(Service_SetMaxProgressBarEvent);
                m_progressBar.Invoke(action, max);
            }
            else
            {
                m_progressBar.Maximum = max;
            }
        }

        /// <summary>
        /// Only the sign of stepCount matters: 0 or less switches to Marquee, while any positive
        /// value switches to Blocks and advances by Step, which the designer sets to 1, so
        /// stepCount 5 adds one unit and ten positive calls fill a bar with Maximum 10.
        /// </summary>
        private void Service_UpdateProgressBarEvent(int stepCount)
        {
            if (m_progressBar.InvokeRequired)
            {
                var action = new UploadPriteza360ServiceUtils.UpdateProgressBarDelegate(Service_UpdateProgressBarEvent);
                m_progressBar.Invoke(action, stepCount);
            }
            else
            {
                // Once the shared flag is set, progress updates are dropped and the bar keeps its
                // current look.
                if (UploadPriteza360ServiceUtils.CancelUpload)
                {
                    return;
                }
                if (stepCount <= 0)
                {
                    m_progressBar.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    if (m_progressBar.Style != ProgressBarStyle.Blocks)
                        m_progressBar.Style = ProgressBarStyle.Blocks;

                    m_progressBar.PerformStep();
                }
            }
        }

        private void Service_ShowWarningMessageBoxEvent(string message)
        {
            if (InvokeRequired)
            {
                var action = new UploadPriteza360ServiceUtils.ShowWarningMessageBoxDelegate(Service_ShowWarningMessageBoxEvent);
                Invoke(action, message);
            }
            else
            {
                // An OK/Cancel box is shown, but its result is not passed back to the service.
                PritezaMessageBox.Show(this, message, PritezaMessageBoxTypes.OK_Cancel);
            }
        }

        private void Service_UploadingErrorEvent(Exception ex)
        {
            // Reports the exception, then shows the error on the UI thread through
            // UploadPriteza360Error_Handler.
            ErrorManager.Report("OnlineFilesUploadingDialog", ex);

            if (InvokeRequired)
            {
                var action = new UploadPriteza360ServiceUtils.UploadingErrorDelegate(Service_UploadingErrorEvent);
                Invoke(action, ex);
            }
            else
            {
                UploadPriteza360Error_Handler(ex);
            }
        }

        private DialogResult Service_ShowQuestionMessageBoxEvent(string message)
        {
            if (InvokeRequired)
            {
                var action = new UploadPriteza360ServiceUtils.ShowMessageBoxDelegate(Service_ShowQuestionMessageBoxEvent);
                // Invoke returns the delegate's result as an object, which is cast back so the
                // waiting background caller gets the Yes/No answer.
                return (DialogResult)Invoke(action, message);
            }
            else
            {
                return PritezaMessageBox.Show(this, message, PritezaMessageBoxTypes.YesNo);
            }
        }

        private void Service_ShowQuestionMessageBoxEvent(string Url, UploadingModes uploadingMode)
        {
            if (InvokeRequired)
            {
                var action = new Action<string, UploadingModes>(OnUploadFinished);
                Invoke(action, Url, uploadingMode);
            }
            else
            {
                OnUploadFinished(Url, uploadingMode);
            }
        }
        private void OnUploadFinished(string Url, UploadingModes uploadingMode)
        {
            // The Url from the service becomes PublishItemID, which the caller can read once the
            // dialog has been hidden.
            PublishItemID = Url;
            Hide();
            if (UploadPriteza360ServiceUtils.CancelUpload)
            {
                return; // aborting
            }
        }
        #endregion

        #endregion

        #region Service Upload Error Handler
        /// <summary>
        /// Shows the combined error text, sets the cancel flag so later progress updates are
        /// ignored, resets the bar and hides the dialog.
        /// </summary>
        private void UploadPriteza360Error_Handler(Exception ex)
        {
            string message = ControlsStrings.CANNOT_UPLOAD_MEDIA_ITEM + "\n\r";
            message += Priteza360Helper.GetErrorMessage(ex);

            PritezaMessageBox.Show(message, PritezaMessageBoxTypes.Error);
            UploadPriteza360ServiceUtils.CancelUpload = true;
            m_progressBar.Value = 0;
            Hide();
        }
        #endregion

        #region OnClosing
        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing sets the shared flag, so progress updates stop; the next Upload clears the
            // flag again before it starts.
            UploadPriteza360ServiceUtils.CancelUpload = true;

            base.OnClosing(e);
        }

        #endregion

        #region PublishItemID
        /// <summary>
        /// Empty at the start of each Upload and set to the Url passed with UploadFinishedEvent.
        /// </summary>
        public string PublishItemID { get; set; }
        #endregion
    }
}
