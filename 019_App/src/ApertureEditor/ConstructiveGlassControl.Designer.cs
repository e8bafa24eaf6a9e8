namespace ApertureEditor
{
    partial class ConstructiveGlassControl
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

        private void InitializeComponent()
        {
            this.m_checkBoxEnabled = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_labelTransparency = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_numericTransparency = new Priteza.Framework.Skin.Controls.NumericUpDownTransparency();
            this.m_labelMaterial = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_pictureBoxMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).BeginInit();
            this.SuspendLayout();
            // 
            // m_checkBoxEnabled
            // 
            this.m_checkBoxEnabled.Location = new System.Drawing.Point(15, 16);
            this.m_checkBoxEnabled.Name = "m_checkBoxEnabled";
            this.m_checkBoxEnabled.Size = new System.Drawing.Size(165, 42);
            this.m_checkBoxEnabled.TabIndex = 0;
            this.m_checkBoxEnabled.Text = "Enable";
            this.m_checkBoxEnabled.UseVisualStyleBackColor = true;
            // 
            // m_labelTransparency
            // 
            this.m_labelTransparency.Location = new System.Drawing.Point(20, 59);
            this.m_labelTransparency.Name = "m_labelTransparency";
            this.m_labelTransparency.Size = new System.Drawing.Size(140, 27);
            this.m_labelTransparency.TabIndex = 24;
            this.m_labelTransparency.Text = "Transparency";
            this.m_labelTransparency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_numericTransparency
            // 
            this.m_numericTransparency.BackColor = System.Drawing.Color.White;
            this.m_numericTransparency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_numericTransparency.DecimalPlaces = 2;
            this.m_numericTransparency.Empty = false;
            this.m_numericTransparency.Increment = 10M;
            this.m_numericTransparency.IncrementImperial = 1M;
            this.m_numericTransparency.ListIncrement = new decimal[] {
                1M,
                2M,
                5M,
                10M,
                15M,
                20M,
                50M};
            this.m_numericTransparency.ListIncrementForImperialSystem = new string[] {
                "1/16\"",
                "1/4\"",
                "3/8\"",
                "1/2\"",
                "1\"",
                "5\"",
                "25\"",
                "50\""};
            this.m_numericTransparency.Location = new System.Drawing.Point(166, 64);
            this.m_numericTransparency.Maximum = 100M;
            this.m_numericTransparency.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
            this.m_numericTransparency.Minimum = 0M;
            this.m_numericTransparency.MinimumSize = new System.Drawing.Size(0, 20);
            this.m_numericTransparency.Name = "m_numericTransparency";
            this.m_numericTransparency.QuickMode = false;
            this.m_numericTransparency.ReadOnly = false;
            this.m_numericTransparency.Size = new System.Drawing.Size(136, 20);
            this.m_numericTransparency.SizeButtons = new System.Drawing.Size(20, 18);
            this.m_numericTransparency.TabIndex = 25;
            this.m_numericTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_numericTransparency.UnitID = Priteza.Framework.Unit.UnitID.None;
            this.m_numericTransparency.UseUnitsFromSettings = false;
            this.m_numericTransparency.Value = 0M;
            this.m_numericTransparency.VisibleButtons = true;
            this.m_numericTransparency.VisibleIncrementButton = false;
            this.m_numericTransparency.VisibleUnit = false;
            // 
            // m_labelMaterial
            // 
            this.m_labelMaterial.Location = new System.Drawing.Point(23, 101);
            this.m_labelMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelMaterial.Name = "m_labelMaterial";
            this.m_labelMaterial.Size = new System.Drawing.Size(137, 100);
            this.m_labelMaterial.TabIndex = 32;
            this.m_labelMaterial.Text = "Material";
            this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_pictureBoxMaterial
            // 
            this.m_pictureBoxMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_pictureBoxMaterial.Location = new System.Drawing.Point(166, 101);
            this.m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
            this.m_pictureBoxMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxMaterial.Size = new System.Drawing.Size(100, 100);
            this.m_pictureBoxMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Shaded;
            this.m_pictureBoxMaterial.TabIndex = 33;
            this.m_pictureBoxMaterial.TabStop = false;
            // 
            // ConstructiveGlassControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_labelMaterial);
            this.Controls.Add(this.m_pictureBoxMaterial);
            this.Controls.Add(this.m_labelTransparency);
            this.Controls.Add(this.m_numericTransparency);
            this.Controls.Add(this.m_checkBoxEnabled);
            this.Name = "ConstructiveGlassControl";
            this.Size = new System.Drawing.Size(400, 619);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox m_checkBoxEnabled;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTransparency;
        private Priteza.Framework.Skin.Controls.NumericUpDownTransparency m_numericTransparency;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxMaterial;
    }
}
