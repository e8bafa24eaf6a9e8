/*
 * Binding converter that turns a TreeViewItem into a left-only Thickness equal to Length times the
 * depth reported by GetDepth, while any other input gives a zero margin.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WPFControls.RoomElementsExplorer
{
    public class LeftMarginMultiplierConverter : IValueConverter
    {
        public double Length { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (!(value is TreeViewItem item))
            {
                return new Thickness(0);
            }

            // With Length 19 and depth 2 the margin is 38,0,0,0.
            return new Thickness(Length * item.GetDepth(), 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
