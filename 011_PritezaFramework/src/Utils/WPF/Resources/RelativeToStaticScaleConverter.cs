using System;
using System.Globalization;
using System.Windows.Data;

namespace Priteza.Utils.WPF.Resources
{
    /// <summary>
    /// Turns a size that WPF scales with the system DPI (a font size, a width) into the same size
    /// at 96 DPI, so text in a Windows Forms host, which scales itself, does not grow twice.
    /// </summary>
    public class RelativeToStaticScaleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            LayoutUtils.GetDPIScale(out double scaleX, out double scaleY);
            return System.Convert.ToDouble(value, culture) / scaleY;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            LayoutUtils.GetDPIScale(out double scaleX, out double scaleY);
            return System.Convert.ToDouble(value, culture) * scaleY;
        }
    }
}
