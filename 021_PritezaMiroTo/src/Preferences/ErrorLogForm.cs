/*
 * Shows the application's error log in a skinned dialog. Each time the form becomes visible, it
 * reloads the log file's text into the rich text box and puts the file's last write time in the
 * title. Skin icons are applied in InitForm and again whenever the skin manager raises its
 * theme-changed event. A button hands the log file to the shell, which opens it with its
 * associated program. Read and open failures are swallowed, leaving an empty box or doing nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


namespace Priteza.MiroTo.Preferences
{
	public class ErrorLogForm : Framework.UI.PritezaDialog
	{
        private Framework.Skin.Controls.AdvancedPanel m_actionsPanel;
		private System.ComponentModel.IContainer components;
        private RichTextBox richTextBox1;
        private Framework.Skin.Controls.AdvancedButton m_cancelButton;
        private Framework.Skin.Controls.AdvancedButton m_applyButton;
        private Framework.Skin.Controls.AdvancedButton m_openLogFileButton;

        public ErrorLogForm()
		{			
			InitializeComponent();
		}

        protected override void InitForm()
        {
            base.InitForm();
            OnSkinThemChanged();
            // Icons are applied before subscribing, so the form starts with the current theme's
            // icons even if no theme change ever fires.
            Framework.Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinManagerSkinThemeChanged);
        }

        private void OnSkinManagerSkinThemeChanged(object sender, System.EventArgs e)
        {
            OnSkinThemChanged();
        }

        /// <summary>
        /// InitForm and the theme event handler both call this, so the form icon and both button
        /// icons are set the same way every time.
        /// </summary>
        private void OnSkinThemChanged()
        {
            this.Icon = Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
            m_applyButton.Icon = Framework.Get.SkinManager.GetOkIcon();
            m_cancelButton.Icon = Framework.Get.SkinManager.GetCancelIcon();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // The log is reloaded on each show rather than once at construction, so reopening the
            // dialog shows the file's contents as they are at that moment.
            if (this.Visible)
            {
                // With these empty defaults, a missing file yields an empty box and a title of
                // "Error Log " with a trailing space.
                string errorLog = "";
                string date = "";
                // Any exception is swallowed, and whatever was assigned before it stays. If the
                // text was read but the date lookup fails, the dialog shows the text with no date.
                try
                {
                    if (File.Exists(Framework.Get.PritezaSettings.ErrorsLogFilename))
                    {
                        errorLog = File.ReadAllText(Framework.Get.PritezaSettings.ErrorsLogFilename);
                        date = File.GetLastWriteTime(Framework.Get.PritezaSettings.ErrorsLogFilename).ToString();
                    }
                }
                catch
                {
                }

                richTextBox1.Text = errorLog;
                this.Text = "Error Log " + date;
            }
        }

        private void m_openLogFileButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (File.Exists(Framework.Get.PritezaSettings.ErrorsLogFilename))
                {
                    // Passing a file path to Process.Start opens it with the program the shell
                    // associates with its extension.
                    System.Diagnostics.Process.Start(Framework.Get.PritezaSettings.ErrorsLogFilename);
                }
            }
            catch
            {
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.m_actionsPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_cancelButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_applyButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_openLogFileButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_actionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(737, 428);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // m_actionsPanel
            // 
            this.m_actionsPanel.Advanced3DBorder = false;
            this.m_actionsPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_actionsPanel.BottomBorder = false;
            this.m_actionsPanel.Controls.Add(this.m_openLogFileButton);
            this.m_actionsPanel.Controls.Add(this.m_cancelButton);
            this.m_actionsPanel.Controls.Add(this.m_applyButton);
            this.m_actionsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_actionsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_actionsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_actionsPanel.IgnoreSkin = false;
            this.m_actionsPanel.IsCurrent = false;
            this.m_actionsPanel.Location = new System.Drawing.Point(0, 428);
            this.m_actionsPanel.Margin = new System.Windows.Forms.Padding(4);
            this.m_actionsPanel.Name = "m_actionsPanel";
            this.m_actionsPanel.NeedPaintDeepness = false;
            this.m_actionsPanel.Size = new System.Drawing.Size(737, 103);
            this.m_actionsPanel.TabIndex = 2;
            this.m_actionsPanel.TopBorder = false;
            this.m_actionsPanel.UseGradient = false;
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.ActiveTextColor = false;
            this.m_cancelButton.AdvancedMode = false;
            this.m_cancelButton.AutoCheck = false;
            this.m_cancelButton.AutoScaleIcon = false;
            this.m_cancelButton.BackColor = System.Drawing.Color.Transparent;
            this.m_cancelButton.BackColorGradient = System.Drawing.Color.White;
            this.m_cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_cancelButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Bright;
            this.m_cancelButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Bright;
            this.m_cancelButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_cancelButton.Checked = false;
            this.m_cancelButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_cancelButton.Description = "";
            this.m_cancelButton.DisabledIcon = null;
            this.m_cancelButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_cancelButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_cancelButton.Icon = null;
            this.m_cancelButton.IconMouseDown = null;
            this.m_cancelButton.IconMouseOver = null;
            this.m_cancelButton.Id = null;
            this.m_cancelButton.IgnoreSkin = false;
            this.m_cancelButton.Location = new System.Drawing.Point(539, 0);
            this.m_cancelButton.Margin = new System.Windows.Forms.Padding(4);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.OneLine = false;
            this.m_cancelButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_cancelButton.ShowDialogIndicator = false;
            this.m_cancelButton.ShowMenuIndicator = false;
            this.m_cancelButton.ShowSettingsIndicator = false;
            this.m_cancelButton.Size = new System.Drawing.Size(99, 103);
            this.m_cancelButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ImageAndText;
            this.m_cancelButton.TabIndex = 1;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_cancelButton.TextAntiAlias = false;
            this.m_cancelButton.TextOffset = 0;
            this.m_cancelButton.UseOverline = false;
            this.m_cancelButton.UseRightLine = false;
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_applyButton
            // 
            this.m_applyButton.ActiveTextColor = false;
            this.m_applyButton.AdvancedMode = false;
            this.m_applyButton.AutoCheck = false;
            this.m_applyButton.AutoScaleIcon = false;
            this.m_applyButton.BackColor = System.Drawing.Color.Transparent;
            this.m_applyButton.BackColorGradient = System.Drawing.Color.White;
            this.m_applyButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_applyButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Bright;
            this.m_applyButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Bright;
            this.m_applyButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_applyButton.Checked = false;
            this.m_applyButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_applyButton.Description = "";
            this.m_applyButton.DisabledIcon = null;
            this.m_applyButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_applyButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_applyButton.Icon = null;
            this.m_applyButton.IconMouseDown = null;
            this.m_applyButton.IconMouseOver = null;
            this.m_applyButton.Id = null;
            this.m_applyButton.IgnoreSkin = false;
            this.m_applyButton.Location = new System.Drawing.Point(638, 0);
            this.m_applyButton.Margin = new System.Windows.Forms.Padding(4);
            this.m_applyButton.Name = "m_applyButton";
            this.m_applyButton.OneLine = false;
            this.m_applyButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_applyButton.ShowDialogIndicator = false;
            this.m_applyButton.ShowMenuIndicator = false;
            this.m_applyButton.ShowSettingsIndicator = false;
            this.m_applyButton.Size = new System.Drawing.Size(99, 103);
            this.m_applyButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ImageAndText;
            this.m_applyButton.TabIndex = 0;
            this.m_applyButton.Text = "OK";
            this.m_applyButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_applyButton.TextAntiAlias = false;
            this.m_applyButton.TextOffset = 0;
            this.m_applyButton.UseOverline = false;
            this.m_applyButton.UseRightLine = false;
            this.m_applyButton.UseVisualStyleBackColor = true;
            // 
            // m_openLogFileButton
            // 
            this.m_openLogFileButton.ActiveTextColor = false;
            this.m_openLogFileButton.AdvancedMode = false;
            this.m_openLogFileButton.AutoCheck = false;
            this.m_openLogFileButton.AutoScaleIcon = false;
            this.m_openLogFileButton.BackColor = System.Drawing.Color.Transparent;
            this.m_openLogFileButton.BackColorGradient = System.Drawing.Color.White;
            this.m_openLogFileButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_openLogFileButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Bright;
            this.m_openLogFileButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Bright;
            this.m_openLogFileButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_openLogFileButton.Checked = false;
            this.m_openLogFileButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_openLogFileButton.Description = "";
            this.m_openLogFileButton.DisabledIcon = null;
            this.m_openLogFileButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_openLogFileButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_openLogFileButton.Icon = null;
            this.m_openLogFileButton.IconMouseDown = null;
            this.m_openLogFileButton.IconMouseOver = null;
            this.m_openLogFileButton.Id = null;
            this.m_openLogFileButton.IgnoreSkin = false;
            this.m_openLogFileButton.Location = new System.Drawing.Point(0, 0);
            this.m_openLogFileButton.Margin = new System.Windows.Forms.Padding(4);
            this.m_openLogFileButton.Name = "m_openLogFileButton";
            this.m_openLogFileButton.OneLine = false;
            this.m_openLogFileButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_openLogFileButton.ShowDialogIndicator = false;
            this.m_openLogFileButton.ShowMenuIndicator = false;
            this.m_openLogFileButton.ShowSettingsIndicator = false;
            this.m_openLogFileButton.Size = new System.Drawing.Size(124, 103);
            this.m_openLogFileButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ImageAndText;
            this.m_openLogFileButton.TabIndex = 2;
            this.m_openLogFileButton.Text = "Open log file";
            this.m_openLogFileButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_openLogFileButton.TextAntiAlias = false;
            this.m_openLogFileButton.TextOffset = 0;
            this.m_openLogFileButton.UseOverline = false;
            this.m_openLogFileButton.UseRightLine = false;
            this.m_openLogFileButton.UseVisualStyleBackColor = true;
            this.m_openLogFileButton.Click += new System.EventHandler(this.m_openLogFileButton_Click);
            // 
            // ErrorLogDialog
            // 
            this.AcceptButton = this.m_applyButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(737, 531);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.m_actionsPanel);
            this.Name = "ErrorLogDialog";
            this.Text = "Error Log";
            this.m_actionsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
