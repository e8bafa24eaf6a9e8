using System;
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace Priteza.Framework.Skin.Controls
{
    partial class ExpanderList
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
            this.m_panelLayout = new System.Windows.Forms.Panel();
            this.m_advancedScrollBar = new Priteza.Framework.UI.AdvancedScrollBar();
            this.SuspendLayout();
            // 
            // m_panelLayout
            // 
            this.m_panelLayout.AutoScroll = true;
            this.m_panelLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelLayout.Location = new System.Drawing.Point(0, 0);
            this.m_panelLayout.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelLayout.Name = "m_panelLayout";
            this.m_panelLayout.Size = new System.Drawing.Size(150, 150);
            this.m_panelLayout.TabIndex = 0;
            // 
            // m_advancedScrollBar
            // 
            this.m_advancedScrollBar.Location = new System.Drawing.Point(273, 0);
            this.m_advancedScrollBar.Name = "m_advancedScrollBar";
            this.m_advancedScrollBar.Size = new System.Drawing.Size(17, 542);
            this.m_advancedScrollBar.TabIndex = 1;
            this.m_advancedScrollBar.Maximum = 1500;
            this.m_advancedScrollBar.Value = 0;
            this.m_advancedScrollBar.ScrollPositionChanged += new Action<int>(SetScrollPosition);
            // 
            // ExpanderList
            // 
            this.Controls.Add(this.m_panelLayout);
            this.Controls.Add(this.m_advancedScrollBar);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExpanderList";
            this.ResumeLayout(false);
        }

        #endregion

        private int m_betweenExpandersInterval = 10;
        private bool m_updating;
        private bool m_scrolling;
        private readonly System.Collections.ObjectModel.ObservableCollection<Expander> m_expanders = new System.Collections.ObjectModel.ObservableCollection<Expander>();
        private Panel m_panelLayout;
        private AdvancedScrollBar m_advancedScrollBar;
    }
}
