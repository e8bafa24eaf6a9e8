/*
 * A clickable label button that flips ShowTreeView on each click and forwards the click to
 * FilterButtonClick subscribers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priteza.MiroTo.Configurator.CustomColumns
{
	/// <summary>
	/// Interaction logic for TileSeriasButton.xaml
	/// </summary>
	public partial class TileSeriasButton : UserControl
    {
		public TileSeriasButton()
		{
			InitializeComponent();
		}

        public void SetButtonText(string text)
        {
            lblText.Content = text;
        }

		public bool ShowTreeView { get; set; }

	    public event EventHandler FilterButtonClick;

		/// <summary>
		/// ShowTreeView is flipped before the event is raised, so handlers read the new value; the
		/// original sender and mouse arguments are passed on unchanged.
		/// </summary>
		private void FilterButtonClicked(object sender, MouseButtonEventArgs e)
		{
			ShowTreeView = !ShowTreeView;

			if(FilterButtonClick != null)
				FilterButtonClick(sender, e);
		}
	}
}
