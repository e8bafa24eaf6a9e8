namespace Priteza.MiroTo.OnlineServices
{
    partial class CreateAlbumDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_labelAlbumName = new System.Windows.Forms.Label();
            this.m_textBoxAlbumName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_buttonCreate = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_textBoxDescription = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_checkBoxIsPublic = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_labelAlbumName
            // 
            this.m_labelAlbumName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelAlbumName.Location = new System.Drawing.Point(74, 27);
            this.m_labelAlbumName.Name = "m_labelAlbumName";
            this.m_labelAlbumName.Size = new System.Drawing.Size(269, 22);
            this.m_labelAlbumName.TabIndex = 0;
            this.m_labelAlbumName.Text = "Album name:";
            this.m_labelAlbumName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_textBoxAlbumName
            // 
            this.m_textBoxAlbumName.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_textBoxAlbumName.Location = new System.Drawing.Point(76, 52);
            this.m_textBoxAlbumName.MaxLength = 128;
            this.m_textBoxAlbumName.Name = "m_textBoxAlbumName";
            this.m_textBoxAlbumName.Size = new System.Drawing.Size(267, 24);
            this.m_textBoxAlbumName.TabIndex = 1;
            // 
            // m_buttonCreate
            // 
            this.m_buttonCreate.AdvancedMode = false;
            this.m_buttonCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCreate.AutoCheck = false;
            this.m_buttonCreate.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCreate.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCreate.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreate.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreate.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCreate.Checked = false;
            this.m_buttonCreate.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCreate.Description = "";
            this.m_buttonCreate.DisabledIcon = null;
            this.m_buttonCreate.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCreate.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCreate.Icon = null;
            this.m_buttonCreate.IconMouseDown = null;
            this.m_buttonCreate.IconMouseOver = null;
            this.m_buttonCreate.IgnoreSkin = false;
            this.m_buttonCreate.Location = new System.Drawing.Point(320, 4);
            this.m_buttonCreate.Name = "m_buttonCreate";
            this.m_buttonCreate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCreate.ShowDialogIndicator = false;
            this.m_buttonCreate.ShowSettingsIndicator = false;
            this.m_buttonCreate.Size = new System.Drawing.Size(77, 68);
            this.m_buttonCreate.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCreate.TabIndex = 1;
            this.m_buttonCreate.Text = "Create";
            this.m_buttonCreate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCreate.TextAntiAlias = false;
            this.m_buttonCreate.TextOffset = 0;
            this.m_buttonCreate.UseVisualStyleBackColor = false;
            this.m_buttonCreate.Click += new System.EventHandler(this.m_buttonCreate_Click);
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
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(240, 4);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(77, 68);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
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
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonCreate);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 234);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(409, 84);
            this.m_panelBottom.TabIndex = 5;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_textBoxDescription.Location = new System.Drawing.Point(76, 104);
            this.m_textBoxDescription.MaxLength = 512;
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size(267, 24);
            this.m_textBoxDescription.TabIndex = 3;
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelDescription.Location = new System.Drawing.Point(74, 79);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(269, 22);
            this.m_labelDescription.TabIndex = 2;
            this.m_labelDescription.Text = "Description:";
            this.m_labelDescription.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_checkBoxIsPublic
            // 
            this.m_checkBoxIsPublic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_checkBoxIsPublic.Location = new System.Drawing.Point(76, 134);
            this.m_checkBoxIsPublic.Name = "m_checkBoxIsPublic";
            this.m_checkBoxIsPublic.Size = new System.Drawing.Size(267, 81);
            this.m_checkBoxIsPublic.TabIndex = 4;
            this.m_checkBoxIsPublic.Text = "Set this album as public (everyone can see its items)";
            this.m_checkBoxIsPublic.UseVisualStyleBackColor = true;
            // 
            // CreateAlbumDialog
            // 
            this.AcceptButton = this.m_buttonCreate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(409, 318);
            this.Controls.Add(this.m_checkBoxIsPublic);
            this.Controls.Add(this.m_textBoxDescription);
            this.Controls.Add(this.m_labelDescription);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_textBoxAlbumName);
            this.Controls.Add(this.m_labelAlbumName);
            this.Name = "CreateAlbumDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create new album";
            this.Load += new System.EventHandler(this.CreateAlbumDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label m_labelAlbumName;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxAlbumName;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCreate;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private System.Windows.Forms.ErrorProvider m_errorProvider;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelBottom;
        private System.Windows.Forms.CheckBox m_checkBoxIsPublic;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxDescription;
        private System.Windows.Forms.Label m_labelDescription;
    }
}
