/*
 * Wraps the WPF viewpoints list in a Windows Forms explorer panel and reports itself as the
 * viewpoints explorer. Beyond that, it only sets font-based scaling and disposes its component
 * container.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using WPFControls.Controls;
using WPFControls.Explorers;

namespace Priteza.MiroTo.Explorers
{
    /// <summary>
    /// Provides viewpoints control
    /// </summary>
    public class ViewPointsExplorerControl : ExplorerControlHolder<WPFControls.Explorers.ViewPointsExplorer.ViewPointsListControl>, IExplorer
    {
        private System.ComponentModel.IContainer components;

        public ViewPointsExplorerControl()
        {
            InitializeComponent();            
        }

        public ExplorerType Type
        {
            get { return ExplorerType.ViewPoints; }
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
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
