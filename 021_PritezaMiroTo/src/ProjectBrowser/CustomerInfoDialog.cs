/*
 * Shows a customer's contact details and the current project's details on two tabs, and copies
 * edits from the controls back into a CustomerInfo and a ProjectInfo. The caller runs Initialize
 * first. It picks the customer, takes the project data from Get.Document and sets every input
 * read-only unless openMode is true. A null m_projectInfo after Initialize means project data is
 * hidden: a tip label is shown in its place, and CheckAndStoreChanges leaves project data alone.
 * CheckAndStoreChanges returns false, with nothing stored, when the zip code is rejected. The
 * gender and room type lists are filled once, by whichever of Initialize or OnLoad runs first. A
 * skin theme subscription made in the constructor is removed in Dispose.
 */
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// Class for dialog with customer info
    /// </summary>
    public partial class CustomerInfoDialog : PritezaDialog
    {
        /// <summary>
        /// Pairs a display name with a room type enum value. ToString returns the name, so the
        /// combo box shows the localized text. ShowRoomTypes and CheckAndStoreChanges read RoomType
        /// to map between the selected item and the enum.
        /// </summary>
        private class RoomTypeItem
        {
            public string Name { get; private set; }
            public ProjectInfo.RoomTypes RoomType { get; private set; }

            public RoomTypeItem(string name, ProjectInfo.RoomTypes roomType)
            {
                Name = name;
                RoomType = roomType;
            }

            public override string ToString()
            {
                return Name;
            }
        }
        #region ** Private data **
        private AdvancedTextBox m_textBoxFirstName;
        private AdvancedTextBox m_textBoxLastName;
        private Label m_labelFirstName;
        private Label m_labelLastName;
        private AdvancedTextBox m_textBoxStreet;
        private Label m_labelStreet;
        private AdvancedTextBox m_textBoxZipCode;
        private AdvancedTextBox m_textBoxCity;
        private Label m_labelZipCode;
        private Label m_labelCity;
        private Label m_labelSate;
        private Label m_labelCountry;
        private AdvancedTextBox m_textBoxState;
        private AdvancedTextBox m_textBoxCountry;
        private AdvancedComboBox m_comboBoxGender;
        private Label m_labelGender;
        private Label m_labelEmail;
        private AdvancedTextBox m_textBoxEmail;
        private AdvancedTextBox m_textBoxWebPage;
        private Label m_labelWebPage;
        private AdvancedTextBox m_textBoxPhone1;
        private Label m_labelPhone1;
        private AdvancedTextBox m_textBoxPhone2;
        private Label m_labelPhone2;
        private AdvancedTextBox m_textBoxCompany;
        private Label m_labelCompany;
        private AdvancedTextBox m_textBoxFax;
        private Label m_labelFax;
        private PictureBox m_pictureBoxPhoto;
        private Label m_labelComment;
        private Label m_labelProjectComment;
        private TextBox m_textBoxComment;
        private TextBox m_textBoxProjectComment;
        private AdvancedButton m_buttonAddImage;
        private AdvancedButton m_buttonCancel;
        private SeparatedGroupBox m_groupBoxAddress;
        private AdvancedButton m_buttonRemoveImage;
        private AdvancedButton m_buttonOk;
        private SeparatedGroupBox m_groupBoxContactInfo;
        private AdvancedButton m_buttonStartEmail;
        private AdvancedButton m_buttonStartWww;
        private AdvancedButton m_buttonPrevImage;
        private AdvancedButton m_buttonNextImage;
        private AdvancedComboBox m_comboBoxRoomType;
        private Label m_labelRoomType;
        private Label m_labelMoreProjectInfoTip;
        private AdvancedTabControl m_tabControlInfo;
        private TabPage m_tabPageCustomerInfo;
        private TabPage m_tabPageProjectInfo;
        private AdvancedTextBox m_textBoxProjectName;
        private Label m_labelProjectName;
        private AdvancedTextBox m_textBoxUpdateDate;
        private Label m_labelUpdateDate;
        private ListViewEx m_listViewRoomInformation;
        private Label m_labelRoomInformation;
        private System.ComponentModel.IContainer components;
        private Panel m_panelBottom;

        /// <summary>
        /// Both start non-null, and Initialize replaces them. After Initialize, m_projectInfo may
        /// be null, and that null is the signal the rest of the class checks before touching
        /// project data.
        /// </summary>
        private CustomerInfo m_customerInfo = new CustomerInfo();
        private Priteza.Datamodel.Priteza.Datamodel.Document.ProjectInfo m_projectInfo = new Priteza.Datamodel.Priteza.Datamodel.Document.ProjectInfo();

        private ImageCollection m_customerImages = new ImageCollection();
        private ImageCollection m_customerInShowImages = new ImageCollection();
        /// <summary>
        /// Starts true. The first of Initialize or OnLoad fills the combo lists and sets this to
        /// false, so the items are never added twice.
        /// </summary>
        private bool m_isListShowRoomTypeInited = true;
        private int m_currentRoomInShowIndex = -1;
        #endregion ** Private data **
        #region ** Constructors **
        public CustomerInfoDialog()
        {
            // Must run first, because the handler hookup and InitSkin below touch controls that it
            // creates.
            InitializeComponent();
            // OK stores the edited customer through CheckValidInputDataEx before the dialog closes.
            m_buttonOk.Click += OnOkClick;
            InitSkin();
            // An event subscription keeps this dialog reachable from the skin manager.
            // Dispose(true) removes it, so InitSkin is not called on a disposed form.
            Get.SkinManager.SkinThemeChanged += HandleSkinThemeChanged;
        }
        #endregion ** Constructors **
        #region ** Private handlers **
        private void HandleSkinThemeChanged(object sender, EventArgs e)
        {
            InitSkin();
        }
        #endregion
        #region ** Public properties **
        /// <summary>
        /// Gets or sets customer details
        /// </summary>
        /// <value>The customer details.</value>
        public CustomerInfo CustomerInfo
        {
            get { return m_customerInfo; }
            set { m_customerInfo = value; }
        }
        /// <summary>
        /// Gets or sets project details
        /// </summary>
        /// <value>The project details.</value>
        public ProjectInfo ProjectInfo
        {
            get { return m_projectInfo; }
            set { m_projectInfo = value; }
        }
        #endregion ** Public properties **
        #region ** Private properties **
        private ImageCollection CustomerImages
        {
            get { return m_customerImages; }
            set { m_customerImages = value; }
        }
        private ImageCollection CustomerInShowImages
        {
            get { return m_customerInShowImages; }
            set { m_customerInShowImages = value; }
        }
        private int CurrentRoomInShowIndex
        {
            get { return m_currentRoomInShowIndex; }
            set { m_currentRoomInShowIndex = value; }
        }
        #endregion ** Private properties **
        #region ** Public methods **

        public void Initialize(bool openMode, CustomerInfo currentCustomer, string projectPath = null)
        {
            // The lists must be filled before the next line, because setting SelectedIndex to 0 on
            // an empty combo box throws ArgumentOutOfRangeException.
            if (m_isListShowRoomTypeInited)
            {
                InitCulturalContext();
                m_isListShowRoomTypeInited = false;
            }
            m_comboBoxGender.SelectedIndex = 0;

            // With no customer passed, a fresh CustomerInfo is edited. Otherwise the caller's own
            // instance is kept, so CheckAndStoreChanges writes into the object the caller passed
            // in.
            if (currentCustomer == null)
            {
                m_customerInfo = new CustomerInfo();
            }
            else
            {
                m_customerInfo = currentCustomer;
            }
            ShowCustomerInfo();
            // Falls back to a new ProjectInfo when there is no document or the document has none.
            // SetInitRoomInShow then runs while this is still non-null, even if the next check
            // clears it.
            m_projectInfo = Get.Document?.ProjectInfo ?? new ProjectInfo();

            SetInitRoomInShow();
            // After this check, a non-null m_projectInfo implies a non-null Get.Document. The
            // lines below rely on this when they dereference Get.Document without a check.
            if (!openMode || Get.Document == null)
            {
                m_projectInfo = null;
            }
            // A null m_projectInfo means not-open mode or no document. Then the name and file path are
            // taken from projectPath rather than from Get.Document.
            m_textBoxProjectName.Text = m_projectInfo != null ? Get.Document.FileName : Path.GetFileNameWithoutExtension(projectPath);
            // A null FolderPath becomes empty, so Combine yields only the file name. For example,
            // folder D:\Work with FileName Bath gives D:\Work\Bath.vpr.
            var file = m_projectInfo != null ? Path.Combine(Get.Document.FolderPath ?? string.Empty, Get.Document.FileName + ".vpr") : projectPath;
            // File.Exists returns false for a null, empty or missing path, so the date box stays
            // blank without throwing.
            m_textBoxUpdateDate.Text = File.Exists(file) ? File.GetLastWriteTime(file).ToString() : string.Empty;
            m_textBoxProjectComment.Text = m_projectInfo != null ? m_projectInfo.Comment : string.Empty;
            m_textBoxProjectComment.ReadOnly = !openMode;
            // ShowListRoomInformation and ShowRoomTypes read Get.Document, which is non-null
            // inside this branch.
            if (m_projectInfo != null)
            {
                SetVisibilityToProjectInfoControls(true);
                ShowListRoomInformation();
                ShowRoomTypes();
            }
            else
            {
                SetVisibilityToProjectInfoControls(false);

            }
            // Every customer field and the room type follow openMode. Of the image buttons, only
            // Add is switched here.
            m_comboBoxRoomType.Enabled = openMode;
            m_textBoxFirstName.ReadOnly = !openMode;
            m_textBoxLastName.ReadOnly = !openMode;
            m_textBoxStreet.ReadOnly = !openMode;
            m_textBoxCountry.ReadOnly = !openMode;
            m_textBoxState.ReadOnly = !openMode;
            m_textBoxCity.ReadOnly = !openMode;
            m_textBoxEmail.ReadOnly = !openMode;
            m_textBoxWebPage.ReadOnly = !openMode;
            m_textBoxPhone1.ReadOnly = !openMode;
            m_textBoxPhone2.ReadOnly = !openMode;
            m_textBoxFax.ReadOnly = !openMode;
            m_textBoxCompany.ReadOnly = !openMode;
            m_textBoxComment.ReadOnly = !openMode;
            m_textBoxZipCode.ReadOnly = !openMode;
            m_comboBoxGender.Enabled = openMode;
            m_buttonAddImage.Enabled = openMode;
            InitializeCustomerImages();
        }

        /// <summary>
        /// True shows the room list, project comment and room type, and hides the tip label. False
        /// does the reverse, so the tip takes their place on the project tab.
        /// </summary>
        private void SetVisibilityToProjectInfoControls(bool state)
        {
            m_labelRoomInformation.Visible = state;
            m_listViewRoomInformation.Visible = state;
            m_labelProjectComment.Visible = state;
            m_textBoxProjectComment.Visible = state;
            m_comboBoxRoomType.Visible = state;
            m_labelRoomType.Visible = state;
            m_labelMoreProjectInfoTip.Visible = !state;
        }

        /// <summary>
        /// The selection is cleared first, so it stays empty when the document has no ProjectInfo
        /// or no item matches. CheckAndStoreChanges then keeps the stored RoomType unchanged. The
        /// matching reads Get.Document.ProjectInfo, not m_projectInfo.
        /// </summary>
        private void ShowRoomTypes()
        {
            m_comboBoxRoomType.SelectedItem = null;

            if (Get.Document.ProjectInfo != null)
            {
                ProjectInfo.RoomTypes roomType = Get.Document.ProjectInfo.RoomType;
                foreach (RoomTypeItem item in m_comboBoxRoomType.Items)
                {
                    if (item.RoomType == roomType)
                    {
                        m_comboBoxRoomType.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs from the constructor and again on each skin theme change, so icons, tip colour and
        /// font follow the active theme.
        /// </summary>
        private void InitSkin()
        {
            InitNavigationIcons();
            m_labelMoreProjectInfoTip.ForeColor = ColorSchema.ForeColor;
            m_labelMoreProjectInfoTip.Font = new Font(Get.SkinManager.RegularFontFamily, 12);
        }

        private void InitNavigationIcons()
        {
            m_buttonPrevImage.Icon = Get.SkinManager.GetIconById("Main\\arrow_le.ico", 16);
            m_buttonNextImage.Icon = Get.SkinManager.GetIconById("Main\\arrow_ri.ico", 16);
        }

        /// <summary>
        /// Each tab is made half the client width minus a DPI-compensated gap, so both tabs share
        /// one row. For example, with CompensateDpi(2) returning 2, a width of 445 gives 445 / 2 =
        /// 222 by integer division, then 222 - 2 = 220.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            m_tabControlInfo.ItemSize = new Size(this.ClientSize.Width / 2 - DpiCompensateHelper.CompensateDpi(2), DpiCompensateHelper.CompensateDpi(32));
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonStartEmail.Icon = Get.SkinManager.GetIconById("MessageCenter\\message.ico", 16);
            m_buttonStartWww.Icon = Get.SkinManager.GetIconById("Main\\www.ico", 16);
            m_labelMoreProjectInfoTip.Text = ControlsStrings.TO_SEE_FULL_PROJECT_INFO_TIP;
            m_labelMoreProjectInfoTip.Font = new Font(Get.SkinManager.RegularFontFamily, 12);
            m_labelMoreProjectInfoTip.ForeColor = ColorSchema.ForeColor;
            // When either customer-id check on the current user settings is true, the customer tab
            // is removed and only the project tab remains.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                m_tabControlInfo.TabPages.Remove(m_tabPageCustomerInfo);
            }
        }

        /// <summary>
        /// The gender item order defines the indexes that CheckAndStoreChanges maps: 0 male, 1
        /// female, 2 unspecified. Reordering these items changes the stored gender.
        /// </summary>
        private void InitCulturalContext()
        {
            m_comboBoxGender.Items.AddRange(new object[] { ControlsStrings.MALE, ControlsStrings.FEMALE, ControlsStrings.UNSPECIFIED });
            InitRoomTypes();
        }

        /// <summary>
        /// The order here is the order shown in the combo box. The None value is listed last, under
        /// the undefined label.
        /// </summary>
        private void InitRoomTypes()
        {
            m_comboBoxRoomType.Items.Add(new RoomTypeItem(ControlsStrings.BATHROOM, ProjectInfo.RoomTypes.Bathroom));
            m_comboBoxRoomType.Items.Add(new RoomTypeItem(ControlsStrings.EXTERIOR, ProjectInfo.RoomTypes.Exterior));
            m_comboBoxRoomType.Items.Add(new RoomTypeItem(ControlsStrings.GUEST_TOILET, ProjectInfo.RoomTypes.GuestToilet));
            m_comboBoxRoomType.Items.Add(new RoomTypeItem(ControlsStrings.KITCHEN, ProjectInfo.RoomTypes.Kitchen));
            m_comboBoxRoomType.Items.Add(new RoomTypeItem(ControlsStrings.LIVINGROOM, ProjectInfo.RoomTypes.LivingRoom));
            m_comboBoxRoomType.Items.Add(new RoomTypeItem(ControlsStrings.POOL, ProjectInfo.RoomTypes.Pool));
            m_comboBoxRoomType.Items.Add(new RoomTypeItem(ControlsStrings.PUBLIC_AREA, ProjectInfo.RoomTypes.PublicArea));
            m_comboBoxRoomType.Items.Add(new RoomTypeItem(FrameworkStrings.UNDEFINED, ProjectInfo.RoomTypes.None));
        }

        /// <summary>
        /// Rebuilds the two-column table from scratch each call. The caption column is 280
        /// DPI-compensated pixels, and the value column takes the rest of the client width. For
        /// example, a client width of 408 with a caption width of 280 leaves 128.
        /// </summary>
        private void ShowListRoomInformation()
        {
            m_listViewRoomInformation.Clear();
            m_listViewRoomInformation.Columns.Clear();
            int captionWidth = DpiCompensateHelper.CompensateDpi(280);
            int valueWidth = m_listViewRoomInformation.ClientSize.Width - captionWidth;
            m_listViewRoomInformation.Columns.Add(string.Empty, captionWidth, HorizontalAlignment.Left);
            m_listViewRoomInformation.Columns.Add(string.Empty, valueWidth, HorizontalAlignment.Left);
            m_listViewRoomInformation.Items.Clear();

            // Runs before the twelve OutputShell string getters read their values below.
            OutputShell.ProcessSurfaceAreas();

            // Each prefix ends in ": ", so a row caption reads as the section name, a colon and
            // the measure name.
            string room = FrameworkStrings.ROOM + ": ";
            string floor = FrameworkStrings.FLOOR + ": ";
            string walls = FrameworkStrings.WALLS_AND_MURALS + ": ";
            string ceiling = FrameworkStrings.CEILING + ": ";

            AddRoomInformationItem(room + FrameworkStrings.BASE_AREA, OutputShell.GetRoomAreaString());
            AddRoomInformationItem(room + FrameworkStrings.OUTLINE, OutputShell.GetRoomOutlineString());
            AddRoomInformationItem(room + FrameworkStrings.VOLUME, OutputShell.GetRoomVolumeString());
            AddRoomInformationItem(room + FrameworkStrings.HEIGHT, OutputShell.GetRoomHeightString());
            AddRoomInformationItem(floor + FrameworkStrings.TOTAL_AREA, OutputShell.GetFloorAreaString());
            AddRoomInformationItem(floor + FrameworkStrings.OUTLINE, OutputShell.GetFloorOutlineString());
            AddRoomInformationItem(floor + FrameworkStrings.TILED_AREA, OutputShell.GetFloorTiledAreaString());
            AddRoomInformationItem(walls + FrameworkStrings.TOTAL_AREA, OutputShell.GetWallTotalAreaString());
            AddRoomInformationItem(walls + FrameworkStrings.TILED_AREA, OutputShell.GetWallTiledAreaString());
            AddRoomInformationItem(walls + FrameworkStrings.TEXTURED_AREA, OutputShell.GetWallTexturedAreaString());
            AddRoomInformationItem(ceiling + FrameworkStrings.TOTAL_AREA, OutputShell.GetCeilAreaString());
            AddRoomInformationItem(FrameworkStrings.ROOF_AREA, OutputShell.GetRoofAreaString());
        }

        private void AddRoomInformationItem(string caption, string value)
        {
            // The caption fills the first column with image index 0, and the value goes into the
            // second column as a sub-item.
            ListViewItem item = new ListViewItem(caption, 0);
            item.SubItems.Add(value);
            m_listViewRoomInformation.Items.Add(item);
        }

        /// <summary>
        /// The button also carries DialogResult.Cancel, which is the result the dialog reports when
        /// it closes this way.
        /// </summary>
        private void OnButtonCancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OnButtonSendEmailClick(object sender, EventArgs e)
        {
            // Only text that is non-empty and contains an @ opens a mailto link with the fixed
            // subject. Any exception from starting the mail handler is caught, and nothing
            // happens.
            if (m_textBoxEmail.Text != string.Empty && m_textBoxEmail.Text.IndexOf("@") != -1)
            {
                string recepient = m_textBoxEmail.Text;
                string subject = "PriteZa";
                string mailTo = String.Format("mailto:{0}?subject={1}", recepient, subject);
                try
                {
                    System.Diagnostics.Process.Start(mailTo);
                }
                catch (Exception)
                {
                }
            }
        }

        private void OnButtonWWWClick(object sender, EventArgs e)
        {
            if (m_textBoxWebPage.Text != string.Empty)
            {
                try
                {
                    Uri address;
                    if (!Uri.TryCreate(m_textBoxWebPage.Text, UriKind.Absolute, out address))
                    {
                        Uri.TryCreate("http://" + m_textBoxWebPage.Text, UriKind.Absolute, out address);
                    }
                    if (address != null && (address.Scheme == Uri.UriSchemeHttp || address.Scheme == Uri.UriSchemeHttps))
                    {
                        System.Diagnostics.Process.Start(address.AbsoluteUri);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The zip code is assigned first, so a rejected value shows an error and returns false
        /// before any other field of the customer is changed. A true result means every field, and
        /// the project data when present, has been copied.
        /// </summary>
        private bool CheckAndStoreChanges()
        {
            try
            {
                m_customerInfo.PostalAddress.ZipPostalCode = m_textBoxZipCode.Text;
            }
            catch (System.Exception)
            {
                PritezaMessageBox.Show(ControlsStrings.ZIP_CODE_IS_NOT_IN_CORRECT_FORMAT, PritezaMessageBoxTypes.Error, false, null);
                return false;
            }
            m_customerInfo.FirstName = m_textBoxFirstName.Text;
            m_customerInfo.LastName = m_textBoxLastName.Text;
            m_customerInfo.PostalAddress.StreetAddress = m_textBoxStreet.Text;
            m_customerInfo.PostalAddress.City = m_textBoxCity.Text;
            m_customerInfo.PostalAddress.Country = m_textBoxCountry.Text;
            m_customerInfo.PostalAddress.State = m_textBoxState.Text;
            m_customerInfo.EMail = m_textBoxEmail.Text;
            m_customerInfo.WebPage = m_textBoxWebPage.Text;
            m_customerInfo.PhoneNumber = m_textBoxPhone1.Text;
            m_customerInfo.PhoneNumber2 = m_textBoxPhone2.Text;
            m_customerInfo.FaxNumber = m_textBoxFax.Text;
            m_customerInfo.Company = m_textBoxCompany.Text;
            m_customerInfo.Comment = m_textBoxComment.Text;
            // Index 0 maps to male and index 1 to femail. Any other index, including -1 for no
            // selection, maps to unspecified.
            if (m_comboBoxGender.SelectedIndex == 0)
            {
                m_customerInfo.Gender = PersonalInfo.GenderType.male;
            }
            else if (m_comboBoxGender.SelectedIndex == 1)
            {
                m_customerInfo.Gender = PersonalInfo.GenderType.femail;
            }
            else
            {
                m_customerInfo.Gender = PersonalInfo.GenderType.unspecified;
            }

            // Project data is written only when Initialize kept m_projectInfo. The room type
            // changes only when an item is selected.
            if (m_projectInfo != null)
            {
                m_projectInfo.Comment = m_textBoxProjectComment.Text;
                if (m_comboBoxRoomType.SelectedItem != null)
                {
                    m_projectInfo.RoomType = ((RoomTypeItem)m_comboBoxRoomType.SelectedItem).RoomType;
                }
            }

            return true;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Same guard as in Initialize. This covers a dialog shown without Initialize having
            // filled the lists.
            if (m_isListShowRoomTypeInited)
            {
                InitCulturalContext();
                m_isListShowRoomTypeInited = false;
            }
        }

        void OnVisibleChanged(object sender, EventArgs e)
        {
            // Puts the caret in the first-name box each time the dialog becomes visible.
            if (Visible)
            {
                m_textBoxFirstName.Focus();
            }
        }

        private void OnButtonNextImageClick(object sender, System.EventArgs e)
        {
            OnNextImageButtonClicked();
        }

        private void OnButtonPrevImageClick(object sender, System.EventArgs e)
        {
            OnPreviousImageButtonClicked();
        }

        private void OnButtonRemoveClick(object sender, System.EventArgs e)
        {
            OnRemoveImageButtonClicked();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the handler only on the disposing path matches the subscription made in
                // the constructor.
                Get.SkinManager.SkinThemeChanged -= HandleSkinThemeChanged;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion ** Public methods **
        #region Layout Management
        /// <summary>
        /// Creates and lays out all controls. The project tab is added before the customer tab, so
        /// it opens first. OK and Cancel carry DialogResult values and act as the form's Accept and
        /// Cancel buttons. The picture click, image buttons, Load and VisibleChanged are wired
        /// here, and the OK click is wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_tabControlInfo = new AdvancedTabControl();
            this.m_tabPageCustomerInfo = new System.Windows.Forms.TabPage();
            this.m_tabPageProjectInfo = new System.Windows.Forms.TabPage();
            this.m_textBoxFirstName = new AdvancedTextBox();
            this.m_textBoxLastName = new AdvancedTextBox();
            this.m_labelFirstName = new System.Windows.Forms.Label();
            this.m_labelLastName = new System.Windows.Forms.Label();
            this.m_textBoxStreet = new AdvancedTextBox();
            this.m_labelStreet = new System.Windows.Forms.Label();
            this.m_textBoxZipCode = new AdvancedTextBox();
            this.m_textBoxCity = new AdvancedTextBox();
            this.m_labelZipCode = new System.Windows.Forms.Label();
            this.m_labelCity = new System.Windows.Forms.Label();
            this.m_labelSate = new System.Windows.Forms.Label();
            this.m_labelCountry = new System.Windows.Forms.Label();
            this.m_textBoxState = new AdvancedTextBox();
            this.m_textBoxCountry = new AdvancedTextBox();
            this.m_comboBoxGender = new AdvancedComboBox();
            this.m_comboBoxRoomType = new AdvancedComboBox();
            this.m_labelRoomType = new System.Windows.Forms.Label();
            this.m_labelMoreProjectInfoTip = new System.Windows.Forms.Label();
            this.m_labelGender = new System.Windows.Forms.Label();
            this.m_labelEmail = new System.Windows.Forms.Label();
            this.m_textBoxEmail = new AdvancedTextBox();
            this.m_textBoxWebPage = new AdvancedTextBox();
            this.m_labelWebPage = new System.Windows.Forms.Label();
            this.m_textBoxPhone1 = new AdvancedTextBox();
            this.m_labelPhone1 = new System.Windows.Forms.Label();
            this.m_textBoxPhone2 = new AdvancedTextBox();
            this.m_labelPhone2 = new System.Windows.Forms.Label();
            this.m_textBoxCompany = new AdvancedTextBox();
            this.m_labelCompany = new System.Windows.Forms.Label();
            this.m_textBoxFax = new AdvancedTextBox();
            this.m_labelFax = new System.Windows.Forms.Label();
            this.m_pictureBoxPhoto = new System.Windows.Forms.PictureBox();
            this.m_buttonRemoveImage = new AdvancedButton();
            this.m_buttonNextImage = new AdvancedButton();
            this.m_buttonPrevImage = new AdvancedButton();
            this.m_buttonAddImage = new AdvancedButton();
            this.m_labelComment = new System.Windows.Forms.Label();
            this.m_labelProjectComment = new System.Windows.Forms.Label();
            this.m_textBoxComment = new System.Windows.Forms.TextBox();
            this.m_textBoxProjectComment = new System.Windows.Forms.TextBox();
            this.m_buttonCancel = new AdvancedButton();
            this.m_groupBoxAddress = new SeparatedGroupBox(this.components);
            this.m_groupBoxContactInfo = new SeparatedGroupBox(this.components);
            this.m_buttonStartEmail = new AdvancedButton();
            this.m_buttonStartWww = new AdvancedButton();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonOk = new AdvancedButton();
            this.m_textBoxProjectName = new AdvancedTextBox();
            this.m_labelProjectName = new System.Windows.Forms.Label();
            this.m_textBoxUpdateDate = new AdvancedTextBox();
            this.m_labelUpdateDate = new System.Windows.Forms.Label();
            this.m_listViewRoomInformation = new ListViewEx();
            this.m_labelRoomInformation = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPhoto)).BeginInit();
            this.m_tabControlInfo.SuspendLayout();
            this.m_tabPageCustomerInfo.SuspendLayout();
            this.m_tabPageProjectInfo.SuspendLayout();
            this.m_groupBoxAddress.SuspendLayout();
            this.m_groupBoxContactInfo.SuspendLayout();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControlInfo
            // 
            this.m_tabControlInfo.BackColorGradient = System.Drawing.Color.White;
            this.m_tabControlInfo.BackColorGradientSelected = System.Drawing.Color.White;
            this.m_tabControlInfo.BoldFont = false;
            this.m_tabControlInfo.Controls.Add(this.m_tabPageProjectInfo);
            this.m_tabControlInfo.Controls.Add(this.m_tabPageCustomerInfo);
            this.m_tabControlInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControlInfo.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.m_tabControlInfo.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_tabControlInfo.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
            this.m_tabControlInfo.HotTrack = true;
            this.m_tabControlInfo.ItemSize = new System.Drawing.Size(140, 32);
            this.m_tabControlInfo.Location = new System.Drawing.Point(0, 0);
            this.m_tabControlInfo.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabControlInfo.Multiline = true;
            this.m_tabControlInfo.Name = "m_tabControlInfo";
            this.m_tabControlInfo.SelectedIndex = 0;
            this.m_tabControlInfo.Size = new System.Drawing.Size(445, 747);
            this.m_tabControlInfo.SizeMode = TabSizeMode.Fixed;
            this.m_tabControlInfo.Style = AdvancedTabControlStyle.Bitmap;
            this.m_tabControlInfo.TabIndex = 0;
            // 
            // m_tabPageCustomerInfo
            // 
            this.m_tabPageCustomerInfo.Controls.Add(this.m_buttonRemoveImage);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_buttonNextImage);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_groupBoxContactInfo);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_buttonPrevImage);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_groupBoxAddress);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_buttonAddImage);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_pictureBoxPhoto);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_textBoxComment);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_textBoxLastName);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_textBoxFirstName);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_labelComment);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_labelGender);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_comboBoxGender);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_labelLastName);
            this.m_tabPageCustomerInfo.Controls.Add(this.m_labelFirstName);
            this.m_tabPageCustomerInfo.Location = new System.Drawing.Point(0, 0);
            this.m_tabPageCustomerInfo.Name = "m_tabPageCustomerInfo";
            this.m_tabPageCustomerInfo.Size = new System.Drawing.Size(445, 747);
            this.m_tabPageCustomerInfo.TabIndex = 1;
            this.m_tabPageCustomerInfo.Text = "Customer Info";
            // 
            // m_tabPageProjectInfo
            // 
            this.m_tabPageProjectInfo.Controls.Add(this.m_labelUpdateDate);
            this.m_tabPageProjectInfo.Controls.Add(this.m_textBoxUpdateDate);
            this.m_tabPageProjectInfo.Controls.Add(this.m_labelProjectName);
            this.m_tabPageProjectInfo.Controls.Add(this.m_textBoxProjectName);
            this.m_tabPageProjectInfo.Controls.Add(this.m_labelRoomType);
            this.m_tabPageProjectInfo.Controls.Add(this.m_labelMoreProjectInfoTip);
            this.m_tabPageProjectInfo.Controls.Add(this.m_comboBoxRoomType);
            this.m_tabPageProjectInfo.Controls.Add(this.m_labelRoomInformation);
            this.m_tabPageProjectInfo.Controls.Add(this.m_listViewRoomInformation);
            this.m_tabPageProjectInfo.Controls.Add(this.m_labelProjectComment);
            this.m_tabPageProjectInfo.Controls.Add(this.m_textBoxProjectComment);
            this.m_tabPageProjectInfo.Location = new System.Drawing.Point(0, 0);
            this.m_tabPageProjectInfo.Name = "m_tabPageProjectInfo";
            this.m_tabPageProjectInfo.Size = new System.Drawing.Size(445, 747);
            this.m_tabPageProjectInfo.TabIndex = 0;
            this.m_tabPageProjectInfo.Text = "Project Details";
            // 
            // m_textBoxFirstName
            // 
            this.m_textBoxFirstName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_textBoxFirstName.Location = new System.Drawing.Point(16, 43);
            this.m_textBoxFirstName.Name = "m_textBoxFirstName";
            this.m_textBoxFirstName.Size = new System.Drawing.Size(237, 22);
            this.m_textBoxFirstName.TabIndex = 1;
            this.m_textBoxFirstName.Tag = "FirstName";
            // 
            // m_textBoxLastName
            // 
            this.m_textBoxLastName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_textBoxLastName.Location = new System.Drawing.Point(16, 83);
            this.m_textBoxLastName.Name = "m_textBoxLastName";
            this.m_textBoxLastName.Size = new System.Drawing.Size(237, 22);
            this.m_textBoxLastName.TabIndex = 3;
            this.m_textBoxLastName.Tag = "LastName";
            // 
            // m_labelFirstName
            // 
            this.m_labelFirstName.Location = new System.Drawing.Point(14, 27);
            this.m_labelFirstName.Name = "m_labelFirstName";
            this.m_labelFirstName.Size = new System.Drawing.Size(160, 16);
            this.m_labelFirstName.TabIndex = 0;
            this.m_labelFirstName.Text = "First Name";
            // 
            // m_labelLastName
            // 
            this.m_labelLastName.Location = new System.Drawing.Point(14, 67);
            this.m_labelLastName.Name = "m_labelLastName";
            this.m_labelLastName.Size = new System.Drawing.Size(168, 16);
            this.m_labelLastName.TabIndex = 2;
            this.m_labelLastName.Text = "Last Name";
            // 
            // m_textBoxStreet
            // 
            this.m_textBoxStreet.Location = new System.Drawing.Point(17, 57);
            this.m_textBoxStreet.Name = "m_textBoxStreet";
            this.m_textBoxStreet.Size = new System.Drawing.Size(198, 20);
            this.m_textBoxStreet.TabIndex = 3;
            this.m_textBoxStreet.Tag = "Street";
            // 
            // m_labelStreet
            // 
            this.m_labelStreet.BackColor = System.Drawing.Color.Transparent;
            this.m_labelStreet.Location = new System.Drawing.Point(15, 41);
            this.m_labelStreet.Name = "m_labelStreet";
            this.m_labelStreet.Size = new System.Drawing.Size(112, 16);
            this.m_labelStreet.TabIndex = 0;
            this.m_labelStreet.Text = "Street";
            // 
            // m_textBoxZipCode
            // 
            this.m_textBoxZipCode.Location = new System.Drawing.Point(221, 57);
            this.m_textBoxZipCode.Name = "m_textBoxZipCode";
            this.m_textBoxZipCode.MinimumSize = new System.Drawing.Size(74, 20);
            this.m_textBoxZipCode.Size = new System.Drawing.Size(74, 20);
            this.m_textBoxZipCode.TabIndex = 4;
            // 
            // m_textBoxCity
            // 
            this.m_textBoxCity.Location = new System.Drawing.Point(301, 57);
            this.m_textBoxCity.Name = "m_textBoxCity";
            this.m_textBoxCity.Size = new System.Drawing.Size(128, 20);
            this.m_textBoxCity.TabIndex = 5;
            this.m_textBoxCity.Tag = "City";
            // 
            // m_labelZipCode
            // 
            this.m_labelZipCode.BackColor = System.Drawing.Color.Transparent;
            this.m_labelZipCode.Location = new System.Drawing.Point(219, 41);
            this.m_labelZipCode.Name = "m_labelZipCode";
            this.m_labelZipCode.Size = new System.Drawing.Size(77, 16);
            this.m_labelZipCode.TabIndex = 1;
            this.m_labelZipCode.Text = "Zip Code";
            // 
            // m_labelCity
            // 
            this.m_labelCity.BackColor = System.Drawing.Color.Transparent;
            this.m_labelCity.Location = new System.Drawing.Point(299, 41);
            this.m_labelCity.Name = "m_labelCity";
            this.m_labelCity.Size = new System.Drawing.Size(102, 16);
            this.m_labelCity.TabIndex = 2;
            this.m_labelCity.Text = "City";
            // 
            // m_labelSate
            // 
            this.m_labelSate.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSate.Location = new System.Drawing.Point(15, 89);
            this.m_labelSate.Name = "m_labelSate";
            this.m_labelSate.Size = new System.Drawing.Size(136, 16);
            this.m_labelSate.TabIndex = 6;
            this.m_labelSate.Text = "State";
            // 
            // m_labelCountry
            // 
            this.m_labelCountry.BackColor = System.Drawing.Color.Transparent;
            this.m_labelCountry.Location = new System.Drawing.Point(219, 89);
            this.m_labelCountry.Name = "m_labelCountry";
            this.m_labelCountry.Size = new System.Drawing.Size(136, 16);
            this.m_labelCountry.TabIndex = 7;
            this.m_labelCountry.Text = "Country";
            // 
            // m_textBoxState
            // 
            this.m_textBoxState.Location = new System.Drawing.Point(17, 105);
            this.m_textBoxState.Name = "m_textBoxState";
            this.m_textBoxState.Size = new System.Drawing.Size(198, 20);
            this.m_textBoxState.TabIndex = 8;
            this.m_textBoxState.Tag = "Country";
            // 
            // m_textBoxCountry
            // 
            this.m_textBoxCountry.Location = new System.Drawing.Point(221, 105);
            this.m_textBoxCountry.Name = "m_textBoxCountry";
            this.m_textBoxCountry.Size = new System.Drawing.Size(208, 20);
            this.m_textBoxCountry.TabIndex = 9;
            this.m_textBoxCountry.Tag = "State";
            // 
            // m_comboBoxGender
            // 
            this.m_comboBoxGender.Location = new System.Drawing.Point(16, 155);
            this.m_comboBoxGender.Name = "m_comboBoxGender";
            this.m_comboBoxGender.Size = new System.Drawing.Size(104, 21);
            this.m_comboBoxGender.TabIndex = 5;
            // 
            // m_labelGender
            // 
            this.m_labelGender.Location = new System.Drawing.Point(14, 139);
            this.m_labelGender.Name = "m_labelGender";
            this.m_labelGender.Size = new System.Drawing.Size(100, 16);
            this.m_labelGender.TabIndex = 4;
            this.m_labelGender.Text = "Gender";
            // 
            // m_labelEmail
            // 
            this.m_labelEmail.BackColor = System.Drawing.Color.Transparent;
            this.m_labelEmail.Location = new System.Drawing.Point(15, 25);
            this.m_labelEmail.Name = "m_labelEmail";
            this.m_labelEmail.Size = new System.Drawing.Size(161, 16);
            this.m_labelEmail.TabIndex = 0;
            this.m_labelEmail.Text = "E-mail";
            // 
            // m_textBoxEmail
            // 
            this.m_textBoxEmail.Location = new System.Drawing.Point(17, 41);
            this.m_textBoxEmail.Name = "m_textBoxEmail";
            this.m_textBoxEmail.Size = new System.Drawing.Size(168, 20);
            this.m_textBoxEmail.TabIndex = 2;
            this.m_textBoxEmail.Tag = "E-mail";
            // 
            // m_textBoxWebPage
            // 
            this.m_textBoxWebPage.Location = new System.Drawing.Point(221, 41);
            this.m_textBoxWebPage.Name = "m_textBoxWebPage";
            this.m_textBoxWebPage.Size = new System.Drawing.Size(174, 20);
            this.m_textBoxWebPage.TabIndex = 4;
            this.m_textBoxWebPage.Tag = "Web-page";
            // 
            // m_labelWebPage
            // 
            this.m_labelWebPage.BackColor = System.Drawing.Color.Transparent;
            this.m_labelWebPage.Location = new System.Drawing.Point(220, 25);
            this.m_labelWebPage.Name = "m_labelWebPage";
            this.m_labelWebPage.Size = new System.Drawing.Size(160, 16);
            this.m_labelWebPage.TabIndex = 1;
            this.m_labelWebPage.Text = "Web-page";
            // 
            // m_textBoxPhone1
            // 
            this.m_textBoxPhone1.Location = new System.Drawing.Point(17, 89);
            this.m_textBoxPhone1.Name = "m_textBoxPhone1";
            this.m_textBoxPhone1.MinimumSize = new System.Drawing.Size(130, 20);
            this.m_textBoxPhone1.Size = new System.Drawing.Size(130, 20);
            this.m_textBoxPhone1.TabIndex = 9;
            this.m_textBoxPhone1.Tag = "Phone1";
            // 
            // m_labelPhone1
            // 
            this.m_labelPhone1.BackColor = System.Drawing.Color.Transparent;
            this.m_labelPhone1.Location = new System.Drawing.Point(15, 73);
            this.m_labelPhone1.Name = "m_labelPhone1";
            this.m_labelPhone1.MinimumSize = new System.Drawing.Size(113, 16);
            this.m_labelPhone1.Size = new System.Drawing.Size(113, 16);
            this.m_labelPhone1.TabIndex = 6;
            this.m_labelPhone1.Text = "Phone1";
            // 
            // m_textBoxPhone2
            // 
            this.m_textBoxPhone2.Location = new System.Drawing.Point(153, 89);
            this.m_textBoxPhone2.Name = "m_textBoxPhone2";
            this.m_textBoxPhone2.MinimumSize = new System.Drawing.Size(138, 20);
            this.m_textBoxPhone2.Size = new System.Drawing.Size(138, 20);
            this.m_textBoxPhone2.TabIndex = 10;
            this.m_textBoxPhone2.Tag = "Phone2";
            // 
            // m_labelPhone2
            // 
            this.m_labelPhone2.BackColor = System.Drawing.Color.Transparent;
            this.m_labelPhone2.Location = new System.Drawing.Point(151, 73);
            this.m_labelPhone2.Name = "m_labelPhone2";
            this.m_labelPhone2.Size = new System.Drawing.Size(125, 16);
            this.m_labelPhone2.TabIndex = 7;
            this.m_labelPhone2.Text = "Phone2";
            // 
            // m_textBoxCompany
            // 
            this.m_textBoxCompany.Location = new System.Drawing.Point(17, 139);
            this.m_textBoxCompany.Name = "m_textBoxCompany";
            this.m_textBoxCompany.Size = new System.Drawing.Size(412, 20);
            this.m_textBoxCompany.TabIndex = 13;
            this.m_textBoxCompany.Tag = "Company";
            // 
            // m_labelCompany
            // 
            this.m_labelCompany.BackColor = System.Drawing.Color.Transparent;
            this.m_labelCompany.Location = new System.Drawing.Point(15, 121);
            this.m_labelCompany.Name = "m_labelCompany";
            this.m_labelCompany.Size = new System.Drawing.Size(225, 16);
            this.m_labelCompany.TabIndex = 12;
            this.m_labelCompany.Text = "Company";
            // 
            // m_labelFax
            // 
            this.m_labelFax.BackColor = System.Drawing.Color.Transparent;
            this.m_labelFax.Location = new System.Drawing.Point(295, 73);
            this.m_labelFax.Name = "m_labelFax";
            this.m_labelFax.Size = new System.Drawing.Size(98, 16);
            this.m_labelFax.TabIndex = 8;
            this.m_labelFax.Text = "Fax";
            // 
            // m_textBoxFax
            // 
            this.m_textBoxFax.Location = new System.Drawing.Point(297, 89);
            this.m_textBoxFax.Name = "m_textBoxFax";
            this.m_textBoxFax.Size = new System.Drawing.Size(132, 20);
            this.m_textBoxFax.TabIndex = 11;
            this.m_textBoxFax.Tag = "Fax";
            // 
            // m_pictureBoxPhoto
            // 
            this.m_pictureBoxPhoto.BorderStyle = BorderStyle.None;
            this.m_pictureBoxPhoto.Location = new System.Drawing.Point(268, 11);
            this.m_pictureBoxPhoto.Name = "m_pictureBoxPhoto";
            this.m_pictureBoxPhoto.Size = new Size(160, 144);
            this.m_pictureBoxPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pictureBoxPhoto.TabIndex = 29;
            this.m_pictureBoxPhoto.TabStop = false;
            this.m_pictureBoxPhoto.Click += new EventHandler(OnPictureboxClick);
            // 
            // m_buttonRemoveImage
            // 
            this.m_buttonRemoveImage.AdvancedMode = false;
            this.m_buttonRemoveImage.AutoCheck = false;
            this.m_buttonRemoveImage.BackColor = Color.FromArgb(233, 229, 224);
            this.m_buttonRemoveImage.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRemoveImage.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonRemoveImage.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonRemoveImage.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRemoveImage.Checked = false;
            this.m_buttonRemoveImage.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRemoveImage.Description = "Remove picture from list";
            this.m_buttonRemoveImage.DisabledIcon = null;
            this.m_buttonRemoveImage.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRemoveImage.Icon = null;
            this.m_buttonRemoveImage.IconMouseDown = null;
            this.m_buttonRemoveImage.IconMouseOver = null;
            this.m_buttonRemoveImage.Location = new System.Drawing.Point(292, 179);
            this.m_buttonRemoveImage.Name = "m_buttonRemoveImage";
            this.m_buttonRemoveImage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRemoveImage.ShowDialogIndicator = false;
            this.m_buttonRemoveImage.ShowSettingsIndicator = false;
            this.m_buttonRemoveImage.Size = new System.Drawing.Size(112, 23);
            this.m_buttonRemoveImage.Style = ButtonStyles.SkinButton;
            this.m_buttonRemoveImage.TabIndex = 9;
            this.m_buttonRemoveImage.Text = "Remove";
            this.m_buttonRemoveImage.TextOffset = 0;
            this.m_buttonRemoveImage.UseVisualStyleBackColor = false;
            this.m_buttonRemoveImage.Click += new System.EventHandler(this.OnButtonRemoveClick);
            // 
            // m_buttonNextImage
            // 
            this.m_buttonNextImage.AdvancedMode = false;
            this.m_buttonNextImage.AutoCheck = false;
            this.m_buttonNextImage.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonNextImage.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNextImage.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonNextImage.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonNextImage.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonNextImage.Checked = false;
            this.m_buttonNextImage.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonNextImage.Description = "Show next picture";
            this.m_buttonNextImage.DisabledIcon = null;
            this.m_buttonNextImage.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonNextImage.Icon = null;
            this.m_buttonNextImage.IconMouseDown = null;
            this.m_buttonNextImage.IconMouseOver = null;
            this.m_buttonNextImage.Location = new System.Drawing.Point(405, 155);
            this.m_buttonNextImage.Name = "m_buttonNextImage";
            this.m_buttonNextImage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonNextImage.ShowDialogIndicator = false;
            this.m_buttonNextImage.ShowSettingsIndicator = false;
            this.m_buttonNextImage.Size = new System.Drawing.Size(23, 47);
            this.m_buttonNextImage.Style = ButtonStyles.SkinButton;
            this.m_buttonNextImage.TabIndex = 8;
            this.m_buttonNextImage.TextOffset = 0;
            this.m_buttonNextImage.UseVisualStyleBackColor = false;
            this.m_buttonNextImage.Click += new System.EventHandler(this.OnButtonNextImageClick);
            // 
            // m_buttonPrevImage
            // 
            this.m_buttonPrevImage.AdvancedMode = false;
            this.m_buttonPrevImage.AutoCheck = false;
            this.m_buttonPrevImage.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPrevImage.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPrevImage.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonPrevImage.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonPrevImage.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPrevImage.Checked = false;
            this.m_buttonPrevImage.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonPrevImage.Description = "Show previous image";
            this.m_buttonPrevImage.DisabledIcon = null;
            this.m_buttonPrevImage.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonPrevImage.Icon = null;
            this.m_buttonPrevImage.IconMouseDown = null;
            this.m_buttonPrevImage.IconMouseOver = null;
            this.m_buttonPrevImage.Location = new System.Drawing.Point(268, 155);
            this.m_buttonPrevImage.Name = "m_buttonPrevImage";
            this.m_buttonPrevImage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPrevImage.ShowDialogIndicator = false;
            this.m_buttonPrevImage.ShowSettingsIndicator = false;
            this.m_buttonPrevImage.Size = new System.Drawing.Size(23, 47);
            this.m_buttonPrevImage.Style = ButtonStyles.SkinButton;
            this.m_buttonPrevImage.TabIndex = 6;
            this.m_buttonPrevImage.TextOffset = 0;
            this.m_buttonPrevImage.UseVisualStyleBackColor = false;
            this.m_buttonPrevImage.Click += new System.EventHandler(this.OnButtonPrevImageClick);
            // 
            // m_buttonAddImage
            // 
            this.m_buttonAddImage.AdvancedMode = false;
            this.m_buttonAddImage.AutoCheck = false;
            this.m_buttonAddImage.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonAddImage.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddImage.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonAddImage.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonAddImage.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddImage.Checked = false;
            this.m_buttonAddImage.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonAddImage.Description = "Add picture to list";
            this.m_buttonAddImage.DisabledIcon = null;
            this.m_buttonAddImage.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonAddImage.Icon = null;
            this.m_buttonAddImage.IconMouseDown = null;
            this.m_buttonAddImage.IconMouseOver = null;
            this.m_buttonAddImage.Location = new System.Drawing.Point(292, 155);
            this.m_buttonAddImage.Name = "m_buttonAddImage";
            this.m_buttonAddImage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddImage.ShowDialogIndicator = false;
            this.m_buttonAddImage.ShowSettingsIndicator = false;
            this.m_buttonAddImage.Size = new System.Drawing.Size(112, 23);
            this.m_buttonAddImage.Style = ButtonStyles.SkinButton;
            this.m_buttonAddImage.TabIndex = 7;
            this.m_buttonAddImage.Text = "Add...";
            this.m_buttonAddImage.TextOffset = 0;
            this.m_buttonAddImage.UseVisualStyleBackColor = false;
            this.m_buttonAddImage.Click += new System.EventHandler(this.OnButtonAddClick);
            // 
            // m_labelComment
            // 
            this.m_labelComment.Location = new System.Drawing.Point(14, 541);
            this.m_labelComment.Name = "m_labelComment";
            this.m_labelComment.Size = new System.Drawing.Size(168, 16);
            this.m_labelComment.TabIndex = 12;
            this.m_labelComment.Text = "Comment";
            // 
            // m_textBoxComment
            // 
            this.m_textBoxComment.BorderStyle = BorderStyle.None;
            this.m_textBoxComment.Location = new System.Drawing.Point(16, 560);
            this.m_textBoxComment.Name = "m_textBoxComment";
            this.m_textBoxComment.Multiline = true;
            this.m_textBoxComment.ScrollBars = ScrollBars.Vertical;
            this.m_textBoxComment.AcceptsReturn = true;
            this.m_textBoxComment.AcceptsTab = true;
            this.m_textBoxComment.WordWrap = true;
            this.m_textBoxComment.Size = new System.Drawing.Size(412, 88);
            this.m_textBoxComment.TabIndex = 13;
            this.m_textBoxComment.Tag = "Comment";
            // 
            // m_labelProjectName
            // 
            this.m_labelProjectName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_labelProjectName.Location = new System.Drawing.Point(14, 13);
            this.m_labelProjectName.Name = "m_labelProjectName";
            this.m_labelProjectName.Size = new System.Drawing.Size(100, 16);
            this.m_labelProjectName.TabIndex = 0;
            this.m_labelProjectName.Text = "Project name";
            // 
            // m_textBoxProjectName
            // 
            this.m_textBoxProjectName.Location = new System.Drawing.Point(116, 11);
            this.m_textBoxProjectName.Name = "m_textBoxProjectName";
            this.m_textBoxProjectName.ReadOnly = true;
            this.m_textBoxProjectName.Size = new System.Drawing.Size(312, 20);
            this.m_textBoxProjectName.TabIndex = 1;
            // 
            // m_labelUpdateDate
            // 
            this.m_labelUpdateDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_labelUpdateDate.Location = new System.Drawing.Point(14, 49);
            this.m_labelUpdateDate.Name = "m_labelUpdateDate";
            this.m_labelUpdateDate.Size = new System.Drawing.Size(100, 16);
            this.m_labelUpdateDate.TabIndex = 2;
            this.m_labelUpdateDate.Text = "Updated";
            // 
            // m_textBoxUpdateDate
            // 
            this.m_textBoxUpdateDate.Location = new System.Drawing.Point(116, 47);
            this.m_textBoxUpdateDate.Name = "m_textBoxUpdateDate";
            this.m_textBoxUpdateDate.ReadOnly = true;
            this.m_textBoxUpdateDate.Size = new System.Drawing.Size(312, 20);
            this.m_textBoxUpdateDate.TabIndex = 3;
            // 
            // m_labelRoomType
            // 
            this.m_labelRoomType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_labelRoomType.Location = new System.Drawing.Point(14, 85);
            this.m_labelRoomType.Name = "m_labelRoomType";
            this.m_labelRoomType.Size = new System.Drawing.Size(100, 16);
            this.m_labelRoomType.TabIndex = 4;
            this.m_labelRoomType.Text = "Room type";
            // 
            // m_labelMoreProjectInfoTip
            // 
            this.m_labelMoreProjectInfoTip.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelMoreProjectInfoTip.Location = new System.Drawing.Point(38, 85);
            this.m_labelMoreProjectInfoTip.Name = "m_labelMoreProjectInfoTip";
            this.m_labelMoreProjectInfoTip.Size = new System.Drawing.Size(364, 300);
            this.m_labelMoreProjectInfoTip.TabIndex = 4;
            this.m_labelMoreProjectInfoTip.Text = "";
            this.m_labelMoreProjectInfoTip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_labelMoreProjectInfoTip.Visible = false;
            // 
            // m_comboBoxRoomType
            // 
            this.m_comboBoxRoomType.Location = new System.Drawing.Point(116, 83);
            this.m_comboBoxRoomType.Name = "m_comboBoxRoomType";
            this.m_comboBoxRoomType.Size = new System.Drawing.Size(312, 21);
            this.m_comboBoxRoomType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxRoomType.TabIndex = 5;
            // 
            // m_labelRoomInformation
            // 
            this.m_labelRoomInformation.Location = new System.Drawing.Point(14, 118);
            this.m_labelRoomInformation.Name = "m_labelRoomInformation";
            this.m_labelRoomInformation.Size = new System.Drawing.Size(168, 16);
            this.m_labelRoomInformation.TabIndex = 6;
            this.m_labelRoomInformation.Text = "Room Information";
            // 
            // m_listViewRoomInformation
            // 
            this.m_listViewRoomInformation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.m_listViewRoomInformation.GridLines = true;
            this.m_listViewRoomInformation.HeaderStyle = ColumnHeaderStyle.None;
            this.m_listViewRoomInformation.Location = new System.Drawing.Point(16, 136);
            this.m_listViewRoomInformation.Name = "m_listViewRoomInformation";
            this.m_listViewRoomInformation.Size = new System.Drawing.Size(412, 272);
            this.m_listViewRoomInformation.TabIndex = 7;
            this.m_listViewRoomInformation.UseCompatibleStateImageBehavior = false;
            this.m_listViewRoomInformation.View = System.Windows.Forms.View.Details;
            // 
            // m_labelProjectComment
            // 
            this.m_labelProjectComment.Location = new System.Drawing.Point(14, 414);
            this.m_labelProjectComment.Name = "m_labelProjectComment";
            this.m_labelProjectComment.Size = new System.Drawing.Size(168, 16);
            this.m_labelProjectComment.TabIndex = 8;
            this.m_labelProjectComment.Text = "Comment";
            // 
            // m_textBoxProjectComment
            // 
            this.m_textBoxProjectComment.BorderStyle = BorderStyle.None;
            this.m_textBoxProjectComment.Location = new System.Drawing.Point(16, 430);
            this.m_textBoxProjectComment.Name = "m_textBoxProjectComment";
            this.m_textBoxProjectComment.Multiline = true;
            this.m_textBoxProjectComment.ScrollBars = ScrollBars.Vertical;
            this.m_textBoxProjectComment.AcceptsReturn = true;
            this.m_textBoxProjectComment.AcceptsTab = true;
            this.m_textBoxProjectComment.WordWrap = true;
            this.m_textBoxProjectComment.Size = new System.Drawing.Size(412, 200);
            this.m_textBoxProjectComment.TabIndex = 9;
            this.m_textBoxProjectComment.Tag = "ProjectComment";
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonOk.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Location = new System.Drawing.Point(354, 7);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(74, 74);
            this.m_buttonOk.Style = ButtonStyles.AeroButton;
            this.m_buttonOk.TabIndex = 1;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonCancel.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Location = new System.Drawing.Point(274, 7);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 74);
            this.m_buttonCancel.Style = ButtonStyles.AeroButton;
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.OnButtonCancelClick);
            // 
            // m_groupBoxAddress
            // 
            this.m_groupBoxAddress.BottomBorderImage = null;
            this.m_groupBoxAddress.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
            this.m_groupBoxAddress.Controls.Add(this.m_labelCity);
            this.m_groupBoxAddress.Controls.Add(this.m_labelStreet);
            this.m_groupBoxAddress.Controls.Add(this.m_textBoxStreet);
            this.m_groupBoxAddress.Controls.Add(this.m_labelZipCode);
            this.m_groupBoxAddress.Controls.Add(this.m_textBoxZipCode);
            this.m_groupBoxAddress.Controls.Add(this.m_labelCountry);
            this.m_groupBoxAddress.Controls.Add(this.m_textBoxState);
            this.m_groupBoxAddress.Controls.Add(this.m_textBoxCity);
            this.m_groupBoxAddress.Controls.Add(this.m_textBoxCountry);
            this.m_groupBoxAddress.Controls.Add(this.m_labelSate);
            this.m_groupBoxAddress.DrawLeftLine = true;
            this.m_groupBoxAddress.Location = new System.Drawing.Point(-1, 206);
            this.m_groupBoxAddress.Name = "m_groupBoxAddress";
            this.m_groupBoxAddress.Size = new System.Drawing.Size(446, 141);
            this.m_groupBoxAddress.TabIndex = 10;
            this.m_groupBoxAddress.TabStop = false;
            this.m_groupBoxAddress.Text = "Address";
            this.m_groupBoxAddress.TextLocationX = 16;
            this.m_groupBoxAddress.TopBorderImage = null;
            this.m_groupBoxAddress.TopBorderType = SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_groupBoxContactInfo
            // 
            this.m_groupBoxContactInfo.BottomBorderImage = null;
            this.m_groupBoxContactInfo.BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxContactInfo.Controls.Add(this.m_buttonStartEmail);
            this.m_groupBoxContactInfo.Controls.Add(this.m_labelPhone1);
            this.m_groupBoxContactInfo.Controls.Add(this.m_textBoxPhone1);
            this.m_groupBoxContactInfo.Controls.Add(this.m_labelWebPage);
            this.m_groupBoxContactInfo.Controls.Add(this.m_textBoxWebPage);
            this.m_groupBoxContactInfo.Controls.Add(this.m_textBoxEmail);
            this.m_groupBoxContactInfo.Controls.Add(this.m_labelFax);
            this.m_groupBoxContactInfo.Controls.Add(this.m_labelEmail);
            this.m_groupBoxContactInfo.Controls.Add(this.m_textBoxFax);
            this.m_groupBoxContactInfo.Controls.Add(this.m_labelCompany);
            this.m_groupBoxContactInfo.Controls.Add(this.m_textBoxCompany);
            this.m_groupBoxContactInfo.Controls.Add(this.m_labelPhone2);
            this.m_groupBoxContactInfo.Controls.Add(this.m_textBoxPhone2);
            this.m_groupBoxContactInfo.Controls.Add(this.m_buttonStartWww);
            this.m_groupBoxContactInfo.DrawLeftLine = true;
            this.m_groupBoxContactInfo.Location = new System.Drawing.Point(-1, 353);
            this.m_groupBoxContactInfo.Name = "m_groupBoxContactInfo";
            this.m_groupBoxContactInfo.Size = new System.Drawing.Size(445, 184);
            this.m_groupBoxContactInfo.TabIndex = 11;
            this.m_groupBoxContactInfo.TabStop = false;
            this.m_groupBoxContactInfo.TopBorderImage = null;
            this.m_groupBoxContactInfo.TopBorderType = SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_buttonStartEmail
            // 
            this.m_buttonStartEmail.AdvancedMode = true;
            this.m_buttonStartEmail.AutoCheck = false;
            this.m_buttonStartEmail.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonStartEmail.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonStartEmail.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonStartEmail.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonStartEmail.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonStartEmail.Checked = false;
            this.m_buttonStartEmail.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonStartEmail.Description = "";
            this.m_buttonStartEmail.DisabledIcon = null;
            this.m_buttonStartEmail.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonStartEmail.Icon = null;
            this.m_buttonStartEmail.IconMouseDown = null;
            this.m_buttonStartEmail.IconMouseOver = null;
            this.m_buttonStartEmail.Location = new System.Drawing.Point(187, 34);
            this.m_buttonStartEmail.Name = "m_buttonStartEmail";
            this.m_buttonStartEmail.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonStartEmail.ShowDialogIndicator = false;
            this.m_buttonStartEmail.ShowSettingsIndicator = false;
            this.m_buttonStartEmail.Size = new System.Drawing.Size(32, 32);
            this.m_buttonStartEmail.Style = ButtonStyles.ImageLeft;
            this.m_buttonStartEmail.TabIndex = 3;
            this.m_buttonStartEmail.TabStop = false;
            this.m_buttonStartEmail.TextOffset = 0;
            this.m_buttonStartEmail.UseVisualStyleBackColor = false;
            this.m_buttonStartEmail.Click += new System.EventHandler(this.OnButtonSendEmailClick);
            // 
            // m_buttonStartWww
            // 
            this.m_buttonStartWww.AdvancedMode = true;
            this.m_buttonStartWww.AutoCheck = false;
            this.m_buttonStartWww.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonStartWww.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonStartWww.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonStartWww.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonStartWww.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonStartWww.Checked = false;
            this.m_buttonStartWww.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonStartWww.Description = "";
            this.m_buttonStartWww.DisabledIcon = null;
            this.m_buttonStartWww.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonStartWww.Icon = null;
            this.m_buttonStartWww.IconMouseDown = null;
            this.m_buttonStartWww.IconMouseOver = null;
            this.m_buttonStartWww.Location = new System.Drawing.Point(397, 34);
            this.m_buttonStartWww.Name = "m_buttonStartWww";
            this.m_buttonStartWww.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonStartWww.ShowDialogIndicator = false;
            this.m_buttonStartWww.ShowSettingsIndicator = false;
            this.m_buttonStartWww.Size = new System.Drawing.Size(32, 32);
            this.m_buttonStartWww.Style = ButtonStyles.ImageLeft;
            this.m_buttonStartWww.TabIndex = 5;
            this.m_buttonStartWww.TabStop = false;
            this.m_buttonStartWww.TextOffset = 0;
            this.m_buttonStartWww.UseVisualStyleBackColor = false;
            this.m_buttonStartWww.Click += new System.EventHandler(this.OnButtonWWWClick);
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 663);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(445, 84);
            this.m_panelBottom.TabIndex = 14;
            // 
            // CustomerInfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.m_buttonOk;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(445, 780);
            this.Controls.Add(this.m_tabControlInfo);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "CustomerInfoDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Project Information";
            this.Load += new System.EventHandler(this.OnLoad);
            this.VisibleChanged += OnVisibleChanged;
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxPhoto)).EndInit();
            this.m_tabControlInfo.ResumeLayout(false);
            this.m_tabPageCustomerInfo.ResumeLayout(false);
            this.m_tabPageProjectInfo.ResumeLayout(false);
            this.m_groupBoxAddress.ResumeLayout(false);
            this.m_groupBoxAddress.PerformLayout();
            this.m_groupBoxContactInfo.ResumeLayout(false);
            this.m_groupBoxContactInfo.PerformLayout();
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
