namespace Priteza.MiroTo.OnlineServices
{
    partial class Priteza360WebBrowser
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_webBrowser = new Priteza.Framework.Util.Web.WebBrowser.WebBrowserWithProxy();
            this.m_panelTopToolbar = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_buttonRefresh = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonForward = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonBack = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonHome = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelTopToolbar.SuspendLayout();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_webBrowser
            // 
            this.m_webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_webBrowser.Location = new System.Drawing.Point(0, 28);
            this.m_webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_webBrowser.Name = "m_webBrowser";
            this.m_webBrowser.ScriptErrorsSuppressed = true;
            this.m_webBrowser.Size = new System.Drawing.Size(980, 592);
            this.m_webBrowser.TabIndex = 1;
            this.m_webBrowser.Url = new System.Uri("", System.UriKind.Relative);
            this.m_webBrowser.ProgressChanged += new System.Windows.Forms.WebBrowserProgressChangedEventHandler(this.m_webBrowser_ProgressChanged);
            this.m_webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.m_webBrowser_DocumentCompleted);
            // 
            // m_panelTopToolbar
            // 
            this.m_panelTopToolbar.Advanced3DBorder = false;
            this.m_panelTopToolbar.BackColorGradient = System.Drawing.Color.White;
            this.m_panelTopToolbar.Controls.Add(this.m_progressBar);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonRefresh);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonForward);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonBack);
            this.m_panelTopToolbar.Controls.Add(this.m_buttonHome);
            this.m_panelTopToolbar.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panelTopToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopToolbar.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelTopToolbar.IsCurrent = false;
            this.m_panelTopToolbar.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopToolbar.Name = "m_panelTopToolbar";
            this.m_panelTopToolbar.NeedPaintDeepness = false;
            this.m_panelTopToolbar.Size = new System.Drawing.Size(980, 28);
            this.m_panelTopToolbar.TabIndex = 0;
            this.m_panelTopToolbar.UseGradient = false;
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBar.Location = new System.Drawing.Point(791, 3);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(186, 21);
            this.m_progressBar.TabIndex = 4;
            this.m_progressBar.Visible = false;
            // 
            // m_buttonRefresh
            // 
            this.m_buttonRefresh.AdvancedMode = false;
            this.m_buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonRefresh.AutoCheck = false;
            this.m_buttonRefresh.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRefresh.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRefresh.BorderStyleLeft = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonRefresh.BorderStyleRight = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonRefresh.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRefresh.Checked = false;
            this.m_buttonRefresh.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRefresh.Description = "Refresh";
            this.m_buttonRefresh.DisabledIcon = null;
            this.m_buttonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonRefresh.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRefresh.Icon = null;
            this.m_buttonRefresh.IconMouseDown = null;
            this.m_buttonRefresh.IconMouseOver = null;
            this.m_buttonRefresh.Location = new System.Drawing.Point(108, 0);
            this.m_buttonRefresh.Name = "m_buttonRefresh";
            this.m_buttonRefresh.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRefresh.ShowDialogIndicator = false;
            this.m_buttonRefresh.ShowSettingsIndicator = false;
            this.m_buttonRefresh.Size = new System.Drawing.Size(32, 28);
            this.m_buttonRefresh.Style = default(Priteza.Framework.Skin.Controls.ButtonStyles);
            this.m_buttonRefresh.TabIndex = 3;
            this.m_buttonRefresh.TextOffset = 0;
            this.m_buttonRefresh.UseVisualStyleBackColor = false;
            this.m_buttonRefresh.Click += new System.EventHandler(this.m_buttonRefresh_Click);
            // 
            // m_buttonForward
            // 
            this.m_buttonForward.AdvancedMode = false;
            this.m_buttonForward.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonForward.AutoCheck = false;
            this.m_buttonForward.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonForward.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonForward.BorderStyleLeft = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonForward.BorderStyleRight = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonForward.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonForward.Checked = false;
            this.m_buttonForward.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonForward.Description = "Forward";
            this.m_buttonForward.DisabledIcon = null;
            this.m_buttonForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonForward.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonForward.Icon = null;
            this.m_buttonForward.IconMouseDown = null;
            this.m_buttonForward.IconMouseOver = null;
            this.m_buttonForward.Location = new System.Drawing.Point(76, 0);
            this.m_buttonForward.Name = "m_buttonForward";
            this.m_buttonForward.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonForward.ShowDialogIndicator = false;
            this.m_buttonForward.ShowSettingsIndicator = false;
            this.m_buttonForward.Size = new System.Drawing.Size(32, 28);
            this.m_buttonForward.Style = default(Priteza.Framework.Skin.Controls.ButtonStyles);
            this.m_buttonForward.TabIndex = 2;
            this.m_buttonForward.TextOffset = 0;
            this.m_buttonForward.UseVisualStyleBackColor = false;
            this.m_buttonForward.Click += new System.EventHandler(this.m_buttonForward_Click);
            // 
            // m_buttonBack
            // 
            this.m_buttonBack.AdvancedMode = false;
            this.m_buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonBack.AutoCheck = false;
            this.m_buttonBack.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonBack.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonBack.BorderStyleLeft = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonBack.BorderStyleRight = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonBack.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonBack.Checked = false;
            this.m_buttonBack.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonBack.Description = "Back";
            this.m_buttonBack.DisabledIcon = null;
            this.m_buttonBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonBack.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonBack.Icon = null;
            this.m_buttonBack.IconMouseDown = null;
            this.m_buttonBack.IconMouseOver = null;
            this.m_buttonBack.Location = new System.Drawing.Point(44, 0);
            this.m_buttonBack.Name = "m_buttonBack";
            this.m_buttonBack.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonBack.ShowDialogIndicator = false;
            this.m_buttonBack.ShowSettingsIndicator = false;
            this.m_buttonBack.Size = new System.Drawing.Size(32, 28);
            this.m_buttonBack.Style = default(Priteza.Framework.Skin.Controls.ButtonStyles);
            this.m_buttonBack.TabIndex = 1;
            this.m_buttonBack.TextOffset = 0;
            this.m_buttonBack.UseVisualStyleBackColor = false;
            this.m_buttonBack.Click += new System.EventHandler(this.m_buttonBack_Click);
            // 
            // m_buttonHome
            // 
            this.m_buttonHome.AdvancedMode = false;
            this.m_buttonHome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonHome.AutoCheck = false;
            this.m_buttonHome.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonHome.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonHome.BorderStyleLeft = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonHome.BorderStyleRight = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonHome.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonHome.Checked = false;
            this.m_buttonHome.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonHome.Description = "Home";
            this.m_buttonHome.DisabledIcon = null;
            this.m_buttonHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_buttonHome.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonHome.Icon = null;
            this.m_buttonHome.IconMouseDown = null;
            this.m_buttonHome.IconMouseOver = null;
            this.m_buttonHome.Location = new System.Drawing.Point(12, 0);
            this.m_buttonHome.Name = "m_buttonHome";
            this.m_buttonHome.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonHome.ShowDialogIndicator = false;
            this.m_buttonHome.ShowSettingsIndicator = false;
            this.m_buttonHome.Size = new System.Drawing.Size(32, 28);
            this.m_buttonHome.Style = default(Priteza.Framework.Skin.Controls.ButtonStyles);
            this.m_buttonHome.TabIndex = 0;
            this.m_buttonHome.TextOffset = 0;
            this.m_buttonHome.UseVisualStyleBackColor = false;
            this.m_buttonHome.Click += new System.EventHandler(this.AddServicesCenter_OnExecute);
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 620);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(980, 70);
            this.m_panelBottom.TabIndex = 2;
            this.m_panelBottom.Visible = false;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonCancel.BorderStyleRight = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Location = new System.Drawing.Point(813, 6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 60);
            this.m_buttonCancel.Style = default(Priteza.Framework.Skin.Controls.ButtonStyles);
            this.m_buttonCancel.TabIndex = 0;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BorderStyleLeft = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonOk.BorderStyleRight = default(Priteza.Framework.Skin.Controls.BorderStyles);
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Location = new System.Drawing.Point(893, 6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(74, 60);
            this.m_buttonOk.Style = default(Priteza.Framework.Skin.Controls.ButtonStyles);
            this.m_buttonOk.TabIndex = 1;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.OpenObjectButtonToolStripButton_Click);
            // 
            // Priteza360WebBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_webBrowser);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_panelTopToolbar);
            this.Name = "Priteza360WebBrowser";
            this.Size = new System.Drawing.Size(980, 690);
            this.m_panelTopToolbar.ResumeLayout(false);
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Priteza.Framework.Util.Web.WebBrowser.WebBrowserWithProxy m_webBrowser;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelTopToolbar;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRefresh;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonForward;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonBack;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonHome;
        private System.Windows.Forms.ProgressBar m_progressBar;
        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
    }
}
