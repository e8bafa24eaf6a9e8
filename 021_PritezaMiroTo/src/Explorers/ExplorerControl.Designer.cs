using Priteza.Framework.Skin.Controls;

namespace Priteza.MiroTo.Explorers
{
    partial class ExplorerControl
    {
        private System.ComponentModel.IContainer components = null;
        private AdvancedPanel m_panelTop;
        private System.Windows.Forms.Panel m_panelVoidExplorer;
        private AdvancedButton m_buttonExplorer;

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
            this.m_panelTop = new AdvancedPanel();
            this.m_panelVoidExplorer = new System.Windows.Forms.Panel();
            this.m_buttonExplorer = new AdvancedButton();
            this.m_panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelTop
            // 
            this.m_panelTop.BackColor = System.Drawing.Color.Transparent;
            this.m_panelTop.Controls.Add(this.m_buttonExplorer);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(201, 33);
            this.m_panelTop.TabIndex = 0;
            this.m_panelTop.BottomBorder = true;
            // 
            // m_panelVoidExplorer
            // 
            this.m_panelVoidExplorer.AllowDrop = true;
            this.m_panelVoidExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelVoidExplorer.Location = new System.Drawing.Point(0, 33);
            this.m_panelVoidExplorer.Name = "m_panelVoidExplorer";
            this.m_panelVoidExplorer.Size = new System.Drawing.Size(201, 559);
            this.m_panelVoidExplorer.TabIndex = 1;
            // 
            // m_buttonExplorer
            // 
            this.m_buttonExplorer.ActiveTextColor = false;
            this.m_buttonExplorer.AdvancedMode = false;
            this.m_buttonExplorer.AutoCheck = false;
            this.m_buttonExplorer.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonExplorer.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonExplorer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonExplorer.BorderStyleLeft = BorderStyles.None;
            this.m_buttonExplorer.BorderStyleRight = BorderStyles.None;
            this.m_buttonExplorer.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonExplorer.Checked = false;
            this.m_buttonExplorer.Click += new System.EventHandler(this.m_agComponents_Click);
            this.m_buttonExplorer.DarkShadeColor = System.Drawing.Color.Empty;
            this.m_buttonExplorer.Description = "";
            this.m_buttonExplorer.DisabledIcon = null;
            this.m_buttonExplorer.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_buttonExplorer.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_buttonExplorer.ForeColorGradient = System.Drawing.Color.FromArgb(0, 0, 0);
            this.m_buttonExplorer.Icon = null;
            this.m_buttonExplorer.IconMouseDown = null;
            this.m_buttonExplorer.IconMouseOver = null;
            this.m_buttonExplorer.IgnoreSkin = false;
            this.m_buttonExplorer.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonExplorer.Location = new System.Drawing.Point(0, 0);
            this.m_buttonExplorer.Name = "m_buttonExplorer";
            this.m_buttonExplorer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonExplorer.ShowDialogIndicator = false;
            this.m_buttonExplorer.ShowSettingsIndicator = false;
            this.m_buttonExplorer.Size = new System.Drawing.Size(201, 32);
            this.m_buttonExplorer.Style = ButtonStyles.Default;
            this.m_buttonExplorer.TabIndex = 1;
            this.m_buttonExplorer.Text = "Explorer";
            this.m_buttonExplorer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonExplorer.TextAntiAlias = true;
            this.m_buttonExplorer.TextOffset = 0;
            this.m_buttonExplorer.UseMnemonic = false;
            this.m_buttonExplorer.UseOverline = false;
            this.m_buttonExplorer.UseRightLine = false;
            this.m_buttonExplorer.UseVisualStyleBackColor = false;
            this.m_buttonExplorer.MouseEnter += new System.EventHandler(this.TheButton_MouseEnter);
            this.m_buttonExplorer.MouseLeave += new System.EventHandler(this.TheButton_MouseLeave);
            // 
            // ExplorerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_panelVoidExplorer);
            this.Controls.Add(this.m_panelTop);
            this.Name = "ExplorerControl";
            this.Size = new System.Drawing.Size(201, 592);
            this.m_panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
