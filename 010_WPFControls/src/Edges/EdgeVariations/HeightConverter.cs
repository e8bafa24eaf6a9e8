/*
 * A multi-value converter that divides the first bound value, as a height, by the second,
 * converted to an integer.
 */
using System;
using System.Windows.Data;

namespace WPFControls.Edges.EdgeVariations
{
    using NineRays.Obfuscator;

    [NotObfuscate]
    public class HeightConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double height = System.Convert.ToDouble(values[0]);
            int romaneNumber = System.Convert.ToInt32(values[1]);
            // The division is floating-point, so a zero divisor yields infinity rather than an
            // exception.
            return height / romaneNumber;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
