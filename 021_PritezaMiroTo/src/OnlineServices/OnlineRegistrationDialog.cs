/*
 * A Windows Forms dialog that collects a name, e-mail, password and optional profile details, then
 * registers them with the online users service. ShowDialog lends the dialog a users service for
 * one modal run and clears it afterwards. The Load handler resets the fields to grey placeholder
 * text, fills the country list from the installed cultures and prefills values from the current
 * user settings. The three required boxes switch between placeholder and real input through
 * Enter/Leave handlers and per-box flags. Join validates the input, then RegisterUserInternal
 * checks the e-mail, registers the user, optionally uploads a photo, stores the credentials and
 * closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Web.Services;
using Priteza.Web.Services.Model;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.OnlineServices
{
    internal partial class OnlineRegistrationDialog : PritezaDialog
    {
        public OnlineRegistrationDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other IUsersService implementation. The
        /// finally clears the field whether the dialog ends normally or by exception, so no client
        /// is kept between showings. This includes a client that RegisterUserInternal connected
        /// itself.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, IUsersService usersService)
        {
            this.m_usersService = (DisposableUsersServiceClient)usersService;
            SetControlsOnServiceConnectionStatusChanged();
            try
            {
                return base.ShowDialog(owner);
            }
            finally
            {
                this.m_usersService = null;
            }
        }

        /// <summary>
        /// Set only while ShowDialog runs; RegisterUserInternal replaces it when it is null or
        /// faulted.
        /// </summary>
        private DisposableUsersServiceClient m_usersService;
        /// <summary>
        /// Placeholder text captured by the first Enter on each required box and put back by Leave
        /// when the box is left empty. ClearControls resets these to empty. A box prefilled in
        /// OnLoad already has its flag set, so Enter captures nothing and its value stays empty.
        /// </summary>
        private String m_textBoxUsernameDefaultText = "";
        private String m_textBoxEmailDefaultText = "";
        private String m_textBoxPasswordDefaultText = "";


        /// <summary>
        /// True once the box holds real input rather than placeholder text. Enter clears the box
        /// only while this is false, and Leave sets it back to false when the box is left empty.
        /// </summary>
        private bool m_textBoxUsernameTextChanged;
        private bool m_textBoxEmailTextChanged;
        private bool m_textBoxPasswordTextChanged;

        /// <summary>
        /// Loads icons and link text once, then subscribes so a skin change reloads the icons and
        /// an edition load rewrites the link text.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            LoadResources();
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            Get.EditionManager.EditionLoadedEvent += new Framework.Edition.EditionLoadedDelegate(EditionManager_EditionLoadedEvent);
            UpdateTexts();
        }

        void EditionManager_EditionLoadedEvent()
        {
            UpdateTexts();
        }

        void UpdateTexts()
        {
            m_linkLabelAgreement.Text = " " + ControlsStrings.PRITEZA360_TERMS_OF_SERVISE;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            LoadResources();
        }

        /// <summary>
        /// The icons come from the active skin, so this runs again on every theme change.
        /// </summary>
        private void LoadResources()
        {
            Icon = Get.SkinManager.GetIconById("Menu\\PriteZa360.ico", 32);
            m_buttonRegister.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonMoreFields.Icon = Get.SkinManager.GetIconById("Main\\customer.ico", 32);
        }

        /// <summary>
        /// Puts the three required boxes back into placeholder state with flags false and secondary
        /// colors, and empties the optional fields and photo.
        /// </summary>
        private void ClearControls()
        {
            m_textBoxPasswordTextChanged = false;
            m_textBoxUsernameTextChanged = false;
            m_textBoxEmailTextChanged = false;

            m_textBoxUsername.Text = ControlsStrings.FIRST_LAST_NAME;
            m_textBoxUsername.ForeColor = ColorSchema.FontSecondaryColor;
            m_textBoxUsername.BackColor = ColorSchema.PanelBackgroundColor;
            m_textBoxEmail.Text = ControlsStrings.EMAIL;
            m_textBoxEmail.ForeColor = ColorSchema.FontSecondaryColor;
            m_textBoxEmail.BackColor = ColorSchema.PanelBackgroundColor;
            // Masking is turned off so the placeholder word is readable; m_textBoxPassword_Enter
            // turns it back on for real input.
            m_textBoxPassword.UseSystemPasswordChar = false;
            m_textBoxPassword.ForeColor = ColorSchema.FontSecondaryColor;
            m_textBoxPassword.BackColor = ColorSchema.PanelBackgroundColor;
            m_textBoxPassword.Text = ControlsStrings.PASSWORD;
            this.m_textBoxUsernameDefaultText = "";
            this.m_textBoxEmailDefaultText = "";
            this.m_textBoxPasswordDefaultText = "";
            m_textBoxCompany.Text = string.Empty;
            m_textBoxCity.Text = string.Empty;
            m_textBoxZipCode.Text = string.Empty;
            // The birthday picker defaults to 30 years before the current date.
            m_dateTimePickerBirthday.Value = DateTime.Now.AddYears(-30);
            m_textBoxOccupation.Text = string.Empty;

            m_textBoxAddress.Text = string.Empty;

            m_textBoxWebSite.Text = string.Empty;

            m_textBoxSkype.Text = string.Empty;

            m_checkBoxAcceptAgreement.Checked = false;
            m_pictureBoxUserLogo.Image = null;
            UserProfilePhoto = null;
        }

        /// <summary>
        /// Raised from base.OnLoad inside the OnLoad override, so DialogResult is already None
        /// here. The height 382 matches the designer ClientSize and is DPI-compensated the same way
        /// m_buttonMoreFields_Click tests it, so the dialog always opens collapsed.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            Height = DpiCompensateHelper.CompensateDpi(382);
            m_linkLabelAgreement.Left = m_checkBoxAcceptAgreement.Right - 4;
            UserProfilePhoto = null;
            m_pictureBoxUserLogo.Image = null;
            ClearControls();
            // Removes the designer's placeholder items before the Country objects are added;
            // RegisterUserInternal casts the selection to Country.
            m_comboBoxCountry.Items.Clear();
            var countries = GetCountries();
            Country currentRegionCountry = null;
            foreach (var c in countries)
            {
                m_comboBoxCountry.Items.Add(c);
                // Countries are matched to the machine's current region by two-letter ISO code.
                // GetCountries groups by that code, so at most one entry matches.
                if (c.CountryId == RegionInfo.CurrentRegion.TwoLetterISORegionName)
                {
                    currentRegionCountry = c;
                }
            }

            if (currentRegionCountry != null)
            {
                m_comboBoxCountry.SelectedItem = currentRegionCountry;
            }
            else
            {
                // The combo is Sorted, so this index is a position in the alphabetically sorted
                // country list.
                m_comboBoxCountry.SelectedIndex = 38;
            }
            m_dateTimePickerBirthday.Value = DateTime.Now.AddYears(-30);
            // Prefilled values get their flag set to true and the normal font color, so the first
            // Enter keeps them instead of wiping them as placeholders.
            if (!String.IsNullOrEmpty(Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCompany))
            {
                m_textBoxCompany.Text = Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
            }
            if (!String.IsNullOrEmpty(Framework.Get.PritezaSettings.CurrentUserSettings.CurrentName))
            {
                m_textBoxUsername.Text = Framework.Get.PritezaSettings.CurrentUserSettings.CurrentName;
                m_textBoxUsernameTextChanged = true;
                m_textBoxUsername.ForeColor = ColorSchema.FontColor;
            }
            if (!String.IsNullOrEmpty(Framework.Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail))
            {
                m_textBoxEmail.Text = Framework.Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;
                m_textBoxEmailTextChanged = true;
                m_textBoxEmail.ForeColor = ColorSchema.FontColor;
            }
        }

        /// <summary>
        /// Clears any result left from an earlier showing before the Load handlers run. This
        /// matters because the form hides rather than closes.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            DialogResult = DialogResult.None;
            base.OnLoad(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        /// <summary>
        /// User and owner closes are cancelled and turned into Hide, which ends the modal loop but
        /// keeps the form and its state for reuse. Other close reasons go through the normal close.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if ((e.CloseReason == CloseReason.UserClosing) ||
                (e.CloseReason == CloseReason.FormOwnerClosing))
            {
                e.Cancel = true;
                Hide();
            }
            else
            {
                base.OnFormClosing(e);
            }
        }

        /// <summary>
        /// The checks run in this order: name, e-mail format, password. The first failure warns and
        /// selects that box's text. The using block restores the cursor on every return. Any
        /// exception, including service errors from RegisterUserInternal, is reported and shown
        /// with the helper's message after a "\n\r" break.
        /// </summary>
        private void m_buttonRegister_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {

                    if (IsUserNameEntered() == false)
                    {
                        PritezaMessageBox.Show(ControlsStrings.USER_NAME_IS_REQUIRED, PritezaMessageBoxTypes.Warning);
                        m_textBoxUsername.SelectAll();
                        return;
                    }

                    if (!Priteza360Helper.IsValideEmailArgument(m_textBoxEmail.Text))
                    {
                        PritezaMessageBox.Show(ControlsStrings.EMAIL_HAS_INVALID_FORMAT, PritezaMessageBoxTypes.Warning);
                        m_textBoxEmail.SelectAll();
                        return;
                    }

                    if (!IsPasswordEntered())
                    {
                        PritezaMessageBox.Show(ControlsStrings.PASSWORD_IS_REQUIRED, PritezaMessageBoxTypes.Warning);
                        m_textBoxPassword.SelectAll();
                        return;
                    }
                    RegisterUserInternal();
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("OnlineRegistrationDialog::RegisterUser", ex);
                    var messageBoxText = ControlsStrings.CANNOT_REGISTER_USER + "\n\r" + Priteza360Helper.GetErrorMessage(ex, false, false);
                    PritezaMessageBox.Show(messageBoxText, PritezaMessageBoxTypes.Warning);
                }
            }
        }

        /// <summary>
        /// Runs only after the click handler's checks. It stops at the first failed step: error
        /// text on a required box, an unticked agreement, or an e-mail already in use. Only then
        /// does it build UserInfo, register, and close with OK.
        /// </summary>
        private void RegisterUserInternal()
        {
            if (!String.IsNullOrEmpty(m_errorProvider.GetError(m_textBoxUsername)) ||
                !String.IsNullOrEmpty(m_errorProvider.GetError(m_textBoxEmail)) ||
                !String.IsNullOrEmpty(m_errorProvider.GetError(m_textBoxPassword)))
            {
                PritezaMessageBox.Show(this, ControlsStrings.PLEASE_ENTER_VALIDE_DATA_TO_REGISTER, PritezaMessageBoxTypes.Confirmation);
                return;
            }
            if (!m_checkBoxAcceptAgreement.Checked)
            {
                PritezaMessageBox.Show(this, ControlsStrings.PLEASE_AGREE, PritezaMessageBoxTypes.Confirmation);
                return;
            }

            // Reconnects when no client was lent or the lent one has faulted, so a broken channel
            // from an earlier call does not block registration.
            if (this.m_usersService == null || this.m_usersService.State == System.ServiceModel.CommunicationState.Faulted)
            {
                this.m_usersService = ProxyServicesAccessHelper.ConnectToUsersService();
            }

            // The e-mail is checked on the server before anything is sent, so a taken address
            // returns without registering.
            if (this.m_usersService.EmailOccupied(m_textBoxEmail.Text))
            {
                PritezaMessageBox.Show(this, ControlsStrings.EMAIL_IS_ALREADY_IN_USE, PritezaMessageBoxTypes.Warning);
                return;
            }

            // Gender stays empty when nothing is picked; the list offers only the designer's two
            // items.
            var gender = string.Empty;
            if (m_comboBoxGender.SelectedItem != null)
            {
                gender = m_comboBoxGender.SelectedItem.ToString();
            }

            // OnLoad always selects an entry from the list it filled with Country objects, so the
            // cast has a Country to read CountryId from.
            var country = m_comboBoxCountry.SelectedItem as Country;
            var newUserInfo = new UserInfo()
            {
                FullName = m_textBoxUsername.Text,
                Email = m_textBoxEmail.Text,
                Company = m_textBoxCompany.Text,
                Country = country.CountryId,
                City = m_textBoxCity.Text,
                ZipCode = m_textBoxZipCode.Text,
                Birthday = m_dateTimePickerBirthday.Value,
                Occupation = m_textBoxOccupation.Text,
                Gender = gender,
                Address = m_textBoxAddress.Text,
                WebSite = m_textBoxWebSite.Text,
                Skype = m_textBoxSkype.Text,
                Password = m_textBoxPassword.Text
            };

            // The avatar upload is keyed by the e-mail, so it runs only after the account has been
            // registered.
            m_usersService.RegisterUser(newUserInfo, Priteza360Helper.GetCustomerInfo(false));

            if (UserProfilePhoto != null)
            {
                Priteza360Helper.UploadUserAvatar(UserProfilePhoto, m_textBoxEmail.Text, this.m_usersService);
            }
            PritezaMessageBox.Show(ControlsStrings.YOUR_ACCOUNT_HAS_BEEN_REGISTERED_SUCCESSFULLY);
            // After success the new e-mail and password become the stored publishing credentials.
            Get.PritezaSettings.PritezaPublishingUsername = newUserInfo.Email;
            Get.PritezaSettings.PritezaPublishingPassword = newUserInfo.Password;
            // Close goes through OnFormClosing, which hides the form; the OK result is what
            // ShowDialog returns.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_textBoxUsername_TextChanged(object sender, EventArgs e)
        {
            SetControlsOnServiceConnectionStatusChanged();
        }

        private void m_textBoxEmail_TextChanged(object sender, EventArgs e)
        {
            SetControlsOnServiceConnectionStatusChanged();
        }

        private void m_textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            SetControlsOnServiceConnectionStatusChanged();
        }

        private void m_textBoxOccupation_TextChanged(object sender, EventArgs e)
        {
            SetControlsOnServiceConnectionStatusChanged();
        }

        private void m_textBoxCompany_TextChanged(object sender, EventArgs e)
        {
            SetControlsOnServiceConnectionStatusChanged();
        }

        private void SetControlsOnServiceConnectionStatusChanged()
        {
        }

        /// <summary>
        /// Whitespace-only text and the placeholder word both count as not entered. For example, a
        /// password typed exactly as the placeholder text is rejected.
        /// </summary>
        private bool IsPasswordEntered()
        {
            string txt = m_textBoxPassword.Text;
            if (String.IsNullOrEmpty(txt) || String.IsNullOrWhiteSpace(txt) || txt == ControlsStrings.PASSWORD)
                return false;
            return true;
        }

        /// <summary>
        /// Rejects empty or whitespace text and the unchanged placeholder, in the same way as the
        /// password check.
        /// </summary>
        private bool IsUserNameEntered()
        {
            string txt = m_textBoxUsername.Text;
            if (String.IsNullOrEmpty(txt) || String.IsNullOrWhiteSpace(txt) || txt == ControlsStrings.FIRST_LAST_NAME)
                return false;
            return true;
        }

        /// <summary>
        /// The terms link shows the agreement; agreeing there ticks the accept box.
        /// </summary>
        private void m_linkLabelAgreement_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The accept box is ticked only when the agreement dialog returns OK. Cancelling there
            // leaves the box unchanged.
            if (SystemDialogController.Instance.OnlineAgreementDialog.ShowDialog(this) == DialogResult.OK)
            {
                m_checkBoxAcceptAgreement.Checked = true;
            }
        }

        /// <summary>
        /// This toggles between the collapsed 382 and expanded 910 heights, both DPI-compensated.
        /// Expanding moves the window up 260, clamped at the top. For example, Y=100 gives -160, so
        /// it is set to 0. Collapsing moves the window down 200. Any height other than the exact
        /// collapsed value, such as after a manual resize, is treated as expanded.
        /// </summary>
        private void m_buttonMoreFields_Click(object sender, EventArgs e)
        {
            if (Height == DpiCompensateHelper.CompensateDpi(382))
            {
                Height = DpiCompensateHelper.CompensateDpi(910);
                var y = Location.Y - 260;
                if (y < 0)
                {
                    y = 0;
                }
                Location = new Point(Location.X, y);
            }
            else
            {
                Height = DpiCompensateHelper.CompensateDpi(382);
                Location = new Point(Location.X, Location.Y + 200);
            }
        }

        /// <summary>
        /// On first entry the placeholder is saved, the box is emptied and the text turns normal
        /// color. Later entries keep what the user typed.
        /// </summary>
        private void m_textBoxUsername_Enter(object sender, EventArgs e)
        {
            if (m_textBoxUsernameTextChanged == false)
            {
                m_textBoxUsernameDefaultText = m_textBoxUsername.Text;
                m_textBoxUsername.ForeColor = ColorSchema.FontColor;
                m_textBoxUsername.Text = "";
                m_textBoxUsernameTextChanged = true;
            }
        }

        private void m_textBoxEmail_Enter(object sender, EventArgs e)
        {
            if (m_textBoxEmailTextChanged == false)
            {
                this.m_textBoxEmailDefaultText = m_textBoxEmail.Text;
                m_textBoxEmail.ForeColor = ColorSchema.FontColor;
                m_textBoxEmail.Text = "";
                m_textBoxEmailTextChanged = true;
            }
        }

        /// <summary>
        /// The text is saved only if it is non-empty, so an empty box cannot overwrite the saved
        /// placeholder. Masking is switched on before the user types.
        /// </summary>
        private void m_textBoxPassword_Enter(object sender, EventArgs e)
        {
            if (m_textBoxPasswordTextChanged == false)
            {
                if (m_textBoxPassword.Text != "")
                {
                    this.m_textBoxPasswordDefaultText = m_textBoxPassword.Text;
                }
                m_textBoxPassword.ForeColor = ColorSchema.FontColor;
                m_textBoxPassword.Text = "";
                m_textBoxPassword.UseSystemPasswordChar = true;
                m_textBoxPasswordTextChanged = true;
            }
        }

        /// <summary>
        /// An empty box gets its saved placeholder back in secondary color, and the flag resets so
        /// the next Enter clears it again.
        /// </summary>
        private void m_textBoxUsername_Leave(object sender, EventArgs e)
        {
            if (m_textBoxUsername.Text == "")
            {
                m_textBoxUsername.Text = this.m_textBoxUsernameDefaultText;
                m_textBoxUsername.ForeColor = ColorSchema.FontSecondaryColor;
                this.m_textBoxUsernameTextChanged = false;
            }
        }

        private void m_textBoxEmail_Leave(object sender, EventArgs e)
        {
            if (m_textBoxEmail.Text == "")
            {
                m_textBoxEmail.Text = this.m_textBoxEmailDefaultText;
                m_textBoxEmail.ForeColor = ColorSchema.FontSecondaryColor;
                m_textBoxEmailTextChanged = false;
            }
        }

        /// <summary>
        /// Masking is switched off before the placeholder returns so the word shows as plain text.
        /// </summary>
        private void m_textBoxPassword_Leave(object sender, EventArgs e)
        {
            if (m_textBoxPassword.Text == "")
            {
                m_textBoxPassword.UseSystemPasswordChar = false;
                m_textBoxPassword.Text = this.m_textBoxPasswordDefaultText;
                m_textBoxPassword.ForeColor = ColorSchema.FontSecondaryColor;
                m_textBoxPasswordTextChanged = false;
            }
        }

        /// <summary>
        /// Each specific culture maps to a RegionInfo, and the results are grouped by two-letter
        /// code. Cultures sharing a country, such as several languages of one region, collapse into
        /// one Country titled from the first group member. The query is lazy and runs when OnLoad
        /// iterates it.
        /// </summary>
        private static IEnumerable<Country> GetCountries()
        {
            return
                CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                           .Select(ri => new RegionInfo(ri.Name))
                           .GroupBy(ri => ri.TwoLetterISORegionName)
                           .Select(ri => new Country
                           {
                               CountryId = ri.Key,
                               Title = ri.First().DisplayName,
                           });
        }

        /// <summary>
        /// Null means no photo is chosen. It is set by the picture box click and cleared by OnLoad
        /// and ClearControls.
        /// </summary>
        private System.Drawing.Image UserProfilePhoto { get; set; }

        /// <summary>
        /// An image over 1024 pixels on either side goes through ScaleImage with a 1024×1024
        /// target. For example, 2000×800 is scaled, while 1024×1024 is used as read. The picture
        /// box shows the same image that will be uploaded.
        /// </summary>
        private void m_pictureBoxUserLogo_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var img = Priteza.Framework.Util.ImageUtil.ReadImageFromFile(this.openFileDialog.FileName, true);
                if (img.Height > 1024 || img.Width > 1024)
                {
                    this.UserProfilePhoto = Priteza.Framework.Util.ImageUtil.ScaleImage(img, new Size(1024, 1024), false);
                }
                else
                {
                    this.UserProfilePhoto = img;
                }
                this.m_pictureBoxUserLogo.Image = this.UserProfilePhoto;
            }
        }

        /// <summary>
        /// Disposes the container-owned components, which include the error provider and the group
        /// box, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only controls above the bottom panel in the 382-pixel height are visible when collapsed.
        /// The optional fields below appear only once m_buttonMoreFields_Click expands the form.
        /// The panel is docked to the bottom, so its buttons follow the resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_textBoxUsername = new AdvancedTextBox();
            this.m_textBoxEmail = new AdvancedTextBox();
            this.m_textBoxPassword = new AdvancedTextBox();
            this.m_buttonRegister = new AdvancedButton();
            this.m_buttonCancel = new AdvancedButton();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_labelBirthday = new System.Windows.Forms.Label();
            this.m_dateTimePickerBirthday = new System.Windows.Forms.DateTimePicker();
            this.m_textBoxOccupation = new AdvancedTextBox();
            this.m_labelOccupation = new System.Windows.Forms.Label();
            this.m_labelGender = new System.Windows.Forms.Label();
            this.m_comboBoxGender = new AdvancedComboBox();
            this.m_labelCountry = new System.Windows.Forms.Label();
            this.m_textBoxCity = new AdvancedTextBox();
            this.m_labelCity = new System.Windows.Forms.Label();
            this.m_textBoxAddress = new AdvancedTextBox();
            this.m_labelAddress = new System.Windows.Forms.Label();
            this.m_textBoxWebSite = new AdvancedTextBox();
            this.m_labelWebSite = new System.Windows.Forms.Label();
            this.m_textBoxSkype = new AdvancedTextBox();
            this.m_labelSkype = new System.Windows.Forms.Label();
            this.m_panelBottom = new AdvancedPanel();
            this.m_buttonMoreFields = new AdvancedButton();
            this.m_separatedGroupBoxNecessaryFields = new SeparatedGroupBox(this.components);
            this.m_linkLabelAgreement = new System.Windows.Forms.LinkLabel();
            this.m_checkBoxAcceptAgreement = new AdvancedCheckBox();
            this.m_textBoxCompany = new AdvancedTextBox();
            this.m_labelCompany = new System.Windows.Forms.Label();
            this.m_comboBoxCountry = new AdvancedComboBox();
            this.m_textBoxZipCode = new AdvancedTextBox();
            this.m_labelZipCode = new System.Windows.Forms.Label();
            this.m_pictureBoxUserLogo = new System.Windows.Forms.PictureBox();
            this.m_labelProfilePhoto = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.m_panelBottom.SuspendLayout();
            this.m_separatedGroupBoxNecessaryFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxUserLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_textBoxUsername
            // 
            this.m_textBoxUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_textBoxUsername.ForeColor = System.Drawing.Color.DimGray;
            this.m_textBoxUsername.Location = new System.Drawing.Point(134, 50);
            this.m_textBoxUsername.Name = "m_textBoxUsername";
            this.m_textBoxUsername.Size = new System.Drawing.Size(291, 26);
            this.m_textBoxUsername.TabIndex = 0;
            this.m_textBoxUsername.Text = "First, Last Name";
            this.m_textBoxUsername.TextChanged += new System.EventHandler(this.m_textBoxUsername_TextChanged);
            this.m_textBoxUsername.Enter += new System.EventHandler(this.m_textBoxUsername_Enter);
            this.m_textBoxUsername.Leave += new System.EventHandler(this.m_textBoxUsername_Leave);
            // 
            // m_textBoxEmail
            // 
            this.m_textBoxEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.m_textBoxEmail.BackColor = ColorSchema.ControlBackColor;
            this.m_textBoxEmail.ForeColor = ColorSchema.FontColor;
            this.m_textBoxEmail.Location = new System.Drawing.Point(134, 92);
            this.m_textBoxEmail.Name = "m_textBoxEmail";
            this.m_textBoxEmail.Size = new System.Drawing.Size(291, 26);
            this.m_textBoxEmail.TabIndex = 1;
            this.m_textBoxEmail.Text = "e-mail";
            this.m_textBoxEmail.TextChanged += new System.EventHandler(this.m_textBoxEmail_TextChanged);
            this.m_textBoxEmail.Enter += new System.EventHandler(this.m_textBoxEmail_Enter);
            this.m_textBoxEmail.Leave += new System.EventHandler(this.m_textBoxEmail_Leave);
            // 
            // m_textBoxPassword
            // 
            this.m_textBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.m_textBoxPassword.BackColor = ColorSchema.ControlBackColor;
            this.m_textBoxPassword.ForeColor = ColorSchema.FontColor;
            this.m_textBoxPassword.Location = new System.Drawing.Point(134, 134);
            this.m_textBoxPassword.Name = "m_textBoxPassword";
            this.m_textBoxPassword.Size = new System.Drawing.Size(291, 26);
            this.m_textBoxPassword.TabIndex = 2;
            this.m_textBoxPassword.Text = "Password";
            this.m_textBoxPassword.TextChanged += new System.EventHandler(this.m_textBoxPassword_TextChanged);
            this.m_textBoxPassword.Enter += new System.EventHandler(this.m_textBoxPassword_Enter);
            this.m_textBoxPassword.Leave += new System.EventHandler(this.m_textBoxPassword_Leave);
            // 
            // m_buttonRegister
            // 
            this.m_buttonRegister.AdvancedMode = false;
            this.m_buttonRegister.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonRegister.AutoCheck = false;
            this.m_buttonRegister.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRegister.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRegister.BorderStyleLeft = BorderStyles.None;
            this.m_buttonRegister.BorderStyleRight = BorderStyles.None;
            this.m_buttonRegister.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRegister.Checked = false;
            this.m_buttonRegister.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRegister.Description = "";
            this.m_buttonRegister.DisabledIcon = null;
            this.m_buttonRegister.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRegister.Icon = null;
            this.m_buttonRegister.IconMouseDown = null;
            this.m_buttonRegister.IconMouseOver = null;
            this.m_buttonRegister.Location = new System.Drawing.Point(473, 3);
            this.m_buttonRegister.Name = "m_buttonRegister";
            this.m_buttonRegister.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRegister.ShowDialogIndicator = false;
            this.m_buttonRegister.ShowSettingsIndicator = false;
            this.m_buttonRegister.Size = new System.Drawing.Size(74, 74);
            this.m_buttonRegister.Style = ButtonStyles.Normal;
            this.m_buttonRegister.TabIndex = 2;
            this.m_buttonRegister.Text = "Join";
            this.m_buttonRegister.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonRegister.TextOffset = 0;
            this.m_buttonRegister.UseVisualStyleBackColor = false;
            this.m_buttonRegister.Click += new System.EventHandler(this.m_buttonRegister_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Location = new System.Drawing.Point(393, 3);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 74);
            this.m_buttonCancel.Style = ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.m_errorProvider.ContainerControl = this;
            // 
            // m_labelBirthday
            // 
            this.m_labelBirthday.Location = new System.Drawing.Point(128, 397);
            this.m_labelBirthday.Name = "m_labelBirthday";
            this.m_labelBirthday.Size = new System.Drawing.Size(137, 32);
            this.m_labelBirthday.TabIndex = 11;
            this.m_labelBirthday.Text = "Birthday";
            this.m_labelBirthday.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_dateTimePickerBirthday
            // 
            this.m_dateTimePickerBirthday.Location = new System.Drawing.Point(271, 401);
            this.m_dateTimePickerBirthday.Name = "m_dateTimePickerBirthday";
            this.m_dateTimePickerBirthday.Size = new System.Drawing.Size(153, 20);
            this.m_dateTimePickerBirthday.TabIndex = 7;
            // 
            // m_textBoxOccupation
            // 
            this.m_textBoxOccupation.Location = new System.Drawing.Point(272, 355);
            this.m_textBoxOccupation.Name = "m_textBoxOccupation";
            this.m_textBoxOccupation.Size = new System.Drawing.Size(153, 20);
            this.m_textBoxOccupation.TabIndex = 6;
            this.m_textBoxOccupation.TextChanged += new System.EventHandler(this.m_textBoxOccupation_TextChanged);
            // 
            // m_labelOccupation
            // 
            this.m_labelOccupation.Location = new System.Drawing.Point(129, 348);
            this.m_labelOccupation.Name = "m_labelOccupation";
            this.m_labelOccupation.Size = new System.Drawing.Size(137, 32);
            this.m_labelOccupation.TabIndex = 4;
            this.m_labelOccupation.Text = "Occupation";
            this.m_labelOccupation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelGender
            // 
            this.m_labelGender.Location = new System.Drawing.Point(128, 424);
            this.m_labelGender.Name = "m_labelGender";
            this.m_labelGender.Size = new System.Drawing.Size(137, 32);
            this.m_labelGender.TabIndex = 15;
            this.m_labelGender.Text = "Gender";
            this.m_labelGender.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_comboBoxGender
            // 
            this.m_comboBoxGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxGender.FormattingEnabled = true;
            this.m_comboBoxGender.Items.AddRange(new object[] {
            "Male",
            "Female"});
            this.m_comboBoxGender.Location = new System.Drawing.Point(271, 431);
            this.m_comboBoxGender.Name = "m_comboBoxGender";
            this.m_comboBoxGender.Size = new System.Drawing.Size(153, 21);
            this.m_comboBoxGender.TabIndex = 8;
            // 
            // m_labelCountry
            // 
            this.m_labelCountry.Location = new System.Drawing.Point(128, 475);
            this.m_labelCountry.Name = "m_labelCountry";
            this.m_labelCountry.Size = new System.Drawing.Size(137, 32);
            this.m_labelCountry.TabIndex = 17;
            this.m_labelCountry.Text = "Country";
            this.m_labelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxCity
            // 
            this.m_textBoxCity.Location = new System.Drawing.Point(272, 547);
            this.m_textBoxCity.Name = "m_textBoxCity";
            this.m_textBoxCity.Size = new System.Drawing.Size(153, 20);
            this.m_textBoxCity.TabIndex = 11;
            // 
            // m_labelCity
            // 
            this.m_labelCity.Location = new System.Drawing.Point(128, 540);
            this.m_labelCity.Name = "m_labelCity";
            this.m_labelCity.Size = new System.Drawing.Size(137, 32);
            this.m_labelCity.TabIndex = 19;
            this.m_labelCity.Text = "City";
            this.m_labelCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxAddress
            // 
            this.m_textBoxAddress.Location = new System.Drawing.Point(272, 579);
            this.m_textBoxAddress.Name = "m_textBoxAddress";
            this.m_textBoxAddress.Size = new System.Drawing.Size(153, 20);
            this.m_textBoxAddress.TabIndex = 12;
            // 
            // m_labelAddress
            // 
            this.m_labelAddress.Location = new System.Drawing.Point(128, 572);
            this.m_labelAddress.Name = "m_labelAddress";
            this.m_labelAddress.Size = new System.Drawing.Size(137, 32);
            this.m_labelAddress.TabIndex = 21;
            this.m_labelAddress.Text = "Address";
            this.m_labelAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxWebSite
            // 
            this.m_textBoxWebSite.Location = new System.Drawing.Point(272, 611);
            this.m_textBoxWebSite.Name = "m_textBoxWebSite";
            this.m_textBoxWebSite.Size = new System.Drawing.Size(153, 20);
            this.m_textBoxWebSite.TabIndex = 13;
            // 
            // m_labelWebSite
            // 
            this.m_labelWebSite.Location = new System.Drawing.Point(128, 604);
            this.m_labelWebSite.Name = "m_labelWebSite";
            this.m_labelWebSite.Size = new System.Drawing.Size(137, 32);
            this.m_labelWebSite.TabIndex = 23;
            this.m_labelWebSite.Text = "Web site";
            this.m_labelWebSite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxSkype
            // 
            this.m_textBoxSkype.Location = new System.Drawing.Point(271, 644);
            this.m_textBoxSkype.Name = "m_textBoxSkype";
            this.m_textBoxSkype.Size = new System.Drawing.Size(153, 20);
            this.m_textBoxSkype.TabIndex = 14;
            // 
            // m_labelSkype
            // 
            this.m_labelSkype.Location = new System.Drawing.Point(129, 637);
            this.m_labelSkype.Name = "m_labelSkype";
            this.m_labelSkype.Size = new System.Drawing.Size(137, 32);
            this.m_labelSkype.TabIndex = 25;
            this.m_labelSkype.Text = "Skype";
            this.m_labelSkype.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.Controls.Add(this.m_buttonMoreFields);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonRegister);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 260);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(561, 84);
            this.m_panelBottom.TabIndex = 1;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_buttonMoreFields
            // 
            this.m_buttonMoreFields.AdvancedMode = false;
            this.m_buttonMoreFields.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonMoreFields.AutoCheck = false;
            this.m_buttonMoreFields.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonMoreFields.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonMoreFields.BorderStyleLeft = BorderStyles.None;
            this.m_buttonMoreFields.BorderStyleRight = BorderStyles.None;
            this.m_buttonMoreFields.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonMoreFields.Checked = false;
            this.m_buttonMoreFields.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonMoreFields.Description = "";
            this.m_buttonMoreFields.DisabledIcon = null;
            this.m_buttonMoreFields.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonMoreFields.Icon = null;
            this.m_buttonMoreFields.IconMouseDown = null;
            this.m_buttonMoreFields.IconMouseOver = null;
            this.m_buttonMoreFields.Location = new System.Drawing.Point(12, 3);
            this.m_buttonMoreFields.Name = "m_buttonMoreFields";
            this.m_buttonMoreFields.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonMoreFields.ShowDialogIndicator = false;
            this.m_buttonMoreFields.ShowSettingsIndicator = false;
            this.m_buttonMoreFields.Size = new System.Drawing.Size(74, 74);
            this.m_buttonMoreFields.Style = ButtonStyles.Normal;
            this.m_buttonMoreFields.TabIndex = 0;
            this.m_buttonMoreFields.Text = "Full Profile";
            this.m_buttonMoreFields.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonMoreFields.TextOffset = 0;
            this.m_buttonMoreFields.UseVisualStyleBackColor = false;
            this.m_buttonMoreFields.Click += new System.EventHandler(this.m_buttonMoreFields_Click);
            // 
            // m_separatedGroupBoxNecessaryFields
            // 
            this.m_separatedGroupBoxNecessaryFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_separatedGroupBoxNecessaryFields.BottomBorderImage = null;
            this.m_separatedGroupBoxNecessaryFields.BottomBorderType = SeparatedGroupBoxBorderTypes.Line;
            this.m_separatedGroupBoxNecessaryFields.Controls.Add(this.m_linkLabelAgreement);
            this.m_separatedGroupBoxNecessaryFields.Controls.Add(this.m_checkBoxAcceptAgreement);
            this.m_separatedGroupBoxNecessaryFields.Controls.Add(this.m_textBoxUsername);
            this.m_separatedGroupBoxNecessaryFields.Controls.Add(this.m_textBoxEmail);
            this.m_separatedGroupBoxNecessaryFields.Controls.Add(this.m_textBoxPassword);
            this.m_separatedGroupBoxNecessaryFields.DrawLeftLine = true;
            this.m_separatedGroupBoxNecessaryFields.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.m_separatedGroupBoxNecessaryFields.Location = new System.Drawing.Point(0, 10);
            this.m_separatedGroupBoxNecessaryFields.Name = "m_separatedGroupBoxNecessaryFields";
            this.m_separatedGroupBoxNecessaryFields.Size = new System.Drawing.Size(561, 279);
            this.m_separatedGroupBoxNecessaryFields.TabIndex = 0;
            this.m_separatedGroupBoxNecessaryFields.TabStop = false;
            this.m_separatedGroupBoxNecessaryFields.Text = "Join PriteZa 360 Online Service";
            this.m_separatedGroupBoxNecessaryFields.TextLocationX = 16;
            this.m_separatedGroupBoxNecessaryFields.TopBorderImage = null;
            this.m_separatedGroupBoxNecessaryFields.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            // 
            // m_linkLabelAgreement
            // 
            this.m_linkLabelAgreement.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_linkLabelAgreement.LinkColor = ColorSchema.FontColor;
            this.m_linkLabelAgreement.Location = new System.Drawing.Point(224, 194);
            this.m_linkLabelAgreement.Name = "m_linkLabelAgreement";
            this.m_linkLabelAgreement.Size = new System.Drawing.Size(253, 35);
            this.m_linkLabelAgreement.TabIndex = 4;
            this.m_linkLabelAgreement.TabStop = true;
            this.m_linkLabelAgreement.Text = " PriteZa 360 Terms of Service";
            this.m_linkLabelAgreement.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_linkLabelAgreement_LinkClicked);
            // 
            // m_checkBoxAcceptAgreement
            // 
            this.m_checkBoxAcceptAgreement.AutoSize = true;
            this.m_checkBoxAcceptAgreement.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_checkBoxAcceptAgreement.Location = new System.Drawing.Point(134, 193);
            this.m_checkBoxAcceptAgreement.Margin = new System.Windows.Forms.Padding(0);
            this.m_checkBoxAcceptAgreement.Name = "m_checkBoxAcceptAgreement";
            this.m_checkBoxAcceptAgreement.Size = new System.Drawing.Size(95, 20);
            this.m_checkBoxAcceptAgreement.TabIndex = 3;
            this.m_checkBoxAcceptAgreement.Text = "I accept the";
            this.m_checkBoxAcceptAgreement.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_checkBoxAcceptAgreement.UseVisualStyleBackColor = true;
            // 
            // m_textBoxCompany
            // 
            this.m_textBoxCompany.Location = new System.Drawing.Point(272, 325);
            this.m_textBoxCompany.Name = "m_textBoxCompany";
            this.m_textBoxCompany.Size = new System.Drawing.Size(153, 20);
            this.m_textBoxCompany.TabIndex = 3;
            this.m_textBoxCompany.TextChanged += new System.EventHandler(this.m_textBoxCompany_TextChanged);
            // 
            // m_labelCompany
            // 
            this.m_labelCompany.Location = new System.Drawing.Point(129, 318);
            this.m_labelCompany.Name = "m_labelCompany";
            this.m_labelCompany.Size = new System.Drawing.Size(137, 32);
            this.m_labelCompany.TabIndex = 2;
            this.m_labelCompany.Text = "Company";
            this.m_labelCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_comboBoxCountry
            // 
            this.m_comboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxCountry.FormattingEnabled = true;
            this.m_comboBoxCountry.Items.AddRange(new object[] {
            "Female",
            "Male"});
            this.m_comboBoxCountry.Location = new System.Drawing.Point(272, 481);
            this.m_comboBoxCountry.Name = "m_comboBoxCountry";
            this.m_comboBoxCountry.Size = new System.Drawing.Size(153, 21);
            this.m_comboBoxCountry.Sorted = true;
            this.m_comboBoxCountry.TabIndex = 9;
            // 
            // m_textBoxZipCode
            // 
            this.m_textBoxZipCode.Location = new System.Drawing.Point(272, 514);
            this.m_textBoxZipCode.Name = "m_textBoxZipCode";
            this.m_textBoxZipCode.Size = new System.Drawing.Size(153, 20);
            this.m_textBoxZipCode.TabIndex = 10;
            // 
            // m_labelZipCode
            // 
            this.m_labelZipCode.Location = new System.Drawing.Point(129, 507);
            this.m_labelZipCode.Name = "m_labelZipCode";
            this.m_labelZipCode.Size = new System.Drawing.Size(137, 32);
            this.m_labelZipCode.TabIndex = 33;
            this.m_labelZipCode.Text = "Zip Code";
            this.m_labelZipCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_pictureBoxUserLogo
            // 
            this.m_pictureBoxUserLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxUserLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxUserLogo.Location = new System.Drawing.Point(272, 672);
            this.m_pictureBoxUserLogo.Name = "m_pictureBoxUserLogo";
            this.m_pictureBoxUserLogo.Size = new System.Drawing.Size(152, 86);
            this.m_pictureBoxUserLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxUserLogo.TabIndex = 35;
            this.m_pictureBoxUserLogo.TabStop = false;
            this.m_pictureBoxUserLogo.Click += new System.EventHandler(this.m_pictureBoxUserLogo_Click);
            // 
            // m_labelProfilePhoto
            // 
            this.m_labelProfilePhoto.Location = new System.Drawing.Point(128, 697);
            this.m_labelProfilePhoto.Name = "m_labelProfilePhoto";
            this.m_labelProfilePhoto.Size = new System.Drawing.Size(137, 32);
            this.m_labelProfilePhoto.TabIndex = 36;
            this.m_labelProfilePhoto.Text = "Profile photo";
            this.m_labelProfilePhoto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "All support formats|*.jpg;*.jpeg;*.png |JPEG Images|*.jpg |PNG (*.png) | *.png|Gif (*.gif) | *.gif|Bitmap (*.bmp) | *.bmp";
            // 
            // OnlineRegistrationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(561, 382);
            this.Controls.Add(this.m_labelProfilePhoto);
            this.Controls.Add(this.m_pictureBoxUserLogo);
            this.Controls.Add(this.m_textBoxZipCode);
            this.Controls.Add(this.m_labelZipCode);
            this.Controls.Add(this.m_comboBoxCountry);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_labelBirthday);
            this.Controls.Add(this.m_dateTimePickerBirthday);
            this.Controls.Add(this.m_labelOccupation);
            this.Controls.Add(this.m_separatedGroupBoxNecessaryFields);
            this.Controls.Add(this.m_labelCompany);
            this.Controls.Add(this.m_textBoxOccupation);
            this.Controls.Add(this.m_textBoxCompany);
            this.Controls.Add(this.m_labelGender);
            this.Controls.Add(this.m_labelAddress);
            this.Controls.Add(this.m_textBoxAddress);
            this.Controls.Add(this.m_comboBoxGender);
            this.Controls.Add(this.m_textBoxCity);
            this.Controls.Add(this.m_textBoxSkype);
            this.Controls.Add(this.m_labelWebSite);
            this.Controls.Add(this.m_labelCountry);
            this.Controls.Add(this.m_labelCity);
            this.Controls.Add(this.m_labelSkype);
            this.Controls.Add(this.m_textBoxWebSite);
            this.Name = "OnlineRegistrationDialog";
            this.Text = "Registration";
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.m_panelBottom.ResumeLayout(false);
            this.m_separatedGroupBoxNecessaryFields.ResumeLayout(false);
            this.m_separatedGroupBoxNecessaryFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxUserLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private AdvancedTextBox m_textBoxUsername;
        private AdvancedTextBox m_textBoxEmail;
        private AdvancedTextBox m_textBoxPassword;
        private AdvancedButton m_buttonRegister;
        private AdvancedButton m_buttonCancel;
        private System.Windows.Forms.ErrorProvider m_errorProvider;
        private System.Windows.Forms.Label m_labelBirthday;
        private System.Windows.Forms.DateTimePicker m_dateTimePickerBirthday;
        private System.Windows.Forms.Label m_labelGender;
        private AdvancedTextBox m_textBoxOccupation;
        private System.Windows.Forms.Label m_labelOccupation;
        private AdvancedComboBox m_comboBoxGender;
        private System.Windows.Forms.Label m_labelCountry;
        private AdvancedTextBox m_textBoxSkype;
        private System.Windows.Forms.Label m_labelSkype;
        private AdvancedTextBox m_textBoxWebSite;
        private System.Windows.Forms.Label m_labelWebSite;
        private AdvancedTextBox m_textBoxAddress;
        private System.Windows.Forms.Label m_labelAddress;
        private AdvancedTextBox m_textBoxCity;
        private System.Windows.Forms.Label m_labelCity;
        private AdvancedPanel m_panelBottom;
        private SeparatedGroupBox m_separatedGroupBoxNecessaryFields;
        private System.Windows.Forms.Label m_labelCompany;
        private AdvancedTextBox m_textBoxCompany;
        private System.Windows.Forms.LinkLabel m_linkLabelAgreement;
        private System.Windows.Forms.CheckBox m_checkBoxAcceptAgreement;
        private AdvancedButton m_buttonMoreFields;
        /// <summary>
        /// OnLoad replaces the designer items with Country objects from GetCountries; the Sorted
        /// setting orders them by their display text.
        /// </summary>
        private AdvancedComboBox m_comboBoxCountry;
        private AdvancedTextBox m_textBoxZipCode;
        private System.Windows.Forms.Label m_labelZipCode;
        private System.Windows.Forms.Label m_labelProfilePhoto;
        private System.Windows.Forms.PictureBox m_pictureBoxUserLogo;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
