/*
 * Wraps the WPF wall-type list in a white Windows Forms explorer panel and reports itself as the
 * walls-types explorer. It uses the same size and scaling as the tile explorer panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WPFControls.Controls;
using WPFControls.Explorers;

namespace Priteza.MiroTo.Explorers
{
    /// <summary>
    /// Provides wall types control
    /// </summary>
    public class WallExplorerControl : ExplorerControlHolder<WPFControls.Explorers.WallExplorer.WallListControl>, IExplorer
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public WallExplorerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets explorer type
        /// </summary>
        public ExplorerType Type
        {
            get { return ExplorerType.WallsTypes; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only the panel's own look and size, with no child controls. The component container
        /// stays null, so Dispose skips it.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Name = "WallExplorerControl";
            this.Size = new Size(221, 471);
            this.ResumeLayout(false);
        }
    }
}
