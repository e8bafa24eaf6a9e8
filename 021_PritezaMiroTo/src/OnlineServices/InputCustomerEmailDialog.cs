/*
 * A modal dialog that asks for a customer email address and hands the accepted text back through
 * Email. OnLoad is wired in InitializeComponent and loads the logo, window icon and button icons
 * from the skin manager. OnShown can replace the designer caption. The Cancel button closes the
 * dialog through its DialogResult property. The OK button runs OnOk, which sets Email and
 * DialogResult.OK only after the text passes CheckIfEmailIsValid, so callers should read Email
 * only when ShowDialog returns OK.
 */
using Priteza.Framework.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.MiroTo.OnlineServices;
using Priteza.Framework.Document.Thumbnails;
using System.Drawing;
using Priteza.Framework.Skin;
using System.Text.RegularExpressions;

namespace Priteza.MiroTo.OnlineServices
{
    public class InputCustomerEmailDialog : PritezaDialog
    {
        private System.ComponentModel.IContainer components;

        private PictureBox m_pictureBoxLogo;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_loginTextBox;
        private Label m_emailLabel;

        
        public InputCustomerEmailDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigned only by OnOk after validation succeeds, so a cancelled or closed dialog leaves
        /// whatever value it held before.
        /// </summary>
        public string Email { get; set; }

        private void OnLoad(object sender, EventArgs e)
        {
            m_pictureBoxLogo.Image = Get.SkinManager.GetImageById(@"Common\priteza360-128px.PNG");
            this.Icon = Get.SkinManager.GetIconById(@"Menu\PriteZa360.ico", 32);
            m_pictureBoxLogo.BackColor = Color.Transparent;
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Runs on Shown, after InitializeComponent has already set the default caption, so
            // this check overrides that caption for the matching customer.
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                this.Text = "Pelvabex 360";
            }
        }


        private void OnOk(object sender, EventArgs e)
        {
            // On invalid input the warning is shown and the dialog stays open with Email
            // unchanged, so the user can correct the text and press OK again.
            if (!CheckIfEmailIsValid(m_loginTextBox.Text))
            {
                PritezaMessageBox.Show(this, FrameworkStrings.PLEASE_ENTER_VALID_EMAIL, PritezaMessageBoxTypes.Warning);
                return;
            }

            Email = m_loginTextBox.Text;
            DialogResult = DialogResult.OK;
            Close();
        }



        public bool CheckIfEmailIsValid(string emailaddress)
        {
            return Regex.IsMatch(emailaddress, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                {
                    components.Dispose();
                }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_loginTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_emailLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogo)).BeginInit();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pictureBoxLogo
            // 
            this.m_pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
            this.m_pictureBoxLogo.Location = new System.Drawing.Point(39, 13);
            this.m_pictureBoxLogo.Name = "m_pictureBoxLogo";
            this.m_pictureBoxLogo.Size = new System.Drawing.Size(128, 128);
            this.m_pictureBoxLogo.TabIndex = 21;
            this.m_pictureBoxLogo.TabStop = false;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.BottomBorder = false;
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 187);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(529, 84);
            this.m_panelBottom.TabIndex = 20;
            this.m_panelBottom.TopBorder = false;
            this.m_panelBottom.UseGradient = false;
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
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(375, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(77, 84);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Simple;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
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
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.Location = new System.Drawing.Point(452, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(77, 84);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Simple;
            this.m_buttonOk.TabIndex = 2;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.OnOk);
            // 
            // m_loginTextBox
            // 
            this.m_loginTextBox.DrawHover = true;
            this.m_loginTextBox.Location = new System.Drawing.Point(173, 39);
            this.m_loginTextBox.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_loginTextBox.Name = "m_loginTextBox";
            this.m_loginTextBox.Size = new System.Drawing.Size(267, 20);
            this.m_loginTextBox.TabIndex = 16;
            // 
            // m_emailLabel
            // 
            this.m_emailLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_emailLabel.Location = new System.Drawing.Point(171, 14);
            this.m_emailLabel.Name = "m_emailLabel";
            this.m_emailLabel.Size = new System.Drawing.Size(269, 22);
            this.m_emailLabel.TabIndex = 15;
            this.m_emailLabel.Text = "Kunden-Email";
            this.m_emailLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // InputCustomerEmailDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 271);
            this.Controls.Add(this.m_pictureBoxLogo);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_loginTextBox);
            this.Controls.Add(this.m_emailLabel);
            this.Name = "InputCustomerEmailDialog";
            this.Text = "Brivalia 360";
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogo)).EndInit();
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
