/*
 * Lets the user edit a deep link, its login and its password, and saves them into a DRAMETRO
 * database's additional info when OK is pressed. The caller must set Database before showing the
 * dialog. Button icons come from the skin manager when the form is set up and are refreshed
 * whenever the skin theme changes. The labels show a sample link and the bracketed placeholders
 * that can appear in it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.UI;

namespace SanitaryBrowser
{
    public partial class DeepLinkSettingsDialog : PritezaDialog
    {
        IContainer components;
        Label m_labelPassword;
        Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxWebLinkPassword;
        Label m_labelLogin;
        Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxWebLinkLogin;
        Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxDeepLink;
        Label m_labelDeepLink;
        Priteza.Framework.Skin.Controls.AdvancedPanel m_panelBottom;
        Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        Label m_labelLink;
        Label m_labelOrderNumber;
        Label m_labelLoginParameters;
        Label m_labelPasswordParameters;
        Label m_labelSeries;
        Label m_labelExample;
        Label m_labelParameters;
        Label m_labelOrderNumberDrametro;

        public DeepLinkSettingsDialog()
        {
            InitializeComponent();
        }

        public ISanitaryDatabase Database { get; set; }

        /// <summary>
        /// Applies the icons once during form setup, then subscribes so that every later theme
        /// change re-applies them through OnSkinThemeChanged.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            UpdateIcons();
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += new System.EventHandler(OnSkinThemeChanged);
        }
        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            UpdateIcons();
        }

        private void UpdateIcons()
        {
            m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
        }

        /// <summary>
        /// Stores the link and its login in the DRAMETRO database's additional info, the password
        /// encrypted as the info browser reads it.
        /// </summary>
        private void OnOkButtonClick(object sender, EventArgs e)
        {
            // For any other database type, or when Database is null, nothing is stored, but the
            // dialog still closes with OK.
            DrametroDatabase database = Database as DrametroDatabase;
            if (database != null)
            {
                // The info object is read, three fields on it are changed, and the whole object is
                // written back, so its other fields keep their stored values.
                var additionalInfo = database.DrametroDb.GetAdditionalInfo();
                additionalInfo.DeepLink = m_textBoxDeepLink.Text;
                additionalInfo.DeepLinkLogin = m_textBoxWebLinkLogin.Text;
                additionalInfo.DeepLinkPassword = Priteza.Framework.Coding.StringCoderHelper.EncryptToString(m_textBoxWebLinkPassword.Text);
                database.DrametroDb.UpdateAdditionalInfo(additionalInfo);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the OK button gets a Click handler here; Cancel closes the form through its
        /// DialogResult and the form's CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            m_labelPassword = new Label();
            m_textBoxWebLinkPassword = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            m_labelLogin = new Label();
            m_textBoxWebLinkLogin = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            m_textBoxDeepLink = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            m_labelDeepLink = new Label();
            m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_labelLink = new Label();
            m_labelOrderNumber = new Label();
            m_labelLoginParameters = new Label();
            m_labelPasswordParameters = new Label();
            m_labelSeries = new Label();
            m_labelExample = new Label();
            m_labelParameters = new Label();
            m_labelOrderNumberDrametro = new Label();
            m_panelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // m_labelPassword
            // 
            m_labelPassword.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_labelPassword.Location = new System.Drawing.Point(13, 75);
            m_labelPassword.Name = "m_labelPassword";
            m_labelPassword.Size = new System.Drawing.Size(101, 23);
            m_labelPassword.TabIndex = 24;
            m_labelPassword.Text = "Password:";
            m_labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxWebLinkPassword
            // 
            m_textBoxWebLinkPassword.DrawHover = true;
            m_textBoxWebLinkPassword.Location = new System.Drawing.Point(120, 77);
            m_textBoxWebLinkPassword.MinimumSize = new System.Drawing.Size(100, 20);
            m_textBoxWebLinkPassword.Name = "m_textBoxWebLinkPassword";
            m_textBoxWebLinkPassword.PasswordChar = '*';
            m_textBoxWebLinkPassword.Size = new System.Drawing.Size(204, 20);
            m_textBoxWebLinkPassword.TabIndex = 23;
            // 
            // m_labelLogin
            // 
            m_labelLogin.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_labelLogin.Location = new System.Drawing.Point(12, 48);
            m_labelLogin.Name = "m_labelLogin";
            m_labelLogin.Size = new System.Drawing.Size(102, 23);
            m_labelLogin.TabIndex = 22;
            m_labelLogin.Text = "Login:";
            m_labelLogin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_textBoxWebLinkLogin
            // 
            m_textBoxWebLinkLogin.DrawHover = true;
            m_textBoxWebLinkLogin.Location = new System.Drawing.Point(120, 53);
            m_textBoxWebLinkLogin.MinimumSize = new System.Drawing.Size(100, 20);
            m_textBoxWebLinkLogin.Name = "m_textBoxWebLinkLogin";
            m_textBoxWebLinkLogin.Size = new System.Drawing.Size(204, 20);
            m_textBoxWebLinkLogin.TabIndex = 21;
            // 
            // m_textBoxDeepLink
            // 
            m_textBoxDeepLink.DrawHover = true;
            m_textBoxDeepLink.Location = new System.Drawing.Point(120, 25);
            m_textBoxDeepLink.MinimumSize = new System.Drawing.Size(100, 20);
            m_textBoxDeepLink.Name = "m_textBoxDeepLink";
            m_textBoxDeepLink.Size = new System.Drawing.Size(470, 20);
            m_textBoxDeepLink.TabIndex = 20;
            // 
            // m_labelDeepLink
            // 
            m_labelDeepLink.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_labelDeepLink.Location = new System.Drawing.Point(13, 17);
            m_labelDeepLink.Name = "m_labelDeepLink";
            m_labelDeepLink.Size = new System.Drawing.Size(101, 34);
            m_labelDeepLink.TabIndex = 19;
            m_labelDeepLink.Text = "Deep Link:";
            m_labelDeepLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_panelBottom
            // 
            m_panelBottom.Advanced3DBorder = false;
            m_panelBottom.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            m_panelBottom.BottomBorder = false;
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_panelBottom.Dock = DockStyle.Bottom;
            m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            m_panelBottom.IgnoreSkin = false;
            m_panelBottom.IsCurrent = false;
            m_panelBottom.Location = new System.Drawing.Point(0, 314);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.NeedPaintDeepness = false;
            m_panelBottom.Size = new System.Drawing.Size(602, 84);
            m_panelBottom.TabIndex = 25;
            m_panelBottom.TopBorder = false;
            m_panelBottom.UseGradient = false;
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Style1;
            m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Style1;
            m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Dock = DockStyle.Right;
            m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonCancel.Location = new System.Drawing.Point(458, 0);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new System.Drawing.Size(72, 84);
            m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Style1;
            m_buttonCancel.TabIndex = 1;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            m_buttonOk.ActiveTextColor = false;
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.AutoScaleIcon = false;
            m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Style1;
            m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Style1;
            m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonOk.Description = "";
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.Dock = DockStyle.Right;
            m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonOk.Icon = null;
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.Id = null;
            m_buttonOk.IgnoreSkin = false;
            m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonOk.Location = new System.Drawing.Point(530, 0);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowMenuIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new System.Drawing.Size(72, 84);
            m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Style1;
            m_buttonOk.TabIndex = 0;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonOk.TextAntiAlias = false;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseOverline = false;
            m_buttonOk.UseRightLine = false;
            m_buttonOk.UseVisualStyleBackColor = false;
            m_buttonOk.Click += new System.EventHandler(OnOkButtonClick);
            // 
            // m_labelLink
            // 
            m_labelLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            m_labelLink.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            m_labelLink.Location = new System.Drawing.Point(13, 134);
            m_labelLink.Name = "m_labelLink";
            m_labelLink.Size = new System.Drawing.Size(589, 33);
            m_labelLink.TabIndex = 26;
            m_labelLink.Text = "www.manufacturer.com/products?search=[OrderNumber]&&username=[username]&&passwo" +
                "rd=[password]";
            // 
            // m_labelOrderNumber
            // 
            m_labelOrderNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_labelOrderNumber.Location = new System.Drawing.Point(12, 187);
            m_labelOrderNumber.Name = "m_labelOrderNumber";
            m_labelOrderNumber.Size = new System.Drawing.Size(271, 23);
            m_labelOrderNumber.TabIndex = 27;
            m_labelOrderNumber.Text = "[OrderNumber] - order number of object";
            m_labelOrderNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelLoginParameters
            // 
            m_labelLoginParameters.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_labelLoginParameters.Location = new System.Drawing.Point(12, 233);
            m_labelLoginParameters.Name = "m_labelLoginParameters";
            m_labelLoginParameters.Size = new System.Drawing.Size(271, 23);
            m_labelLoginParameters.TabIndex = 28;
            m_labelLoginParameters.Text = "[username] - user name";
            m_labelLoginParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelPasswordParameters
            // 
            m_labelPasswordParameters.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_labelPasswordParameters.Location = new System.Drawing.Point(12, 256);
            m_labelPasswordParameters.Name = "m_labelPasswordParameters";
            m_labelPasswordParameters.Size = new System.Drawing.Size(271, 23);
            m_labelPasswordParameters.TabIndex = 29;
            m_labelPasswordParameters.Text = "[password] - password";
            m_labelPasswordParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelSeries
            // 
            m_labelSeries.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_labelSeries.Location = new System.Drawing.Point(12, 279);
            m_labelSeries.Name = "m_labelSeries";
            m_labelSeries.Size = new System.Drawing.Size(271, 23);
            m_labelSeries.TabIndex = 30;
            m_labelSeries.Text = "[series] - series name";
            m_labelSeries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelExample
            // 
            m_labelExample.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_labelExample.Location = new System.Drawing.Point(13, 115);
            m_labelExample.Name = "m_labelExample";
            m_labelExample.Size = new System.Drawing.Size(169, 18);
            m_labelExample.TabIndex = 31;
            m_labelExample.Text = "Example of link:";
            m_labelExample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelParameters
            // 
            m_labelParameters.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_labelParameters.Location = new System.Drawing.Point(12, 164);
            m_labelParameters.Name = "m_labelParameters";
            m_labelParameters.Size = new System.Drawing.Size(170, 23);
            m_labelParameters.TabIndex = 32;
            m_labelParameters.Text = "Parameters:";
            m_labelParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelOrderNumberDrametro
            // 
            m_labelOrderNumberDrametro.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_labelOrderNumberDrametro.Location = new System.Drawing.Point(12, 210);
            m_labelOrderNumberDrametro.Name = "m_labelOrderNumberDrametro";
            m_labelOrderNumberDrametro.Size = new System.Drawing.Size(271, 23);
            m_labelOrderNumberDrametro.TabIndex = 33;
            m_labelOrderNumberDrametro.Text = "[OrderNumberDrametro] - order number of object";
            m_labelOrderNumberDrametro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DeepLinkSettingsForm
            // 
            AcceptButton = m_buttonOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            ClientSize = new System.Drawing.Size(602, 398);
            Controls.Add(m_labelOrderNumberDrametro);
            Controls.Add(m_labelParameters);
            Controls.Add(m_labelExample);
            Controls.Add(m_labelSeries);
            Controls.Add(m_labelPasswordParameters);
            Controls.Add(m_labelLoginParameters);
            Controls.Add(m_labelOrderNumber);
            Controls.Add(m_labelLink);
            Controls.Add(m_panelBottom);
            Controls.Add(m_labelPassword);
            Controls.Add(m_textBoxWebLinkPassword);
            Controls.Add(m_labelLogin);
            Controls.Add(m_textBoxWebLinkLogin);
            Controls.Add(m_textBoxDeepLink);
            Controls.Add(m_labelDeepLink);
            Name = "DeepLinkSettingsForm";
            Text = "Deep Link Settings";
            m_panelBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
