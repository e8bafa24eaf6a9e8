namespace Priteza.MiroTo
{
    partial class SimpleChromiumBrowserForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelTopToolbar;
        private System.Windows.Forms.ProgressBar m_progressBar;

        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRefresh;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonForward;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonBack;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonHome;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDefaultBrowser;

        private Priteza.Framework.Skin.Controls.AdvancedPanel m_webBrowserPanel;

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
            this.m_panelTopToolbar = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_buttonRefresh = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonForward = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonBack = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonHome = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDefaultBrowser = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_webBrowserPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_panelTopToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTopToolbar
            // 
            this.m_panelTopToolbar.Advanced3DBorder = false;
            this.m_panelTopToolbar.BackColorGradient = System.Drawing.Color.White;
            this.m_panelTopToolbar.BottomBorder = false;
            this.m_panelTopToolbar.Controls.Add(this.m_progressBar);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonRefresh);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonForward);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonBack);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonHome);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonDefaultBrowser);
            this.m_panelTopToolbar.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelTopToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopToolbar.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelTopToolbar.IgnoreSkin = false;
            this.m_panelTopToolbar.IsCurrent = false;
            this.m_panelTopToolbar.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopToolbar.Name = "m_panelTopToolbar";
            this.m_panelTopToolbar.NeedPaintDeepness = false;
            this.m_panelTopToolbar.Size = new System.Drawing.Size(800, 28);
            this.m_panelTopToolbar.TabIndex = 1;
            this.m_panelTopToolbar.TopBorder = false;
            this.m_panelTopToolbar.UseGradient = false;
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBar.Location = new System.Drawing.Point(611, 3);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(186, 21);
            this.m_progressBar.TabIndex = 4;
            this.m_progressBar.Visible = false;
            // 
            // m_buttonRefresh
            // 
            this.m_buttonRefresh.ActiveTextColor = false;
            this.m_buttonRefresh.AdvancedMode = false;
            this.m_buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonRefresh.AutoCheck = false;
            this.m_buttonRefresh.AutoScaleIcon = false;
            this.m_buttonRefresh.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRefresh.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonRefresh.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRefresh.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRefresh.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRefresh.Checked = false;
            this.m_buttonRefresh.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRefresh.Description = "Refresh";
            this.m_buttonRefresh.DisabledIcon = null;
            this.m_buttonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonRefresh.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonRefresh.Icon = null;
            this.m_buttonRefresh.IconMouseDown = null;
            this.m_buttonRefresh.IconMouseOver = null;
            this.m_buttonRefresh.Id = null;
            this.m_buttonRefresh.IgnoreSkin = false;
            this.m_buttonRefresh.Location = new System.Drawing.Point(108, 0);
            this.m_buttonRefresh.Name = "m_buttonRefresh";
            this.m_buttonRefresh.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRefresh.ShowDialogIndicator = false;
            this.m_buttonRefresh.ShowSettingsIndicator = false;
            this.m_buttonRefresh.Size = new System.Drawing.Size(32, 28);
            this.m_buttonRefresh.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Slate;
            this.m_buttonRefresh.TabIndex = 3;
            this.m_buttonRefresh.TextAntiAlias = false;
            this.m_buttonRefresh.TextOffset = 0;
            this.m_buttonRefresh.UseOverline = false;
            this.m_buttonRefresh.UseRightLine = false;
            this.m_buttonRefresh.UseVisualStyleBackColor = false;
            this.m_buttonRefresh.Click += new System.EventHandler(this.m_buttonRefresh_Click);
            // 
            // m_buttonForward
            // 
            this.m_buttonForward.ActiveTextColor = false;
            this.m_buttonForward.AdvancedMode = false;
            this.m_buttonForward.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonForward.AutoCheck = false;
            this.m_buttonForward.AutoScaleIcon = false;
            this.m_buttonForward.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonForward.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonForward.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonForward.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonForward.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonForward.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonForward.Checked = false;
            this.m_buttonForward.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonForward.Description = "Forward";
            this.m_buttonForward.DisabledIcon = null;
            this.m_buttonForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonForward.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonForward.Icon = null;
            this.m_buttonForward.IconMouseDown = null;
            this.m_buttonForward.IconMouseOver = null;
            this.m_buttonForward.Id = null;
            this.m_buttonForward.IgnoreSkin = false;
            this.m_buttonForward.Location = new System.Drawing.Point(76, 0);
            this.m_buttonForward.Name = "m_buttonForward";
            this.m_buttonForward.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonForward.ShowDialogIndicator = false;
            this.m_buttonForward.ShowSettingsIndicator = false;
            this.m_buttonForward.Size = new System.Drawing.Size(32, 28);
            this.m_buttonForward.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Slate;
            this.m_buttonForward.TabIndex = 2;
            this.m_buttonForward.TextAntiAlias = false;
            this.m_buttonForward.TextOffset = 0;
            this.m_buttonForward.UseOverline = false;
            this.m_buttonForward.UseRightLine = false;
            this.m_buttonForward.UseVisualStyleBackColor = false;
            this.m_buttonForward.Click += new System.EventHandler(this.m_buttonForward_Click);
            // 
            // m_buttonBack
            // 
            this.m_buttonBack.ActiveTextColor = false;
            this.m_buttonBack.AdvancedMode = false;
            this.m_buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonBack.AutoCheck = false;
            this.m_buttonBack.AutoScaleIcon = false;
            this.m_buttonBack.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonBack.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonBack.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonBack.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonBack.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonBack.Checked = false;
            this.m_buttonBack.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonBack.Description = "Back";
            this.m_buttonBack.DisabledIcon = null;
            this.m_buttonBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonBack.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonBack.Icon = null;
            this.m_buttonBack.IconMouseDown = null;
            this.m_buttonBack.IconMouseOver = null;
            this.m_buttonBack.Id = null;
            this.m_buttonBack.IgnoreSkin = false;
            this.m_buttonBack.Location = new System.Drawing.Point(44, 0);
            this.m_buttonBack.Name = "m_buttonBack";
            this.m_buttonBack.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonBack.ShowDialogIndicator = false;
            this.m_buttonBack.ShowSettingsIndicator = false;
            this.m_buttonBack.Size = new System.Drawing.Size(32, 28);
            this.m_buttonBack.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Slate;
            this.m_buttonBack.TabIndex = 1;
            this.m_buttonBack.TextAntiAlias = false;
            this.m_buttonBack.TextOffset = 0;
            this.m_buttonBack.UseOverline = false;
            this.m_buttonBack.UseRightLine = false;
            this.m_buttonBack.UseVisualStyleBackColor = false;
            this.m_buttonBack.Click += new System.EventHandler(this.m_buttonBack_Click);
            // 
            // m_buttonHome
            // 
            this.m_buttonHome.ActiveTextColor = false;
            this.m_buttonHome.AdvancedMode = false;
            this.m_buttonHome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonHome.AutoCheck = false;
            this.m_buttonHome.AutoScaleIcon = false;
            this.m_buttonHome.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonHome.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonHome.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonHome.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonHome.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonHome.Checked = false;
            this.m_buttonHome.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonHome.Description = "Home";
            this.m_buttonHome.DisabledIcon = null;
            this.m_buttonHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonHome.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonHome.Icon = null;
            this.m_buttonHome.IconMouseDown = null;
            this.m_buttonHome.IconMouseOver = null;
            this.m_buttonHome.Id = null;
            this.m_buttonHome.IgnoreSkin = false;
            this.m_buttonHome.Location = new System.Drawing.Point(12, 0);
            this.m_buttonHome.Name = "m_buttonHome";
            this.m_buttonHome.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonHome.ShowDialogIndicator = false;
            this.m_buttonHome.ShowSettingsIndicator = false;
            this.m_buttonHome.Size = new System.Drawing.Size(32, 28);
            this.m_buttonHome.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Slate;
            this.m_buttonHome.TabIndex = 0;
            this.m_buttonHome.TextAntiAlias = false;
            this.m_buttonHome.TextOffset = 0;
            this.m_buttonHome.UseOverline = false;
            this.m_buttonHome.UseRightLine = false;
            this.m_buttonHome.UseVisualStyleBackColor = false;
            this.m_buttonHome.Click += new System.EventHandler(this.m_buttonHome_Click);
            // 
            // m_buttonDefaultBrowser
            // 
            this.m_buttonDefaultBrowser.ActiveTextColor = false;
            this.m_buttonDefaultBrowser.AdvancedMode = false;
            this.m_buttonDefaultBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonDefaultBrowser.AutoCheck = false;
            this.m_buttonDefaultBrowser.AutoScaleIcon = false;
            this.m_buttonDefaultBrowser.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDefaultBrowser.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDefaultBrowser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDefaultBrowser.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDefaultBrowser.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDefaultBrowser.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDefaultBrowser.Checked = false;
            this.m_buttonDefaultBrowser.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDefaultBrowser.Description = "Open in default browser";
            this.m_buttonDefaultBrowser.DisabledIcon = null;
            this.m_buttonDefaultBrowser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonDefaultBrowser.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonDefaultBrowser.Icon = null;
            this.m_buttonDefaultBrowser.IconMouseDown = null;
            this.m_buttonDefaultBrowser.IconMouseOver = null;
            this.m_buttonDefaultBrowser.Id = null;
            this.m_buttonDefaultBrowser.IgnoreSkin = false;
            this.m_buttonDefaultBrowser.Location = new System.Drawing.Point(140, 0);
            this.m_buttonDefaultBrowser.Name = "m_buttonDefaultBrowser";
            this.m_buttonDefaultBrowser.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDefaultBrowser.ShowDialogIndicator = false;
            this.m_buttonDefaultBrowser.ShowSettingsIndicator = false;
            this.m_buttonDefaultBrowser.Size = new System.Drawing.Size(32, 28);
            this.m_buttonDefaultBrowser.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Slate;
            this.m_buttonDefaultBrowser.TabIndex = 0;
            this.m_buttonDefaultBrowser.TextAntiAlias = false;
            this.m_buttonDefaultBrowser.TextOffset = 0;
            this.m_buttonDefaultBrowser.UseOverline = false;
            this.m_buttonDefaultBrowser.UseRightLine = false;
            this.m_buttonDefaultBrowser.UseVisualStyleBackColor = false;
            this.m_buttonDefaultBrowser.Click += new System.EventHandler(this.m_buttonDefaultBrowser_Click);
            // 
            // m_webBrowserPanel
            // 
            this.m_webBrowserPanel.Advanced3DBorder = false;
            this.m_webBrowserPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_webBrowserPanel.BottomBorder = false;
            this.m_webBrowserPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_webBrowserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_webBrowserPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_webBrowserPanel.IgnoreSkin = false;
            this.m_webBrowserPanel.IsCurrent = false;
            this.m_webBrowserPanel.Location = new System.Drawing.Point(0, 28);
            this.m_webBrowserPanel.Name = "m_webBrowserPanel";
            this.m_webBrowserPanel.NeedPaintDeepness = false;
            this.m_webBrowserPanel.Size = new System.Drawing.Size(800, 422);
            this.m_webBrowserPanel.TabIndex = 2;
            this.m_webBrowserPanel.TopBorder = false;
            this.m_webBrowserPanel.UseGradient = false;
            // 
            // SimpleChromiumBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1104, 759);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(980, 600);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.Add(this.m_webBrowserPanel);
            this.Controls.Add(this.m_panelTopToolbar);
            this.Name = "SimpleChromiumBrowserForm";
            this.Text = "Web Browser";
            this.m_panelTopToolbar.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
