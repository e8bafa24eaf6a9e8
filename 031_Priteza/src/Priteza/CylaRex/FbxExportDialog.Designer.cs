using System.Windows.Forms;

using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
namespace Priteza.CylaRex
{
    namespace Export
    {
        public partial class FbxExportDialog
        {
            private System.ComponentModel.IContainer components = null;

            private AdvancedCheckBox m_checkBoxEmbedMedia;
            private AdvancedComboBox m_comboBoxFileType;
            private System.Windows.Forms.Label m_labelFileFormatType;
            private AdvancedComboBox m_comboBoxFileFormatVersion;
            private System.Windows.Forms.Label m_labelFileVersion;
            private System.Windows.Forms.Panel m_panelBottom;
            private AdvancedButton m_buttonCancel;
            private AdvancedButton m_buttonOk;

            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && components != null)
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
                this.m_checkBoxEmbedMedia = new AdvancedCheckBox();
                this.m_comboBoxFileType = new AdvancedComboBox();
                this.m_labelFileFormatType = new System.Windows.Forms.Label();
                this.m_comboBoxFileFormatVersion = new AdvancedComboBox();
                this.m_labelFileVersion = new System.Windows.Forms.Label();
                this.m_panelBottom = new System.Windows.Forms.Panel();
                this.m_buttonCancel = new AdvancedButton();
                this.m_buttonOk = new AdvancedButton();
                this.m_panelBottom.SuspendLayout();
                this.SuspendLayout();
                // 
                // m_checkBoxEmbedMedia
                // 
                this.m_checkBoxEmbedMedia.Checked = true;
                this.m_checkBoxEmbedMedia.CheckState = System.Windows.Forms.CheckState.Checked;
                this.m_checkBoxEmbedMedia.Location = new System.Drawing.Point(129, 31);
                this.m_checkBoxEmbedMedia.Name = "m_checkBoxEmbedMedia";
                this.m_checkBoxEmbedMedia.Size = new System.Drawing.Size(260, 30);
                this.m_checkBoxEmbedMedia.TabIndex = 0;
                this.m_checkBoxEmbedMedia.Text = "Embed Media";
                this.m_checkBoxEmbedMedia.UseVisualStyleBackColor = true;
                // 
                // m_comboBoxFileType
                // 
                this.m_comboBoxFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.m_comboBoxFileType.FormattingEnabled = true;
                this.m_comboBoxFileType.Location = new System.Drawing.Point(129, 77);
                this.m_comboBoxFileType.Name = "m_comboBoxFileType";
                this.m_comboBoxFileType.Size = new System.Drawing.Size(182, 21);
                this.m_comboBoxFileType.TabIndex = 20;
                // 
                // m_labelFileFormatType
                // 
                this.m_labelFileFormatType.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.m_labelFileFormatType.Location = new System.Drawing.Point(23, 75);
                this.m_labelFileFormatType.Name = "m_labelFileFormatType";
                this.m_labelFileFormatType.Size = new System.Drawing.Size(101, 24);
                this.m_labelFileFormatType.TabIndex = 19;
                this.m_labelFileFormatType.Text = "Type:";
                this.m_labelFileFormatType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_comboBoxFileFormatVersion
                // 
                this.m_comboBoxFileFormatVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.m_comboBoxFileFormatVersion.FormattingEnabled = true;
                this.m_comboBoxFileFormatVersion.Location = new System.Drawing.Point(129, 113);
                this.m_comboBoxFileFormatVersion.Name = "m_comboBoxFileFormatVersion";
                this.m_comboBoxFileFormatVersion.Size = new System.Drawing.Size(182, 21);
                this.m_comboBoxFileFormatVersion.TabIndex = 22;
                // 
                // m_labelFileVersion
                // 
                this.m_labelFileVersion.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.m_labelFileVersion.Location = new System.Drawing.Point(23, 111);
                this.m_labelFileVersion.Name = "label1";
                this.m_labelFileVersion.Size = new System.Drawing.Size(101, 24);
                this.m_labelFileVersion.TabIndex = 21;
                this.m_labelFileVersion.Text = "Version:";
                this.m_labelFileVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // m_panelBottom
                // 
                this.m_panelBottom.Controls.Add(this.m_buttonCancel);
                this.m_panelBottom.Controls.Add(this.m_buttonOk);
                this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.m_panelBottom.Location = new System.Drawing.Point(0, 182);
                this.m_panelBottom.Name = "m_panelBottom";
                this.m_panelBottom.Size = new System.Drawing.Size(401, 84);
                this.m_panelBottom.TabIndex = 27;
                // 
                // m_buttonCancel
                // 
                this.m_buttonCancel.AdvancedMode = false;
                this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                 | System.Windows.Forms.AnchorStyles.Right)));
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
                this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
                this.m_buttonCancel.Icon = null;
                this.m_buttonCancel.IconMouseDown = null;
                this.m_buttonCancel.IconMouseOver = null;
                this.m_buttonCancel.IgnoreSkin = false;
                this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.m_buttonCancel.Location = new System.Drawing.Point(239, 6);
                this.m_buttonCancel.Name = "m_buttonCancel";
                this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
                this.m_buttonCancel.ShowDialogIndicator = false;
                this.m_buttonCancel.ShowSettingsIndicator = false;
                this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
                this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
                this.m_buttonCancel.TabIndex = 1;
                this.m_buttonCancel.Text = "Cancel";
                this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.m_buttonCancel.TextAntiAlias = false;
                this.m_buttonCancel.TextOffset = 0;
                this.m_buttonCancel.UseVisualStyleBackColor = false;
                this.m_buttonCancel.Visible = false;
                // 
                // m_buttonOk
                // 
                this.m_buttonOk.AdvancedMode = false;
                this.m_buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                 | System.Windows.Forms.AnchorStyles.Right)));
                this.m_buttonOk.AutoCheck = false;
                this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
                this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
                this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
                this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
                this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
                this.m_buttonOk.Checked = false;
                this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
                this.m_buttonOk.Description = "";
                this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.m_buttonOk.DisabledIcon = null;
                this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
                this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
                this.m_buttonOk.Icon = null;
                this.m_buttonOk.IconMouseDown = null;
                this.m_buttonOk.IconMouseOver = null;
                this.m_buttonOk.IgnoreSkin = false;
                this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.m_buttonOk.Location = new System.Drawing.Point(317, 6);
                this.m_buttonOk.Name = "m_buttonOk";
                this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
                this.m_buttonOk.ShowDialogIndicator = false;
                this.m_buttonOk.ShowSettingsIndicator = false;
                this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
                this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
                this.m_buttonOk.TabIndex = 0;
                this.m_buttonOk.Text = "OK";
                this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.m_buttonOk.TextAntiAlias = false;
                this.m_buttonOk.TextOffset = 0;
                this.m_buttonOk.UseVisualStyleBackColor = false;
                // 
                // FbxExportDialog
                // 
                this.AcceptButton = this.m_buttonOk;
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.CancelButton = this.m_buttonCancel;
                this.ClientSize = new System.Drawing.Size(401, 266);
                this.Controls.Add(this.m_panelBottom);
                this.Controls.Add(this.m_comboBoxFileFormatVersion);
                this.Controls.Add(this.m_labelFileVersion);
                this.Controls.Add(this.m_comboBoxFileType);
                this.Controls.Add(this.m_labelFileFormatType);
                this.Controls.Add(this.m_checkBoxEmbedMedia);
                this.Name = "FbxExportDialog";
                this.Text = "Fbx Export";
                this.m_panelBottom.ResumeLayout(false);
                this.ResumeLayout(false);

            }

            #endregion
        }
    }
}
