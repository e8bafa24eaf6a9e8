/*
 * WPF list of variation thumbnails for a sanitary object. FillVariations builds a preview for each
 * variation item, fits it into 80 by 80, converts the GDI+ image to a WPF BitmapImage and adds it,
 * wrapped with its item, to variationListView. GetSelectedVariationItem unwraps the selection.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Sanitary.Variation;

namespace SanitaryEditors
{
	// a place to wrap the variation item for use in a ListViewItem
	sealed class SanitaryVariationItemView : INotifyPropertyChanged
	{
		/// <summary>
		/// Pairs a preview image with the variation it shows, so the list's selection can be mapped
		/// back to the item.
		/// </summary>
		public SanitaryVariationItemView (BitmapImage thumbnail, ISanitaryVariationItem variationItem)
		{
			this.Thumbnail = thumbnail;
			this.VariationItem = variationItem;
		}
		public BitmapImage Thumbnail { get; set; }
		public ISanitaryVariationItem VariationItem { get; private set; }
		public event PropertyChangedEventHandler PropertyChanged;
	}

	/// <summary>
	/// Interaction logic for SanitaryMaterialSelectionControl.xaml
	/// </summary>
	public partial class SanitaryMaterialSelectionControl : UserControl
	{
		public SanitaryMaterialSelectionControl()
		{
			this.InitializeComponent();
		}

		public void FillVariations (ISanitaryVariationGroup variationGroup, ISanitary sanitaryObject)
		{
			// Filling happens once: a list that already has entries is left as it is, so the Clear
			// below only runs on an empty list.
			if (variationListView.Items.Count > 0)
			{
				return;
			}
			variationListView.Items.Clear();
			foreach (ISanitaryVariationItem item in variationGroup.VariationItems)
			{
				// A failure while building or converting one preview is reported and that
				// variation is skipped, so the list can hold fewer entries than the group.
				try
				{
					SanitaryVariationItemView container = new SanitaryVariationItemView(ConvertBitmapToBitmapSource(Priteza.Framework.Util.ImageUtil.FitImageToScale(SanitaryVariationManager.BuildPreview(item, sanitaryObject), new System.Drawing.Size(80, 80))), item);
					variationListView.Items.Add(container);
				}
				catch (Exception exception)
				{
					Priteza.Framework.Diagnostics.ErrorManager.Report("SaniMaterialSelectionControl::Fill", "Error creating preview for sanitary variation", exception, string.Empty, true);
				}
			}
		}

		private static BitmapImage ConvertBitmapToBitmapSource(System.Drawing.Image image)
		{
			BitmapImage bitmapImage = new BitmapImage();
			using (MemoryStream memoryStream = new System.IO.MemoryStream())
			{
				image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
				memoryStream.Position = 0;

				bitmapImage.BeginInit();
				// OnLoad decodes the image fully during EndInit, so it stays usable after the
				// using block disposes the stream.
				bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
				bitmapImage.UriSource = null;
				bitmapImage.StreamSource = memoryStream;
				bitmapImage.EndInit();
			}
			return bitmapImage;
		}

		public ISanitaryVariationItem GetSelectedVariationItem ()
		{
			var item = variationListView.SelectedItem as SanitaryVariationItemView;
			if (item == null)
			{
				return null;
			}
			return item.VariationItem;
		}
	}
}
