/*
 * Stacks expanders vertically in a panel, accordion style. Each expander added after the first is
 * collapsed, expanding one collapses the others, and an expanded one cannot be collapsed through
 * its own state change. Layout gives collapsed expanders their header height and the expanded one
 * the space that is left, and it runs again after each add, state change and resize.
 */
namespace VeltaZa.Exporter.EvdaNor.Diagnostics
{
	using System;

	using System.Windows.Forms;
	using System.ComponentModel;

    public class Accordion : System.Windows.Forms.Panel
    {
		/// <summary>
		/// Set while StateChanged collapses the other expanders, so their own StateChanging and
		/// StateChanged events pass through without being cancelled or re-entering.
		/// </summary>
		bool isUpdating = false;

		private System.ComponentModel.IContainer components;

		public Accordion()
		{
			this.InitializeComponent();

			this.DoubleBuffered = true;
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.UpdateStyles();
		}

		public void Add(Expander expander)
		{
			if (this.Controls.Count > 0)
				expander.Collapse();

			expander.Width = this.Width - this.Margin.Horizontal - expander.Margin.Horizontal;
			this.Controls.Add(expander);

			expander.StateChanging += new CancelEventHandler(expander_StateChanging);
			expander.StateChanged += new EventHandler(expander_StateChanged);

			updateLayout();
		}

		void expander_StateChanging(object sender, CancelEventArgs e)
		{
			if (isUpdating)
				return;

			// Cancelling here keeps an expanded expander open; it closes only when another one
			// opens.
			if ((sender as Expander).Expanded)
				e.Cancel = true;
		}

		void expander_StateChanged(object sender, EventArgs e)
		{
			if (isUpdating)
				return;

			isUpdating = true;

			Expander expander = sender as Expander;

			foreach (Expander exp in this.Controls)
				if (exp != expander && exp.Expanded)
					exp.Collapse();

			updateLayout();

			isUpdating = false;
		}

		void updateLayout()
		{
			int headerHeights = 0;

			foreach (Expander expander in this.Controls)
				headerHeights += expander.Expanded ? 0 : expander.Header.Height;

			// Example: a height of 300, vertical padding of 10 and two collapsed headers of 20
			// each leave 250 for the expanded expander.
			int expanderHeight = this.Height - this.Padding.Vertical - headerHeights;
			int currentTop = this.Padding.Top;

			foreach (Expander expander in this.Controls)
			{
				expander.Width = this.Width;
				expander.Top = currentTop;
				if (expander.Expanded)
					expander.Height = expanderHeight;
				currentTop += expander.Height;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			updateLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if ((disposing) && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
    }
}
