namespace WPFControls.LanlaNo.ObjectSets
{
    partial class CreateNewSetDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            this.m_textBoxSetName = new System.Windows.Forms.TextBox();
            this.m_labelSetName = new System.Windows.Forms.Label();
            this.m_groupBoxSetType = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_buttonAccessorySet = new Priteza.Framework.Skin.Controls.RadioButtonEx();
            this.m_buttonArmatureSet = new Priteza.Framework.Skin.Controls.RadioButtonEx();
            this.m_buttonSanitarySet = new Priteza.Framework.Skin.Controls.RadioButtonEx();
            this.m_panel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_groupBoxSetType.SuspendLayout();
            this.m_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_textBoxSetName
            // 
            this.m_textBoxSetName.Location = new System.Drawing.Point(12, 43);
            this.m_textBoxSetName.Name = "m_textBoxSetName";
            this.m_textBoxSetName.Size = new System.Drawing.Size(292, 20);
            this.m_textBoxSetName.TabIndex = 0;
            // 
            // m_labelSetName
            // 
            this.m_labelSetName.BackColor = System.Drawing.Color.Transparent;
            this.m_labelSetName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelSetName.Location = new System.Drawing.Point(13, 11);
            this.m_labelSetName.Name = "m_labelSetName";
            this.m_labelSetName.Size = new System.Drawing.Size(146, 29);
            this.m_labelSetName.TabIndex = 1;
            this.m_labelSetName.Text = "Name";
            this.m_labelSetName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_groupBoxSetType
            // 
            this.m_groupBoxSetType.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.m_groupBoxSetType.BoldHeader = true;
            this.m_groupBoxSetType.BottomBorderImage = null;
            this.m_groupBoxSetType.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxSetType.Checked = false;
            this.m_groupBoxSetType.Controls.Add(this.m_buttonAccessorySet);
            this.m_groupBoxSetType.Controls.Add(this.m_buttonArmatureSet);
            this.m_groupBoxSetType.Controls.Add(this.m_buttonSanitarySet);
            this.m_groupBoxSetType.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_groupBoxSetType.DrawLeftLine = false;
            this.m_groupBoxSetType.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxSetType.Name = "m_groupBoxSetType";
            this.m_groupBoxSetType.Size = new System.Drawing.Size(318, 106);
            this.m_groupBoxSetType.TabIndex = 0;
            this.m_groupBoxSetType.TabStop = false;
            this.m_groupBoxSetType.Text = "Type";
            this.m_groupBoxSetType.TextLocationX = 16;
            this.m_groupBoxSetType.TextLocationY = 10;
            this.m_groupBoxSetType.TopBorderImage = null;
            this.m_groupBoxSetType.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_groupBoxSetType.VisibleCheckbox = false;
            // 
            // m_buttonAccessorySet
            // 
            this.m_buttonAccessorySet.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAccessorySet.Description = "Sanitary";
            this.m_buttonAccessorySet.Icon = null;
            this.m_buttonAccessorySet.IconAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_buttonAccessorySet.Location = new System.Drawing.Point(91, 87);
            this.m_buttonAccessorySet.Name = "m_buttonAccessorySet";
            this.m_buttonAccessorySet.Size = new System.Drawing.Size(171, 17);
            this.m_buttonAccessorySet.TabIndex = 2;
            this.m_buttonAccessorySet.Text = "Accessory";
            this.m_buttonAccessorySet.UseVisualStyleBackColor = false;
            // 
            // m_buttonArmatureSet
            // 
            this.m_buttonArmatureSet.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonArmatureSet.Description = "Sanitary";
            this.m_buttonArmatureSet.Icon = null;
            this.m_buttonArmatureSet.IconAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_buttonArmatureSet.Location = new System.Drawing.Point(91, 64);
            this.m_buttonArmatureSet.Name = "m_buttonArmatureSet";
            this.m_buttonArmatureSet.Size = new System.Drawing.Size(171, 17);
            this.m_buttonArmatureSet.TabIndex = 1;
            this.m_buttonArmatureSet.Text = "Armature";
            this.m_buttonArmatureSet.UseVisualStyleBackColor = false;
            // 
            // m_buttonSanitarySet
            // 
            this.m_buttonSanitarySet.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSanitarySet.Checked = true;
            this.m_buttonSanitarySet.Description = "Sanitary";
            this.m_buttonSanitarySet.Icon = null;
            this.m_buttonSanitarySet.IconAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_buttonSanitarySet.Location = new System.Drawing.Point(91, 41);
            this.m_buttonSanitarySet.Name = "m_buttonSanitarySet";
            this.m_buttonSanitarySet.Size = new System.Drawing.Size(171, 17);
            this.m_buttonSanitarySet.TabIndex = 0;
            this.m_buttonSanitarySet.TabStop = true;
            this.m_buttonSanitarySet.Text = "Sanitary";
            this.m_buttonSanitarySet.UseVisualStyleBackColor = false;
            // 
            // m_panel
            // 
            this.m_panel.Advanced3DBorder = false;
            this.m_panel.BackColorGradient = System.Drawing.Color.White;
            this.m_panel.BottomBorder = false;
            this.m_panel.Controls.Add(this.m_labelSetName);
            this.m_panel.Controls.Add(this.m_textBoxSetName);
            this.m_panel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panel.IgnoreSkin = false;
            this.m_panel.IsCurrent = false;
            this.m_panel.Location = new System.Drawing.Point(0, 131);
            this.m_panel.Name = "m_panel";
            this.m_panel.NeedPaintDeepness = false;
            this.m_panel.Size = new System.Drawing.Size(318, 82);
            this.m_panel.TabIndex = 6;
            this.m_panel.TopBorder = false;
            this.m_panel.UseGradient = false;
            // 
            // CreateNewSetDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 272);
            this.Controls.Add(this.m_panel);
            this.Controls.Add(this.m_groupBoxSetType);
            this.Name = "CreateNewSetDialog";
            this.ShowIcon = false;
            this.Text = "Create New Set";
            this.Controls.SetChildIndex(this.m_groupBoxSetType, 0);
            this.Controls.SetChildIndex(this.m_panel, 0);
            this.m_groupBoxSetType.ResumeLayout(false);
            this.m_panel.ResumeLayout(false);
            this.m_panel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox m_textBoxSetName;
        private System.Windows.Forms.Label m_labelSetName;
        private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxSetType;
        private Priteza.Framework.Skin.Controls.RadioButtonEx m_buttonArmatureSet;
        private Priteza.Framework.Skin.Controls.RadioButtonEx m_buttonSanitarySet;
        private Priteza.Framework.Skin.Controls.RadioButtonEx m_buttonAccessorySet;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panel;
    }
}
