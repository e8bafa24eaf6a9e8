/*
 * A one-way WPF binding converter that turns a System.Drawing.Image into an ImageSource through
 * WpfImageUtils.ToImageSource.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Drawing;
using System.Globalization;
using Priteza.Utils.WPF;


namespace WPFControls.VariationsWindow
{
    [ValueConversion(typeof(System.Drawing.Image), typeof(ImageSource))]
    public sealed class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or any non-Image value returns null, which leaves the bound target with
            // no image.
            var img = value as Image;
            if (img == null)
                return null;
            return WpfImageUtils.ToImageSource(img);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throwing here means the converter only works in one-way bindings.
            throw new NotSupportedException();
        }
    }
}
