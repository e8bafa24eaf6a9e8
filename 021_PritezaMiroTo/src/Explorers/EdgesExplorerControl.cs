/*
 * Hosts an EdgesListControl through ExplorerControlHolder and reports ExplorerType.Edges through
 * IExplorer.Type. InitializeComponent creates the components container, so Dispose always has a
 * container to release, and sets font-based scaling.
 */
using WPFControls.Explorers;
using WPFControls.Explorers.EdgesExplorer;

namespace Priteza.MiroTo.Explorers
{
    public class EdgesExplorerControl : ExplorerControlHolder<EdgesListControl>, IExplorer
    {
        private System.ComponentModel.IContainer components = null;

        public EdgesExplorerControl()
        {
            InitializeComponent();
        }

        public ExplorerType Type
        {
            get { return ExplorerType.Edges; }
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
