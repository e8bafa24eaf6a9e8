namespace Priteza.MiroTo.Configurator.CustomColumns
{
    partial class ConfiguratorPropertiesControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfiguratorPropertiesControl));
            this.m_panel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_elementHostLayoutOptionControl = new System.Windows.Forms.Integration.ElementHost();
            this.layoutOptionControl = new Priteza.MiroTo.Configurator.CustomColumns.LayoutOptionControl();
            this.m_buttonsPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_topButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panel.SuspendLayout();
            this.m_buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panel
            // 
            this.m_panel.Advanced3DBorder = false;
            this.m_panel.BackColorGradient = System.Drawing.Color.White;
            this.m_panel.BottomBorder = false;
            this.m_panel.Controls.Add(this.m_elementHostLayoutOptionControl);
            this.m_panel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panel.IgnoreSkin = false;
            this.m_panel.IsCurrent = false;
            this.m_panel.Location = new System.Drawing.Point(0, 42);
            this.m_panel.Name = "m_panel";
            this.m_panel.NeedPaintDeepness = false;
            this.m_panel.Size = new System.Drawing.Size(180, 760);
            this.m_panel.TabIndex = 0;
            this.m_panel.TopBorder = false;
            this.m_panel.UseGradient = false;
            // 
            // m_elementHostLayoutOptionControl
            // 
            this.m_elementHostLayoutOptionControl.Location = new System.Drawing.Point(0, 0);
            this.m_elementHostLayoutOptionControl.Name = "m_elementHostLayoutOptionControl";
            this.m_elementHostLayoutOptionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_elementHostLayoutOptionControl.Size = new System.Drawing.Size(219, 40);
            this.m_elementHostLayoutOptionControl.Child = this.layoutOptionControl;
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.Advanced3DBorder = false;
            this.m_buttonsPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonsPanel.BottomBorder = false;
            this.m_buttonsPanel.Controls.Add(this.m_topButton);
            this.m_buttonsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_buttonsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonsPanel.IgnoreSkin = false;
            this.m_buttonsPanel.IsCurrent = false;
            this.m_buttonsPanel.Location = new System.Drawing.Point(0, 0);
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_buttonsPanel.NeedPaintDeepness = false;
            this.m_buttonsPanel.Size = new System.Drawing.Size(180, 42);
            this.m_buttonsPanel.TabIndex = 5;
            this.m_buttonsPanel.TopBorder = false;
            this.m_buttonsPanel.UseGradient = false;
            // 
            // m_topButton
            // 
            this.m_topButton.ActiveTextColor = false;
            this.m_topButton.AdvancedMode = false;
            this.m_topButton.AutoCheck = false;
            this.m_topButton.AutoScaleIcon = false;
            this.m_topButton.BackColor = System.Drawing.Color.Transparent;
            this.m_topButton.BackColorGradient = System.Drawing.Color.White;
            this.m_topButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_topButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_topButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_topButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_topButton.Checked = false;
            this.m_topButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_topButton.Description = "";
            this.m_topButton.DisabledIcon = null;
            this.m_topButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_topButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_topButton.Icon = null;
            this.m_topButton.IconMouseDown = null;
            this.m_topButton.IconMouseOver = null;
            this.m_topButton.Id = null;
            this.m_topButton.IgnoreSkin = false;
            this.m_topButton.Location = new System.Drawing.Point(0, 0);
            this.m_topButton.Name = "m_topButton";
            this.m_topButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_topButton.ShowDialogIndicator = false;
            this.m_topButton.ShowMenuIndicator = false;
            this.m_topButton.ShowSettingsIndicator = false;
            this.m_topButton.Size = new System.Drawing.Size(200, 42);
            this.m_topButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_topButton.TabIndex = 1;
            this.m_topButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_topButton.TextAntiAlias = false;
            this.m_topButton.TextOffset = 0;
            this.m_topButton.UseOverline = false;
            this.m_topButton.UseRightLine = false;
            this.m_topButton.UseVisualStyleBackColor = true;
            // 
            // ConfiguratorPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_panel);
            this.Controls.Add(this.m_buttonsPanel);
            this.Name = "ConfiguratorPropertiesControl";
            this.Size = new System.Drawing.Size(180, 894);
            this.m_panel.ResumeLayout(false);
            this.m_buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_topButton;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_buttonsPanel;
        private LayoutOptionControl layoutOptionControl;
        private System.Windows.Forms.Integration.ElementHost m_elementHostLayoutOptionControl;
    }
}
