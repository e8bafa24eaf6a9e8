namespace Priteza.MiroTo
{
    partial class ViMotionUpdateForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonUpdate;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_ButtonSkip;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label m_labelVersion;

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
                this.m_buttonUpdate = new Priteza.Framework.Skin.Controls.AdvancedButton();
                this.m_ButtonSkip = new Priteza.Framework.Skin.Controls.AdvancedButton();
                this.pictureBox1 = new System.Windows.Forms.PictureBox();
                this.label1 = new System.Windows.Forms.Label();
                this.label2 = new System.Windows.Forms.Label();
                this.m_labelVersion = new System.Windows.Forms.Label();
                ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
                this.SuspendLayout();
                // 
                // m_buttonUpdate
                // 
                this.m_buttonUpdate.ActiveTextColor = false;
                this.m_buttonUpdate.AdvancedMode = false;
                this.m_buttonUpdate.AutoCheck = false;
                this.m_buttonUpdate.AutoScaleIcon = false;
                this.m_buttonUpdate.BackColor = System.Drawing.Color.Transparent;
                this.m_buttonUpdate.BackColorGradient = System.Drawing.Color.White;
                this.m_buttonUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                this.m_buttonUpdate.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Line;
                this.m_buttonUpdate.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Line;
                this.m_buttonUpdate.BottomColorGradient = System.Drawing.Color.Empty;
                this.m_buttonUpdate.Checked = false;
                this.m_buttonUpdate.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
                this.m_buttonUpdate.Description = "3D View";
                this.m_buttonUpdate.DialogResult = System.Windows.Forms.DialogResult.Yes;
                this.m_buttonUpdate.DisabledIcon = null;
                this.m_buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
                this.m_buttonUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
                this.m_buttonUpdate.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
                this.m_buttonUpdate.Icon = null;
                this.m_buttonUpdate.IconID = null;
                this.m_buttonUpdate.IconMouseDown = null;
                this.m_buttonUpdate.IconMouseOver = null;
                this.m_buttonUpdate.Id = null;
                this.m_buttonUpdate.IgnoreSkin = false;
                this.m_buttonUpdate.Location = new System.Drawing.Point(36, 289);
                this.m_buttonUpdate.Margin = new System.Windows.Forms.Padding(6);
                this.m_buttonUpdate.Name = "m_buttonUpdate";
                this.m_buttonUpdate.OneLine = false;
                this.m_buttonUpdate.Orientation = System.Windows.Forms.Orientation.Horizontal;
                this.m_buttonUpdate.ShowDialogIndicator = false;
                this.m_buttonUpdate.ShowMenuIndicator = false;
                this.m_buttonUpdate.ShowSettingsIndicator = false;
                this.m_buttonUpdate.Size = new System.Drawing.Size(430, 92);
                this.m_buttonUpdate.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
                this.m_buttonUpdate.TabIndex = 2;
                this.m_buttonUpdate.TabStop = false;
                this.m_buttonUpdate.Text = "Download && Install Update";
                this.m_buttonUpdate.TextAntiAlias = false;
                this.m_buttonUpdate.TextLineAlignment = System.Drawing.StringAlignment.Center;
                this.m_buttonUpdate.TextOffset = 0;
                this.m_buttonUpdate.UseOverline = false;
                this.m_buttonUpdate.UseRightLine = false;
                this.m_buttonUpdate.UseVisualStyleBackColor = false;
                this.m_buttonUpdate.PriteZaControlUniqueID = null;
                // 
                // m_ButtonSkip
                // 
                this.m_ButtonSkip.ActiveTextColor = false;
                this.m_ButtonSkip.AdvancedMode = false;
                this.m_ButtonSkip.AutoCheck = false;
                this.m_ButtonSkip.AutoScaleIcon = false;
                this.m_ButtonSkip.BackColor = System.Drawing.Color.Transparent;
                this.m_ButtonSkip.BackColorGradient = System.Drawing.Color.White;
                this.m_ButtonSkip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                this.m_ButtonSkip.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Line;
                this.m_ButtonSkip.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Line;
                this.m_ButtonSkip.BottomColorGradient = System.Drawing.Color.Empty;
                this.m_ButtonSkip.Checked = false;
                this.m_ButtonSkip.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
                this.m_ButtonSkip.Description = "Skip";
                this.m_ButtonSkip.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.m_ButtonSkip.DisabledIcon = null;
                this.m_ButtonSkip.FlatStyle = System.Windows.Forms.FlatStyle.System;
                this.m_ButtonSkip.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
                this.m_ButtonSkip.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
                this.m_ButtonSkip.Icon = null;
                this.m_ButtonSkip.IconID = null;
                this.m_ButtonSkip.IconMouseDown = null;
                this.m_ButtonSkip.IconMouseOver = null;
                this.m_ButtonSkip.Id = null;
                this.m_ButtonSkip.IgnoreSkin = false;
                this.m_ButtonSkip.Location = new System.Drawing.Point(503, 289);
                this.m_ButtonSkip.Margin = new System.Windows.Forms.Padding(6);
                this.m_ButtonSkip.Name = "m_ButtonSkip";
                this.m_ButtonSkip.OneLine = false;
                this.m_ButtonSkip.Orientation = System.Windows.Forms.Orientation.Horizontal;
                this.m_ButtonSkip.ShowDialogIndicator = false;
                this.m_ButtonSkip.ShowMenuIndicator = false;
                this.m_ButtonSkip.ShowSettingsIndicator = false;
                this.m_ButtonSkip.Size = new System.Drawing.Size(410, 92);
                this.m_ButtonSkip.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
                this.m_ButtonSkip.TabIndex = 1;
                this.m_ButtonSkip.TabStop = false;
                this.m_ButtonSkip.Text = "Skip this version";
                this.m_ButtonSkip.TextAntiAlias = false;
                this.m_ButtonSkip.TextLineAlignment = System.Drawing.StringAlignment.Center;
                this.m_ButtonSkip.TextOffset = 0;
                this.m_ButtonSkip.UseOverline = false;
                this.m_ButtonSkip.UseRightLine = false;
                this.m_ButtonSkip.UseVisualStyleBackColor = false;
                this.m_ButtonSkip.PriteZaControlUniqueID = null;
                // 
                // pictureBox1
                // 
                this.pictureBox1.Image = global::Priteza.MiroTo.Properties.Resources.EdSplash;
                this.pictureBox1.Location = new System.Drawing.Point(36, 37);
                this.pictureBox1.Name = "pictureBox1";
                this.pictureBox1.Size = new System.Drawing.Size(296, 201);
                this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
                this.pictureBox1.TabIndex = 3;
                this.pictureBox1.TabStop = false;
                // 
                // label1
                // 
                this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 16.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.label1.Location = new System.Drawing.Point(338, 40);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(598, 99);
                this.label1.TabIndex = 4;
                this.label1.Text = "ViMotion Update Available";
                this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                // 
                // label2
                // 
                this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.label2.Location = new System.Drawing.Point(380, 186);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(493, 57);
                this.label2.TabIndex = 5;
                this.label2.Text = "New features and improvements await!";
                // 
                // m_labelVersion
                // 
                this.m_labelVersion.AutoSize = true;
                this.m_labelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.m_labelVersion.Location = new System.Drawing.Point(380, 142);
                this.m_labelVersion.Name = "m_labelVersion";
                this.m_labelVersion.Size = new System.Drawing.Size(121, 31);
                this.m_labelVersion.TabIndex = 6;
                this.m_labelVersion.Text = "Version: ";
                // 
                // ViMotionUpdateForm
                // 
                this.AcceptButton = this.m_buttonUpdate;
                this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.CancelButton = this.m_ButtonSkip;
                this.ClientSize = new System.Drawing.Size(948, 423);
                this.Controls.Add(this.m_labelVersion);
                this.Controls.Add(this.label2);
                this.Controls.Add(this.label1);
                this.Controls.Add(this.pictureBox1);
                this.Controls.Add(this.m_ButtonSkip);
                this.Controls.Add(this.m_buttonUpdate);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "ViMotionUpdateForm";
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "Update ViMotion ";
                ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();

        }

        #endregion
    }
}
