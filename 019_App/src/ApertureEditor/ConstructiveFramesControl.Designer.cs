namespace ApertureEditor
{
    partial class ConstructiveFramesControl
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
            this.m_labelInnerMaterial = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_pictureBoxInnerMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_pictureBoxOuterMaterial = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_labelOuterMaterial = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_pictureBoxAdditionalFrames = new Priteza.Framework.Skin.Controls.AdvancedPictureBox();
            this.m_labelAdditionalFrames = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxInnerMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxOuterMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxAdditionalFrames)).BeginInit();
            this.SuspendLayout();
            // 
            // m_labelInnerMaterial
            // 
            this.m_labelInnerMaterial.Location = new System.Drawing.Point(22, 34);
            this.m_labelInnerMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelInnerMaterial.Name = "m_labelInnerMaterial";
            this.m_labelInnerMaterial.Size = new System.Drawing.Size(149, 100);
            this.m_labelInnerMaterial.TabIndex = 30;
            this.m_labelInnerMaterial.Text = "Inner Material";
            this.m_labelInnerMaterial.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_pictureBoxInnerMaterial
            // 
            this.m_pictureBoxInnerMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxInnerMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_pictureBoxInnerMaterial.Location = new System.Drawing.Point(177, 34);
            this.m_pictureBoxInnerMaterial.Name = "m_pictureBoxInnerMaterial";
            this.m_pictureBoxInnerMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxInnerMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxInnerMaterial.Size = new System.Drawing.Size(100, 100);
            this.m_pictureBoxInnerMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxInnerMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Shaded;
            this.m_pictureBoxInnerMaterial.TabIndex = 31;
            this.m_pictureBoxInnerMaterial.TabStop = false;
            // 
            // m_pictureBoxOuterMaterial
            // 
            this.m_pictureBoxOuterMaterial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxOuterMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_pictureBoxOuterMaterial.Location = new System.Drawing.Point(177, 146);
            this.m_pictureBoxOuterMaterial.Name = "m_pictureBoxOuterMaterial";
            this.m_pictureBoxOuterMaterial.ShowDialogIndicator = false;
            this.m_pictureBoxOuterMaterial.ShowSettingsIndicator = false;
            this.m_pictureBoxOuterMaterial.Size = new System.Drawing.Size(100, 100);
            this.m_pictureBoxOuterMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxOuterMaterial.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Shaded;
            this.m_pictureBoxOuterMaterial.TabIndex = 31;
            this.m_pictureBoxOuterMaterial.TabStop = false;
            // 
            // m_labelOuterMaterial
            // 
            this.m_labelOuterMaterial.Location = new System.Drawing.Point(25, 146);
            this.m_labelOuterMaterial.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelOuterMaterial.Name = "m_labelOuterMaterial";
            this.m_labelOuterMaterial.Size = new System.Drawing.Size(146, 100);
            this.m_labelOuterMaterial.TabIndex = 30;
            this.m_labelOuterMaterial.Text = "Outer Material";
            this.m_labelOuterMaterial.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_pictureBoxAdditionalFrames
            // 
            this.m_pictureBoxAdditionalFrames.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxAdditionalFrames.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_pictureBoxAdditionalFrames.Location = new System.Drawing.Point(177, 257);
            this.m_pictureBoxAdditionalFrames.Name = "m_pictureBoxAdditionalFrames";
            this.m_pictureBoxAdditionalFrames.ShowDialogIndicator = false;
            this.m_pictureBoxAdditionalFrames.ShowSettingsIndicator = false;
            this.m_pictureBoxAdditionalFrames.Size = new System.Drawing.Size(100, 100);
            this.m_pictureBoxAdditionalFrames.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxAdditionalFrames.Style = Priteza.Framework.Skin.Controls.AdvancedPictureBoxStyle.Shaded;
            this.m_pictureBoxAdditionalFrames.TabIndex = 31;
            this.m_pictureBoxAdditionalFrames.TabStop = false;
            // 
            // m_labelAdditionalFrames
            // 
            this.m_labelAdditionalFrames.Location = new System.Drawing.Point(25, 257);
            this.m_labelAdditionalFrames.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.m_labelAdditionalFrames.Name = "m_labelAdditionalFrames";
            this.m_labelAdditionalFrames.Size = new System.Drawing.Size(146, 100);
            this.m_labelAdditionalFrames.TabIndex = 30;
            this.m_labelAdditionalFrames.Text = "Additional Frames Material";
            this.m_labelAdditionalFrames.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ConstructiveFramesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_labelAdditionalFrames);
            this.Controls.Add(this.m_labelOuterMaterial);
            this.Controls.Add(this.m_labelInnerMaterial);
            this.Controls.Add(this.m_pictureBoxAdditionalFrames);
            this.Controls.Add(this.m_pictureBoxOuterMaterial);
            this.Controls.Add(this.m_pictureBoxInnerMaterial);
            this.Name = "ConstructiveFramesControl";
            this.Size = new System.Drawing.Size(400, 619);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxInnerMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxOuterMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxAdditionalFrames)).EndInit();
            this.ResumeLayout(false);
        }

        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelInnerMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxInnerMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxOuterMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelOuterMaterial;
        private Priteza.Framework.Skin.Controls.AdvancedPictureBox m_pictureBoxAdditionalFrames;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelAdditionalFrames;
    }
}
