using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    partial class Expander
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
            this.m_buttonExpandCollapse = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelContent = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_panelMain = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_panelHeaderContent = new System.Windows.Forms.Panel();
            this.m_panelMain.SuspendLayout();
            this.m_panelHeaderContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonExpandCollapse
            // 
            this.m_buttonExpandCollapse.AdvancedMode = false;
            this.m_buttonExpandCollapse.AutoCheck = false;
            this.m_buttonExpandCollapse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonExpandCollapse.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonExpandCollapse.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonExpandCollapse.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonExpandCollapse.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonExpandCollapse.Checked = false;
            this.m_buttonExpandCollapse.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonExpandCollapse.Description = "";
            this.m_buttonExpandCollapse.DisabledIcon = null;
            this.m_buttonExpandCollapse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_buttonExpandCollapse.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonExpandCollapse.Icon = null;
            this.m_buttonExpandCollapse.IconMouseDown = null;
            this.m_buttonExpandCollapse.IconMouseOver = null;
            this.m_buttonExpandCollapse.Location = new System.Drawing.Point(0, 0);
            this.m_buttonExpandCollapse.Margin = new System.Windows.Forms.Padding(0);
            this.m_buttonExpandCollapse.Name = "m_buttonExpandCollapse";
            this.m_buttonExpandCollapse.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonExpandCollapse.ShowDialogIndicator = false;
            this.m_buttonExpandCollapse.ShowSettingsIndicator = false;
            this.m_buttonExpandCollapse.Size = new System.Drawing.Size(300, 20);
            this.m_buttonExpandCollapse.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonExpandCollapse.TabIndex = 2;
            this.m_buttonExpandCollapse.TextOffset = 0;
            this.m_buttonExpandCollapse.UseVisualStyleBackColor = false;
            this.m_buttonExpandCollapse.Click += new System.EventHandler(this.m_buttonExpandCollapse_Click);
            // 
            // m_panelContent
            // 
            this.m_panelContent.Advanced3DBorder = false;
            this.m_panelContent.BackColorGradient = System.Drawing.Color.White;
            this.m_panelContent.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelContent.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelContent.IsCurrent = false;
            this.m_panelContent.Location = new System.Drawing.Point(0, 20);
            this.m_panelContent.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelContent.Name = "m_panelContent";
            this.m_panelContent.NeedPaintDeepness = false;
            this.m_panelContent.Size = new System.Drawing.Size(300, 280);
            this.m_panelContent.TabIndex = 3;
            this.m_panelContent.UseGradient = false;
            // 
            // m_panelMain
            // 
            this.m_panelMain.Advanced3DBorder = true;
            this.m_panelMain.BackColorGradient = System.Drawing.Color.White;
            this.m_panelMain.Controls.Add(this.m_panelContent);
            this.m_panelMain.Controls.Add(this.m_panelHeaderContent);
            this.m_panelMain.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelMain.IsCurrent = false;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.NeedPaintDeepness = false;
            this.m_panelMain.Size = new System.Drawing.Size(300, 300);
            this.m_panelMain.TabIndex = 1;
            this.m_panelMain.UseGradient = false;
            // 
            // m_panelHeaderContent
            // 
            this.m_panelHeaderContent.Controls.Add(this.m_buttonExpandCollapse);
            this.m_panelHeaderContent.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelHeaderContent.Location = new System.Drawing.Point(0, 0);
            this.m_panelHeaderContent.Name = "m_panelHeaderContent";
            this.m_panelHeaderContent.Size = new System.Drawing.Size(300, 20);
            this.m_panelHeaderContent.TabIndex = 1;
            // 
            // Expander
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelMain);
            this.Name = "Expander";
            this.Size = new System.Drawing.Size(300, 300);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelHeaderContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        private AdvancedButton m_buttonExpandCollapse;
        private AdvancedPanel m_panelContent;
        private AdvancedPanel m_panelMain;
        private Panel m_panelHeaderContent;
    }
}
