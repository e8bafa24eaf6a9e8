/*
 * A WinForms dialog that asks for the password of a shared online project and checks it with the
 * user album web service. The caller passes the project with SetItem before showing the dialog. OK
 * sends the typed text and the project's published id to the service, and only a positive answer
 * stores the text in ProjectPass and closes with DialogResult.OK. Each time the dialog becomes
 * visible it centres itself over the main form, clears the text and hides the error label.
 */
using System;
using System.ServiceModel.Security;
using System.Windows.Forms;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.WelcomeScreen.OnlineProjects;
using Priteza.Web.Services;

namespace Priteza.MiroTo.WelcomeScreen.Viewer
{
    public class EnterProjectPinDialog : Priteza.Framework.UI.PritezaDialog
    {
        /// <summary>
        /// OnButtonOk_Click casts this item's ProjectInfo to PublishingInfo to get the published
        /// id, so SetItem must come before OK is clicked.
        /// </summary>
        private OnlineProjectItem m_item;

        #region Designer components
        private System.ComponentModel.IContainer components;

        private Priteza.Framework.Skin.Controls.AdvancedPanel advancedPanel1;
        /// <summary>
        /// Its designer DialogResult is Cancel, so clicking it closes the dialog without any
        /// handler.
        /// </summary>
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_pinTextBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_wrongPINLabel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel1;
        #endregion

        /// <summary>
        /// Set only when the service accepts the password; otherwise it keeps its earlier value,
        /// null on a fresh dialog.
        /// </summary>
        public string ProjectPass { get; private set; }

        public EnterProjectPinDialog()
        {
            this.InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible)
            {
                Form mainForm = Priteza.Framework.Get.Framework.EditionManager.CurrentEdtion.MainForm;
                // Integer centring over the main form: at (100,50), size 1000x700, a 250x200
                // dialog lands at (475,300).
                this.Location = new System.Drawing.Point(mainForm.Location.X + (mainForm.Width - this.Width) / 2, mainForm.Location.Y + (mainForm.Height - this.Height) / 2);

                m_wrongPINLabel.Visible = false;
                // Reset on every showing because a security fault may have replaced the text with
                // a service error message.
                m_wrongPINLabel.Text = "*" + ControlsStrings.WRONG_PASSWORD;

                m_pinTextBox.Text = string.Empty;
                m_pinTextBox.Focus();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_pinTextBox.Focus();
        }

        protected override void InitForm()
        {
            base.InitForm();

            this.InitSkinResources();

            //Set the font.
            m_pinTextBox.Font = Priteza.Framework.Get.SkinManager.GetDefaultFont(10.0f, System.Drawing.FontStyle.Regular);

            //Subscribe to SkinManager events.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += new EventHandler(this.OnSkinManager_SkinThemeChanged);
        }

        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            this.InitSkinResources();
        }

        private void InitSkinResources()
        {
            m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
        }

        internal void SetItem(OnlineProjectItem item)
        {
            m_item = item;
        }

        private void OnButtonOk_Click(object sender, EventArgs e)
        {
            DisposableUserAlbumServiceClient proxy = null;

            try
            {
                proxy = ProxyServicesAccessHelper.ConnectToUserAlbumService();
                // Only a true answer closes the dialog; a false answer falls through to show the
                // label.
                if (proxy.IsValidPasswordForSharedElement(((Priteza.Web.Services.Model.PublishingInfo)m_item.ProjectInfo).PublishedId, m_pinTextBox.Text))
                {
                    ProjectPass = m_pinTextBox.Text;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (MessageSecurityException exc)
            {
                // Clearing proxy keeps the finally block from disposing a proxy whose call ended
                // in a security fault.
                proxy = null;
                m_wrongPINLabel.Text = "*" + Priteza360Helper.GetErrorMessage(exc, false, false);
            }
            finally
            {
                if (proxy != null)
                    proxy.Dispose();
            }

            // Reached after a rejected password or a caught fault, and also after a successful
            // close; other exceptions skip it.
            m_wrongPINLabel.Visible = true;
            m_wrongPINLabel.ForeColor = System.Drawing.Color.Red;
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.advancedPanel1 = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_pinTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_wrongPINLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // advancedPanel1
            // 
            this.advancedPanel1.Advanced3DBorder = false;
            this.advancedPanel1.BackColorGradient = System.Drawing.Color.White;
            this.advancedPanel1.BottomBorder = false;
            this.advancedPanel1.Controls.Add(this.m_buttonCancel);
            this.advancedPanel1.Controls.Add(this.m_buttonOk);
            this.advancedPanel1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.advancedPanel1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.advancedPanel1.IgnoreSkin = false;
            this.advancedPanel1.IsCurrent = false;
            this.advancedPanel1.Location = new System.Drawing.Point(0, 71);
            this.advancedPanel1.Name = "advancedPanel1";
            this.advancedPanel1.NeedPaintDeepness = false;
            this.advancedPanel1.Size = new System.Drawing.Size(242, 84);
            this.advancedPanel1.TabIndex = 0;
            this.advancedPanel1.TopBorder = false;
            this.advancedPanel1.UseGradient = false;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(94, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 84);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Button2;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.Location = new System.Drawing.Point(168, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(74, 84);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Button2;
            this.m_buttonOk.TabIndex = 0;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = true;
            this.m_buttonOk.Click += new System.EventHandler(this.OnButtonOk_Click);
            // 
            // m_pinTextBox
            // 
            this.m_pinTextBox.AutoSize = false;
            this.m_pinTextBox.DrawHover = true;
            this.m_pinTextBox.Location = new System.Drawing.Point(12, 28);
            this.m_pinTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_pinTextBox.Name = "m_pinTextBox";
            this.m_pinTextBox.Size = new System.Drawing.Size(218, 25);
            this.m_pinTextBox.TabIndex = 1;
            // 
            // m_wrongPINLabel
            // 
            this.m_wrongPINLabel.AutoSize = true;
            this.m_wrongPINLabel.ForeColor = System.Drawing.Color.Red;
            this.m_wrongPINLabel.Location = new System.Drawing.Point(12, 56);
            this.m_wrongPINLabel.Name = "m_wrongPINLabel";
            this.m_wrongPINLabel.Size = new System.Drawing.Size(64, 13);
            this.m_wrongPINLabel.TabIndex = 2;
            this.m_wrongPINLabel.Text = "*Wrong password";
            this.m_wrongPINLabel.Visible = false;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.AutoSize = true;
            this.advancedLabel1.ForeColor = System.Drawing.Color.Black;
            this.advancedLabel1.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(146, 13);
            this.advancedLabel1.TabIndex = 3;
            this.advancedLabel1.Text = "Please provide the password.";
            // 
            // EnterProjectPinDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(242, 158);
            this.Controls.Add(this.advancedLabel1);
            this.Controls.Add(this.m_wrongPINLabel);
            this.Controls.Add(this.m_pinTextBox);
            this.Controls.Add(this.advancedPanel1);
            this.Name = "EnterProjectPinDialog";
            this.Text = "PIN";
            this.advancedPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
