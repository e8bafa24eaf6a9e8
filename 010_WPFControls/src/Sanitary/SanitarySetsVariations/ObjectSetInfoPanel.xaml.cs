/*
 * Shows a set's name, series name and brand logo, clearing the texts and logo when given a null
 * set.
 */
using System.Windows.Controls;
using System.Windows;
using System.Drawing;
using System.IO;
using Priteza.Utils.WPF;
using Priteza.Datamodel.Sanitary.Sets;

namespace WPFControls.Sanitary.SanitarySetsVariations
{
	/// <summary>
	/// Interaction logic for ObjectSetInfoPanel.xaml
	/// </summary>
	public partial class ObjectSetInfoPanel : UserControl
	{
		public ObjectSetInfoPanel()
		{
			this.InitializeComponent();
		}

		public void Set( ObjectSet set )
		{
			this.m_setName.Text = (set == null) ? string.Empty : set.Name;
			string seriesName = (set == null) ? string.Empty : set.SeriesName;
			// A series name equal to "not used", in any letter case, is shown as empty.
			if( string.Compare( seriesName, "not used", true ) == 0 )
			{
				seriesName = string.Empty;
			}
			this.m_seriesName.Text = seriesName;

			this.UpdateBrandLogo( set );
		}

		private void UpdateBrandLogo( ObjectSet set )
		{
			if ( set == null )
			{
				this.m_brandLogoImage.Source = null;
				return;
			}

			// An empty DBName, or a logo file that does not exist, leaves the previous logo in
			// place; only a null set clears it.
			if ( string.IsNullOrEmpty( set.DBName ) )
			{
				return;
			}

			// The logo is looked up as a .jpg named after DBName in a Logo folder under the
			// database path.
			string logoFilePath = Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath + @"\\Logo\" + set.DBName + ".jpg";
			if( File.Exists( logoFilePath ) )
			{
				System.Drawing.Image sourceImage = System.Drawing.Image.FromFile( logoFilePath );
				this.m_brandLogoImage.Source = WpfImageUtils.ToImageSource( new Bitmap( sourceImage ) );
			}
		}
	}
}
