/*
 * Binding converter that returns true when the value, as an integer, is below a threshold: the
 * parameter if it converts to a nonzero integer, otherwise 300.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFControls.RoomElementsExplorer
{
    public class MinWindowSizeConverter : IValueConverter
    {
        private const int MIN_WIDTH_VALUE = 300;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null parameter converts to 0, so 300 applies, and a value of 250 then yields true.
            return System.Convert.ToInt32(value) < ((System.Convert.ToInt32(parameter) != 0) ? System.Convert.ToInt32(parameter) : MIN_WIDTH_VALUE);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
