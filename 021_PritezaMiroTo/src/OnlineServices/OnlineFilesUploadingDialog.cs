/*
 * Modal publishing dialog that turns list items, project records, file paths or scene objects into
 * upload items, lets the user pick an album and a visibility level, and uploads the items one
 * after another on a background task. Each ShowDialog overload resets the form, converts its input
 * through UploadPriteza360ServiceUtils.CreateUploadItem and only then shows the form, whose OnLoad
 * fills the album list, the item list and the account block from that state. The Upload button
 * stamps album, privacy, password and the include flag onto every item and runs UploadItems
 * through Task.Run. Progress, warnings, questions, errors and completions come back through events
 * of m_uploadUtils and through handlers that marshal onto the UI thread with Invoke. The static
 * UploadPriteza360ServiceUtils.CancelUpload flag is how Cancel and closing stop an upload, and it
 * also suppresses progress updates and the result page after a cancel.
 */
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Web.Services.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using S = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.OnlineServices
{
    public partial class OnlineFilesUploadingDialog : Form
    {
        #region Private members
        /// <summary>
        /// Background task started by the Upload button; Cancel checks its state to choose between
        /// closing the dialog and only stopping the upload. Stays null until the first upload.
        /// </summary>
        private Task m_uploadingTask = null;
        /// <summary>
        /// Uploader whose events feed progress, messages, errors and completions back into this
        /// form; created and wired once in the constructor.
        /// </summary>
        private UploadPriteza360ServiceUtils m_uploadUtils;
        /// <summary>
        /// Items built by the last ShowDialog call; ResetUpload sets it to null and the overload
        /// then replaces it, so FillAlbumFiles and UploadItems see the current batch.
        /// </summary>
        private List<UploadPriteza360Item> m_uploadingItems = new List<UploadPriteza360Item>();
        /// <summary>
        /// Number of OnUploadFinished calls in the current run; UploadItems zeroes it at the start
        /// and uses it at the end to choose how to close: 1 opens the single item, more open the
        /// album.
        /// </summary>
        private int m_uploadSuccessCount;
        /// <summary>
        /// Web id of the latest finished item, used only when exactly one item succeeded.
        /// </summary>
        private string m_lastUploadedWebId = string.Empty;
        /// <summary>
        /// Albums passed to ShowDialog or fetched again after an album is created; null after
        /// ResetUpload, in which case the album combo stays empty.
        /// </summary>
        private AlbumInfo[] m_userAlbums { get; set; }
        /// <summary>
        /// Album the user picked or just created; when set, FillAlbumComboBox prefers it over the
        /// album id saved in ModuleProperties.
        /// </summary>
        private AlbumInfo m_selectedAlbum { get; set; }
        #endregion

        #region Form events

        /// <summary>
        /// Sets up the list view as a detail list with DPI-scaled thumbnails, then subscribes this
        /// form's handlers to the uploader's events. The handlers for the total progress bar are
        /// not events; UploadItems calls them directly.
        /// </summary>
        public OnlineFilesUploadingDialog()
        {
            InitializeComponent();

            m_imageListViewMedia.ViewMode = ImageListViewMode.DETAILS;
            m_imageListViewMedia.FullRowSelect = false;
            m_imageListViewMedia.LargeImgList = new ImageList();
            m_imageListViewMedia.LargeImgList.ImageSize = new Size(256, 256);
            // The thumbnail is 116 by 80 at standard DPI and is scaled by DpiCompensateHelper,
            // while the image list itself holds 256 by 256 images.
            m_imageListViewMedia.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(116, 80)));
            m_imageListViewMedia.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            m_imageListViewMedia.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_imageListViewMedia.InitStandardImages();


            m_uploadUtils = new UploadPriteza360ServiceUtils();
            m_uploadUtils.UpdateProgressBarEvent += OnUpdateProgressBar;
            m_uploadUtils.SetMaxProgressBarEvent += OnSetMaxProgressBar;
            m_uploadUtils.ShowWarningMessageBoxEvent += OnShowWarningMessageBox;
            m_uploadUtils.ShowQuestionMessageBoxEvent += OnUploadingQuestion;
            // EnableUpload is also the uploader's way to unlock the controls; it zeroes the item
            // progress bar as well.
            m_uploadUtils.EnableControlsEvent += EnableUpload;
            m_uploadUtils.UploadingErrorEvent += OnUploadingError;
            m_uploadUtils.UploadFinishedEvent += OnUploadFinished;
        }

        /// <summary>
        /// Handler of the Load event; base.OnLoad in the override below raises it, so the icons are
        /// set before the lists are filled.
        /// </summary>
        private void OnlineFilesUploadingDialog_Load(object sender, EventArgs e)
        {
            m_buttonUpload.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            Icon = Get.SkinManager.GetIconById("Menu\\PriteZa360.ico", 32);
        }

        /// <summary>
        /// Every close attempt raises the static cancel flag, which the progress handlers and both
        /// SuccessfullyClose methods read, and marks the close as cancelled; OnFormClosing then
        /// decides whether the close goes ahead.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            UploadPriteza360ServiceUtils.CancelUpload = true;
        }

        /// <summary>
        /// Closing by the user or by the owner form becomes Hide, so the instance survives and
        /// OnVisibleChanged unlocks its controls. For other reasons the cancel is cleared and the
        /// form closes, except that a reason of None leaves the cancel as it was.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.FormOwnerClosing)
            {
                e.Cancel = true;
                Hide();
            }
            else
            {
                if (e.CloseReason != CloseReason.None)
                {
                    e.Cancel = false;
                }
                base.OnFormClosing(e);
            }
        }

        /// <summary>
        /// Whenever the form is hidden the upload controls are unlocked and the item bar zeroed, so
        /// the next ShowDialog starts from a usable state.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible == false)
            {
                EnableUpload();
            }
        }

        /// <summary>
        /// Runs after a ShowDialog overload has stored albums and items, so the three fill calls
        /// work on the new batch.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            m_imageListViewMedia.Items.Clear();
            m_checkBoxIncludeProjectItems.Visible = true;

            FillAlbumComboBox();
            FillAlbumFiles();
            UpdateUserInfo();

            // The four entries keep a fixed order that the saved privacy index depends on:
            // everyone, link, password, only me.
            m_whoCanWatchComboBox.Items.Clear();
            m_whoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => S.EVERYONE));
            m_whoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => S.PEOPLE_WITH_AVAILABLE_LINK));
            m_whoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => S.PEOPLE_WITH_PASSWORD));
            m_whoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => S.ONLY_ME));

            // A saved index is reused only if it lies between 0 and 3. A public album overrides it
            // with index 1, the link option; for example a saved 2 with a private album restores
            // the password option, and SelectedIndexChanged then shows the password box.
            if (ModuleProperties.Instance.Priteza360CurrentPrivacyType != -1 && ModuleProperties.Instance.Priteza360CurrentPrivacyType < m_whoCanWatchComboBox.Items.Count)
            {
                //current album is public
                AlbumInfo album = (AlbumInfo)m_comboBoxAlbum.SelectedItem;
                if (album != null && album.IsPublic)
                {
                    m_whoCanWatchComboBox.SelectedIndex = 1;
                }
                else
                {
                    m_whoCanWatchComboBox.SelectedIndex = ModuleProperties.Instance.Priteza360CurrentPrivacyType;
                }
            }
            else
            {
                // Looked up with IndexOf against the string constant; a result of -1 leaves
                // nothing selected, which GetUploadingPrivacyType reads as Private.
                m_whoCanWatchComboBox.SelectedIndex = m_whoCanWatchComboBox.Items.IndexOf(S.ONLY_ME);
            }

            // For either of the two customer checks the dialog retitles itself, forces link-only
            // visibility, unticks the project item list, hides the whole destination group and
            // shrinks to a DPI-scaled height of 500.
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                m_groupBoxDestination.Text = S.YOUR_BRABERIA_PriteZa360_ACCOUNT;
                Text = S.BRABERIA_PriteZa360_PUBLISHING;
                m_whoCanWatchComboBox.SelectedIndex = m_whoCanWatchComboBox.Items.IndexOf(S.PEOPLE_WITH_AVAILABLE_LINK);
                m_checkBoxIncludeProjectItems.Checked = false;
                m_groupBoxDestination.Visible = false;
                Height = DpiCompensateHelper.CompensateDpi(500);
            }
            else if(PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                m_groupBoxDestination.Text = S.YOUR_PELVABEX_PriteZa360_ACCOUNT;
                Text = S.PELVABEX_PriteZa360_PUBLISHING;
                m_whoCanWatchComboBox.SelectedIndex = m_whoCanWatchComboBox.Items.IndexOf(S.PEOPLE_WITH_AVAILABLE_LINK);
                m_checkBoxIncludeProjectItems.Checked = false;
                m_groupBoxDestination.Visible = false;
                Height = DpiCompensateHelper.CompensateDpi(500);
            }
        }

        /// <summary>
        /// If the upload task has ended in any way, or a cancel was already requested, the press
        /// closes the dialog. Otherwise, including when no upload has started yet, it requests a
        /// cancel through the static flag and resets the controls, both bars and both labels,
        /// leaving the dialog open.
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            if ((m_uploadingTask != null && (m_uploadingTask.IsCanceled || m_uploadingTask.IsCompleted || m_uploadingTask.IsFaulted))
                || UploadPriteza360ServiceUtils.CancelUpload)
            {
                UploadPriteza360ServiceUtils.CancelUpload = true;
                Close();
            }
            else
            {
                UploadPriteza360ServiceUtils.CancelUpload = true;
                EnableUpload();
                m_progressBar.Value = 0;
                m_progressBarTotal.Value = 0;
                m_labelUploadProgress.Text = "0%";
                m_labelUploadTotalCount.Text = "0/0";
            }
        }

        /// <summary>
        /// Signs out of the portal account; without it nothing can be uploaded, so the dialog closes.
        /// </summary>
        private void LogOut()
        {
            Priteza360Helper.SingOutPriteZa360Account();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void m_linkLabelLogOut_Click(object sender, EventArgs e)
        {
            // The wait cursor stays up through the sign-out call and the close.
            using (new WaitCursor())
            {
                LogOut();
            }
        }

        /// <summary>
        /// Null selections, such as can occur while the list is cleared, are ignored so
        /// m_selectedAlbum keeps the last real choice.
        /// </summary>
        private void m_comboBoxAlbum_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_comboBoxAlbum.SelectedItem != null)
            {
                m_selectedAlbum = (AlbumInfo)m_comboBoxAlbum.SelectedItem;
            }
        }

        /// <summary>
        /// After a new album is created the album list is fetched again and the new album becomes
        /// m_selectedAlbum, so FillAlbumComboBox selects it by AlbumId in the refreshed list. A
        /// null result leaves everything unchanged.
        /// </summary>
        private void m_buttonNewAlbum_Click(object sender, EventArgs e)
        {
            AlbumInfo album = Priteza360Helper.CreateUserAlbum(this);
            if (album != null)
            {
                m_comboBoxAlbum.Items.Clear();
                m_userAlbums = Priteza360Helper.GetUserAlbums();
                m_selectedAlbum = album;
                FillAlbumComboBox();
            }
        }

        /// <summary>
        /// Controls are locked first, and the password check unlocks them if it fails. Each item
        /// then gets the same album, privacy type, a password only for the password option, and the
        /// include flag. The choices are saved in ModuleProperties so a later OnLoad can restore
        /// them, and only then does the upload start.
        /// </summary>
        private void m_buttonUpload_Click(object sender, EventArgs e)
        {
            DisableUpload();
            // The combo's current item can be null when no albums exist; m_selectedAlbum is used
            // only for the saved id.
            AlbumInfo album = (AlbumInfo)m_comboBoxAlbum.SelectedItem;
            SharedElementPrivacyTypes privacyType = GetUploadingPrivacyType();
            if (privacyType == SharedElementPrivacyTypes.PasswordProtected && string.IsNullOrEmpty(m_textBoxPassword.Text))
            {
                PritezaMessageBox.Show(S.PLEASE_ENTER_PASSWORD, PritezaMessageBoxTypes.Warning);
                EnableUpload();
                return;
            }
            foreach (UploadPriteza360Item item in m_uploadingItems)
            {
                item.Album = album;
                item.PrivacyType = privacyType;
                item.Password = privacyType == SharedElementPrivacyTypes.PasswordProtected ? m_textBoxPassword.Text : null;
                item.IncludeProjectItemsInfo = m_checkBoxIncludeProjectItems.Checked;
            }
            ModuleProperties.Instance.Priteza360CurrentPrivacyType = m_whoCanWatchComboBox.SelectedIndex;
            if (m_selectedAlbum!=null)
            {
                ModuleProperties.Instance.Priteza360CurrentAlbumID = m_selectedAlbum.AlbumId;
            }
            
            // UploadItems runs off the UI thread, so every UI change it causes goes through the
            // Invoke-marshalling handlers below.
            m_uploadingTask = Task.Run(() =>
            {
                UploadItems(m_uploadingItems);
            });
        }

        /// <summary>
        /// Invoke blocks the worker until the UI thread has run this same method with the same
        /// argument; that second call sees InvokeRequired as false and sets the maximum.
        /// </summary>
        private void OnSetMaxProgressBar(int max)
        {
            if (m_progressBar.InvokeRequired)
            {
                UploadPriteza360ServiceUtils.SetMaxProgressBarDelegate uploadDelegate =
                    new UploadPriteza360ServiceUtils.SetMaxProgressBarDelegate(OnSetMaxProgressBar);
                m_progressBar.Invoke(uploadDelegate, new object[] { max });
                return;
            }
            m_progressBar.Maximum = max;
        }

        /// <summary>
        /// Each call advances the bar by its Step, set to 1 by the designer, and ignores value; the
        /// label shows the truncated percentage. For example 3 steps out of a maximum of 8 give
        /// 37.5, shown as 37%. Updates are dropped once a cancel is requested.
        /// </summary>
        private void OnUpdateProgressBar(int value)
        {
            if (m_progressBar.InvokeRequired)
            {
                UploadPriteza360ServiceUtils.UpdateProgressBarDelegate uploadDelegate =
                    new UploadPriteza360ServiceUtils.UpdateProgressBarDelegate(OnUpdateProgressBar);
                m_progressBar.Invoke(uploadDelegate, new object[] { value });
                return;
            }
            if (UploadPriteza360ServiceUtils.CancelUpload)
            {
                return;
            }
            m_progressBar.PerformStep();
            int percentageValue = (int)(((double)m_progressBar.Value / (double)m_progressBar.Maximum) * 100);
            m_labelUploadProgress.Text = string.Format("{0}%", percentageValue);
        }

        /// <summary>
        /// Sets the item counter's maximum and resets its label to zero of that count, for example
        /// 0/5.
        /// </summary>
        private void OnSetMaxProgressBarTotal(int max)
        {
            if (m_progressBarTotal.InvokeRequired)
            {
                UploadPriteza360ServiceUtils.SetMaxProgressBarDelegate uploadDelegate =
                    new UploadPriteza360ServiceUtils.SetMaxProgressBarDelegate(OnSetMaxProgressBarTotal);
                m_progressBarTotal.Invoke(uploadDelegate, new object[] { max });
                return;
            }
            m_progressBarTotal.Maximum = max;
            m_labelUploadTotalCount.Text = string.Format("0/{0}", max);
        }

        /// <summary>
        /// Called once per item before that item is uploaded, so for five items the label reads 1 /
        /// 5 while the first one is sent and 5 / 5 during the last.
        /// </summary>
        private void OnUpdateProgressBarTotal(int value)
        {
            if (m_progressBarTotal.InvokeRequired)
            {
                UploadPriteza360ServiceUtils.UpdateProgressBarDelegate uploadDelegate =
                    new UploadPriteza360ServiceUtils.UpdateProgressBarDelegate(OnUpdateProgressBarTotal);
                m_progressBarTotal.Invoke(uploadDelegate, new object[] { value });
                return;
            }
            if (UploadPriteza360ServiceUtils.CancelUpload)
            {
                return;
            }
            m_progressBarTotal.PerformStep();
            m_labelUploadTotalCount.Text = string.Format("{0} / {1}", m_progressBarTotal.Value, m_progressBarTotal.Maximum);
        }

        /// <summary>
        /// Puts the item counter back to 0/0 after the loop; the item bar is zeroed separately by
        /// EnableUpload.
        /// </summary>
        private void ResetUploadProgressDialog()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ResetUploadProgressDialog));
                return;
            }
            m_progressBarTotal.Value = 0;
            m_labelUploadTotalCount.Text = "0/0";
        }

        /// <summary>
        /// Marshals uploader warnings to the UI thread so the message box is owned by this form.
        /// </summary>
        private void OnShowWarningMessageBox(string text)
        {
            if (InvokeRequired)
            {
                UploadPriteza360ServiceUtils.ShowWarningMessageBoxDelegate showError =
                    new UploadPriteza360ServiceUtils.ShowWarningMessageBoxDelegate(OnShowWarningMessageBox);
                Invoke(showError, new object[] { text });
                return;
            }
            PritezaMessageBox.Show(this, text, PritezaMessageBoxTypes.Warning);
        }

        /// <summary>
        /// The answer chosen on the UI thread comes back through Invoke's return value, so the
        /// worker waits for the user before it goes on.
        /// </summary>
        private DialogResult OnUploadingQuestion(string str)
        {
            if (InvokeRequired)
            {
                UploadPriteza360ServiceUtils.ShowMessageBoxDelegate showDialog =
                    new UploadPriteza360ServiceUtils.ShowMessageBoxDelegate(OnUploadingQuestion);
                return (DialogResult)Invoke(showDialog, new object[] { str });
            }
            return PritezaMessageBox.Show(this, str, PritezaMessageBoxTypes.Question);
        }

        /// <summary>
        /// Reports the exception to ErrorManager, then shows it and resets the controls on the UI
        /// thread through HandleError.
        /// </summary>
        private void OnUploadingError(Exception e)
        {
            ErrorManager.Report($"{nameof(OnlineFilesUploadingDialog)}", e);
            if (InvokeRequired)
            {
                UploadPriteza360ServiceUtils.UploadingErrorDelegate showError =
                    new UploadPriteza360ServiceUtils.UploadingErrorDelegate(OnUploadingError);
                Invoke(showError, new object[] { e });
                return;
            }
            HandleError(e);
        }

        /// <summary>
        /// Counts successes and keeps the latest web id; the upload mode is not used here.
        /// </summary>
        private void OnUploadFinished(string webId, UploadingModes uploadingMode)
        {
            m_uploadSuccessCount++;
            m_lastUploadedWebId = webId;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Every overload keeps the same order: InitForm first, because its ResetUpload clears
        /// albums and items, then the new albums and items are stored, the labels are set from the
        /// first item, and only then is the form shown so OnLoad fills its lists from this batch.
        /// Three items give the button text Upload (3).
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, ImageListViewItemCollection imageListViewItems, AlbumInfo[] userAlbums)
        {
            if (!CanShowDialog())
            {
                return DialogResult.Cancel;
            }
            InitForm(imageListViewItems.Count);
            m_userAlbums = userAlbums;
            m_uploadingItems = new List<UploadPriteza360Item>();
            foreach (ImageListViewItem item in imageListViewItems)
            {
                m_uploadingItems.Add(UploadPriteza360ServiceUtils.CreateUploadItem(item));
            }
            SetDialogTextLabelByFirstItem();
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Same sequence as the overload above, with one upload item per project record.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, List<ProjectRecord> projects, AlbumInfo[] userAlbums)
        {
            if (!CanShowDialog())
            {
                return DialogResult.Cancel;
            }
            InitForm(projects.Count);
            m_userAlbums = userAlbums;
            m_uploadingItems = new List<UploadPriteza360Item>();
            foreach (ProjectRecord project in projects)
            {
                m_uploadingItems.Add(UploadPriteza360ServiceUtils.CreateUploadItem(project));
            }
            SetDialogTextLabelByFirstItem();
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Same sequence, with one upload item per file path.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, List<string> fileNames, AlbumInfo[] userAlbums)
        {
            if (!CanShowDialog())
            {
                return DialogResult.Cancel;
            }
            InitForm(fileNames.Count);
            m_userAlbums = userAlbums;
            m_uploadingItems = new List<UploadPriteza360Item>();
            foreach (string fileName in fileNames)
            {
                m_uploadingItems.Add(UploadPriteza360ServiceUtils.CreateUploadItem(fileName));
            }
            SetDialogTextLabelByFirstItem();
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Same sequence, with one upload item per ISanitary object.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, List<ISanitary> saniObjects, AlbumInfo[] userAlbums)
        {
            if (!CanShowDialog())
            {
                return DialogResult.Cancel;
            }
            InitForm(saniObjects.Count);
            m_userAlbums = userAlbums;
            m_uploadingItems = new List<UploadPriteza360Item>();
            foreach (ISanitary saniObject in saniObjects)
            {
                m_uploadingItems.Add(UploadPriteza360ServiceUtils.CreateUploadItem(saniObject));
            }
            SetDialogTextLabelByFirstItem();
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Same sequence, with one upload item per group object.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, List<GroupObject> groupObjects, AlbumInfo[] userAlbums)
        {
            if (!CanShowDialog())
            {
                return DialogResult.Cancel;
            }
            InitForm(groupObjects.Count);
            m_userAlbums = userAlbums;
            m_uploadingItems = new List<UploadPriteza360Item>();
            foreach (GroupObject groupObject in groupObjects)
            {
                m_uploadingItems.Add(UploadPriteza360ServiceUtils.CreateUploadItem(groupObject));
            }
            SetDialogTextLabelByFirstItem();
            return base.ShowDialog(owner);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns true unconditionally, so no overload ever leaves early with Cancel.
        /// </summary>
        private bool CanShowDialog()
        {
            return true;
        }

        /// <summary>
        /// Locks the Upload button and the album choice while an upload runs; the privacy combo and
        /// the password box stay editable.
        /// </summary>
        private void DisableUpload()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(DisableUpload), null);
                return;
            }
            m_buttonUpload.Enabled = false;
            m_comboBoxAlbum.Enabled = false;
            m_buttonCreateNewAlbum.Enabled = false;
        }

        /// <summary>
        /// Reverse of DisableUpload, which also zeroes the item bar; reached from the uploader
        /// event, from hiding, from errors and from the end of UploadItems.
        /// </summary>
        private void EnableUpload()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(EnableUpload), null);
                return;
            }
            m_progressBar.Value = 0;
            m_buttonUpload.Enabled = true;
            m_comboBoxAlbum.Enabled = true;
            m_buttonCreateNewAlbum.Enabled = true;
        }

        /// <summary>
        /// Runs on the background task. It clears the cancel flag and the success count and sets
        /// the item counter to the list length, then for each item advances the counter, retitles
        /// the labels for its type and hands it to the matching uploader procedure. A mode not
        /// listed is skipped but still counted, and the PDF procedure also receives the item bar
        /// directly.
        /// </summary>
        private void UploadItems(List<UploadPriteza360Item> uploadingItems)
        {
            // Clearing the flag at the start lets a new batch run after an earlier cancel or
            // close.
            UploadPriteza360ServiceUtils.CancelUpload = false;
            m_uploadSuccessCount = 0;
            OnSetMaxProgressBarTotal(uploadingItems.Count);
            foreach (UploadPriteza360Item item in uploadingItems)
            {
                OnUpdateProgressBarTotal(0);
                switch (item.UploadingMode)
                {
                    case UploadingModes.Panorama:
                        SetDialogText(S.PANORAMA_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_PANORAMA);
                        m_uploadUtils.UploadingPanoramaProcedure(item, false);
                        break;
                    case UploadingModes.Picture:
                        SetDialogText(S.PICTURE_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_PICTURE);
                        m_uploadUtils.UploadingPictureProcedure(item);
                        break;
                    case UploadingModes.Project:
                        SetDialogText(S.PROJECT_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_PROJECT);
                        m_uploadUtils.UploadingProjectProcedure(item);
                        break;
                    case UploadingModes.ProjectModel3D:
                        SetDialogText(S.PROJECT_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_PROJECT);
                        m_uploadUtils.UploadingProjectModel3DProcedure(item, false);
                        break;
                    case UploadingModes.VeltaZaObject:
                        SetDialogText(S.OBJECT_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_OBJECT);
                        m_uploadUtils.UploadingVeltaZaObjectProcedure(item);
                        break;
                    case UploadingModes.Video:
                        SetDialogText(S.VIDEO_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_VIDEO);
                        m_uploadUtils.UploadingPritezaVideoProcedure(item);
                        break;
                    case UploadingModes.Pdf:
                        SetDialogText(S.PDF_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_PDF);
                        m_uploadUtils.UploadingPritezaPdfProcedure(item, m_progressBar);
                        break;
                }
            }
            // After the loop the controls are restored; then one success opens the single uploaded
            // item by web id, several open the selected album, and none leaves the dialog open.
            ResetUploadProgressDialog();
            EnableUpload();
            if (m_uploadSuccessCount == 1)
            {
                SuccessfullyClose(m_lastUploadedWebId);
                return;
            }
            if (m_uploadSuccessCount > 1)
            {
                SuccessfullyClose();
            }
        }

        /// <summary>
        /// Unlocks the controls, clears the previous batch and album list, zeroes both bars and
        /// labels, and shows the item count in the Upload button text only when more than one item
        /// is queued.
        /// </summary>
        private void InitForm(int itemsCount)
        {
            EnableUpload();
            ResetUpload();
            m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
            m_progressBar.Value = 0;

            m_progressBarTotal.ProgressBarColor = ColorSchema.ActiveControlColor;
            m_progressBarTotal.Value = 0;

            m_labelUploadProgress.Text = "0%";
            m_labelUploadTotalCount.Text = "0/0";
            m_buttonUpload.Text = itemsCount > 1
                ? string.Format("{0} ({1})", S.UPLOAD, itemsCount)
                : S.UPLOAD;
        }

        /// <summary>
        /// Picks the album and privacy label texts from the type of the first item only; an empty
        /// batch keeps the current texts, and both project modes share the same texts.
        /// </summary>
        private void SetDialogTextLabelByFirstItem()
        {
            if (m_uploadingItems.Count > 0)
            {
                switch (m_uploadingItems[0].UploadingMode)
                {
                    case UploadingModes.Panorama:
                    {
                        SetDialogText(S.PANORAMA_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_PANORAMA);
                    }
                        break;
                    case UploadingModes.Picture:
                    {
                        SetDialogText(S.PICTURE_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_PICTURE);
                    }
                        break;
                    case UploadingModes.Project:
                    {
                        SetDialogText(S.PROJECT_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_PROJECT);
                    }
                        break;
                    case UploadingModes.ProjectModel3D:
                    {
                        SetDialogText(S.PROJECT_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_PROJECT);
                    }
                        break;
                    case UploadingModes.VeltaZaObject:
                    {
                        SetDialogText(S.OBJECT_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_OBJECT);
                    }
                        break;
                    case UploadingModes.Video:
                    {
                        SetDialogText(S.VIDEO_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_VIDEO);
                    }
                        break;
                    case UploadingModes.Pdf:
                    {
                        SetDialogText(S.PDF_WILL_BE_UPLOADED_TO_YOUR_PRIVATE_ALBUM, S.WHO_CAN_WATCH_THIS_PDF);
                    }
                        break;
                }
            }
        }

        /// <summary>
        /// Uses Invoke so UploadItems can retitle the labels for each item from the worker thread.
        /// </summary>
        private void SetDialogText(string topicName, string whoCanWatchLabel)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string, string>(SetDialogText), new object[] { topicName, whoCanWatchLabel });
            }
            else
            {
                m_labelAlbum.Text = topicName;
                m_whoCanWatchLabel.Text = whoCanWatchLabel;
            }
        }

        /// <summary>
        /// Rebuilds the album list. A picked or created album wins; without one, the album whose id
        /// matches the id saved in ModuleProperties is chosen; if nothing matches, the first album
        /// is selected. For example with albums 4, 7 and 9, no pick and a saved id of 7, the second
        /// entry is selected.
        /// </summary>
        private void FillAlbumComboBox()
        {
            m_comboBoxAlbum.BeginUpdate();
            m_comboBoxAlbum.Items.Clear();

            if (m_userAlbums != null)
            {
                AlbumInfo usedAlbum = null;
                foreach (AlbumInfo albumInfo in m_userAlbums)
                {
                    m_comboBoxAlbum.Items.Add(albumInfo);
                    if (m_selectedAlbum == null && ModuleProperties.Instance.Priteza360CurrentAlbumID == albumInfo.AlbumId)
                    {
                        usedAlbum = albumInfo;
                    }
                    else if (m_selectedAlbum != null && albumInfo.AlbumId == m_selectedAlbum.AlbumId)
                    {
                        usedAlbum = albumInfo;
                    }
                }
                if (usedAlbum != null)
                {
                    m_comboBoxAlbum.SelectedItem = usedAlbum;
                }
                else if (m_comboBoxAlbum.Items.Count > 0)
                {
                    m_comboBoxAlbum.SelectedIndex = 0;
                }
            }

            m_comboBoxAlbum.EndUpdate();
        }

        /// <summary>
        /// Shows one row per upload item with its name, preview and file path, and tags each row
        /// with the path; a null list left by ResetUpload gives an empty view.
        /// </summary>
        private void FillAlbumFiles()
        {
            m_imageListViewMedia.BeginUpdate();
            m_imageListViewMedia.Items.Clear();

            if (m_uploadingItems != null)
            {
                ImageListViewItem index = null;
                foreach (UploadPriteza360Item uploadingItem in m_uploadingItems)
                {
                    index = new ImageListViewItem(uploadingItem.Name, uploadingItem.PreviewImage, uploadingItem.FilePath);
                    index.Tag = uploadingItem.FilePath;
                    m_imageListViewMedia.Items.Add(index);
                }
            }
            m_imageListViewMedia.EndUpdate();
            m_imageListViewMedia.Refresh();
        }

        /// <summary>
        /// Shows the account name and, if the avatars folder holds a .png named after the account,
        /// loads it as the user picture. Any failure is reported and the dialog goes on without the
        /// picture.
        /// </summary>
        private void UpdateUserInfo()
        {
            try
            {
                m_labelAccountNameValue.Text = PritezaSettings.GetPriteza360AccountName();
                string avatarPath = Priteza360Helper.AvatarsFolder + PritezaSettings.GetPriteza360AccountName() + ".png";
                if (System.IO.File.Exists(avatarPath))
                {
                    m_pictureBoxUserLogo.Image = Priteza.Framework.Util.ImageUtil.ReadImageFromFile(avatarPath, true);
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("OnlineFileUploadingDialog::UpdateUserInfo()", e);
            }
        }

        /// <summary>
        /// Drops the previous batch; every ShowDialog overload reaches this through InitForm and
        /// then assigns the new albums and items.
        /// </summary>
        private void ResetUpload()
        {
            m_userAlbums = null;
            m_uploadingItems = null;
        }

        /// <summary>
        /// Runs on the UI thread through OnUploadingError. It shows the helper's message under a
        /// fixed heading, then unlocks the controls and zeroes both bars so the user can try again.
        /// </summary>
        private void HandleError(Exception e)
        {
            var error = $"{S.CANNOT_UPLOAD_MEDIA_ITEM}\n\r{Priteza360Helper.GetErrorMessage(e)}";
            PritezaMessageBox.Show(error, PritezaMessageBoxTypes.Error);
            m_buttonCreateNewAlbum.Enabled = true;
            EnableUpload();
            m_progressBar.Value = 0;
            m_progressBarTotal.Value = 0;
        }

        /// <summary>
        /// Result for several items: unless cancelled, opens the web page for the selected album
        /// with an empty web id, then closes. Close goes through OnClosing, which raises the cancel
        /// flag, so later progress updates are dropped until the next run clears it.
        /// </summary>
        private void SuccessfullyClose()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(SuccessfullyClose));
                return;
            }
            if (!UploadPriteza360ServiceUtils.CancelUpload)
            {
                Priteza360Helper.ShowChromiumWebBrowser(this, string.Empty, m_selectedAlbum.AlbumId);
            }
            Close();
        }

        /// <summary>
        /// Result for a single item: unless cancelled, opens the web page for that web id with
        /// album 0, then closes through the same OnClosing path.
        /// </summary>
        private void SuccessfullyClose(string webId)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(SuccessfullyClose), new object[] { webId });
                return;
            }
            if (!UploadPriteza360ServiceUtils.CancelUpload)
            {
                Priteza360Helper.ShowChromiumWebBrowser(this, webId, 0);
            }
            Close();
        }

        /// <summary>
        /// The password label and box are visible only while the password option is selected.
        /// </summary>
        private void m_whoCanWatchComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SharedElementPrivacyTypes privacyType = GetUploadingPrivacyType();
            if (privacyType == SharedElementPrivacyTypes.PasswordProtected)
            {
                m_passwordLabel.Visible = true;
                m_textBoxPassword.Visible = true;
            }
            else
            {
                m_passwordLabel.Visible = false;
                m_textBoxPassword.Visible = false;
            }
        }

        /// <summary>
        /// Maps the selected entry back to a privacy type by comparing its ToString text with the
        /// string constants used to fill the list; no selection, or text that matches none of the
        /// first three, gives Private.
        /// </summary>
        private SharedElementPrivacyTypes GetUploadingPrivacyType()
        {
            if (m_whoCanWatchComboBox.SelectedIndex == -1)
            {
                return SharedElementPrivacyTypes.Private;
            }
            string selectedItem = m_whoCanWatchComboBox.Items[m_whoCanWatchComboBox.SelectedIndex]?.ToString();
            if (selectedItem == S.EVERYONE)
            {
                return SharedElementPrivacyTypes.PublicVisible;
            }
            if (selectedItem == S.PEOPLE_WITH_AVAILABLE_LINK)
            {
                return SharedElementPrivacyTypes.ByLink;
            }
            if (selectedItem == S.PEOPLE_WITH_PASSWORD)
            {
                return SharedElementPrivacyTypes.PasswordProtected;
            }
            return SharedElementPrivacyTypes.Private; //S.ONLY_ME
        }

        #endregion

        #region Designer

        /// <summary>
        /// Controls created and placed by InitializeComponent.
        /// </summary>
        private IContainer components;
        private AdvancedButton m_buttonUpload;
        private AdvancedButton m_buttonCancel;
        private Label m_labelAlbum;
        private AdvancedComboBox m_comboBoxAlbum;
        private AdvancedProgressBar m_progressBar;
        private ErrorProvider m_errorProvider;
        private AdvancedPanel m_panelBottom;
        private SeparatedGroupBox m_groupBoxDestination;
        private SeparatedGroupBox m_groupBoxBasicInfo;
        private AdvancedButton m_buttonCreateNewAlbum;
        private PictureBox m_pictureBoxUserLogo;
        private LinkLabel m_linkLabelLogOut;
        private AdvancedProgressBar m_progressBarTotal;
        private ImageListView m_imageListViewMedia;
        private Label m_labelAccountNameValue;
        private AdvancedCheckBox m_checkBoxIncludeProjectItems;
        private Label m_labelUploadProgress;
        private Label m_labelUploadTotalCount;
        private AdvancedLabel m_passwordLabel;
        private AdvancedComboBox m_whoCanWatchComboBox;
        private AdvancedTextBox m_textBoxPassword;
        private Label m_whoCanWatchLabel;

        /// <summary>
        /// Disposes the designer container that was handed to the error provider and both group
        /// boxes, then lets the base form dispose itself and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: the item list group docked at the top, the destination group
        /// docked below it with the account, album, privacy and password controls, Cancel and
        /// Upload in a bottom panel, and the two progress bars with their labels anchored above
        /// that panel. Cancel is also the form's CancelButton, and the click, Load and combo
        /// selection handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            m_progressBar = new AdvancedProgressBar();
            m_errorProvider = new ErrorProvider(components);
            m_groupBoxDestination = new SeparatedGroupBox(components);
            m_linkLabelLogOut = new LinkLabel();
            m_pictureBoxUserLogo = new PictureBox();
            m_comboBoxAlbum = new AdvancedComboBox();
            m_labelAccountNameValue = new Label();
            m_labelAlbum = new Label();
            m_buttonCreateNewAlbum = new AdvancedButton();
            m_groupBoxBasicInfo = new SeparatedGroupBox(components);
            m_imageListViewMedia = new ImageListView();
            m_checkBoxIncludeProjectItems = new AdvancedCheckBox();
            m_panelBottom = new AdvancedPanel();
            m_buttonCancel = new AdvancedButton();
            m_buttonUpload = new AdvancedButton();
            m_progressBarTotal = new AdvancedProgressBar();
            m_labelUploadTotalCount = new Label();
            m_labelUploadProgress = new Label();
            m_passwordLabel = new AdvancedLabel();
            m_whoCanWatchComboBox = new AdvancedComboBox();
            m_textBoxPassword = new AdvancedTextBox();
            m_whoCanWatchLabel = new Label();
            ((ISupportInitialize)m_errorProvider).BeginInit();
            m_groupBoxDestination.SuspendLayout();
            ((ISupportInitialize)m_pictureBoxUserLogo).BeginInit();
            m_groupBoxBasicInfo.SuspendLayout();
            m_panelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // m_progressBar
            // 
            m_progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_progressBar.Location = new Point(12, 547);
            m_progressBar.Name = "m_progressBar";
            m_progressBar.Size = new Size(549, 23);
            m_progressBar.Step = 1;
            m_progressBar.TabIndex = 2;
            // 
            // m_errorProvider
            // 
            m_errorProvider.ContainerControl = this;
            // 
            // m_groupBoxDestination
            // 
            m_groupBoxDestination.BackColor = Color.FromArgb(250, 250, 250);
            m_groupBoxDestination.BoldHeader = true;
            m_groupBoxDestination.BottomBorderImage = null;
            m_groupBoxDestination.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
            m_groupBoxDestination.Checked = false;
            m_groupBoxDestination.Controls.Add(m_passwordLabel);
            m_groupBoxDestination.Controls.Add(m_whoCanWatchComboBox);
            m_groupBoxDestination.Controls.Add(m_textBoxPassword);
            m_groupBoxDestination.Controls.Add(m_whoCanWatchLabel);
            m_groupBoxDestination.Controls.Add(m_linkLabelLogOut);
            m_groupBoxDestination.Controls.Add(m_pictureBoxUserLogo);
            m_groupBoxDestination.Controls.Add(m_comboBoxAlbum);
            m_groupBoxDestination.Controls.Add(m_labelAccountNameValue);
            m_groupBoxDestination.Controls.Add(m_labelAlbum);
            m_groupBoxDestination.Controls.Add(m_buttonCreateNewAlbum);
            m_groupBoxDestination.Dock = DockStyle.Top;
            m_groupBoxDestination.DrawLeftLine = true;
            m_groupBoxDestination.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            m_groupBoxDestination.Location = new Point(0, 290);
            m_groupBoxDestination.Name = "m_groupBoxDestination";
            m_groupBoxDestination.Size = new Size(634, 241);
            m_groupBoxDestination.TabIndex = 1;
            m_groupBoxDestination.TabStop = false;
            m_groupBoxDestination.Text = "Your PriteZa 360 account";
            m_groupBoxDestination.TextLocationX = 16;
            m_groupBoxDestination.TextLocationY = 10;
            m_groupBoxDestination.TopBorderImage = null;
            m_groupBoxDestination.TopBorderType = SeparatedGroupBoxBorderTypes.Image;
            m_groupBoxDestination.VisibleCheckbox = false;
            // 
            // m_linkLabelLogOut
            // 
            m_linkLabelLogOut.Font = new Font("Microsoft Sans Serif", 8.25f);
            m_linkLabelLogOut.Location = new Point(72, 182);
            m_linkLabelLogOut.Name = "m_linkLabelLogOut";
            m_linkLabelLogOut.Size = new Size(185, 21);
            m_linkLabelLogOut.TabIndex = 4;
            m_linkLabelLogOut.TabStop = true;
            m_linkLabelLogOut.Text = "Sign out";
            m_linkLabelLogOut.TextAlign = ContentAlignment.TopCenter;
            m_linkLabelLogOut.Click += new EventHandler(m_linkLabelLogOut_Click);
            // 
            // m_pictureBoxUserLogo
            // 
            m_pictureBoxUserLogo.BorderStyle = BorderStyle.FixedSingle;
            m_pictureBoxUserLogo.Location = new Point(113, 79);
            m_pictureBoxUserLogo.Name = "m_pictureBoxUserLogo";
            m_pictureBoxUserLogo.Size = new Size(100, 100);
            m_pictureBoxUserLogo.SizeMode = PictureBoxSizeMode.Zoom;
            m_pictureBoxUserLogo.TabIndex = 14;
            m_pictureBoxUserLogo.TabStop = false;
            // 
            // m_comboBoxAlbum
            // 
            m_comboBoxAlbum.BackColor = Color.FromArgb(215, 215, 215);
            m_comboBoxAlbum.DrawMode = DrawMode.OwnerDrawFixed;
            m_comboBoxAlbum.DrawText = true;
            m_comboBoxAlbum.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxAlbum.FlatStyle = FlatStyle.Flat;
            m_comboBoxAlbum.Font = new Font("Microsoft Sans Serif", 11f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            m_comboBoxAlbum.FormattingEnabled = true;
            m_comboBoxAlbum.ItemImageShift = 0;
            m_comboBoxAlbum.ItemTextShift = 0f;
            m_comboBoxAlbum.Location = new Point(320, 64);
            m_comboBoxAlbum.Name = "m_comboBoxAlbum";
            m_comboBoxAlbum.Size = new Size(284, 25);
            m_comboBoxAlbum.TabIndex = 2;
            m_comboBoxAlbum.SelectedIndexChanged += new EventHandler(m_comboBoxAlbum_SelectedIndexChanged);
            // 
            // m_labelAccountNameValue
            // 
            m_labelAccountNameValue.Font = new Font("Microsoft Sans Serif", 11f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            m_labelAccountNameValue.Location = new Point(20, 35);
            m_labelAccountNameValue.Name = "m_labelAccountNameValue";
            m_labelAccountNameValue.Size = new Size(289, 22);
            m_labelAccountNameValue.TabIndex = 0;
            m_labelAccountNameValue.Text = "user@account.example";
            m_labelAccountNameValue.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // m_labelAlbum
            // 
            m_labelAlbum.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            m_labelAlbum.Location = new Point(317, 35);
            m_labelAlbum.Name = "m_labelAlbum";
            m_labelAlbum.Size = new Size(281, 19);
            m_labelAlbum.TabIndex = 1;
            m_labelAlbum.Text = "Panorama will be uploaded to your private album:";
            m_labelAlbum.TextAlign = ContentAlignment.BottomLeft;
            // 
            // m_buttonCreateNewAlbum
            // 
            m_buttonCreateNewAlbum.ActiveTextColor = false;
            m_buttonCreateNewAlbum.AdvancedMode = false;
            m_buttonCreateNewAlbum.AutoCheck = false;
            m_buttonCreateNewAlbum.AutoScaleIcon = false;
            m_buttonCreateNewAlbum.BackColor = Color.Transparent;
            m_buttonCreateNewAlbum.BackColorGradient = Color.White;
            m_buttonCreateNewAlbum.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonCreateNewAlbum.BorderStyleLeft = BorderStyles.None;
            m_buttonCreateNewAlbum.BorderStyleRight = BorderStyles.None;
            m_buttonCreateNewAlbum.BottomColorGradient = Color.Empty;
            m_buttonCreateNewAlbum.Checked = false;
            m_buttonCreateNewAlbum.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonCreateNewAlbum.Description = "";
            m_buttonCreateNewAlbum.DisabledIcon = null;
            m_buttonCreateNewAlbum.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            m_buttonCreateNewAlbum.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonCreateNewAlbum.Icon = null;
            m_buttonCreateNewAlbum.IconMouseDown = null;
            m_buttonCreateNewAlbum.IconMouseOver = null;
            m_buttonCreateNewAlbum.Id = null;
            m_buttonCreateNewAlbum.IgnoreSkin = false;
            m_buttonCreateNewAlbum.Location = new Point(320, 99);
            m_buttonCreateNewAlbum.Name = "m_buttonCreateNewAlbum";
            m_buttonCreateNewAlbum.Orientation = Orientation.Horizontal;
            m_buttonCreateNewAlbum.ShowDialogIndicator = false;
            m_buttonCreateNewAlbum.ShowMenuIndicator = false;
            m_buttonCreateNewAlbum.ShowSettingsIndicator = false;
            m_buttonCreateNewAlbum.Size = new Size(281, 28);
            m_buttonCreateNewAlbum.Style = ButtonStyles.Flat;
            m_buttonCreateNewAlbum.TabIndex = 3;
            m_buttonCreateNewAlbum.Text = "Create new album";
            m_buttonCreateNewAlbum.TextAntiAlias = false;
            m_buttonCreateNewAlbum.TextOffset = 0;
            m_buttonCreateNewAlbum.UseOverline = false;
            m_buttonCreateNewAlbum.UseRightLine = false;
            m_buttonCreateNewAlbum.UseVisualStyleBackColor = false;
            m_buttonCreateNewAlbum.Click += new EventHandler(m_buttonNewAlbum_Click);
            // 
            // m_groupBoxBasicInfo
            // 
            m_groupBoxBasicInfo.BackColor = Color.FromArgb(250, 250, 250);
            m_groupBoxBasicInfo.BoldHeader = true;
            m_groupBoxBasicInfo.BottomBorderImage = null;
            m_groupBoxBasicInfo.BottomBorderType = SeparatedGroupBoxBorderTypes.Image;
            m_groupBoxBasicInfo.Checked = false;
            m_groupBoxBasicInfo.Controls.Add(m_imageListViewMedia);
            m_groupBoxBasicInfo.Controls.Add(m_checkBoxIncludeProjectItems);
            m_groupBoxBasicInfo.Dock = DockStyle.Top;
            m_groupBoxBasicInfo.DrawLeftLine = true;
            m_groupBoxBasicInfo.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            m_groupBoxBasicInfo.Location = new Point(0, 0);
            m_groupBoxBasicInfo.Name = "m_groupBoxBasicInfo";
            m_groupBoxBasicInfo.Size = new Size(634, 290);
            m_groupBoxBasicInfo.TabIndex = 0;
            m_groupBoxBasicInfo.TabStop = false;
            m_groupBoxBasicInfo.Text = "List of all items to upload";
            m_groupBoxBasicInfo.TextLocationX = 16;
            m_groupBoxBasicInfo.TextLocationY = 10;
            m_groupBoxBasicInfo.TopBorderImage = null;
            m_groupBoxBasicInfo.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            m_groupBoxBasicInfo.VisibleCheckbox = false;
            // 
            // m_imageListViewMedia
            // 
            m_imageListViewMedia.Alignment = ListViewAlignment.Top;
            m_imageListViewMedia.AllowColumnReorder = false;
            m_imageListViewMedia.AscendingSortedImg = null;
            m_imageListViewMedia.AutoFocusWhileDragItem = false;
            m_imageListViewMedia.CellSelectionColor = Color.FromArgb(235, 93, 11);
            m_imageListViewMedia.CorruptImg = null;
            m_imageListViewMedia.DescendingSortedImg = null;
            m_imageListViewMedia.EditMode = false;
            m_imageListViewMedia.FullRowSelect = false;
            m_imageListViewMedia.HideSelectionAdvanced = true;
            m_imageListViewMedia.IsLastColumnFill = true;
            m_imageListViewMedia.LabelEdit = false;
            m_imageListViewMedia.LoadingImg = null;
            m_imageListViewMedia.Location = new Point(12, 28);
            m_imageListViewMedia.MultiSelect = false;
            m_imageListViewMedia.NAImg = null;
            m_imageListViewMedia.Name = "m_imageListViewMedia";
            m_imageListViewMedia.RowSelectionColor = Color.FromArgb(235, 235, 235);
            m_imageListViewMedia.ShowProgressBar = true;
            m_imageListViewMedia.Size = new Size(610, 230);
            m_imageListViewMedia.SizeImageOfBothMode = new Size(60, 60);
            m_imageListViewMedia.Sorted = SortOrder.None;
            m_imageListViewMedia.SortedColumn = -1;
            m_imageListViewMedia.Sorting = SortOrder.None;
            m_imageListViewMedia.TabIndex = 14;
            m_imageListViewMedia.ViewMode = ImageListViewMode.DETAILS;
            // 
            // m_checkBoxIncludeProjectItems
            // 
            m_checkBoxIncludeProjectItems.AutoSize = true;
            m_checkBoxIncludeProjectItems.Checked = true;
            m_checkBoxIncludeProjectItems.CheckState = CheckState.Checked;
            m_checkBoxIncludeProjectItems.Font = new Font("Microsoft Sans Serif", 8.25f);
            m_checkBoxIncludeProjectItems.Location = new Point(12, 264);
            m_checkBoxIncludeProjectItems.Name = "m_checkBoxIncludeProjectItems";
            m_checkBoxIncludeProjectItems.Size = new Size(281, 17);
            m_checkBoxIncludeProjectItems.TabIndex = 13;
            m_checkBoxIncludeProjectItems.Text = "Include list of used materials and objects in this project";
            m_checkBoxIncludeProjectItems.UseVisualStyleBackColor = true;
            // 
            // m_panelBottom
            // 
            m_panelBottom.Advanced3DBorder = false;
            m_panelBottom.BackColor = Color.FromArgb(233, 229, 224);
            m_panelBottom.BackColorGradient = Color.White;
            m_panelBottom.BottomBorder = false;
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonUpload);
            m_panelBottom.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_panelBottom.Dock = DockStyle.Bottom;
            m_panelBottom.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_panelBottom.IgnoreSkin = false;
            m_panelBottom.IsCurrent = false;
            m_panelBottom.Location = new Point(0, 616);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.NeedPaintDeepness = false;
            m_panelBottom.Size = new Size(634, 84);
            m_panelBottom.TabIndex = 3;
            m_panelBottom.TopBorder = false;
            m_panelBottom.UseGradient = false;
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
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
            m_buttonCancel.Dock = DockStyle.Right;
            m_buttonCancel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.Location = new Point(481, 0);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Orientation = Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new Size(77, 84);
            m_buttonCancel.Style = ButtonStyles.Standard;
            m_buttonCancel.TabIndex = 0;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;
            m_buttonCancel.Click += new EventHandler(m_buttonCancel_Click);
            // 
            // m_buttonUpload
            // 
            m_buttonUpload.ActiveTextColor = false;
            m_buttonUpload.AdvancedMode = false;
            m_buttonUpload.AutoCheck = false;
            m_buttonUpload.AutoScaleIcon = false;
            m_buttonUpload.BackColor = Color.Transparent;
            m_buttonUpload.BackColorGradient = Color.White;
            m_buttonUpload.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonUpload.BorderStyleLeft = BorderStyles.None;
            m_buttonUpload.BorderStyleRight = BorderStyles.None;
            m_buttonUpload.BottomColorGradient = Color.Empty;
            m_buttonUpload.Checked = false;
            m_buttonUpload.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonUpload.Description = "";
            m_buttonUpload.DisabledIcon = null;
            m_buttonUpload.Dock = DockStyle.Right;
            m_buttonUpload.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonUpload.Icon = null;
            m_buttonUpload.IconMouseDown = null;
            m_buttonUpload.IconMouseOver = null;
            m_buttonUpload.Id = null;
            m_buttonUpload.IgnoreSkin = false;
            m_buttonUpload.Location = new Point(558, 0);
            m_buttonUpload.Name = "m_buttonUpload";
            m_buttonUpload.Orientation = Orientation.Horizontal;
            m_buttonUpload.ShowDialogIndicator = false;
            m_buttonUpload.ShowMenuIndicator = false;
            m_buttonUpload.ShowSettingsIndicator = false;
            m_buttonUpload.Size = new Size(76, 84);
            m_buttonUpload.Style = ButtonStyles.Standard;
            m_buttonUpload.TabIndex = 1;
            m_buttonUpload.Text = "Upload";
            m_buttonUpload.TextAlign = ContentAlignment.BottomCenter;
            m_buttonUpload.TextAntiAlias = false;
            m_buttonUpload.TextOffset = 0;
            m_buttonUpload.UseOverline = false;
            m_buttonUpload.UseRightLine = false;
            m_buttonUpload.UseVisualStyleBackColor = false;
            m_buttonUpload.Click += new EventHandler(m_buttonUpload_Click);
            // 
            // m_progressBarTotal
            // 
            m_progressBarTotal.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_progressBarTotal.Location = new Point(12, 581);
            m_progressBarTotal.Name = "m_progressBarTotal";
            m_progressBarTotal.Size = new Size(549, 23);
            m_progressBarTotal.Step = 1;
            m_progressBarTotal.TabIndex = 4;
            // 
            // m_labelUploadTotalCount
            // 
            m_labelUploadTotalCount.AutoSize = true;
            m_labelUploadTotalCount.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            m_labelUploadTotalCount.Location = new Point(568, 581);
            m_labelUploadTotalCount.MaximumSize = new Size(55, 23);
            m_labelUploadTotalCount.MinimumSize = new Size(55, 23);
            m_labelUploadTotalCount.Name = "m_labelUploadTotalCount";
            m_labelUploadTotalCount.Size = new Size(55, 23);
            m_labelUploadTotalCount.TabIndex = 6;
            m_labelUploadTotalCount.Text = "0/0";
            m_labelUploadTotalCount.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // m_labelUploadProgress
            // 
            m_labelUploadProgress.AutoSize = true;
            m_labelUploadProgress.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            m_labelUploadProgress.Location = new Point(568, 547);
            m_labelUploadProgress.MaximumSize = new Size(55, 23);
            m_labelUploadProgress.MinimumSize = new Size(55, 23);
            m_labelUploadProgress.Name = "m_labelUploadProgress";
            m_labelUploadProgress.Size = new Size(55, 23);
            m_labelUploadProgress.TabIndex = 7;
            m_labelUploadProgress.Text = "0%";
            m_labelUploadProgress.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // m_passwordLabel
            // 
            m_passwordLabel.AutoSize = true;
            m_passwordLabel.Font = new Font("Microsoft Sans Serif", 8.25f);
            m_passwordLabel.Location = new Point(317, 191);
            m_passwordLabel.Name = "m_passwordLabel";
            m_passwordLabel.Size = new Size(56, 13);
            m_passwordLabel.TabIndex = 18;
            m_passwordLabel.Text = "Password:";
            m_passwordLabel.Visible = false;
            // 
            // m_whoCanWatchComboBox
            // 
            m_whoCanWatchComboBox.BackColor = Color.FromArgb(215, 215, 215);
            m_whoCanWatchComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            m_whoCanWatchComboBox.DrawText = true;
            m_whoCanWatchComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_whoCanWatchComboBox.FlatStyle = FlatStyle.Flat;
            m_whoCanWatchComboBox.Font = new Font("Microsoft Sans Serif", 8.25f);
            m_whoCanWatchComboBox.FormattingEnabled = true;
            m_whoCanWatchComboBox.ItemImageShift = 0;
            m_whoCanWatchComboBox.ItemTextShift = 0f;
            m_whoCanWatchComboBox.Location = new Point(320, 163);
            m_whoCanWatchComboBox.Name = "m_whoCanWatchComboBox";
            m_whoCanWatchComboBox.Size = new Size(281, 21);
            m_whoCanWatchComboBox.TabIndex = 17;
            m_whoCanWatchComboBox.SelectedIndexChanged += new EventHandler(m_whoCanWatchComboBox_SelectedIndexChanged);
            // 
            // m_textBoxPassword
            // 
            m_textBoxPassword.DrawHover = true;
            m_textBoxPassword.Location = new Point(320, 210);
            m_textBoxPassword.MinimumSize = new Size(100, 20);
            m_textBoxPassword.Name = "m_textBoxPassword";
            m_textBoxPassword.Size = new Size(281, 24);
            m_textBoxPassword.TabIndex = 16;
            m_textBoxPassword.Visible = false;
            // 
            // m_whoCanWatchLabel
            // 
            m_whoCanWatchLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            m_whoCanWatchLabel.Location = new Point(317, 134);
            m_whoCanWatchLabel.Name = "m_whoCanWatchLabel";
            m_whoCanWatchLabel.Size = new Size(200, 19);
            m_whoCanWatchLabel.TabIndex = 15;
            m_whoCanWatchLabel.Text = "Who can watch this panorama?";
            m_whoCanWatchLabel.TextAlign = ContentAlignment.BottomLeft;
            // 
            // OnlineFilesUploadingDialog
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            ClientSize = new Size(634, 700);
            Controls.Add(m_labelUploadProgress);
            Controls.Add(m_labelUploadTotalCount);
            Controls.Add(m_progressBarTotal);
            Controls.Add(m_groupBoxDestination);
            Controls.Add(m_groupBoxBasicInfo);
            Controls.Add(m_panelBottom);
            Controls.Add(m_progressBar);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OnlineFilesUploadingDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "PriteZa 360 Publishing";
            Load += new EventHandler(OnlineFilesUploadingDialog_Load);
            ((ISupportInitialize)m_errorProvider).EndInit();
            m_groupBoxDestination.ResumeLayout(false);
            m_groupBoxDestination.PerformLayout();
            ((ISupportInitialize)m_pictureBoxUserLogo).EndInit();
            m_groupBoxBasicInfo.ResumeLayout(false);
            m_groupBoxBasicInfo.PerformLayout();
            m_panelBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
