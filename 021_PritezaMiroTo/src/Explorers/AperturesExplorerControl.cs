/*
 * Hosts an AperturesListControl through ExplorerControlHolder and reports ExplorerType.Apertures
 * through IExplorer.Type. InitializeComponent only sets font scaling, a white background, the name
 * and the default size, and never creates the components container.
 */
using WPFControls.Explorers;
using WPFControls.Explorers.AperturesExplorer;

namespace Priteza.MiroTo.Explorers
{
    public class AperturesExplorerControl : ExplorerControlHolder<AperturesListControl>, IExplorer
    {
        private System.ComponentModel.IContainer components = null;

        public AperturesExplorerControl()
        {
            InitializeComponent();
        }

        public ExplorerType Type
        {
            get { return ExplorerType.Apertures; }
        }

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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "AperturesExplorerControl";
            this.Size = new System.Drawing.Size(221, 471);
            this.ResumeLayout(false);
        }
    }
}
