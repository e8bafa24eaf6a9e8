using System;
using System.Globalization;
using System.Windows.Data;
using Priteza.Framework;
using Priteza.Utils.WPF;

namespace WPFControls.Explorers.ViewPointsExplorer
{
	/// <summary>
	/// The favourite mark of a viewpoint tile: the favourite star for a favourite, the inactive star
	/// while the mouse is over a tile that is not one (parameter true), else no image.
	/// </summary>
	public class FavoriteConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool isFavorite = value is bool && (bool)value;
			bool isMouseOver = parameter is bool && (bool)parameter;

			if (isFavorite)
				return WpfImageUtils.IconToBitmapFrame(Get.SkinManager.GetIconById(@"Explorer\FavoriteButton.ico", 32));

			if (isMouseOver)
				return WpfImageUtils.IconToBitmapFrame(Get.SkinManager.GetIconById(@"Explorer\FavoriteInActive.ico", 32));

			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
