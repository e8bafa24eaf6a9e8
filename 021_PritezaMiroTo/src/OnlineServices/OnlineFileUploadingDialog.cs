/*
 * Lets the user describe a project, sanitary object, group object or file, choose an album and
 * privacy level, and upload it in the background. A ShowDialog overload builds an upload item,
 * fills the preview and fields, and shows the form. The upload button copies the fields into that
 * item and starts a Task running the matching procedure of m_UploadPriteza360ServiceUtils, which
 * reports back through events that the handlers here marshal to the UI thread. A static
 * CancelUpload flag on that type is shared by dialog and worker to stop work and mute progress.
 * Closing only hides the form, so one instance is reused across showings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.Panorama;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using Priteza.Web.Services.Model;
using MessageBox = Priteza.Framework.UI.PritezaMessageBox;
using System.Text.RegularExpressions;
using Priteza.Datamodel.Details;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Get;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.OnlineServices
{
	public partial class OnlineFileUploadingDialog: Form
	{
        #region Variables

        /// <summary>
        /// Item for the current showing: created by a ShowDialog overload, filled from the controls
        /// in CreateNewPanorama, then handed to the worker task.
        /// </summary>
        private UploadPriteza360Item m_UploadItem;
        /// <summary>
        /// Running or last upload task. It is null before the first upload and again after the form
        /// is hidden, and it is checked by the cancel button and before a new upload starts.
        /// </summary>
        private Task m_UploadTask = null;

        private UploadPriteza360ServiceUtils m_UploadPriteza360ServiceUtils;
        /// <summary>
        /// Albums passed to the ShowDialog overload, or fetched again after a new album is created;
        /// while null, the album list stays empty.
        /// </summary>
        private AlbumInfo[] UserAlbums { get; set; }
        /// <summary>
        /// Album the user picked last. ResetState leaves it set, so a later showing reselects it by
        /// id before the stored album id is tried.
        /// </summary>
        private AlbumInfo SelectedAlbum { get; set; }

        private System.ComponentModel.IContainer _components;
        private System.Windows.Forms.PictureBox m_PictureBox;
        private System.Windows.Forms.Label m_LabelName;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxName;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_ButtonUpload;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_ButtonCancel;
        private System.Windows.Forms.Label m_labelUploadedTo;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_ComboBoxAlbum;
        private Priteza.Framework.UI.AdvancedProgressBar m_ProgressBar;
        private System.Windows.Forms.ErrorProvider m_ErrorProvider;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_PanelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_ButtonSelectPreview;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_GroupBoxDestination;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_GroupBoxBasicInfo;
        private System.Windows.Forms.Label m_LabelAccountNameValue;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_ButtonCreateNewAlbum;
        private System.Windows.Forms.Label m_LabelCompany;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxCompany;
        private System.Windows.Forms.PictureBox m_PictureBoxUserLogo;
        private System.Windows.Forms.LinkLabel m_LinkLabelLogOut;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_PanelDestination;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxPassword;
        private System.Windows.Forms.Label m_whoCanWatchLabel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_PasswordLabel;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_WhoCanWatchComboBox;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_ShowMoreButton;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_MorePanel;
        private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_CheckBoxIncludeProjectItems;
        private System.Windows.Forms.Label m_LabelCollection;
        private System.Windows.Forms.Label m_LabelTextTag;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxObjectType;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxCollection;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxKeywords;
        private System.Windows.Forms.Label m_LabelDescription;
        private Priteza.Framework.Skin.Controls.NumericTextBox m_TextBoxDescription;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_ComboBoxRoomType;
        private System.Windows.Forms.Label m_LabelObjectType;
        private System.Windows.Forms.Label m_LabelRoomType;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineFileUploadingDialog"/> class.
        /// </summary>
        public OnlineFileUploadingDialog()
        {
            // The controls must exist before the handlers below can touch them. The handlers are
            // attached once for the life of the instance; because closing only hides the form, the
            // same subscriptions serve every later showing.
            InitializeComponent();
            m_UploadPriteza360ServiceUtils = new UploadPriteza360ServiceUtils();
            m_UploadPriteza360ServiceUtils.UpdateProgressBarEvent += M_UploadPriteza360ServiceUtils_UpdateProgressBarEvent;
            m_UploadPriteza360ServiceUtils.SetMaxProgressBarEvent += M_UploadPriteza360ServiceUtils_SetMaxProgressBarEvent;
            m_UploadPriteza360ServiceUtils.ShowWarningMessageBoxEvent += M_UploadPriteza360ServiceUtils_ShowWarningMessageBoxEvent;
            m_UploadPriteza360ServiceUtils.ShowQuestionMessageBoxEvent += OnShowQuestionMessageBoxEvent;
            m_UploadPriteza360ServiceUtils.EnableControlsEvent += EnableControls;
            m_UploadPriteza360ServiceUtils.UploadingErrorEvent += M_UploadPriteza360ServiceUtils_UploadingErrorEvent;
            m_UploadPriteza360ServiceUtils.UploadFinishedEvent += OnUploadFinished;
        }
		#endregion

		#region Methods

        /// <summary>
        /// Clears the albums and the upload item of an earlier showing.
        /// </summary>
        private void ResetState()
        {
            // Called first by each ShowDialog overload, before the new albums and item are
            // assigned.
            UserAlbums = null;
            m_UploadItem = null;
        }

        /// <summary>
        /// Updates the albums combo box.
        /// </summary>
        private void UpdateAlbumsComboBox()
        {
            // BeginUpdate and EndUpdate hold back redrawing while the list is rebuilt; the items
            // are cleared even when UserAlbums is null, which leaves the list empty.
            m_ComboBoxAlbum.BeginUpdate();
            m_ComboBoxAlbum.Items.Clear();

            if (UserAlbums != null)
            {
                var albumsFromUserAlbumsSorting = SortedUserAlbums();
                // добавляем элементы в выпадающий список в том же порядке, как они находятся в настройках
                AlbumInfo selectedAlbum = null;
                foreach (var albumInfo in albumsFromUserAlbumsSorting)
                {
                    m_ComboBoxAlbum.Items.Add(albumInfo);
                    // Two cases: while SelectedAlbum is unset, the album whose id equals the
                    // stored Priteza360CurrentAlbumID matches; once it is set, matching is by its
                    // id, which also finds a fresh AlbumInfo for the same album after a re-fetch.
                    if (SelectedAlbum == null && ModuleProperties.Instance.Priteza360CurrentAlbumID == albumInfo.AlbumId)
                    {
                        selectedAlbum = albumInfo;
                    }
                    else if (SelectedAlbum != null && albumInfo.AlbumId == SelectedAlbum.AlbumId)
                    {
                        selectedAlbum = albumInfo;
                    }
                }

                // Example: stored id 5 with albums ordered 7, 3, 5 selects album 5; if nothing
                // matched, the first item, 7, is selected instead.
                if (selectedAlbum != null)
                {
                    m_ComboBoxAlbum.SelectedItem = selectedAlbum;
                }
                else if (m_ComboBoxAlbum.Items.Count > 0)
                {
                    m_ComboBoxAlbum.SelectedIndex = 0;
                }

                SelectedAlbum = selectedAlbum;
            }

            m_ComboBoxAlbum.EndUpdate();
        }

        /// <summary>
        /// Orders the albums by the saved '|'-separated id list, then appends every album the list
        /// did not place, in its original order. Example: saved "7|3|x|9" with albums 3, 5, 7 gives
        /// 7 and 3 from the list (x fails to parse, 9 is not found), then 5, so 7, 3, 5. UserAlbums
        /// must be non-null; UpdateAlbumsComboBox calls this only then.
        /// </summary>
        private List<AlbumInfo> SortedUserAlbums()
        {
            List<AlbumInfo> result = new List<AlbumInfo>();

            List<string> userAlbumsSortingById = new List<string>();
            // With an empty or missing setting the id list stays empty, so the result is
            // UserAlbums in its own order.
            if (!String.IsNullOrEmpty(ModuleProperties.Instance.UserAlbumsSorting))
            {
                userAlbumsSortingById = ModuleProperties.Instance.UserAlbumsSorting.Split('|').ToList();
            }

            foreach (string strId in userAlbumsSortingById)
            {
                int intId;
                if (Int32.TryParse(strId, out intId))
                {
                    AlbumInfo album = GetAlbumById(UserAlbums, intId);
                    if (album != null)
                    {
                        result.Add(album);
                    }
                }
            }

            // Only albums not already placed from the saved list are appended here.
            foreach (AlbumInfo userAlbum in UserAlbums)
            {
                AlbumInfo sortedAlbum = GetAlbumById(result.ToArray(), userAlbum.AlbumId);
                if (sortedAlbum == null)
                {
                    result.Add(userAlbum);
                }
            }

            return result;
        }

        /// <summary>
        /// Linear search that returns the first album with the given id, or null when none matches
        /// or the array is empty.
        /// </summary>
        private AlbumInfo GetAlbumById(AlbumInfo[] albumsToSearchIn, int idAlbum)
        {
            foreach (AlbumInfo album in albumsToSearchIn)
            {
                if (album.AlbumId == idAlbum)
                {
                    return album;
                }
            }

            return null;
        }

        /// <summary>
        /// Updates the user info.
        /// </summary>
        private void UpdateUserInfo()
        {
            // A failure reading the account name or the avatar is reported and swallowed, so the
            // dialog still opens without them.
            try
            {
                m_LabelAccountNameValue.Text = PritezaSettings.GetPriteza360AccountName();

                // The avatar is a PNG named after the account inside AvatarsFolder; when that file
                // is missing, the picture box keeps whatever image it had.
                string avatarImagePath = Priteza360Helper.AvatarsFolder + PritezaSettings.GetPriteza360AccountName() + ".png";
                if (System.IO.File.Exists(avatarImagePath))
                {
                    m_PictureBoxUserLogo.Image = ImageUtil.ReadImageFromFile(avatarImagePath, true);
                }
            }
            catch (Exception exc)
            {
                ErrorManager.Report("OnlineFileUploadingDialog::UpdateUserInfo()", exc);
            }
        }

        private void DisableControls()
        {
            // does not work in another thread
            if (InvokeRequired)
            {
                // From a worker thread the same method is re-run on the UI thread through a
                // blocking Invoke, and this call then returns without touching any control.
                Action del = DisableControls;
                this.Invoke(del);
				return;
            }

            // Locks every editable input and hides the preview button while an upload runs;
            // EnableControls reopens these same controls.
            m_ButtonUpload.Enabled = false;
            m_TextBoxName.Enabled = false;
			m_TextBoxDescription.Enabled = false;
            m_ComboBoxRoomType.Enabled = false;
            m_ComboBoxAlbum.Enabled = false;
            m_ButtonCreateNewAlbum.Enabled = false;
            m_ButtonSelectPreview.Visible = false;
            m_TextBoxCompany.Enabled = false;
            m_TextBoxCollection.Enabled = false;
            m_TextBoxKeywords.Enabled = false;
        }

        private void EnableControls()
        {
            if (InvokeRequired)
            {
                Action del = EnableControls;
                this.Invoke(del);
				return;
            }

            // Resets the bar and reopens the inputs. The room type stays locked for VeltaZaObject
            // items, and the preview button shows only for panoramas. With no item yet, ?. yields
            // null, so the room type is enabled and the button is hidden.
            m_ProgressBar.Value = 0;
            m_ButtonUpload.Enabled = true;
            m_TextBoxName.Enabled = true;
			m_TextBoxDescription.Enabled = true;
            m_ComboBoxRoomType.Enabled = m_UploadItem?.UploadingMode != UploadingModes.VeltaZaObject;
            m_ComboBoxAlbum.Enabled = true;
            m_ButtonCreateNewAlbum.Enabled = true;
            m_ButtonSelectPreview.Visible = m_UploadItem?.UploadingMode == UploadingModes.Panorama;
            m_TextBoxCompany.Enabled = true;
            m_TextBoxCollection.Enabled = true;
            m_TextBoxKeywords.Enabled = true;
        }

		/// <summary>
		/// Empties the optional detail fields; OnLoad calls it before refilling them from the
		/// settings or the item.
		/// </summary>
		private void ClearControls()
		{
			m_TextBoxDescription.Text = string.Empty;
			m_TextBoxCompany.Text = string.Empty;
			m_TextBoxCollection.Text = string.Empty;
			m_TextBoxKeywords.Text = string.Empty;
		}

		/// <summary>
		/// Creates the new panorama.
		/// </summary>
		private void CreateNewPanorama()
		{
			// The password check runs before anything is locked, so a refused request leaves the
			// form editable.
			SharedElementPrivacyTypes currentPrivacyType = GetPrivacyType();
			if (currentPrivacyType == SharedElementPrivacyTypes.PeopleWithPassword &&
				String.IsNullOrEmpty(m_TextBoxPassword.Text))
			{
				MessageBox.Show(Strings.PLEASE_ENTER_PASSWORD, PritezaMessageBoxTypes.Warning);
				return;
			}

			// The controls are locked before the item is filled, so nothing changes while the
			// worker reads it.
			DisableControls();

			m_UploadItem.Name = m_TextBoxName.Text;
			m_UploadItem.Description = m_TextBoxDescription.Text;
			m_UploadItem.Album = (AlbumInfo)m_ComboBoxAlbum.SelectedItem;
			// Needs a room type selection, which OnLoad gives by selecting the first entry.
			m_UploadItem.RoomType = ((RoomTypeWrapper)m_ComboBoxRoomType.SelectedItem).RoomType;
			m_UploadItem.Company = m_TextBoxCompany.Text;
			m_UploadItem.Collection = m_TextBoxCollection.Text;
			m_UploadItem.Keywords = m_TextBoxKeywords.Text;
			m_UploadItem.PrivacyType = currentPrivacyType;
			m_UploadItem.Password = m_TextBoxPassword.Text;
			m_UploadItem.IncludeProjectItemsInfo = m_CheckBoxIncludeProjectItems.Checked;

			// An earlier upload that is still running is told to stop and given up to five seconds
			// to end before a new task is started.
			if (m_UploadTask != null && m_UploadTask.Status == TaskStatus.Running)
			{
				UploadPriteza360ServiceUtils.CancelUpload = true;
				m_UploadTask.Wait(new TimeSpan(0, 0, 0, 5));
			}

            // If Pelvabex, it is required to store user email in shared file info
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
            {
                // For the customers matched here the item carries an e-mail: the document's
                // customer e-mail, or else the one typed into the e-mail dialog that
                // EnsureCustomerEmail showed.
                string email = Document?.CustomerInfo?.EMail;
                if (String.IsNullOrEmpty(email))
                {
                    email = SystemDialogController.Instance.InputCustomerEmailDialog.Email;
                }
                m_UploadItem.AdditionalInfo = email;
            }


            // The flag is cleared only after the wait above, so an older task still sees the stop
            // request while it ends; until this point the progress handler ignores updates.
            UploadPriteza360ServiceUtils.CancelUpload = false;

            // The mode picks the procedure. Every branch tests the same value, so at most one task
            // starts, and only the Pdf procedure also receives the progress bar.
            if (m_UploadItem.UploadingMode == UploadingModes.Panorama)
			{
				m_UploadTask = Task.Run(() => m_UploadPriteza360ServiceUtils.UploadingPanoramaProcedure(m_UploadItem));
			}

			if (m_UploadItem.UploadingMode == UploadingModes.Picture)
			{
				m_UploadTask = Task.Run(() => m_UploadPriteza360ServiceUtils.UploadingPictureProcedure(m_UploadItem));
			}

			if (m_UploadItem.UploadingMode == UploadingModes.Project)
			{
				m_UploadTask = Task.Run(() => m_UploadPriteza360ServiceUtils.UploadingProjectProcedure(m_UploadItem));
			}

			if (m_UploadItem.UploadingMode == UploadingModes.ProjectModel3D)
			{
				m_UploadTask = Task.Run(() => m_UploadPriteza360ServiceUtils.UploadingProjectModel3DProcedure(m_UploadItem));
			}

            if (m_UploadItem.UploadingMode == UploadingModes.VeltaZaObject)
            {
                m_UploadTask = Task.Run(() => m_UploadPriteza360ServiceUtils.UploadingVeltaZaObjectProcedure(m_UploadItem));
            }

            if (m_UploadItem.UploadingMode == UploadingModes.Video)
            {
                m_UploadTask = Task.Run(() => m_UploadPriteza360ServiceUtils.UploadingPritezaVideoProcedure(m_UploadItem));
            }

            if (m_UploadItem.UploadingMode == UploadingModes.Pdf)
            {
                m_UploadTask = Task.Run(() => m_UploadPriteza360ServiceUtils.UploadingPritezaPdfProcedure(m_UploadItem, m_ProgressBar));
            }
        }

        /// <summary>
        /// Lets the user pick the panorama's preview; the dialog writes it into the file, and the
        /// new one is shown.
        /// </summary>
        private void ShowButtonSelectPreview_Click(object sender, EventArgs e)
        {
            // The file stream is closed as soon as FromFile returns; the selection dialog gets the
            // parsed panorama and the file path.
            SelectPreviewDialog dialog = SystemDialogController.Instance.SelectPreviewDialog;
            using (var fs = System.IO.File.OpenRead(m_UploadItem.FilePath))
                dialog.PanoramaFile = PanoramaFile.FromFile(fs);
            dialog.PathToFile = m_UploadItem.FilePath;
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            // The chosen preview is cloned into a stream, and the old picture is disposed before
            // it is replaced. The decoded image is copied into a new Bitmap, so the picture no
            // longer depends on the stream once that stream is closed.
            using (Stream streamFromPanorama = dialog.PanoramaFile.MainPreview.Clone().AsIoStream)
            {
                if (m_PictureBox.Image != null)
                    m_PictureBox.Image.Dispose();
                using (Image imageFromStream = Image.FromStream(streamFromPanorama))
                {
                    m_PictureBox.Image = new Bitmap(imageFromStream);
                }
            }
        }

		/// <summary>
		/// Gets the type of the privacy.
		/// </summary>
		/// <returns></returns>
		private SharedElementPrivacyTypes GetPrivacyType()
		{
			// Maps the selected entry's text to a privacy type by comparing it with the translated
			// strings. No selection, or text that matches none of the three, gives OnlyMe; for
			// example, the PEOPLE_WITH_PASSWORD entry gives PeopleWithPassword.
			if (m_WhoCanWatchComboBox.SelectedIndex == -1)
				return SharedElementPrivacyTypes.OnlyMe;

			string selectedItem = m_WhoCanWatchComboBox.Items[m_WhoCanWatchComboBox.SelectedIndex]?.ToString();
			if (selectedItem == Strings.EVERYONE)
				return SharedElementPrivacyTypes.Everyone;
			if (selectedItem == Strings.PEOPLE_WITH_AVAILABLE_LINK)
				return SharedElementPrivacyTypes.PeopleWithAvailableLink;
			if (selectedItem == Strings.PEOPLE_WITH_PASSWORD)
				return SharedElementPrivacyTypes.PeopleWithPassword;
			return SharedElementPrivacyTypes.OnlyMe;
		}

		/// <summary>
		/// Uploadings the finished.
		/// </summary>
		/// <param name="panoramaUrl">The panorama URL.</param>
		private void UploadingFinished(string panoramaUrl, UploadingModes mode)
		{
			// Runs on the UI thread once the worker ends. The result page opens in the built-in
			// browser unless a stop was requested, and Close then only hides the form.
			if (!UploadPriteza360ServiceUtils.CancelUpload)
			{
				Priteza360Helper.ShowChromiumWebBrowser(this, panoramaUrl);
			}
			Close();
		}

		/// <summary>
		/// Uploadings the error.
		/// </summary>
		/// <param name="exc">The exc.</param>
		private void UploadingError(Exception exc)
		{
            // Joins the fixed message and the detail from Priteza360Helper.GetErrorMessage with
            // "\n\r".
            string messageBoxText = Strings.CANNOT_UPLOAD_MEDIA_ITEM + "\n\r" + Priteza360Helper.GetErrorMessage(exc);

            MessageBox.Show(messageBoxText, PritezaMessageBoxTypes.Error);

            m_ButtonCreateNewAlbum.Enabled = true;
            EnableControls();
            // Setting the flag marks the upload as ended, so late progress updates are dropped and
            // the next cancel click closes the dialog.
            UploadPriteza360ServiceUtils.CancelUpload = true;
            m_ProgressBar.Value = 0;
		}

		/// <summary>
		/// Checks the album name.
		/// </summary>
		private void CheckAlbumName()
		{
			// Accepts one or more digits, Latin letters, Cyrillic letters in the А–Я and а–я
			// ranges, and spaces. "Album 2" passes, while "Album-2" and an empty name fail. A
			// failure only places the error marker next to the name box; it does not stop an
			// upload.
			var regex = new Regex("^[0-9A-Za-zА-Яа-я ]+$");
			string name = m_TextBoxName.Text;
			bool isMatched = regex.IsMatch(name);
			if (!isMatched)
			{
				m_ErrorProvider.SetError(m_TextBoxName, "Field contains unacceptable signs");
			}
			else
			{
				// Clear removes every error on this provider, and the name marker is the only one
				// set.
				m_ErrorProvider.Clear();
			}
		}
		#endregion

		#region Events

		#region Form

		/// <summary>
		/// When the dialog closing.
		/// </summary>
		/// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs"/> that contains the event data. </param>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			// Closing is cancelled here and OnFormClosing lets only exit and shutdown reasons
			// through, so Close() never disposes the dialog and the same instance can be shown
			// again; the flag also tells the background upload to stop.
			e.Cancel = true;
			UploadPriteza360ServiceUtils.CancelUpload = true;
		}

		/// <summary>
		/// When the form is closed unexpectedly.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.FormClosingEventArgs"/> that contains the event data.</param>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// A user close and the owner closing are turned into a hide, which keeps this instance
			// for the next showing.
			if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.FormOwnerClosing)
			{
				e.Cancel = true;
				Hide();
			}
			else
			{
				// For other reasons, such as shutdown or an exit call, the cancel set in OnClosing
				// is undone so the form really closes; CloseReason.None keeps that cancel.
				if (e.CloseReason != CloseReason.None)
				{
					e.Cancel = false;
				}
				base.OnFormClosing(e);
			}
		}

        /// <summary>
        /// When the current visibility of the form is changed.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Hiding drops the task reference and reopens the inputs, so the next showing starts
            // with no task and with editable controls.
            if (!Visible)
            {
                this.m_UploadTask = null;
                this.EnableControls();
            }

            // Reset to show less
            if (m_ShowMoreButton.Checked && Visible)
            {
                m_ShowMoreButton.Checked = false;
                m_ShowMoreButton.Text = Strings.SHOW_MORE + "...";
                UpdateMorePanel();
            }

        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The bar color is taken from ColorSchema each time the form is shown.
            m_ProgressBar.ProgressBarColor = ColorSchema.ActiveControlColor;

            // For Brivalia and Pelvabex customers the upload starts right after the dialog is shown
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() ||
                PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                // A pool thread waits 100 ms, then BeginInvoke queues the upload click on the UI
                // thread, so it runs after OnShown has returned.
                Task.Run(delegate
                    {
                        System.Threading.Thread.Sleep(100);
                        this.BeginInvoke(new Action(delegate { OnButtonUploadClick(this, e); }));
                    });
            }
        }

        /// <summary>
        /// Fills the room types, privacy types and the user data when the form is loaded.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            ClearControls();

            m_ComboBoxRoomType.Items.Clear();
            // Six room types in a fixed order; the first, Bathroom, stays selected unless a
            // panorama item names another type below.
            m_ComboBoxRoomType.Items.Add(new RoomTypeWrapper(RoomTypes.Bathroom));
            m_ComboBoxRoomType.Items.Add(new RoomTypeWrapper(RoomTypes.Kitchen));
            m_ComboBoxRoomType.Items.Add(new RoomTypeWrapper(RoomTypes.LivingRoom));
            m_ComboBoxRoomType.Items.Add(new RoomTypeWrapper(RoomTypes.Pool));
            m_ComboBoxRoomType.Items.Add(new RoomTypeWrapper(RoomTypes.PublicArea));
            m_ComboBoxRoomType.Items.Add(new RoomTypeWrapper(RoomTypes.Exterior));
            m_ComboBoxRoomType.SelectedIndex = 0;

            // VeltaZaObject items show the read-only object type instead of the room type and hide
            // the project items option; every other mode shows the room type.
            m_CheckBoxIncludeProjectItems.Visible = m_UploadItem.UploadingMode != UploadingModes.VeltaZaObject;
            m_LabelRoomType.Visible = m_UploadItem.UploadingMode != UploadingModes.VeltaZaObject;
            m_ComboBoxRoomType.Visible = m_UploadItem.UploadingMode != UploadingModes.VeltaZaObject;
            m_LabelObjectType.Visible = m_UploadItem.UploadingMode == UploadingModes.VeltaZaObject;
            m_TextBoxObjectType.Visible = m_UploadItem.UploadingMode == UploadingModes.VeltaZaObject;

            if (m_UploadItem.UploadingMode == UploadingModes.VeltaZaObject && m_UploadItem.SanitaryObject != null)
            {
                // The object type is filled only when the item has a sanitary object.
                m_TextBoxObjectType.Text = m_UploadItem.SanitaryObject.GetObjectType().ToString();
            }

            UpdateAlbumsComboBox();

            m_TextBoxCompany.Text = PritezaSettings.CurrentUserSettings.CurrentCompany;

            // A panorama item carries metadata from its file, and that metadata replaces the fresh
            // values here. The company from the settings stays when the item's company is empty.
            if (m_UploadItem.UploadingMode == UploadingModes.Panorama)
            {
                m_TextBoxCollection.Text = m_UploadItem.Collection;
                if (!String.IsNullOrEmpty(m_UploadItem.Company))
                {
                    m_TextBoxCompany.Text = m_UploadItem.Company;
                }
                m_TextBoxDescription.Text = m_UploadItem.Description;
                m_TextBoxKeywords.Text = m_UploadItem.Keywords;

                // Selects the room type entry whose type equals the item's. If several match, the
                // last one wins; if none matches, the first entry stays selected.
                foreach (object roomType in m_ComboBoxRoomType.Items.Cast<object>().Where(item => ((RoomTypeWrapper)item).RoomType == m_UploadItem.RoomType))
                {
                    m_ComboBoxRoomType.SelectedItem = roomType;
                }
            }

            UpdateUserInfo();

            m_WhoCanWatchComboBox.Items.Clear();
            m_WhoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => Strings.EVERYONE));
            m_WhoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => Strings.PEOPLE_WITH_AVAILABLE_LINK));
            m_WhoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => Strings.PEOPLE_WITH_PASSWORD));
            m_WhoCanWatchComboBox.Items.Add(new TranslatedStringObject(() => Strings.ONLY_ME));

            // A stored privacy index is used only inside 0..3. A public album then forces index 1,
            // the second entry. Example: stored 2 with a private album selects entry 2, and the
            // index-changed handler then shows the password box.
            if (ModuleProperties.Instance.Priteza360CurrentPrivacyType != -1 &&
                ModuleProperties.Instance.Priteza360CurrentPrivacyType < m_WhoCanWatchComboBox.Items.Count)
            {
                AlbumInfo selectedAlbum = (AlbumInfo)m_ComboBoxAlbum.SelectedItem;
                if (selectedAlbum != null && selectedAlbum.IsPublic)
                {
                    m_WhoCanWatchComboBox.SelectedIndex = 1;
                }
                else
                {
                    m_WhoCanWatchComboBox.SelectedIndex = ModuleProperties.Instance.Priteza360CurrentPrivacyType;
                }
            }
            else
            {
                m_WhoCanWatchComboBox.SelectedIndex = m_WhoCanWatchComboBox.Items.IndexOf(Strings.ONLY_ME);
            }

            // For either customer matched below, the destination part is hidden, the link privacy
            // entry is chosen, project items are excluded and the window shrinks to a DPI-scaled
            // height of 635.
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                this.m_GroupBoxDestination.Text = Strings.YOUR_BRABERIA_PriteZa360_ACCOUNT;
                this.Text = Strings.BRABERIA_PriteZa360_PUBLISHING;
                m_WhoCanWatchComboBox.SelectedIndex = m_WhoCanWatchComboBox.Items.IndexOf(Strings.PEOPLE_WITH_AVAILABLE_LINK);
                m_CheckBoxIncludeProjectItems.Checked = false;
                m_PanelDestination.Visible = false;
                m_GroupBoxDestination.Visible = false;
                this.Height = DpiCompensateHelper.CompensateDpi(635);
            }
            else
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                this.m_GroupBoxDestination.Text = Strings.YOUR_PELVABEX_PriteZa360_ACCOUNT;
                this.Text = Strings.PELVABEX_PriteZa360_PUBLISHING;
                m_WhoCanWatchComboBox.SelectedIndex = m_WhoCanWatchComboBox.Items.IndexOf(Strings.PEOPLE_WITH_AVAILABLE_LINK);
                m_CheckBoxIncludeProjectItems.Checked = false;
                m_PanelDestination.Visible = false;
                m_GroupBoxDestination.Visible = false;
                this.Height = DpiCompensateHelper.CompensateDpi(635);
            }
        }


        #endregion

        #region Other controls

        /// <summary>
        /// Handles the Load event of the OnlineFileUploadingDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnOnlinePanoramaUploadingDialogLoad(object sender, EventArgs e)
		{
			// The icons come from the skin at load time; UpdateMorePanelIcon sets the plus or
			// minus icon for the current expand state.
			m_ButtonUpload.Icon = Get.SkinManager.GetOkIcon();
			m_ButtonCancel.Icon = Get.SkinManager.GetCancelIcon();
			Icon = Get.SkinManager.GetIconById(@"Menu\PriteZa360.ico", 32);
            UpdateMorePanelIcon();
        }

        /// <summary>
        /// Handles the Click event of the OnButtonUploadClick control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonUploadClick(object sender, EventArgs e)
        {
			// Only an empty name stops the upload here; the character check in CheckAlbumName only
			// marks the box.
			if (String.IsNullOrEmpty(m_TextBoxName.Text))
			{
				MessageBox.Show(this, Strings.ENTER_VALID_DATA, PritezaMessageBoxTypes.Error);
				m_TextBoxName.SelectAll();
				m_TextBoxName.Focus();
				return;
			}

			// The privacy index and album id are saved before the upload starts, so they become
			// the defaults for the next showing even if the upload fails.
			ModuleProperties.Instance.Priteza360CurrentPrivacyType = m_WhoCanWatchComboBox.SelectedIndex;

			if (SelectedAlbum != null)
			{
				ModuleProperties.Instance.Priteza360CurrentAlbumID = SelectedAlbum.AlbumId;
				// Moves the chosen album to the front of the saved album order.
				ChangeLastUsedAlbumPosition();
			}

			CreateNewPanorama();
		}

		/// <summary>
		/// Changes the last used album position.
		/// </summary>
		private void ChangeLastUsedAlbumPosition()
		{
			// Rebuilds the '|'-separated id list with the current album first. Example: "7|3|9"
			// with current album 3 becomes "3|7|9", and an empty setting with album 5 becomes "5".
			// Remove drops only the first copy of the id.
			var userAlbumsSortingByIdList = new List<string>();
			if (!String.IsNullOrEmpty(ModuleProperties.Instance.UserAlbumsSorting))
			{
				userAlbumsSortingByIdList = ModuleProperties.Instance.UserAlbumsSorting.Split('|').ToList();
			}

			string albumId = ModuleProperties.Instance.Priteza360CurrentAlbumID.ToString();
			if (userAlbumsSortingByIdList.Contains(albumId))
			{
				userAlbumsSortingByIdList.Remove(albumId);
			}
			userAlbumsSortingByIdList.Insert(0, albumId);

			string newUserAlbumsSorting = string.Empty;
			foreach (string albumIdStr in userAlbumsSortingByIdList)
			{
				if (!string.IsNullOrEmpty(newUserAlbumsSorting))
				{
					newUserAlbumsSorting += "|";
				}
				newUserAlbumsSorting += albumIdStr;
			}
			ModuleProperties.Instance.UserAlbumsSorting = newUserAlbumsSorting;
		}

		/// <summary>
		/// Called when uploading finished.
		/// </summary>
		/// <param name="panoramaUrl">The panorama URL.</param>
		/// <param name="mode"></param>
		private void OnUploadFinished(string panoramaUrl, UploadingModes mode)
		{
			// The worker raises this on its own thread; Invoke blocks the worker until
			// UploadingFinished has run on the UI thread.
			if (InvokeRequired)
			{
				Action<string, UploadingModes> del = UploadingFinished;
				Invoke(del, panoramaUrl, mode);
			}
			else
			{
				UploadingFinished(panoramaUrl, mode);
			}
		}

		/// <summary>
		/// Handles the SetMaxProgressBar event of the upload service.
		/// </summary>
		/// <param name="max">The max.</param>
		private void M_UploadPriteza360ServiceUtils_SetMaxProgressBarEvent(int max)
		{
			// BeginInvoke queues the change on the UI thread without making the worker wait.
			if (m_ProgressBar.InvokeRequired)
			{
				var del = new UploadPriteza360ServiceUtils.SetMaxProgressBarDelegate(M_UploadPriteza360ServiceUtils_SetMaxProgressBarEvent);
				m_ProgressBar.BeginInvoke(del, max);
			}
			else
			{
				m_ProgressBar.Maximum = max;
			}
		}

		/// <summary>
		/// Handles the UpdateProgressBar event of the upload service.
		/// </summary>
		/// <param name="value">The value.</param>
		private void M_UploadPriteza360ServiceUtils_UpdateProgressBarEvent(int value)
		{
			if (m_ProgressBar.InvokeRequired)
			{
				var del = new UploadPriteza360ServiceUtils.UpdateProgressBarDelegate(M_UploadPriteza360ServiceUtils_UpdateProgressBarEvent);
				m_ProgressBar.BeginInvoke(del, value);
			}
			else
			{
                // Updates that arrive after a stop request or an error are dropped.
                if (UploadPriteza360ServiceUtils.CancelUpload)
                    return;

				// A negative value switches to an endless marquee. Any other value returns to
				// blocks and advances one step, because PerformStep adds Step, which
				// InitializeComponent sets to 1. Example: after SetMax 4, four non-negative
				// updates fill the bar whatever values they carry.
				if (value < 0)
				{
					m_ProgressBar.Style = ProgressBarStyle.Marquee;
				}
				else
				{
					if (m_ProgressBar.Style != ProgressBarStyle.Blocks)
						m_ProgressBar.Style = ProgressBarStyle.Blocks;
					m_ProgressBar.PerformStep();
				}
			}
		}


        /// <summary>
        /// Shows the warning message box.
        /// </summary>
        /// <param name="message"></param>
		private void M_UploadPriteza360ServiceUtils_ShowWarningMessageBoxEvent(string message)
		{
			// Invoke blocks the worker until the warning is closed.
			if (InvokeRequired)
			{
				var del = new UploadPriteza360ServiceUtils.ShowWarningMessageBoxDelegate(M_UploadPriteza360ServiceUtils_ShowWarningMessageBoxEvent);
				Invoke(del,message);
			}
			else
			{
				MessageBox.Show(this, message, PritezaMessageBoxTypes.Warning);
			}
		}

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private DialogResult OnShowQuestionMessageBoxEvent(string message)
        {
            // The worker waits for the answer: Invoke returns the DialogResult of the UI-thread
            // call back to it.
            if (InvokeRequired)
            {
                var del = new UploadPriteza360ServiceUtils.ShowMessageBoxDelegate(OnShowQuestionMessageBoxEvent);
                return (DialogResult) Invoke(del, message);
            }
            else
            {
                var result = MessageBox.Show(this, message, PritezaMessageBoxTypes.YesNo);
                // Any answer other than Yes reopens the inputs.
                if (result != DialogResult.Yes)
                {
                    EnableControls();
                }
                return result;
            }
        }

		/// <summary>
		/// Handles the UploadingError event of the upload service.
		/// </summary>
		/// <param name="exc">The exc.</param>
		private void M_UploadPriteza360ServiceUtils_UploadingErrorEvent(Exception exc)
		{
			// The error is reported first, then handled by UploadingError on the UI thread.
			ErrorManager.Report("OnlineFilesUploadingDialog", exc);
			if (InvokeRequired)
			{
				var del = new UploadPriteza360ServiceUtils.UploadingErrorDelegate(M_UploadPriteza360ServiceUtils_UploadingErrorEvent);
				Invoke(del, exc);
			}
			else
			{
				UploadingError(exc);
			}
		}

		/// <summary>
		/// Handles the Click event of the onCancelButtonClick control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void onCancelButtonClick(object sender, EventArgs e)
		{
		    // && binds tighter than ||, so the dialog closes when the task has completed, faulted
		    // or been cancelled, or when a stop was already requested. In every other case the
		    // flag is set, the inputs reopen and the dialog stays open.
		    if (m_UploadTask != null && (m_UploadTask.IsCanceled || m_UploadTask.IsCompleted || m_UploadTask.IsFaulted) || UploadPriteza360ServiceUtils.CancelUpload)
		    {
                UploadPriteza360ServiceUtils.CancelUpload = true;
                Close();
            }
		    else
            {
                UploadPriteza360ServiceUtils.CancelUpload = true;
                EnableControls();
                m_ProgressBar.Value = 0;
            }
		}

		/// <summary>
		/// Handles the TextChanged event of the m_TextBoxName control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnTextBoxNameTextChanged(object sender, EventArgs e)
		{
			// Re-checks the name text on each change.
			CheckAlbumName();
		}

		/// <summary>
		/// Signs out of the portal account; without it nothing can be uploaded, so the dialog closes.
		/// </summary>
		private void LogOut()
		{
		    Priteza360Helper.SingOutPriteZa360Account();
		    // Cancel is what the caller of ShowDialog receives.
		    DialogResult = DialogResult.Cancel;
		    Close();
		}

		/// <summary>
		/// Handles the Click event of the m_linkLabelLogOut control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnLinkLabelLogOutClick(object sender, EventArgs e)
		{
		    using (new WaitCursor())
		    {
		        LogOut();
            }
		}

		/// <summary>
		/// Handles the SelectedIndexChanged event of the m_comboBoxAlbum control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnComboBoxAlbum_SelectedIndexChanged(object sender, EventArgs e)
        {
			// A null selection, as after Items.Clear, leaves SelectedAlbum unchanged, so the
			// choice survives a rebuild of the list.
			if(m_ComboBoxAlbum.SelectedItem != null)
			{
				SelectedAlbum = (AlbumInfo) m_ComboBoxAlbum.SelectedItem;
			}
		}

		/// <summary>
		/// Handles the SelectedIndexChanged event of the m_WhoCanWatchComboBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnPrivacyTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			var currentPrivacyType = GetPrivacyType();

			// The password label and box are shown only for the password option and are hidden for
			// the others.
			if (currentPrivacyType == SharedElementPrivacyTypes.PeopleWithPassword)
			{
				m_PasswordLabel.Visible = true;
				m_TextBoxPassword.Visible = true;
			}
			else
			{
				m_PasswordLabel.Visible = false;
				m_TextBoxPassword.Visible = false;
			}
		}

        private void OnMoreDetailsButtonClick(Object a_Sender, EventArgs a_Event)
        {
            // Both this toggle and the reset in OnVisibleChanged go through UpdateMorePanel, so
            // the text, the panel and the icon change together.
            m_ShowMoreButton.Checked = !m_ShowMoreButton.Checked;
            UpdateMorePanel();
        }

        private void UpdateMorePanel()
        {
            m_ShowMoreButton.Text = m_ShowMoreButton.Checked ? Strings.SHOW_LESS + "..." : Strings.SHOW_MORE + "...";

            // SuspendLayout and ResumeLayout make the panel's visibility change lay out the form
            // only once.
            this.SuspendLayout();

            m_MorePanel.Visible = m_ShowMoreButton.Checked;

            UpdateMorePanelIcon();

            this.ResumeLayout();
        }

        private void UpdateMorePanelIcon()
        {
            if (!m_ShowMoreButton.Checked)
            {
                // Plus icon while collapsed, minus icon while expanded.
                m_ShowMoreButton.Icon = Get.SkinManager.GetIconById(@"\Main\plus.ico", 16);
            }
            else
            {
                m_ShowMoreButton.Icon = Get.SkinManager.GetIconById(@"\Main\minus.ico", 16);
            }
        }


        /// <summary>
        /// Handles the onCreateNewAlbumClick control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnCreateNewAlbumClick(object sender, EventArgs e)
        {
			// CreateUserAlbum returns null when no album was made. Otherwise the albums are
			// fetched again, and SelectedAlbum is set first so UpdateAlbumsComboBox selects the
			// new album by its id.
			AlbumInfo createdAlbumInfo = Priteza360Helper.CreateUserAlbum(this);
			if (createdAlbumInfo != null)
			{
			    m_ComboBoxAlbum.Items.Clear();
				UserAlbums = Priteza360Helper.GetUserAlbums();
				SelectedAlbum = createdAlbumInfo;
				UpdateAlbumsComboBox();
			}
		}

        /// <summary>
        /// Asks Brivalia and Pelvabex customers for a contact e-mail when the document has none.
        /// </summary>
        /// <returns><c>false</c> if the e-mail dialog was cancelled.</returns>
        private bool EnsureCustomerEmail()
        {
            // && short-circuits, so the e-mail dialog opens only for the matched customers and
            // only when the document has no e-mail. In every other case the method returns true
            // without showing a dialog.
            string email = Document?.CustomerInfo?.EMail;
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex() &&
                String.IsNullOrEmpty(email) &&
                SystemDialogController.Instance.InputCustomerEmailDialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            return true;
        }

        #endregion

        #endregion

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="projectRecord">The panorama.</param>
        /// <param name="userAlbums">The online user albums.</param>
        /// <returns></returns>
        public DialogResult ShowDialog(IWin32Window owner, ProjectRecord projectRecord, AlbumInfo[] userAlbums)
        {
            // Every overload follows the same order: e-mail check, reset, progress reset, albums,
            // new item, control states for the item's mode, then preview and texts; the base
            // ShowDialog shows the form last.
            if (!EnsureCustomerEmail())
            {
                return DialogResult.Cancel;
            }

            ResetState();

            m_ProgressBar.Value = 0;
            UserAlbums = userAlbums;
            m_UploadItem = UploadPriteza360ServiceUtils.CreateUploadItem(projectRecord);
            // EnableControls must come after m_UploadItem is set, because the room type and
            // preview button states depend on its mode.
            EnableControls();

            // The scaling works on a clone of the record's preview, not on the record's own image.
            var image = (Image) projectRecord.PreviewImage.Clone();
            m_PictureBox.Image = ImageUtil.ScaleToCubicImage(image, m_PictureBox.Size.Width);

            m_TextBoxName.Text = Path.GetFileNameWithoutExtension(projectRecord.Name);
            m_TextBoxDescription.Text = string.Empty;
            m_labelUploadedTo.Text = Strings.PROJECT_WILL_BE_UPLOADED_TO;
            m_whoCanWatchLabel.Text = Strings.WHO_CAN_WATCH_THIS_PROJECT;

            return ShowDialog(owner);
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="sanitaryObject"></param>
        /// <param name="userAlbums">The online user albums.</param>
        /// <returns></returns>
        public DialogResult ShowDialog(IWin32Window owner, ISanitary sanitaryObject, AlbumInfo[] userAlbums)
        {
            if (!EnsureCustomerEmail())
            {
                return DialogResult.Cancel;
            }

            ResetState();

            m_ProgressBar.Value = 0;
            UserAlbums = userAlbums;
            m_UploadItem = UploadPriteza360ServiceUtils.CreateUploadItem(sanitaryObject);
            EnableControls();

            // Without a thumbnail file, a thumbnail is rendered from the built 3D object through
            // OperationManager; otherwise the file is decoded.
            if (!System.IO.File.Exists(sanitaryObject.ThumbnailFileName))
            {
                m_PictureBox.Image = (Image)OperationManager.Execute("Image ElneNo::GenerateThumbnail(Object3D)", sanitaryObject.Build());
            }
            else
            {
                m_PictureBox.Image = ImageUtil.DecodeVsJpeg(sanitaryObject.ThumbnailFileName, true);
            }

            m_TextBoxName.Text = sanitaryObject.OrderNumber;
            m_TextBoxDescription.Text = sanitaryObject.Description;
            m_labelUploadedTo.Text = Strings.OBJECT_WILL_BE_UPLOADED_TO;
            m_whoCanWatchLabel.Text = Strings.WHO_CAN_WATCH_THIS_OBJECT;

            return ShowDialog(owner);
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="groupObject"></param>
        /// <param name="userAlbums">The online user albums.</param>
        /// <returns></returns>
        public DialogResult ShowDialog(IWin32Window owner, GroupObject groupObject, AlbumInfo[] userAlbums)
        {
            if (!EnsureCustomerEmail())
            {
                return DialogResult.Cancel;
            }

            ResetState();

            m_ProgressBar.Value = 0;
            UserAlbums = userAlbums;
            m_UploadItem = UploadPriteza360ServiceUtils.CreateUploadItem(groupObject);
            EnableControls();

            m_PictureBox.Image = (Image)OperationManager.Execute("Image ElneNo::GenerateThumbnail(Object3D)", groupObject);

            m_TextBoxName.Text = groupObject.Name;
            // Name fallbacks in order: the group's name, then the details' order number, then the
            // thumbnail file name without extension. Example: with an empty name and an empty
            // order number, thumbnail "C:\t\sink01.jpg" gives "sink01".
            if (String.IsNullOrEmpty(m_TextBoxName.Text) && groupObject.Details != null)
            {
                m_TextBoxName.Text = groupObject.Details.OrderNumber;
            }
            if (String.IsNullOrEmpty(m_TextBoxName.Text) && groupObject.Details != null)
            {
                m_TextBoxName.Text = Path.GetFileNameWithoutExtension(groupObject.Details.ThumbnailFileName);
            }
            if (groupObject.Details != null)
            {
                m_TextBoxDescription.Text = groupObject.Details.Description;
            }
            m_labelUploadedTo.Text = Strings.OBJECT_WILL_BE_UPLOADED_TO;
            m_whoCanWatchLabel.Text = Strings.WHO_CAN_WATCH_THIS_OBJECT;

            return ShowDialog(owner);
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="filePath"></param>
        /// <param name="userAlbums">The online user albums.</param>
        /// <returns></returns>
        public DialogResult ShowDialog(IWin32Window owner, string filePath, AlbumInfo[] userAlbums)
        {
            if (!EnsureCustomerEmail())
            {
                return DialogResult.Cancel;
            }

            ResetState();

            m_ProgressBar.Value = 0;
            UserAlbums = userAlbums;
            m_UploadItem = UploadPriteza360ServiceUtils.CreateUploadItem(filePath);
            EnableControls();

            try
            {
                // CreateUploadItem sets the mode from this path; each branch sets the preview and
                // the two label texts.
                if (m_UploadItem.UploadingMode == UploadingModes.Panorama)
                {
                    PanoramaFile panoramaFile;
                    using (var fs = System.IO.File.OpenRead(filePath))
                    {
                        panoramaFile = PanoramaFile.FromFile(fs);
                    }
                    // As in the preview button handler, the preview is copied into a new Bitmap so
                    // it does not depend on the closed stream.
                    using (Stream streamFromPanorama = panoramaFile.MainPreview.Clone().AsIoStream)
                    {
                        if (m_PictureBox.Image != null)
                            m_PictureBox.Image.Dispose();
                        using (Image imageFromStream = Image.FromStream(streamFromPanorama))
                        {
                            m_PictureBox.Image = new Bitmap(imageFromStream);
                        }
                    }
                    m_labelUploadedTo.Text = Strings.PANORAMA_WILL_BE_UPLOADED_TO;
                    m_whoCanWatchLabel.Text = Strings.WHO_CAN_WATCH_THIS_PANORAMA;
                }
                else if (m_UploadItem.UploadingMode == UploadingModes.Picture)
                {
                    m_PictureBox.Image = ImageUtil.ScaleToCubicImage(m_UploadItem.PreviewImage, m_PictureBox.Size.Width);
                    m_ButtonSelectPreview.Visible = false;
                    m_labelUploadedTo.Text = Strings.PICTURE_WILL_BE_UPLOADED_TO;
                    m_whoCanWatchLabel.Text = Strings.WHO_CAN_WATCH_THIS_PICTURE;
                }
                else if (m_UploadItem.UploadingMode == UploadingModes.Video)
                {
                    m_PictureBox.Image = ImageUtil.ScaleToCubicImage(m_UploadItem.PreviewImage, m_PictureBox.Size.Width);
                    m_ButtonSelectPreview.Visible = false;
                    m_labelUploadedTo.Text = Strings.VIDEO_WILL_BE_UPLOADED_TO;
                    m_whoCanWatchLabel.Text = Strings.WHO_CAN_WATCH_THIS_VIDEO;
                }
                else if (m_UploadItem.UploadingMode == UploadingModes.Pdf)
                {
                    m_PictureBox.Image = ImageUtil.ScaleToCubicImage(m_UploadItem.PreviewImage, m_PictureBox.Size.Width);
                    m_ButtonSelectPreview.Visible = false;
                    m_labelUploadedTo.Text = Strings.PDF_WILL_BE_UPLOADED_TO;
                    m_whoCanWatchLabel.Text = Strings.WHO_CAN_WATCH_THIS_PDF;
                }
                else if (m_UploadItem.UploadingMode == UploadingModes.ProjectModel3D)
                {
                    // A new thumbnail is made when the item has none, or when the record is the
                    // open project and that project has unsaved changes.
                    bool needSave = Get.DocumentManager != null && m_UploadItem.ProjectRecord?.ProjectFolder == Get.DocumentManager.CurrentProjectFolder && Get.DocumentManager.IsModified;

                    if (m_UploadItem.PreviewImage == null || needSave)
                    {
                        Image thumbnail = ProjectThumbnailMaker.GetThumbnail(ModuleProperties.Instance.ProjectPreviewThumbnailSize);
                        // The thumbnail is written over the record's thumbnail file as JPEG and
                        // also kept as the item's preview.
                        thumbnail.Save(m_UploadItem.ProjectRecord.ThumbnailFilename, ImageFormat.Jpeg);
                        m_UploadItem.PreviewImage = thumbnail;
                    }

                    if (m_UploadItem.PreviewImage != null)
                    {
                        m_PictureBox.Image = ImageUtil.ScaleToCubicImage(m_UploadItem.PreviewImage, m_PictureBox.Size.Width);
                        m_PictureBox.Invalidate();
                    }

                    m_ButtonSelectPreview.Visible = false;
                    m_labelUploadedTo.Text = Strings.PROJECT_WILL_BE_UPLOADED_TO;
                    m_whoCanWatchLabel.Text = Strings.WHO_CAN_WATCH_THIS_PROJECT;
                }
            }
            catch (Exception ex)
            {
                // Any failure while preparing shows the message, hides the form and returns Abort
                // without showing the dialog.
                MessageBox.Show(this, ex.Message, PritezaMessageBoxTypes.Error, false, true);
                Hide();
                return DialogResult.Abort;
            }

            // The item's name is used first; the file name without extension is the fallback, so
            // "C:\p\hall.pano" gives "hall".
            m_TextBoxName.Text = m_UploadItem.Name;
            if (string.IsNullOrEmpty(m_TextBoxName.Text))
            {
                m_TextBoxName.Text = Path.GetFileNameWithoutExtension(filePath);
            }
            m_TextBoxDescription.Text = string.Empty;

            return ShowDialog(owner);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The preview image is disposed whatever the value of disposing, before the designer
            // components are disposed.
            if (m_PictureBox != null && m_PictureBox.Image != null)
            {
                m_PictureBox.Image.Dispose();
            }

            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls, nests them in group boxes and panels, and wires their events to the
        /// handlers above. The cancel button is the form's CancelButton and returns DialogResult
        /// Cancel. The progress bar's Step of 1 is the amount each progress update advances.
        /// </summary>
        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
            this.m_ProgressBar = new Priteza.Framework.UI.AdvancedProgressBar();
            this.m_ErrorProvider = new System.Windows.Forms.ErrorProvider(this._components);
            this.m_GroupBoxDestination = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this._components);
            this.m_PasswordLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_LinkLabelLogOut = new System.Windows.Forms.LinkLabel();
            this.m_WhoCanWatchComboBox = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_PictureBoxUserLogo = new System.Windows.Forms.PictureBox();
            this.m_TextBoxPassword = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_ComboBoxAlbum = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_whoCanWatchLabel = new System.Windows.Forms.Label();
            this.m_LabelAccountNameValue = new System.Windows.Forms.Label();
            this.m_labelUploadedTo = new System.Windows.Forms.Label();
            this.m_ButtonCreateNewAlbum = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_GroupBoxBasicInfo = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this._components);
            this.m_ShowMoreButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_MorePanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_CheckBoxIncludeProjectItems = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_LabelCollection = new System.Windows.Forms.Label();
            this.m_LabelTextTag = new System.Windows.Forms.Label();
            this.m_TextBoxObjectType = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_TextBoxCollection = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_TextBoxKeywords = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_LabelDescription = new System.Windows.Forms.Label();
            this.m_TextBoxDescription = new Priteza.Framework.Skin.Controls.NumericTextBox();
            this.m_ComboBoxRoomType = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_LabelObjectType = new System.Windows.Forms.Label();
            this.m_LabelRoomType = new System.Windows.Forms.Label();
            this.m_PictureBox = new System.Windows.Forms.PictureBox();
            this.m_LabelCompany = new System.Windows.Forms.Label();
            this.m_LabelName = new System.Windows.Forms.Label();
            this.m_TextBoxCompany = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_TextBoxName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_ButtonSelectPreview = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_PanelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_ButtonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_ButtonUpload = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_PanelDestination = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            this.m_GroupBoxDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBoxUserLogo)).BeginInit();
            this.m_GroupBoxBasicInfo.SuspendLayout();
            this.m_MorePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).BeginInit();
            this.m_PanelBottom.SuspendLayout();
            this.m_PanelDestination.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ProgressBar
            // 
            this.m_ProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ProgressBar.Location = new System.Drawing.Point(12, 721);
            this.m_ProgressBar.Name = "m_progressBar";
            this.m_ProgressBar.Size = new System.Drawing.Size(610, 23);
            this.m_ProgressBar.Step = 1;
            this.m_ProgressBar.TabIndex = 2;
            // 
            // m_ErrorProvider
            // 
            this.m_ErrorProvider.ContainerControl = this;
            // 
            // m_GroupBoxDestination
            // 
            this.m_GroupBoxDestination.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.m_GroupBoxDestination.BoldHeader = true;
            this.m_GroupBoxDestination.BottomBorderImage = null;
            this.m_GroupBoxDestination.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Line;
            this.m_GroupBoxDestination.Checked = false;
            this.m_GroupBoxDestination.Controls.Add(this.m_PasswordLabel);
            this.m_GroupBoxDestination.Controls.Add(this.m_LinkLabelLogOut);
            this.m_GroupBoxDestination.Controls.Add(this.m_WhoCanWatchComboBox);
            this.m_GroupBoxDestination.Controls.Add(this.m_PictureBoxUserLogo);
            this.m_GroupBoxDestination.Controls.Add(this.m_TextBoxPassword);
            this.m_GroupBoxDestination.Controls.Add(this.m_ComboBoxAlbum);
            this.m_GroupBoxDestination.Controls.Add(this.m_whoCanWatchLabel);
            this.m_GroupBoxDestination.Controls.Add(this.m_LabelAccountNameValue);
            this.m_GroupBoxDestination.Controls.Add(this.m_labelUploadedTo);
            this.m_GroupBoxDestination.Controls.Add(this.m_ButtonCreateNewAlbum);
            this.m_GroupBoxDestination.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GroupBoxDestination.DrawLeftLine = true;
            this.m_GroupBoxDestination.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_GroupBoxDestination.Location = new System.Drawing.Point(0, 0);
            this.m_GroupBoxDestination.Name = "m_groupBoxDestination";
            this.m_GroupBoxDestination.Size = new System.Drawing.Size(634, 241);
            this.m_GroupBoxDestination.TabIndex = 1;
            this.m_GroupBoxDestination.TabStop = false;
            this.m_GroupBoxDestination.Text = "Your PriteZa 360 account";
            this.m_GroupBoxDestination.TextLocationX = 16;
            this.m_GroupBoxDestination.TextLocationY = 10;
            this.m_GroupBoxDestination.TopBorderImage = null;
            this.m_GroupBoxDestination.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Shadow;
            this.m_GroupBoxDestination.VisibleCheckbox = false;
            // 
            // m_PasswordLabel
            // 
            this.m_PasswordLabel.AutoSize = true;
            this.m_PasswordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_PasswordLabel.Location = new System.Drawing.Point(317, 191);
            this.m_PasswordLabel.Name = "m_passwordLabel";
            this.m_PasswordLabel.Size = new System.Drawing.Size(56, 13);
            this.m_PasswordLabel.TabIndex = 12;
            this.m_PasswordLabel.Text = "Password:";
            this.m_PasswordLabel.Visible = false;
            // 
            // m_LinkLabelLogOut
            // 
            this.m_LinkLabelLogOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_LinkLabelLogOut.Location = new System.Drawing.Point(115, 177);
            this.m_LinkLabelLogOut.Name = "m_linkLabelLogOut";
            this.m_LinkLabelLogOut.Size = new System.Drawing.Size(100, 21);
            this.m_LinkLabelLogOut.TabIndex = 4;
            this.m_LinkLabelLogOut.TabStop = true;
            this.m_LinkLabelLogOut.Text = "Sign out";
            this.m_LinkLabelLogOut.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_LinkLabelLogOut.Click += new System.EventHandler(this.OnLinkLabelLogOutClick);
            // 
            // m_WhoCanWatchComboBox
            // 
            this.m_WhoCanWatchComboBox.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_WhoCanWatchComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_WhoCanWatchComboBox.DrawText = true;
            this.m_WhoCanWatchComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_WhoCanWatchComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_WhoCanWatchComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_WhoCanWatchComboBox.FormattingEnabled = true;
            this.m_WhoCanWatchComboBox.ItemImageShift = 0;
            this.m_WhoCanWatchComboBox.ItemTextShift = 0F;
            this.m_WhoCanWatchComboBox.Location = new System.Drawing.Point(320, 163);
            this.m_WhoCanWatchComboBox.Name = "m_whoCanWatchComboBox";
            this.m_WhoCanWatchComboBox.Size = new System.Drawing.Size(281, 21);
            this.m_WhoCanWatchComboBox.TabIndex = 11;
            this.m_WhoCanWatchComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPrivacyTypeComboBoxSelectedIndexChanged);
            // 
            // m_PictureBoxUserLogo
            // 
            this.m_PictureBoxUserLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_PictureBoxUserLogo.Location = new System.Drawing.Point(115, 74);
            this.m_PictureBoxUserLogo.Name = "m_pictureBoxUserLogo";
            this.m_PictureBoxUserLogo.Size = new System.Drawing.Size(100, 100);
            this.m_PictureBoxUserLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_PictureBoxUserLogo.TabIndex = 14;
            this.m_PictureBoxUserLogo.TabStop = false;
            // 
            // m_TextBoxPassword
            // 
            this.m_TextBoxPassword.DrawHover = true;
            this.m_TextBoxPassword.Location = new System.Drawing.Point(320, 210);
            this.m_TextBoxPassword.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_TextBoxPassword.Name = "m_textBoxPassword";
            this.m_TextBoxPassword.Size = new System.Drawing.Size(281, 24);
            this.m_TextBoxPassword.TabIndex = 10;
            this.m_TextBoxPassword.Visible = false;
            // 
            // m_ComboBoxAlbum
            // 
            this.m_ComboBoxAlbum.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_ComboBoxAlbum.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_ComboBoxAlbum.DrawText = true;
            this.m_ComboBoxAlbum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ComboBoxAlbum.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_ComboBoxAlbum.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.m_ComboBoxAlbum.FormattingEnabled = true;
            this.m_ComboBoxAlbum.ItemImageShift = 0;
            this.m_ComboBoxAlbum.ItemTextShift = 0F;
            this.m_ComboBoxAlbum.Location = new System.Drawing.Point(320, 64);
            this.m_ComboBoxAlbum.Name = "m_comboBoxAlbum";
            this.m_ComboBoxAlbum.Size = new System.Drawing.Size(284, 25);
            this.m_ComboBoxAlbum.TabIndex = 2;
            this.m_ComboBoxAlbum.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxAlbum_SelectedIndexChanged);
            // 
            // m_whoCanWatchLabel
            // 
            this.m_whoCanWatchLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_whoCanWatchLabel.Location = new System.Drawing.Point(317, 134);
            this.m_whoCanWatchLabel.Name = "m_whoCanWatchLabel";
            this.m_whoCanWatchLabel.Size = new System.Drawing.Size(200, 19);
            this.m_whoCanWatchLabel.TabIndex = 2;
            this.m_whoCanWatchLabel.Text = "Who can watch this panorama?";
            this.m_whoCanWatchLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_LabelAccountNameValue
            // 
            this.m_LabelAccountNameValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_LabelAccountNameValue.Location = new System.Drawing.Point(20, 35);
            this.m_LabelAccountNameValue.Name = "m_labelAccountNameValue";
            this.m_LabelAccountNameValue.Size = new System.Drawing.Size(289, 22);
            this.m_LabelAccountNameValue.TabIndex = 0;
            this.m_LabelAccountNameValue.Text = "user@account.example";
            this.m_LabelAccountNameValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_labelUploadedTo
            // 
            this.m_labelUploadedTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelUploadedTo.Location = new System.Drawing.Point(317, 35);
            this.m_labelUploadedTo.Name = "m_labelAlbum";
            this.m_labelUploadedTo.Size = new System.Drawing.Size(281, 19);
            this.m_labelUploadedTo.TabIndex = 1;
            this.m_labelUploadedTo.Text = "Panorama will be uploaded:";
            this.m_labelUploadedTo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_ButtonCreateNewAlbum
            // 
            this.m_ButtonCreateNewAlbum.ActiveTextColor = false;
            this.m_ButtonCreateNewAlbum.AdvancedMode = false;
            this.m_ButtonCreateNewAlbum.AutoCheck = false;
            this.m_ButtonCreateNewAlbum.AutoScaleIcon = false;
            this.m_ButtonCreateNewAlbum.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonCreateNewAlbum.BackColorGradient = System.Drawing.Color.White;
            this.m_ButtonCreateNewAlbum.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_ButtonCreateNewAlbum.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ButtonCreateNewAlbum.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ButtonCreateNewAlbum.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_ButtonCreateNewAlbum.Checked = false;
            this.m_ButtonCreateNewAlbum.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_ButtonCreateNewAlbum.Description = "";
            this.m_ButtonCreateNewAlbum.DisabledIcon = null;
            this.m_ButtonCreateNewAlbum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_ButtonCreateNewAlbum.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_ButtonCreateNewAlbum.Icon = null;
            this.m_ButtonCreateNewAlbum.IconMouseDown = null;
            this.m_ButtonCreateNewAlbum.IconMouseOver = null;
            this.m_ButtonCreateNewAlbum.Id = null;
            this.m_ButtonCreateNewAlbum.IgnoreSkin = false;
            this.m_ButtonCreateNewAlbum.Location = new System.Drawing.Point(320, 99);
            this.m_ButtonCreateNewAlbum.Name = "m_buttonCreateNewAlbum";
            this.m_ButtonCreateNewAlbum.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_ButtonCreateNewAlbum.ShowDialogIndicator = false;
            this.m_ButtonCreateNewAlbum.ShowMenuIndicator = false;
            this.m_ButtonCreateNewAlbum.ShowSettingsIndicator = false;
            this.m_ButtonCreateNewAlbum.Size = new System.Drawing.Size(281, 28);
            this.m_ButtonCreateNewAlbum.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_ButtonCreateNewAlbum.TabIndex = 3;
            this.m_ButtonCreateNewAlbum.Text = "Create new album";
            this.m_ButtonCreateNewAlbum.TextAntiAlias = false;
            this.m_ButtonCreateNewAlbum.TextOffset = 0;
            this.m_ButtonCreateNewAlbum.UseOverline = false;
            this.m_ButtonCreateNewAlbum.UseRightLine = false;
            this.m_ButtonCreateNewAlbum.UseVisualStyleBackColor = false;
            this.m_ButtonCreateNewAlbum.Click += new System.EventHandler(this.OnCreateNewAlbumClick);
            // 
            // m_GroupBoxBasicInfo
            // 
            this.m_GroupBoxBasicInfo.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.m_GroupBoxBasicInfo.BoldHeader = true;
            this.m_GroupBoxBasicInfo.BottomBorderImage = null;
            this.m_GroupBoxBasicInfo.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Shadow;
            this.m_GroupBoxBasicInfo.Checked = false;
            this.m_GroupBoxBasicInfo.Controls.Add(this.m_ShowMoreButton);
            this.m_GroupBoxBasicInfo.Controls.Add(this.m_MorePanel);
            this.m_GroupBoxBasicInfo.Controls.Add(this.m_PictureBox);
            this.m_GroupBoxBasicInfo.Controls.Add(this.m_LabelCompany);
            this.m_GroupBoxBasicInfo.Controls.Add(this.m_LabelName);
            this.m_GroupBoxBasicInfo.Controls.Add(this.m_TextBoxCompany);
            this.m_GroupBoxBasicInfo.Controls.Add(this.m_TextBoxName);
            this.m_GroupBoxBasicInfo.Controls.Add(this.m_ButtonSelectPreview);
            this.m_GroupBoxBasicInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_GroupBoxBasicInfo.DrawLeftLine = true;
            this.m_GroupBoxBasicInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_GroupBoxBasicInfo.Location = new System.Drawing.Point(0, 0);
            this.m_GroupBoxBasicInfo.Name = "m_groupBoxBasicInfo";
            this.m_GroupBoxBasicInfo.Size = new System.Drawing.Size(634, 474);
            this.m_GroupBoxBasicInfo.TabIndex = 0;
            this.m_GroupBoxBasicInfo.TabStop = false;
            this.m_GroupBoxBasicInfo.Text = "Basic information";
            this.m_GroupBoxBasicInfo.TextLocationX = 16;
            this.m_GroupBoxBasicInfo.TextLocationY = 10;
            this.m_GroupBoxBasicInfo.TopBorderImage = null;
            this.m_GroupBoxBasicInfo.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_GroupBoxBasicInfo.VisibleCheckbox = false;
            // 
            // m_ShowMoreButton
            // 
            this.m_ShowMoreButton.ActiveTextColor = false;
            this.m_ShowMoreButton.AdvancedMode = false;
            this.m_ShowMoreButton.AutoCheck = false;
            this.m_ShowMoreButton.AutoScaleIcon = false;
            this.m_ShowMoreButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_ShowMoreButton.BackColorGradient = System.Drawing.SystemColors.ControlLight;
            this.m_ShowMoreButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_ShowMoreButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ShowMoreButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ShowMoreButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_ShowMoreButton.Checked = false;
            this.m_ShowMoreButton.DarkShadeColor = System.Drawing.SystemColors.ControlLight;
            this.m_ShowMoreButton.Description = "";
            this.m_ShowMoreButton.DisabledIcon = null;
            this.m_ShowMoreButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_ShowMoreButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_ShowMoreButton.ForeColorGradient = System.Drawing.SystemColors.Control;
            this.m_ShowMoreButton.Icon = null;
            this.m_ShowMoreButton.IconMouseDown = null;
            this.m_ShowMoreButton.IconMouseOver = null;
            this.m_ShowMoreButton.Id = null;
            this.m_ShowMoreButton.IgnoreSkin = false;
            this.m_ShowMoreButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_ShowMoreButton.Location = new System.Drawing.Point(317, 145);
            this.m_ShowMoreButton.Name = "m_showMoreButton";
            this.m_ShowMoreButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_ShowMoreButton.ShowDialogIndicator = false;
            this.m_ShowMoreButton.ShowMenuIndicator = false;
            this.m_ShowMoreButton.ShowSettingsIndicator = false;
            this.m_ShowMoreButton.Size = new System.Drawing.Size(287, 24);
            this.m_ShowMoreButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_ShowMoreButton.TabIndex = 15;
            this.m_ShowMoreButton.Text = "Show more...";
            this.m_ShowMoreButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ShowMoreButton.TextAntiAlias = false;
            this.m_ShowMoreButton.TextOffset = 0;
            this.m_ShowMoreButton.UseOverline = false;
            this.m_ShowMoreButton.UseRightLine = false;
            this.m_ShowMoreButton.UseVisualStyleBackColor = false;
            this.m_ShowMoreButton.Click += new System.EventHandler(this.OnMoreDetailsButtonClick);
            // 
            // m_MorePanel
            // 
            this.m_MorePanel.Advanced3DBorder = false;
            this.m_MorePanel.BackColorGradient = System.Drawing.Color.White;
            this.m_MorePanel.BottomBorder = false;
            this.m_MorePanel.Controls.Add(this.m_CheckBoxIncludeProjectItems);
            this.m_MorePanel.Controls.Add(this.m_LabelCollection);
            this.m_MorePanel.Controls.Add(this.m_LabelTextTag);
            this.m_MorePanel.Controls.Add(this.m_TextBoxObjectType);
            this.m_MorePanel.Controls.Add(this.m_TextBoxCollection);
            this.m_MorePanel.Controls.Add(this.m_TextBoxKeywords);
            this.m_MorePanel.Controls.Add(this.m_LabelDescription);
            this.m_MorePanel.Controls.Add(this.m_TextBoxDescription);
            this.m_MorePanel.Controls.Add(this.m_ComboBoxRoomType);
            this.m_MorePanel.Controls.Add(this.m_LabelObjectType);
            this.m_MorePanel.Controls.Add(this.m_LabelRoomType);
            this.m_MorePanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_MorePanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_MorePanel.IgnoreSkin = false;
            this.m_MorePanel.IsCurrent = false;
            this.m_MorePanel.Location = new System.Drawing.Point(317, 164);
            this.m_MorePanel.Name = "m_morePanel";
            this.m_MorePanel.NeedPaintDeepness = false;
            this.m_MorePanel.Size = new System.Drawing.Size(305, 304);
            this.m_MorePanel.TabIndex = 14;
            this.m_MorePanel.TopBorder = false;
            this.m_MorePanel.UseGradient = false;
            this.m_MorePanel.Visible = false;
            // 
            // m_CheckBoxIncludeProjectItems
            // 
            this.m_CheckBoxIncludeProjectItems.AutoSize = true;
            this.m_CheckBoxIncludeProjectItems.Checked = true;
            this.m_CheckBoxIncludeProjectItems.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_CheckBoxIncludeProjectItems.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_CheckBoxIncludeProjectItems.Location = new System.Drawing.Point(3, 279);
            this.m_CheckBoxIncludeProjectItems.Name = "m_checkBoxIncludeProjectItems";
            this.m_CheckBoxIncludeProjectItems.Size = new System.Drawing.Size(281, 17);
            this.m_CheckBoxIncludeProjectItems.TabIndex = 24;
            this.m_CheckBoxIncludeProjectItems.Text = "Include list of used materials and objects in this project";
            this.m_CheckBoxIncludeProjectItems.UseVisualStyleBackColor = true;
            // 
            // m_LabelCollection
            // 
            this.m_LabelCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_LabelCollection.Location = new System.Drawing.Point(0, 8);
            this.m_LabelCollection.Name = "m_labelCollection";
            this.m_LabelCollection.Size = new System.Drawing.Size(290, 22);
            this.m_LabelCollection.TabIndex = 14;
            this.m_LabelCollection.Text = "Collection:";
            this.m_LabelCollection.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_LabelTextTag
            // 
            this.m_LabelTextTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_LabelTextTag.Location = new System.Drawing.Point(0, 229);
            this.m_LabelTextTag.Name = "m_labelTextTag";
            this.m_LabelTextTag.Size = new System.Drawing.Size(290, 22);
            this.m_LabelTextTag.TabIndex = 22;
            this.m_LabelTextTag.Text = "Keywords (used for search):";
            this.m_LabelTextTag.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_TextBoxObjectType
            // 
            this.m_TextBoxObjectType.DrawHover = true;
            this.m_TextBoxObjectType.Enabled = false;
            this.m_TextBoxObjectType.Location = new System.Drawing.Point(3, 91);
            this.m_TextBoxObjectType.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_TextBoxObjectType.Name = "m_textBoxObjectType";
            this.m_TextBoxObjectType.Size = new System.Drawing.Size(287, 24);
            this.m_TextBoxObjectType.TabIndex = 17;
            this.m_TextBoxObjectType.Visible = false;
            // 
            // m_TextBoxCollection
            // 
            this.m_TextBoxCollection.DrawHover = true;
            this.m_TextBoxCollection.Location = new System.Drawing.Point(3, 33);
            this.m_TextBoxCollection.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_TextBoxCollection.Name = "m_textBoxCollection";
            this.m_TextBoxCollection.Size = new System.Drawing.Size(287, 24);
            this.m_TextBoxCollection.TabIndex = 15;
            // 
            // m_TextBoxKeywords
            // 
            this.m_TextBoxKeywords.DrawHover = true;
            this.m_TextBoxKeywords.Location = new System.Drawing.Point(3, 254);
            this.m_TextBoxKeywords.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_TextBoxKeywords.Name = "m_textBoxKeywords";
            this.m_TextBoxKeywords.Size = new System.Drawing.Size(287, 24);
            this.m_TextBoxKeywords.TabIndex = 23;
            // 
            // m_LabelDescription
            // 
            this.m_LabelDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_LabelDescription.Location = new System.Drawing.Point(0, 122);
            this.m_LabelDescription.Name = "m_labelDescription";
            this.m_LabelDescription.Size = new System.Drawing.Size(290, 22);
            this.m_LabelDescription.TabIndex = 19;
            this.m_LabelDescription.Text = "Description:";
            this.m_LabelDescription.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_TextBoxDescription
            // 
            this.m_TextBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_TextBoxDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_TextBoxDescription.Location = new System.Drawing.Point(3, 147);
            this.m_TextBoxDescription.Multiline = true;
            this.m_TextBoxDescription.Name = "m_textBoxDescription";
            this.m_TextBoxDescription.Size = new System.Drawing.Size(287, 79);
            this.m_TextBoxDescription.TabIndex = 21;
            // 
            // m_ComboBoxRoomType
            // 
            this.m_ComboBoxRoomType.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_ComboBoxRoomType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_ComboBoxRoomType.DrawText = true;
            this.m_ComboBoxRoomType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ComboBoxRoomType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_ComboBoxRoomType.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_ComboBoxRoomType.FormattingEnabled = true;
            this.m_ComboBoxRoomType.ItemImageShift = 0;
            this.m_ComboBoxRoomType.ItemTextShift = 0F;
            this.m_ComboBoxRoomType.Location = new System.Drawing.Point(3, 91);
            this.m_ComboBoxRoomType.Name = "m_comboBoxRoomType";
            this.m_ComboBoxRoomType.Size = new System.Drawing.Size(287, 27);
            this.m_ComboBoxRoomType.TabIndex = 20;
            // 
            // m_LabelObjectType
            // 
            this.m_LabelObjectType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_LabelObjectType.Location = new System.Drawing.Point(0, 62);
            this.m_LabelObjectType.Name = "m_labelObjectType";
            this.m_LabelObjectType.Size = new System.Drawing.Size(290, 22);
            this.m_LabelObjectType.TabIndex = 16;
            this.m_LabelObjectType.Text = "Object type:";
            this.m_LabelObjectType.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.m_LabelObjectType.Visible = false;
            // 
            // m_LabelRoomType
            // 
            this.m_LabelRoomType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_LabelRoomType.Location = new System.Drawing.Point(0, 62);
            this.m_LabelRoomType.Name = "m_labelRoomType";
            this.m_LabelRoomType.Size = new System.Drawing.Size(290, 22);
            this.m_LabelRoomType.TabIndex = 18;
            this.m_LabelRoomType.Text = "Room type:";
            this.m_LabelRoomType.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_PictureBox
            // 
            this.m_PictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_PictureBox.Location = new System.Drawing.Point(27, 67);
            this.m_PictureBox.Name = "m_pictureBox";
            this.m_PictureBox.Size = new System.Drawing.Size(256, 256);
            this.m_PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_PictureBox.TabIndex = 0;
            this.m_PictureBox.TabStop = false;
            // 
            // m_LabelCompany
            // 
            this.m_LabelCompany.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_LabelCompany.Location = new System.Drawing.Point(314, 80);
            this.m_LabelCompany.Name = "m_labelCompany";
            this.m_LabelCompany.Size = new System.Drawing.Size(290, 22);
            this.m_LabelCompany.TabIndex = 2;
            this.m_LabelCompany.Text = "Company:";
            this.m_LabelCompany.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_LabelName
            // 
            this.m_LabelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_LabelName.Location = new System.Drawing.Point(314, 26);
            this.m_LabelName.Name = "m_labelName";
            this.m_LabelName.Size = new System.Drawing.Size(290, 22);
            this.m_LabelName.TabIndex = 0;
            this.m_LabelName.Text = "Name:";
            this.m_LabelName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_TextBoxCompany
            // 
            this.m_TextBoxCompany.DrawHover = true;
            this.m_TextBoxCompany.Location = new System.Drawing.Point(317, 105);
            this.m_TextBoxCompany.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_TextBoxCompany.Name = "m_textBoxCompany";
            this.m_TextBoxCompany.Size = new System.Drawing.Size(287, 24);
            this.m_TextBoxCompany.TabIndex = 3;
            this.m_TextBoxCompany.TextChanged += new System.EventHandler(this.OnTextBoxNameTextChanged);
            // 
            // m_TextBoxName
            // 
            this.m_TextBoxName.DrawHover = true;
            this.m_TextBoxName.Location = new System.Drawing.Point(317, 51);
            this.m_TextBoxName.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_TextBoxName.Name = "m_textBoxName";
            this.m_TextBoxName.Size = new System.Drawing.Size(287, 24);
            this.m_TextBoxName.TabIndex = 1;
            this.m_TextBoxName.TextChanged += new System.EventHandler(this.OnTextBoxNameTextChanged);
            // 
            // m_ButtonSelectPreview
            // 
            this.m_ButtonSelectPreview.ActiveTextColor = false;
            this.m_ButtonSelectPreview.AdvancedMode = false;
            this.m_ButtonSelectPreview.AutoCheck = false;
            this.m_ButtonSelectPreview.AutoScaleIcon = false;
            this.m_ButtonSelectPreview.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_ButtonSelectPreview.BackColorGradient = System.Drawing.Color.White;
            this.m_ButtonSelectPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_ButtonSelectPreview.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ButtonSelectPreview.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ButtonSelectPreview.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_ButtonSelectPreview.Checked = false;
            this.m_ButtonSelectPreview.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_ButtonSelectPreview.Description = "";
            this.m_ButtonSelectPreview.DisabledIcon = null;
            this.m_ButtonSelectPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_ButtonSelectPreview.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_ButtonSelectPreview.Icon = null;
            this.m_ButtonSelectPreview.IconMouseDown = null;
            this.m_ButtonSelectPreview.IconMouseOver = null;
            this.m_ButtonSelectPreview.Id = null;
            this.m_ButtonSelectPreview.IgnoreSkin = false;
            this.m_ButtonSelectPreview.Location = new System.Drawing.Point(27, 331);
            this.m_ButtonSelectPreview.Name = "m_buttonSelectPreview";
            this.m_ButtonSelectPreview.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_ButtonSelectPreview.ShowDialogIndicator = false;
            this.m_ButtonSelectPreview.ShowMenuIndicator = false;
            this.m_ButtonSelectPreview.ShowSettingsIndicator = false;
            this.m_ButtonSelectPreview.Size = new System.Drawing.Size(255, 41);
            this.m_ButtonSelectPreview.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_ButtonSelectPreview.TabIndex = 10;
            this.m_ButtonSelectPreview.Text = "Select preview";
            this.m_ButtonSelectPreview.TextAntiAlias = false;
            this.m_ButtonSelectPreview.TextOffset = 0;
            this.m_ButtonSelectPreview.UseOverline = false;
            this.m_ButtonSelectPreview.UseRightLine = false;
            this.m_ButtonSelectPreview.UseVisualStyleBackColor = true;
            this.m_ButtonSelectPreview.Click += new System.EventHandler(this.ShowButtonSelectPreview_Click);
            // 
            // m_PanelBottom
            // 
            this.m_PanelBottom.Advanced3DBorder = false;
            this.m_PanelBottom.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_PanelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_PanelBottom.BottomBorder = false;
            this.m_PanelBottom.Controls.Add(this.m_ButtonCancel);
            this.m_PanelBottom.Controls.Add(this.m_ButtonUpload);
            this.m_PanelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_PanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_PanelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_PanelBottom.IgnoreSkin = false;
            this.m_PanelBottom.IsCurrent = false;
            this.m_PanelBottom.Location = new System.Drawing.Point(0, 751);
            this.m_PanelBottom.Name = "m_panelBottom";
            this.m_PanelBottom.NeedPaintDeepness = false;
            this.m_PanelBottom.Size = new System.Drawing.Size(634, 84);
            this.m_PanelBottom.TabIndex = 3;
            this.m_PanelBottom.TopBorder = false;
            this.m_PanelBottom.UseGradient = false;
            // 
            // m_ButtonCancel
            // 
            this.m_ButtonCancel.ActiveTextColor = false;
            this.m_ButtonCancel.AdvancedMode = false;
            this.m_ButtonCancel.AutoCheck = false;
            this.m_ButtonCancel.AutoScaleIcon = false;
            this.m_ButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_ButtonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_ButtonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ButtonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ButtonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_ButtonCancel.Checked = false;
            this.m_ButtonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_ButtonCancel.Description = "";
            this.m_ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_ButtonCancel.DisabledIcon = null;
            this.m_ButtonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_ButtonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_ButtonCancel.Icon = null;
            this.m_ButtonCancel.IconMouseDown = null;
            this.m_ButtonCancel.IconMouseOver = null;
            this.m_ButtonCancel.Id = null;
            this.m_ButtonCancel.IgnoreSkin = false;
            this.m_ButtonCancel.Location = new System.Drawing.Point(486, 0);
            this.m_ButtonCancel.Name = "m_buttonCancel";
            this.m_ButtonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_ButtonCancel.ShowDialogIndicator = false;
            this.m_ButtonCancel.ShowMenuIndicator = false;
            this.m_ButtonCancel.ShowSettingsIndicator = false;
            this.m_ButtonCancel.Size = new System.Drawing.Size(74, 84);
            this.m_ButtonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_ButtonCancel.TabIndex = 0;
            this.m_ButtonCancel.Text = "Cancel";
            this.m_ButtonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_ButtonCancel.TextAntiAlias = false;
            this.m_ButtonCancel.TextOffset = 0;
            this.m_ButtonCancel.UseOverline = false;
            this.m_ButtonCancel.UseRightLine = false;
            this.m_ButtonCancel.UseVisualStyleBackColor = false;
            this.m_ButtonCancel.Click += new System.EventHandler(this.onCancelButtonClick);
            // 
            // m_ButtonUpload
            // 
            this.m_ButtonUpload.ActiveTextColor = false;
            this.m_ButtonUpload.AdvancedMode = false;
            this.m_ButtonUpload.AutoCheck = false;
            this.m_ButtonUpload.AutoScaleIcon = false;
            this.m_ButtonUpload.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonUpload.BackColorGradient = System.Drawing.Color.White;
            this.m_ButtonUpload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_ButtonUpload.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ButtonUpload.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_ButtonUpload.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_ButtonUpload.Checked = false;
            this.m_ButtonUpload.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_ButtonUpload.Description = "";
            this.m_ButtonUpload.DisabledIcon = null;
            this.m_ButtonUpload.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_ButtonUpload.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_ButtonUpload.Icon = null;
            this.m_ButtonUpload.IconMouseDown = null;
            this.m_ButtonUpload.IconMouseOver = null;
            this.m_ButtonUpload.Id = null;
            this.m_ButtonUpload.IgnoreSkin = false;
            this.m_ButtonUpload.Location = new System.Drawing.Point(560, 0);
            this.m_ButtonUpload.Name = "m_buttonUpload";
            this.m_ButtonUpload.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_ButtonUpload.ShowDialogIndicator = false;
            this.m_ButtonUpload.ShowMenuIndicator = false;
            this.m_ButtonUpload.ShowSettingsIndicator = false;
            this.m_ButtonUpload.Size = new System.Drawing.Size(74, 84);
            this.m_ButtonUpload.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_ButtonUpload.TabIndex = 1;
            this.m_ButtonUpload.Text = "Upload";
            this.m_ButtonUpload.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_ButtonUpload.TextAntiAlias = false;
            this.m_ButtonUpload.TextOffset = 0;
            this.m_ButtonUpload.UseOverline = false;
            this.m_ButtonUpload.UseRightLine = false;
            this.m_ButtonUpload.UseVisualStyleBackColor = false;
            this.m_ButtonUpload.Click += new System.EventHandler(this.OnButtonUploadClick);
            // 
            // m_PanelDestination
            // 
            this.m_PanelDestination.Advanced3DBorder = false;
            this.m_PanelDestination.BackColorGradient = System.Drawing.Color.White;
            this.m_PanelDestination.BottomBorder = false;
            this.m_PanelDestination.Controls.Add(this.m_GroupBoxDestination);
            this.m_PanelDestination.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_PanelDestination.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_PanelDestination.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_PanelDestination.IgnoreSkin = false;
            this.m_PanelDestination.IsCurrent = false;
            this.m_PanelDestination.Location = new System.Drawing.Point(0, 474);
            this.m_PanelDestination.Name = "advancedPanel1";
            this.m_PanelDestination.NeedPaintDeepness = false;
            this.m_PanelDestination.Size = new System.Drawing.Size(634, 241);
            this.m_PanelDestination.TabIndex = 0;
            this.m_PanelDestination.TopBorder = false;
            this.m_PanelDestination.UseGradient = false;
            // 
            // OnlineFileUploadingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_ButtonCancel;
            this.ClientSize = new System.Drawing.Size(634, 835);
            this.Controls.Add(this.m_PanelDestination);
            this.Controls.Add(this.m_GroupBoxBasicInfo);
            this.Controls.Add(this.m_PanelBottom);
            this.Controls.Add(this.m_ProgressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OnlineFileUploadingDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PriteZa 360 Publishing";
            this.Load += new System.EventHandler(this.OnOnlinePanoramaUploadingDialogLoad);
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            this.m_GroupBoxDestination.ResumeLayout(false);
            this.m_GroupBoxDestination.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBoxUserLogo)).EndInit();
            this.m_GroupBoxBasicInfo.ResumeLayout(false);
            this.m_GroupBoxBasicInfo.PerformLayout();
            this.m_MorePanel.ResumeLayout(false);
            this.m_MorePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).EndInit();
            this.m_PanelBottom.ResumeLayout(false);
            this.m_PanelDestination.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
