/*
 * A login dialog that collects an email and password, checks them locally, sends them to
 * PriteZaServerProtectionManager.Login, and writes the returned account data into
 * Get.PritezaSettings. On load it fills the fields from a stored license account, or only the
 * email from the current user settings. The Login button runs Login under a wait cursor, and any
 * exception becomes a warning box while the dialog stays open. Login branches on
 * LoginInfo.ErrorCode: zero marks the account logged in, stores the credentials, starts the
 * heartbeat and closes with OK. Other codes show a message, and some also open a portal page or
 * the updates manager.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Skin.Controls;
using Priteza.Web.Services;
using Priteza.Web.Services.Model;
using Priteza.Framework.Coding;
using Priteza.Web.Services.Helper;

namespace Priteza.MiroTo.OnlineServices.ServerProtection
{
	/// <summary>
	/// Login dialog.
	/// </summary>
	public class LoginDialog : PritezaDialog
    {
        #region Components

        /// <summary>
        /// Container that owns m_errorProvider; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
		private Label m_emailLabel;
		private Label m_passwordLabel;
		private AdvancedTextBox m_loginTextBox;
		private AdvancedTextBox m_passwordTextBox;
		private LinkLabel m_forgotLinkLabel;
		private AdvancedButton m_buttonLogin;
		private AdvancedButton m_buttonCancel;
        private AdvancedButton m_registerButton;
        /// <summary>
        /// Shows the password-required mark beside the password box; Validate sets and clears it on
        /// every call.
        /// </summary>
        private ErrorProvider m_errorProvider;
		private AdvancedPanel m_panelBottom;
        private System.Windows.Forms.PictureBox m_pictureBoxLogo;
        #endregion

        #region Constructors
        /// <summary>
		/// Constructor
		/// </summary>
		public LoginDialog()
		{
			// Creates the controls and wires OnLoad and the click handlers, so it must run before
			// any field is used.
			InitializeComponent();
		}
		#endregion

		#region Override methods

		//------------------------------------------------------------------------------
		// InitForm
		//------------------------------------------------------------------------------
		protected override void InitForm()
		{
            base.InitForm();

			SetStyle();

            // Re-runs SetStyle on every skin theme change so icons and logo follow the active
            // theme.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
		}

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            SetStyle();
        }

        /// <summary>
        /// Pulls every icon and the logo from the skin manager; it is called once from InitForm and
        /// again on each theme change.
        /// </summary>
        private void SetStyle()
        {
            this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
            this.m_buttonLogin.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
            this.m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
            this.m_registerButton.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
            this.m_pictureBoxLogo.Image = Priteza.Framework.Get.SkinManager.GetImageById("Common\\priteza360-128px.PNG");
            // Transparent background lets the logo draw over the dialog's own background.
            this.m_pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
        }
		
		//------------------------------------------------------------------------------
		// OnVisibleChanged
		//------------------------------------------------------------------------------
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			// Only on becoming visible; together with TopMost this keeps the dialog above other
			// windows.
			if( Visible )
			{
				BringToFront();
			}
		}
		#endregion

		#region Private methods

        //------------------------------------------------------------------------------
        // OnLoad
        //------------------------------------------------------------------------------
        private void OnLoad(object sender, EventArgs e)
        {
            // Cleared first so no stale password stays when neither stored source supplies one.
            m_passwordTextBox.Text = string.Empty;

            // A stored license account wins and restores both name and password; otherwise only
            // the current user's email is filled and the password stays empty.
            if (!string.IsNullOrEmpty(Get.PritezaSettings.LicenseAccountName))
            {
                m_loginTextBox.Text = Get.PritezaSettings.LicenseAccountName;
                m_passwordTextBox.Text = Get.PritezaSettings.LicenseAccountPassword;
            }
            else
            {
                m_loginTextBox.Text = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;
            }
        }

        //------------------------------------------------------------------------------
        // OnForgotClick
        //------------------------------------------------------------------------------
        private void OnForgotClick(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Marks the account logged out before the modal portal page opens.
            Get.PritezaSettings.PriteZa360AccounIsLoggedIn = false;
            OpenPriteza360WebPage("FogotPassword");
        }

        //------------------------------------------------------------------------------
        // OnLoginClick
        //------------------------------------------------------------------------------
        private void OnLoginClick(object sender, EventArgs e)
        {
            // Exceptions from Login, including those thrown by the server call, become a warning
            // of CANNOT_LOGIN_USER plus the helper's message, and the dialog stays open.
            try
            {
                // The wait cursor is disposed whether Login returns or throws.
                using (new WaitCursor())
                {
                    Login();
                }
            }
            catch (Exception err)
            {
                string message = ControlsStrings.CANNOT_LOGIN_USER + "\n\r" + Priteza360Helper.GetErrorMessage(err);
                PritezaMessageBox.Show(message, PritezaMessageBoxTypes.Warning);
            }
        }

        //------------------------------------------------------------------------------
        // Login
        //------------------------------------------------------------------------------
        private void Login()
        {
            // Reset first, so any rejected or aborted attempt leaves the account logged out; only
            // the success branch and the not-enough-info branch set it back to true.
            Get.PritezaSettings.PriteZa360AccounIsLoggedIn = false;

            // Failing local checks shows a message and returns before any sign-out or server call.
            if (!Validate())
            {
                PritezaMessageBox.Show(ControlsStrings.USER_NAME_OR_PASSWORD_IS_NOT_VALID);
                return;
            }

            // Signs out the existing portal account before the new login is sent.
            Priteza360Helper.SingOutPriteZa360Account(false);

            // The email is trimmed but the password is sent exactly as typed.
            string email = m_loginTextBox.Text.Trim();
            string password = m_passwordTextBox.Text;

            // A throw here skips everything below and is handled in OnLoginClick.
            LoginInfo loginInfo = PriteZaServerProtectionManager.Login(email, password);

            // The server token and the hardware id are joined with '#', so token "abc" and id "H1"
            // give "abc#H1".
            PriteZaServerProtectionManager.NetworkToken = loginInfo.Token + "#" + StringCoderHelper.GetHardwareID();
            // These settings are written before ErrorCode is checked, so a rejected login also
            // overwrites them with whatever the server returned.
            Get.PritezaSettings.ActivationCode = loginInfo.ActivationCode;
            Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID = loginInfo.CustomerID;
            Get.PritezaSettings.PritezaPublishingPassword = password;
            Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail = email;
            Get.PritezaSettings.CurrentUserSettings.CurrentName = loginInfo.UserName;
            Get.PritezaSettings.CurrentUserSettings.CurrentCompany = loginInfo.Company;
            Get.PritezaSettings.CurrentUserSettings.UserAvatarUrl = loginInfo.AvatarUrl;
            Get.PritezaSettings.CurrentUserSettings.UserProfileUrl = loginInfo.UserProfileUrl;

            // Zero is success: logged-in flag, stored credentials and heartbeat, then the dialog
            // closes with OK and the return skips the error branches.
            if (loginInfo.ErrorCode == 0)
            {
                Get.PritezaSettings.PriteZa360AccounIsLoggedIn = true;
                Get.PritezaSettings.LicenseAccountName = email;
                Get.PritezaSettings.LicenseAccountPassword = password;

                PriteZaServerProtectionManager.BeginSendHeartbeat();

                DialogResult = DialogResult.OK;
                Close();

                return;
            }

            // The remaining codes are tested in order; each shows a message and leaves the dialog
            // open unless noted.
            if (loginInfo.ErrorCode == LoginInfo.ERROR_InvalidLoginOrPassword)
            {
                PritezaMessageBox.Show(ControlsStrings.USER_NAME_OR_PASSWORD_IS_NOT_VALID);
            }
            else if (loginInfo.ErrorCode == LoginInfo.ERROR_PortalUserIsNotConfirmed)
            {
                PritezaMessageBox.Show(ControlsStrings.PORTAL_USER_IS_NOT_CONFIRMED + " " + ControlsStrings.PLEASE_CHECK_EMAIL, PritezaMessageBoxTypes.Information);
            }
            else if (loginInfo.ErrorCode == LoginInfo.ERROR_PortalUserHasNotEnoughInfo)
            {
                // This code still counts as logged in and stores the credentials, then opens the
                // account-settings page; DialogResult is not set to OK, so the dialog stays open.
                PritezaMessageBox.Show(ControlsStrings.PORTAL_USER_HAS_NOT_ALL_REQUIRED_INFORMATION + " " + ControlsStrings.PLEASE_FILL_FOLLOWING_FIELDS + " " + ControlsStrings.DEMO_VERSION_REQUIRED_FIELDS, PritezaMessageBoxTypes.Information);

                Get.PritezaSettings.PriteZa360AccounIsLoggedIn = true;
                Get.PritezaSettings.LicenseAccountName = email;
                Get.PritezaSettings.LicenseAccountPassword = password;

                OpenPriteza360WebPage("account-settings");
            }
            else if (loginInfo.ErrorCode == LoginInfo.ERROR_LimitMaxUseForInstallations)
            {
                // The server's Description follows the message on a new line, as in the next four
                // branches.
                PritezaMessageBox.Show(ControlsStrings.MAXIMUM_USE_LIMIT_PORTAL_USER_FOR_INSTALLATIONS + " \n" + loginInfo.Description, PritezaMessageBoxTypes.Information);
            }
            else if (loginInfo.ErrorCode == LoginInfo.ERROR_LimitMaxInstallationForContract)
            {
                PritezaMessageBox.Show(ControlsStrings.LIMIT_MAX_INSTALLATION_FOR_CONTRACT + " \n" + loginInfo.Description, PritezaMessageBoxTypes.Information);
            }
            else if (loginInfo.ErrorCode == LoginInfo.ERROR_PortalUserWasLoggedFromAnotherInstallation)
            {
                PritezaMessageBox.Show(ControlsStrings.PORTAL_USER_WAS_LOGGED_FROM_ANOTHER_INSTALLATION + " \n" + loginInfo.Description, PritezaMessageBoxTypes.Information);
            }
            else if (loginInfo.ErrorCode == LoginInfo.ERROR_NotAvailableDemoContracts)
            {
                PritezaMessageBox.Show(ControlsStrings.YOU_DONT_HAVE_AVAILABLE_LICENCES + " \n" + loginInfo.Description, PritezaMessageBoxTypes.Information);
            }
            else if (loginInfo.ErrorCode == LoginInfo.ERROR_CustomerDoesNotExistInDatabase)
            {
                PritezaMessageBox.Show(ControlsStrings.CUSTOMER_DOESNT_EXIST_IN_DATABASE, PritezaMessageBoxTypes.Information);
            }
            else if (loginInfo.ErrorCode == LoginInfo.ERROR_TrialPeriodExpired)
            {
                PritezaMessageBox.Show(ControlsStrings.TRIAL_PERIOD_EXPIRED, PritezaMessageBoxTypes.Information);
            }
            else if (loginInfo.ErrorCode == LoginInfo.ERROR_NoSupportedVersion)
            {
                // On Yes the login dialog closes with Cancel before the updates manager opens
                // modally on its Updates tab; on No the dialog stays open.
                DialogResult result = PritezaMessageBox.Show(ControlsStrings.THIS_VERSION_OF_PROGRAM_IS_NOT_SUPPORTED + "\n" + ControlsStrings.DO_YOU_WANT_TO_DOWNLOAD_THE_NEW_UPDATE, PritezaMessageBoxTypes.Question);
                if (result == DialogResult.Yes)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();

                    //open update manager - updates tab
                    SystemDialogController.Instance.UpdatesManagerForm.TabPageToSelect = WPFControls.UpdatesManager.TabPageTypes.Updates;
                    SystemDialogController.Instance.UpdatesManagerForm.ShowDialog();

                }
            }
            else
            {
                // An unknown code shows the description and the numeric code, each on its own
                // line.
                string message = ControlsStrings.UNEXPECTED_ERROR;
                message += "\n" + loginInfo.Description;
                message += "\n" + loginInfo.ErrorCode;
                PritezaMessageBox.Show(message);
            }
        }

        /// <summary>
        /// Opens the portal browser form modally, owned by this dialog, and returns only after it
        /// closes.
        /// </summary>
        private void OpenPriteza360WebPage(string rediredTo)
        {
            RegisterPortalUserWebBrowserForm dialog = new RegisterPortalUserWebBrowserForm();
            dialog.RedirectTo = rediredTo;
            dialog.ShowDialog(this);
        }

		//------------------------------------------------------------------------------
		// OnCANCELButtonClick
		//------------------------------------------------------------------------------
		private void OnCANCELButtonClick(object sender, EventArgs e)
		{
			// The Cancel button also carries DialogResult.Cancel, so the dialog closes with
			// Cancel.
			Close();
		}

        //------------------------------------------------------------------------------
        // OnRegisterClick
        //------------------------------------------------------------------------------
        private void OnRegisterClick(object sender, EventArgs e)
        {
            Get.PritezaSettings.PriteZa360AccounIsLoggedIn = false;
            OpenPriteza360WebPage("Register-full");
            
            // After the registration page closes, fields are refilled only if the settings then
            // hold a license account name, so any stored account appears ready for Login.
            if (!string.IsNullOrEmpty(Get.PritezaSettings.LicenseAccountName))
            {
                m_loginTextBox.Text = Get.PritezaSettings.LicenseAccountName;
                m_passwordTextBox.Text = Get.PritezaSettings.LicenseAccountPassword;
            }
        }

        //------------------------------------------------------------------------------
        // OnControlChange
        //------------------------------------------------------------------------------
        private void OnControlChange(object sender, EventArgs e)
        {
        }

        //------------------------------------------------------------------------------
        // IsValidEmail
        //------------------------------------------------------------------------------
        private bool IsValidEmail(string email)
        {
            // Null or empty fails before the regex runs.
            if (string.IsNullOrEmpty(email))
                return false;

            Regex check = new Regex(@"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,4}$", RegexOptions.IgnoreCase);
            if (!check.IsMatch(email))
                return false;

            return true;
        }

        //------------------------------------------------------------------------------
        // Validate
        //------------------------------------------------------------------------------
        private new bool Validate()
        {
            // Hides the inherited Validate with new and is called only from Login; an invalid
            // email returns false at once without setting any error mark.
            string email = m_loginTextBox.Text.Trim();
            if (!IsValidEmail(email))
            {
                return false;
            }

            string password = m_passwordTextBox.Text;
            // The mark is set or cleared on each call, so it reflects only the latest attempt.
            if (string.IsNullOrEmpty(password))
            {
                m_errorProvider.SetError(m_passwordTextBox, ControlsStrings.PASSWORD_IS_REQUIRED);
            }
            else
            {
                m_errorProvider.SetError(m_passwordTextBox, string.Empty);
            }

            // A whitespace-only password such as "   " gets no error mark but still fails
            // validation.
            if (string.IsNullOrWhiteSpace(password) || string.IsNullOrEmpty(password))
                return false;

            return true;
        }

		#endregion
		
		#region Dispose

		//------------------------------------------------------------------------------
		// Dispose
		//------------------------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_emailLabel = new System.Windows.Forms.Label();
            this.m_passwordLabel = new System.Windows.Forms.Label();
            this.m_loginTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_passwordTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_forgotLinkLabel = new System.Windows.Forms.LinkLabel();
            this.m_buttonLogin = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_registerButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_pictureBoxLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.m_panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_emailLabel
            // 
            this.m_emailLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_emailLabel.Location = new System.Drawing.Point(162, 25);
            this.m_emailLabel.Name = "m_emailLabel";
            this.m_emailLabel.Size = new System.Drawing.Size(269, 22);
            this.m_emailLabel.TabIndex = 0;
            this.m_emailLabel.Text = "Email:";
            this.m_emailLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_passwordLabel
            // 
            this.m_passwordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_passwordLabel.Location = new System.Drawing.Point(161, 77);
            this.m_passwordLabel.Name = "m_passwordLabel";
            this.m_passwordLabel.Size = new System.Drawing.Size(270, 25);
            this.m_passwordLabel.TabIndex = 2;
            this.m_passwordLabel.Text = "Password:";
            this.m_passwordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_loginTextBox
            // 
            this.m_loginTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_loginTextBox.Location = new System.Drawing.Point(164, 50);
            this.m_loginTextBox.Name = "m_loginTextBox";
            this.m_loginTextBox.Size = new System.Drawing.Size(307, 24);
            this.m_loginTextBox.TabIndex = 1;
            this.m_loginTextBox.TextChanged += new System.EventHandler(this.OnControlChange);
            // 
            // m_passwordTextBox
            // 
            this.m_passwordTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_passwordTextBox.Location = new System.Drawing.Point(164, 105);
            this.m_passwordTextBox.Name = "m_passwordTextBox";
            this.m_passwordTextBox.Size = new System.Drawing.Size(307, 24);
            this.m_passwordTextBox.TabIndex = 3;
            this.m_passwordTextBox.UseSystemPasswordChar = true;
            // 
            // m_forgotLinkLabel
            // 
            this.m_forgotLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_forgotLinkLabel.Location = new System.Drawing.Point(164, 140);
            this.m_forgotLinkLabel.Name = "m_forgotLinkLabel";
            this.m_forgotLinkLabel.Size = new System.Drawing.Size(307, 31);
            this.m_forgotLinkLabel.TabIndex = 4;
            this.m_forgotLinkLabel.TabStop = true;
            this.m_forgotLinkLabel.Text = "Forgot password?";
            this.m_forgotLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_forgotLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnForgotClick);
            // 
            // m_buttonLogin
            // 
            this.m_buttonLogin.AdvancedMode = false;
            this.m_buttonLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonLogin.AutoCheck = false;
            this.m_buttonLogin.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonLogin.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonLogin.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonLogin.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonLogin.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonLogin.Checked = false;
            this.m_buttonLogin.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonLogin.Description = "";
            this.m_buttonLogin.DisabledIcon = null;
            this.m_buttonLogin.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonLogin.Icon = null;
            this.m_buttonLogin.IconMouseDown = null;
            this.m_buttonLogin.IconMouseOver = null;
            this.m_buttonLogin.IgnoreSkin = false;
            this.m_buttonLogin.Location = new System.Drawing.Point(418, 4);
            this.m_buttonLogin.Name = "m_buttonLogin";
            this.m_buttonLogin.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonLogin.ShowDialogIndicator = false;
            this.m_buttonLogin.ShowSettingsIndicator = false;
            this.m_buttonLogin.Size = new System.Drawing.Size(77, 68);
            this.m_buttonLogin.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonLogin.TabIndex = 0;
            this.m_buttonLogin.Text = "Login";
            this.m_buttonLogin.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonLogin.TextAntiAlias = false;
            this.m_buttonLogin.TextOffset = 0;
            this.m_buttonLogin.UseVisualStyleBackColor = false;
            this.m_buttonLogin.Click += new System.EventHandler(this.OnLoginClick);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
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
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(338, 4);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(77, 68);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.OnCANCELButtonClick);
            // 
            // m_registerButton
            // 
            this.m_registerButton.AdvancedMode = false;
            this.m_registerButton.AutoCheck = false;
            this.m_registerButton.BackColor = System.Drawing.Color.Transparent;
            this.m_registerButton.BackColorGradient = System.Drawing.Color.White;
            this.m_registerButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_registerButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_registerButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_registerButton.Checked = false;
            this.m_registerButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_registerButton.Description = "";
            this.m_registerButton.DisabledIcon = null;
            this.m_registerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_registerButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_registerButton.Icon = null;
            this.m_registerButton.IconMouseDown = null;
            this.m_registerButton.IconMouseOver = null;
            this.m_registerButton.IgnoreSkin = false;
            this.m_registerButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_registerButton.Location = new System.Drawing.Point(30, 4);
            this.m_registerButton.Name = "m_registerButton";
            this.m_registerButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_registerButton.ShowDialogIndicator = false;
            this.m_registerButton.ShowSettingsIndicator = false;
            this.m_registerButton.Size = new System.Drawing.Size(155, 68);
            this.m_registerButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Special;
            this.m_registerButton.TabIndex = 2;
            this.m_registerButton.Text = "Create account ";
            this.m_registerButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_registerButton.TextAntiAlias = false;
            this.m_registerButton.TextOffset = 0;
            this.m_registerButton.UseVisualStyleBackColor = false;
            this.m_registerButton.Click += new System.EventHandler(this.OnRegisterClick);
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.Controls.Add(this.m_buttonLogin);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_registerButton);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 218);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(507, 84);
            this.m_panelBottom.TabIndex = 5;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_pictureBoxLogo
            // 
            this.m_pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
            this.m_pictureBoxLogo.Location = new System.Drawing.Point(30, 24);
            this.m_pictureBoxLogo.Name = "m_pictureBoxLogo";
            this.m_pictureBoxLogo.Size = new System.Drawing.Size(128, 128);
            this.m_pictureBoxLogo.TabIndex = 14;
            this.m_pictureBoxLogo.TabStop = false;
            // 
            // LoginDialog
            // 
            this.AcceptButton = this.m_buttonLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(507, 302);
            this.Controls.Add(this.m_pictureBoxLogo);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_forgotLinkLabel);
            this.Controls.Add(this.m_passwordTextBox);
            this.Controls.Add(this.m_loginTextBox);
            this.Controls.Add(this.m_passwordLabel);
            this.Controls.Add(this.m_emailLabel);
            this.Name = "LoginDialog";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PriteZa Premium Demo ";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.m_panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
