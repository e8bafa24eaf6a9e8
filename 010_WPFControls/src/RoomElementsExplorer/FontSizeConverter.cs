/*
 * Binding converter that scales a double input by 0.07 and clamps the result to the range 10 to
 * 13, and cannot convert back. The input must be a boxed double or the cast throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFControls.RoomElementsExplorer
{
    public class FontSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double inputVal = (double)value;
            double coef = inputVal * 0.07;
            // For example, 100 gives 7, raised to 10, and 160 gives 11.2, returned as is.
            if (coef > 13) return 13.0;
            if (coef < 10) return 10.0;
            return inputVal * 0.07;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
