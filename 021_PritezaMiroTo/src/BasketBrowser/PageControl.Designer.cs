using Priteza.Framework.Skin.Controls;

namespace Priteza.MiroTo.BasketBrowser
{
    partial class PageControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_buttonPrev = new AdvancedButton();
            this.m_buttonNext = new AdvancedButton();
            this.m_panel = new System.Windows.Forms.Panel();
            this.m_label = new System.Windows.Forms.Label();
            this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPrev
            // 
            this.m_buttonPrev.AdvancedMode = false;
            this.m_buttonPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_buttonPrev.AutoCheck = false;
            this.m_buttonPrev.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPrev.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPrev.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPrev.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPrev.BottomColorGradient = System.Drawing.Color.Empty;            
            this.m_buttonPrev.Checked = false;
            this.m_buttonPrev.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));            
            this.m_buttonPrev.Description = "";
            this.m_buttonPrev.DisabledIcon = null;
            this.m_buttonPrev.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));            
            this.m_buttonPrev.Icon = null;
            this.m_buttonPrev.IconMouseDown = null;
            this.m_buttonPrev.IconMouseOver = null;
            this.m_buttonPrev.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonPrev.Location = new System.Drawing.Point(30, -1);
            this.m_buttonPrev.Name = "m_buttonPrev";
            this.m_buttonPrev.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPrev.ShowDialogIndicator = false;
            this.m_buttonPrev.ShowSettingsIndicator = false;
            this.m_buttonPrev.Size = new System.Drawing.Size(76, 28);
            this.m_buttonPrev.Style = Priteza.Framework.Skin.Controls.ButtonStyles.AdvancedRenderMode;
            this.m_buttonPrev.TabIndex = 0;
            this.m_buttonPrev.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonPrev.TextAntiAlias = true;
            this.m_buttonPrev.TextOffset = 0;
            this.m_buttonPrev.UseVisualStyleBackColor = false;
            this.m_buttonPrev.Click += new System.EventHandler(this.OnButtonPrev_Click);
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.AdvancedMode = false;
            this.m_buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_buttonNext.AutoCheck = false;
            this.m_buttonNext.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonNext.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNext.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonNext.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonNext.BottomColorGradient = System.Drawing.Color.Empty;            
            this.m_buttonNext.Checked = false;
            this.m_buttonNext.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonNext.Description = "";
            this.m_buttonNext.DisabledIcon = null;
            this.m_buttonNext.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonNext.Icon = null;
            this.m_buttonNext.IconMouseDown = null;
            this.m_buttonNext.IconMouseOver = null;
            this.m_buttonNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonNext.Location = new System.Drawing.Point(229, 0);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonNext.ShowDialogIndicator = false;
            this.m_buttonNext.ShowSettingsIndicator = false;
            this.m_buttonNext.Size = new System.Drawing.Size(76, 28);
            this.m_buttonNext.Style = Priteza.Framework.Skin.Controls.ButtonStyles.AdvancedRenderMode;
            this.m_buttonNext.TabIndex = 1;
            this.m_buttonNext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonNext.TextAntiAlias = true;
            this.m_buttonNext.TextOffset = 0;
            this.m_buttonNext.UseVisualStyleBackColor = false;
            this.m_buttonNext.LocationChanged += new System.EventHandler(this.OnButtonNext_LocationChanged);
            this.m_buttonNext.Click += new System.EventHandler(this.OnButtonNext_Click);
            // 
            // m_panel
            // 
            this.m_panel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_panel.Controls.Add(this.m_label);
            this.m_panel.Location = new System.Drawing.Point(106, 0);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(114, 28);
            this.m_panel.TabIndex = 4;
            this.m_panel.SizeChanged += new System.EventHandler(this.OnPanel_SizeChanged);
            // 
            // m_label
            // 
            this.m_label.BackColor = System.Drawing.Color.Transparent;
            this.m_label.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_label.Location = new System.Drawing.Point(0, 0);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(94, 28);
            this.m_label.TabIndex = 0;
            this.m_label.Text = "Page 1";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_label.Click += new System.EventHandler(this.OnLabel_Click);
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // PageControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_buttonNext);
            this.Controls.Add(this.m_buttonPrev);
            this.Controls.Add(this.m_panel);
            this.Name = "PageControl";
            this.Size = new System.Drawing.Size(329, 28);
            this.m_panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private AdvancedButton m_buttonPrev;
        private AdvancedButton m_buttonNext;
        private System.Windows.Forms.Panel m_panel;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
        private System.Windows.Forms.Label m_label;
    }
}
