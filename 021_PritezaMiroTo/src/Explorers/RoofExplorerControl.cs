/*
 * Hosts a RoofsListControl through ExplorerControlHolder and reports itself as the roof explorer;
 * its own setup sets only font-based scaling and a white background.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WPFControls.Explorers;
using WPFControls.Explorers.RoofExplorer;

namespace Priteza.MiroTo.Explorers
{
	public class RoofExplorerControl : ExplorerControlHolder<RoofsListControl>, IExplorer
	{
		private IContainer components;

		public RoofExplorerControl()
		{
			InitializeComponent();
		}

		#region IExplorer Members
		public ExplorerType Type => ExplorerType.Roof;
		#endregion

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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
		}
	}
}
