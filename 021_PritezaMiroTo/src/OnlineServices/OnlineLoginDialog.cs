/*
 * A modal login dialog checks an email and password through a users service client and, on
 * success, writes the signed-in state and publishing credentials to PritezaSettings. The caller
 * passes the client through the ShowDialog overload, and the dialog holds it only while the modal
 * loop runs. Load applies skin images and pre-fills the login box. The Login button runs
 * SignInUser under a wait cursor. SignInUser reconnects when the client is missing or faulted,
 * validates the fields, signs out the previous account, then asks the service to verify the user.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin;
using static Priteza.Framework.Get;
using System.ServiceModel;
using Priteza.Web.Services;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo.OnlineServices
{
    public partial class OnlineLoginDialog : PritezaDialog
    {
        #region Windows Designer Controls
        /// <summary>
        /// The one client shared by login, registration and avatar download. ShowDialog sets it,
        /// SignInUser replaces it when null or faulted, and it is cleared after the dialog closes
        /// and after a failed login.
        /// </summary>
        private DisposableUsersServiceClient m_Client = null;
        private System.ComponentModel.IContainer components;
        private Label m_emailLabel;
        private Label m_passwordLabel;
        private AdvancedTextBox m_loginTextBox;
        private AdvancedTextBox m_passwordTextBox;
        private LinkLabel m_forgotLinkLabel;
        private AdvancedButton m_buttonLogin;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_registerButton;
        private ErrorProvider m_errorProvider;
        private AdvancedPanel m_panelBottom;
        private PictureBox m_pictureBoxLogo;
        #endregion Windows Designer Controls

        public OnlineLoginDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The finally block clears the field even if ShowDialog throws, so the dialog keeps no
        /// client reference once the modal loop ends. The dialog never disposes the client itself.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, DisposableUsersServiceClient usersService)
        {
            m_Client = usersService;
            try
            {
                return this.ShowDialog(owner);
            }
            finally
            {

                m_Client = null;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The dialog is brought to the front only when it becomes visible, not when it is
            // hidden.
            if (this.Visible)
            {
                this.BringToFront();
            }
        }

        private void OnForm_Load(object sender, System.EventArgs e)
        {
            m_buttonLogin.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_registerButton.Icon = Get.SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
            m_pictureBoxLogo.Image = Get.SkinManager.GetImageById("Common\\priteza360-128px.PNG");
            this.Icon = Get.SkinManager.GetIconById("Menu\\PriteZa360.ico", 32);

            m_pictureBoxLogo.BackColor = Color.Transparent;
            // The password box is emptied on every load, so no password from an earlier showing
            // stays in the form.
            m_passwordTextBox.Text = "";

            // A saved account name takes priority. The current user's email is used only when that
            // name is null or empty.
            if (!string.IsNullOrEmpty(PritezaSettings.GetPriteza360AccountName()))
            {
                m_loginTextBox.Text = PritezaSettings.GetPriteza360AccountName();
            }
            else
            {
                m_loginTextBox.Text = PritezaSettings.CurrentUserSettings.CurrentUserEmail;
            }
        }

        /// <summary>
        /// A user without an account registers through the same users service the login uses.
        /// </summary>
        private void OnSignUp_Click(object sender, EventArgs e)
        {
            // This passes m_Client as it stands, which is null after OnButtonLogin_Click cleared
            // it on a failed login.
            SystemDialogController.Instance.OnlineRegistrationDialog.ShowDialog(this, m_Client);
        }

        private void OnForgotLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The URL is built from the publishing host and the current language. Any failure
                // to start the process is reported through ErrorManager rather than escaping the
                // event handler.
                string resetpasswordUrl = @"http://" + PritezaSettings.PritezaPublishingHost + "/Account/FogotPassword?language=" + PritezaSettings.CurrentUserSettings.CurrentLanguage;
                System.Diagnostics.Process.Start(resetpasswordUrl);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("OnForgotLinkLabel_LinkClicked", "Error accessing web page", ex, "", true);
            }
        }

        private void OnButtonLogin_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The using block disposes the WaitCursor before either catch shows its message
                // box.
                using (WaitCursor wait = new WaitCursor())
                {
                    SignInUser();
                }
            }
            catch (ArgumentException)
            {
                // An ArgumentException from sign-in is reported to the user as bad credentials,
                // not as a connection error.
                PritezaMessageBox.Show(ControlsStrings.USER_NAME_OR_PASSWORD_IS_NOT_VALID);
            }
            catch (Exception ex)
            {
                string exceptionMessage = ControlsStrings.CANNOT_LOGIN_USER + "\n\r" + Priteza360Helper.GetErrorMessage(ex, false, false);
                var results = PritezaMessageBox.Show(exceptionMessage, PritezaMessageBoxTypes.Error, false);
                // Dropping the client makes the next click build a fresh one in SignInUser instead
                // of reusing one that just failed.
                this.m_Client = null;
            }
        }

        private void SignInUser()
        {
            // A faulted client cannot be used again, so a new connection replaces it. This check
            // runs before validation, so a client exists even when the fields are rejected.
            if (this.m_Client == null || this.m_Client.State == CommunicationState.Faulted)
                this.m_Client = ProxyServicesAccessHelper.ConnectToUsersService();

            if (!ValidateFields())
            {
                PritezaMessageBox.Show(ControlsStrings.USER_NAME_OR_PASSWORD_IS_NOT_VALID);
                return;
            }

            // This call runs only after ValidateFields passes and before IsUserValid, so it
            // happens even when the server then rejects the password.
            Priteza360Helper.SingOutPriteZa360Account(true);

            string login = m_loginTextBox.Text;
            string password = m_passwordTextBox.Text;
            CustomerInformation customer = Priteza360Helper.GetCustomerInfo(false);
            bool isUseValid = false;
            isUseValid = this.m_Client.IsUserValid(login, password, customer);

            if (isUseValid)
            {
                PritezaSettings.PriteZa360AccounIsLoggedIn = true;
                if (string.IsNullOrEmpty(PritezaSettings.LicenseAccountName) || (!string.IsNullOrEmpty(PritezaSettings.LicenseAccountName) && PritezaSettings.LicenseAccountName != login))
                {
                    PritezaSettings.PritezaPublishingUsername = login;
                    PritezaSettings.PritezaPublishingPassword = password;
                }
                else if (PritezaSettings.LicenseAccountName == login)
                {
                    PritezaSettings.PritezaPublishingUsername = string.Empty;
                    PritezaSettings.PritezaPublishingPassword = string.Empty;
                }
                // The avatar is fetched with the same client before the dialog closes with OK.
                Priteza360Helper.DownloadUserAvatar(login, this.m_Client);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                PritezaMessageBox.Show(ControlsStrings.USER_NAME_OR_PASSWORD_IS_NOT_VALID);
            }
        }

        public string PortalUserAvatarsFolder
        {
            get
            {
                // The trailing backslash lets a file name be appended directly, e.g.
                // AppData\Roaming\PriteZa\PortalUserAvatars\name.png.
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\PriteZa\\PortalUserAvatars\\";
            }
        }

        private void OnButtonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void OnTextBox_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The checks run in order: blank, shorter than 5, longer than 40, then the pattern. The
        /// first failing check sets the message on the login box, so "abc" shows only the length
        /// message. If all checks pass, the error is cleared.
        /// </summary>
        private void ValidateUserName()
        {
            System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"^[A-Z0-9_]*$@.",
                                                                            System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string userName = m_loginTextBox.Text;
            if (string.IsNullOrWhiteSpace(userName))
            {
                m_errorProvider.SetError(m_loginTextBox, ControlsStrings.USER_NAME_IS_REQUIRED);
            }
            else if (userName.Length < 5)
            {
                m_errorProvider.SetError(m_loginTextBox, ControlsStrings.USER_NAME_MUST_BE_AT_LEAST_5_CHARACTERS_LONG);
            }
            else if (userName.Length > 40)
            {
                m_errorProvider.SetError(m_loginTextBox, ControlsStrings.USER_NAME_MUST_BE_AT_MAXIMUM_40_CHARACTERS_LONG);
            }
            else if (rex.IsMatch(userName))
            {
                m_errorProvider.SetError(m_loginTextBox, ControlsStrings.USER_NAME_MAY_ONLY_CONTAIN_LATIN_LETTERS);
            }
            else
            {
                m_errorProvider.SetError(m_loginTextBox, string.Empty);
            }
        }

        private void OnPasswordTextBox_Validating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// An invalid email makes this return false without setting an error on the login box. The
        /// password gets an error icon only when it is empty. A whitespace-only password such as "
        /// " shows no icon but still returns false.
        /// </summary>
        private bool ValidateFields()
        {
            string login = m_loginTextBox.Text;
            if (!Priteza360Helper.IsValideEmailArgument(login))
            {
                return false;
            }

            string password = m_passwordTextBox.Text;
            if (string.IsNullOrEmpty(password))
            {
                m_errorProvider.SetError(m_passwordTextBox, ControlsStrings.PASSWORD_IS_REQUIRED);
            }
            else
            {
                m_errorProvider.SetError(m_passwordTextBox, string.Empty);
            }
            if (string.IsNullOrWhiteSpace(password) || string.IsNullOrEmpty(password))
            {
                return false;
            }
            return true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_emailLabel = new System.Windows.Forms.Label();
            this.m_passwordLabel = new System.Windows.Forms.Label();
            this.m_loginTextBox = new AdvancedTextBox();
            this.m_passwordTextBox = new AdvancedTextBox();
            this.m_forgotLinkLabel = new System.Windows.Forms.LinkLabel();
            this.m_buttonLogin = new AdvancedButton();
            this.m_buttonCancel = new AdvancedButton();
            this.m_registerButton = new AdvancedButton();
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
            this.m_emailLabel.Location = new System.Drawing.Point(171, 27);
            this.m_emailLabel.Name = "m_emailLabel";
            this.m_emailLabel.Size = new System.Drawing.Size(269, 22);
            this.m_emailLabel.TabIndex = 0;
            this.m_emailLabel.Text = "Email:";
            this.m_emailLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_passwordLabel
            // 
            this.m_passwordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_passwordLabel.Location = new System.Drawing.Point(170, 79);
            this.m_passwordLabel.Name = "m_passwordLabel";
            this.m_passwordLabel.Size = new System.Drawing.Size(270, 25);
            this.m_passwordLabel.TabIndex = 2;
            this.m_passwordLabel.Text = "Password:";
            this.m_passwordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_loginTextBox
            // 
            this.m_loginTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_loginTextBox.Location = new System.Drawing.Point(173, 52);
            this.m_loginTextBox.Name = "m_loginTextBox";
            this.m_loginTextBox.Size = new System.Drawing.Size(267, 24);
            this.m_loginTextBox.TabIndex = 1;
            this.m_loginTextBox.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
            // 
            // m_passwordTextBox
            // 
            this.m_passwordTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_passwordTextBox.Location = new System.Drawing.Point(173, 107);
            this.m_passwordTextBox.Name = "m_passwordTextBox";
            this.m_passwordTextBox.Size = new System.Drawing.Size(267, 24);
            this.m_passwordTextBox.TabIndex = 3;
            this.m_passwordTextBox.UseSystemPasswordChar = true;
            this.m_passwordTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnPasswordTextBox_Validating);
            // 
            // m_forgotLinkLabel
            // 
            this.m_forgotLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_forgotLinkLabel.Location = new System.Drawing.Point(173, 142);
            this.m_forgotLinkLabel.Name = "m_forgotLinkLabel";
            this.m_forgotLinkLabel.Size = new System.Drawing.Size(267, 31);
            this.m_forgotLinkLabel.TabIndex = 4;
            this.m_forgotLinkLabel.TabStop = true;
            this.m_forgotLinkLabel.Text = "Forgot password?";
            this.m_forgotLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_forgotLinkLabel.LinkColor = System.Drawing.Color.Black;
            this.m_forgotLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnForgotLinkLabel_LinkClicked);
            // 
            // m_buttonLogin
            // 
            this.m_buttonLogin.AdvancedMode = false;
            this.m_buttonLogin.AutoCheck = false;
            this.m_buttonLogin.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonLogin.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonLogin.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonLogin.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonLogin.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonLogin.Checked = false;
            this.m_buttonLogin.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonLogin.Description = "";
            this.m_buttonLogin.DisabledIcon = null;
            this.m_buttonLogin.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonLogin.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonLogin.Icon = null;
            this.m_buttonLogin.IconMouseDown = null;
            this.m_buttonLogin.IconMouseOver = null;
            this.m_buttonLogin.Location = new System.Drawing.Point(418, 4);
            this.m_buttonLogin.Name = "m_buttonLogin";
            this.m_buttonLogin.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonLogin.ShowDialogIndicator = false;
            this.m_buttonLogin.ShowSettingsIndicator = false;
            this.m_buttonLogin.Size = new System.Drawing.Size(77, 68);
            this.m_buttonLogin.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Rectangle;
            this.m_buttonLogin.TabIndex = 2;
            this.m_buttonLogin.Text = "Login";
            this.m_buttonLogin.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonLogin.TextOffset = 0;
            this.m_buttonLogin.UseVisualStyleBackColor = false;
            this.m_buttonLogin.Click += new System.EventHandler(this.OnButtonLogin_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Location = new System.Drawing.Point(338, 4);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(77, 68);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Rectangle;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.OnButtonCancel_Click);
            // 
            // m_registerButton
            // 
            this.m_registerButton.AdvancedMode = false;
            this.m_registerButton.AutoCheck = false;
            this.m_registerButton.BackColor = System.Drawing.Color.Transparent;
            this.m_registerButton.BackColorGradient = System.Drawing.Color.White;
            this.m_registerButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_registerButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_registerButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_registerButton.Checked = false;
            this.m_registerButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_registerButton.Description = "";
            this.m_registerButton.DisabledIcon = null;
            this.m_registerButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_registerButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_registerButton.Icon = null;
            this.m_registerButton.IconMouseDown = null;
            this.m_registerButton.IconMouseOver = null;
            this.m_registerButton.Location = new System.Drawing.Point(12, 4);
            this.m_registerButton.Name = "m_registerButton";
            this.m_registerButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_registerButton.ShowDialogIndicator = false;
            this.m_registerButton.ShowSettingsIndicator = false;
            this.m_registerButton.Size = new System.Drawing.Size(77, 68);
            this.m_registerButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Rectangle;
            this.m_registerButton.TabIndex = 0;
            this.m_registerButton.Text = "Register";
            this.m_registerButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_registerButton.TextOffset = 0;
            this.m_registerButton.UseVisualStyleBackColor = false;
            this.m_registerButton.Click += new System.EventHandler(this.OnSignUp_Click);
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
            this.m_panelBottom.Controls.Add(this.m_registerButton);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonLogin);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 196);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(507, 84);
            this.m_panelBottom.TabIndex = 5;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_pictureBoxLogo
            // 
            this.m_pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
            this.m_pictureBoxLogo.Location = new System.Drawing.Point(39, 26);
            this.m_pictureBoxLogo.Name = "m_pictureBoxLogo";
            this.m_pictureBoxLogo.Size = new System.Drawing.Size(128, 128);
            this.m_pictureBoxLogo.TabIndex = 14;
            this.m_pictureBoxLogo.TabStop = false;
            // 
            // OnlineLoginDialog
            // 
            this.AcceptButton = this.m_buttonLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(507, 280);
            this.Controls.Add(this.m_pictureBoxLogo);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_forgotLinkLabel);
            this.Controls.Add(this.m_passwordTextBox);
            this.Controls.Add(this.m_loginTextBox);
            this.Controls.Add(this.m_passwordLabel);
            this.Controls.Add(this.m_emailLabel);
            this.Name = "OnlineLoginDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PriteZa 360 Login";
            this.Load += new System.EventHandler(this.OnForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.m_panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only the designer container, which owns the error provider, is disposed here.
            // m_Client is not touched.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
