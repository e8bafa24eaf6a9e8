namespace Priteza.MiroTo
{
    partial class ProressBarForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ProgressBar m_progressBar;
        private System.Windows.Forms.Panel m_panel;
        private System.Windows.Forms.Label m_labelText;
        private Framework.Skin.Controls.AdvancedButton m_buttonClose;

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
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_panel = new System.Windows.Forms.Panel();
            this.m_labelText = new System.Windows.Forms.Label();
            this.m_buttonClose = new Framework.Skin.Controls.AdvancedButton();
            this.m_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.Location = new System.Drawing.Point(12, 32);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(389, 24);
            this.m_progressBar.TabIndex = 0;
            this.m_progressBar.UseWaitCursor = true;
            // 
            // m_panel
            // 
            this.m_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panel.Controls.Add(this.m_labelText);
            this.m_panel.Controls.Add(this.m_progressBar);
            this.m_panel.Controls.Add(this.m_buttonClose);
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel.Location = new System.Drawing.Point(0, 0);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(413, 68);
            this.m_panel.TabIndex = 1;
            this.m_panel.UseWaitCursor = true;
            // 
            // m_labelText
            // 
            this.m_labelText.Location = new System.Drawing.Point(13, 5);
            this.m_labelText.Name = "m_labelText";
            this.m_labelText.Size = new System.Drawing.Size(300, 24);
            this.m_labelText.TabIndex = 1;
            this.m_labelText.Text = "Text";
            this.m_labelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_labelText.UseWaitCursor = true;
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.AdvancedMode = true;
            this.m_buttonClose.AutoCheck = false;
            this.m_buttonClose.Checked = false;
            this.m_buttonClose.DisabledIcon = null;
            this.m_buttonClose.Icon = null;
            this.m_buttonClose.IconMouseDown = null;
            this.m_buttonClose.IconMouseOver = null;
            this.m_buttonClose.IgnoreSkin = false;
            this.m_buttonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonClose.Location = new System.Drawing.Point(383, 0);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonClose.ShowDialogIndicator = false;
            this.m_buttonClose.ShowSettingsIndicator = false;
            this.m_buttonClose.Size = new System.Drawing.Size(30, 25);
            this.m_buttonClose.Style = Framework.Skin.Controls.ButtonStyles.Slate;
            this.m_buttonClose.TabIndex = 12;
            this.m_buttonClose.TabStop = false;
            this.m_buttonClose.TextAntiAlias = false;
            this.m_buttonClose.TextOffset = 0;
            this.m_buttonClose.UseVisualStyleBackColor = false;
            this.m_buttonClose.Click += new System.EventHandler(this.m_buttonClose_Click);
            // 
            // ProressBarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 68);
            this.Controls.Add(this.m_panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ProressBarForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export";
            this.UseWaitCursor = true;
            this.m_panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
