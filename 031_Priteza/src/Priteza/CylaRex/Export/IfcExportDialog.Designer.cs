namespace Priteza.CylaRex.Export
{
    partial class IfcExportDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.m_treeViewObjectType = new System.Windows.Forms.TreeView();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_checkBoxDoorWindow = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_checkBoxMurals = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_comboBoxFileType = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_labelFileFormatType = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_treeViewObjectType
            // 
            this.m_treeViewObjectType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_treeViewObjectType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_treeViewObjectType.CheckBoxes = true;
            this.m_treeViewObjectType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_treeViewObjectType.Location = new System.Drawing.Point(35, 244);
            this.m_treeViewObjectType.Margin = new System.Windows.Forms.Padding(4);
            this.m_treeViewObjectType.Name = "m_treeViewObjectType";
            this.m_treeViewObjectType.Size = new System.Drawing.Size(744, 450);
            this.m_treeViewObjectType.TabIndex = 5;
            this.m_treeViewObjectType.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewObjectType_AfterCheck);
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.Location = new System.Drawing.Point(633, 707);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(4);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(171, 119);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonOk.TabIndex = 3;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.m_buttonOk_Click);
            this.m_buttonOk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_buttonOk_Click);
            // 
            // m_checkBoxDoorWindow
            // 
            this.m_checkBoxDoorWindow.AutoSize = true;
            this.m_checkBoxDoorWindow.Checked = true;
            this.m_checkBoxDoorWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxDoorWindow.Location = new System.Drawing.Point(39, 133);
            this.m_checkBoxDoorWindow.Margin = new System.Windows.Forms.Padding(6);
            this.m_checkBoxDoorWindow.Name = "m_checkBoxDoorWindow";
            this.m_checkBoxDoorWindow.Size = new System.Drawing.Size(195, 29);
            this.m_checkBoxDoorWindow.TabIndex = 6;
            this.m_checkBoxDoorWindow.Text = "Doors, windows";
            this.m_checkBoxDoorWindow.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxMurals
            // 
            this.m_checkBoxMurals.AutoSize = true;
            this.m_checkBoxMurals.Checked = true;
            this.m_checkBoxMurals.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxMurals.Location = new System.Drawing.Point(39, 179);
            this.m_checkBoxMurals.Margin = new System.Windows.Forms.Padding(6);
            this.m_checkBoxMurals.Name = "m_checkBoxMurals";
            this.m_checkBoxMurals.Size = new System.Drawing.Size(109, 29);
            this.m_checkBoxMurals.TabIndex = 7;
            this.m_checkBoxMurals.Text = "Murals";
            this.m_checkBoxMurals.UseVisualStyleBackColor = true;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(454, 707);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(171, 119);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCancel.TabIndex = 8;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_comboBoxFileType
            // 
            this.m_comboBoxFileType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxFileType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxFileType.DrawText = true;
            this.m_comboBoxFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxFileType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxFileType.Font = new System.Drawing.Font("Roboto", 8.25F);
            this.m_comboBoxFileType.FormattingEnabled = true;
            this.m_comboBoxFileType.ItemImageShift = 0;
            this.m_comboBoxFileType.Items.AddRange(new object[] {
            "IFC4",
            "IFC2x3"});
            this.m_comboBoxFileType.ItemTextShift = 0F;
            this.m_comboBoxFileType.Location = new System.Drawing.Point(39, 70);
            this.m_comboBoxFileType.Margin = new System.Windows.Forms.Padding(6);
            this.m_comboBoxFileType.Name = "m_comboBoxFileType";
            this.m_comboBoxFileType.Size = new System.Drawing.Size(360, 35);
            this.m_comboBoxFileType.TabIndex = 22;
            // 
            // m_labelFileFormatType
            // 
            this.m_labelFileFormatType.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_labelFileFormatType.Location = new System.Drawing.Point(38, 18);
            this.m_labelFileFormatType.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelFileFormatType.Name = "m_labelFileFormatType";
            this.m_labelFileFormatType.Size = new System.Drawing.Size(250, 46);
            this.m_labelFileFormatType.TabIndex = 21;
            this.m_labelFileFormatType.Text = "IFC Format:";
            this.m_labelFileFormatType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // IfcExportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(806, 832);
            this.Controls.Add(this.m_comboBoxFileType);
            this.Controls.Add(this.m_labelFileFormatType);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_checkBoxMurals);
            this.Controls.Add(this.m_checkBoxDoorWindow);
            this.Controls.Add(this.m_buttonOk);
            this.Controls.Add(this.m_treeViewObjectType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(718, 398);
            this.Name = "IfcExportDialog";
            this.Text = "Export to IFC";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView m_treeViewObjectType;
        private Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Framework.Skin.Controls.AdvancedCheckBox m_checkBoxDoorWindow;
        private Framework.Skin.Controls.AdvancedCheckBox m_checkBoxMurals;
        private Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Framework.Skin.Controls.AdvancedComboBox m_comboBoxFileType;
        private System.Windows.Forms.Label m_labelFileFormatType;
    }
}
