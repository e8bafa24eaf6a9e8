/*
 * A binding converter that turns a solid colour brush into a new brush of the same colour with the
 * configured BrushOpacity.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace WPFControls.Utils
{
    public class BrushToMoreTransparentBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SolidColorBrush color_brush = value as SolidColorBrush;
            if (color_brush != null)
            {
                // Only Color is copied, so a source brush with opacity 0.8 yields 0.4 at the
                // default setting; any other brush type or null passes through unchanged.
                return new SolidColorBrush(color_brush.Color) { Opacity = BrushOpacity };
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        ///     Specifies opacity level for new brush. Value must be between 0 (transparent) and 1 (opaque).
        /// </summary>
        public double BrushOpacity { get; set; } = 0.4;

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
