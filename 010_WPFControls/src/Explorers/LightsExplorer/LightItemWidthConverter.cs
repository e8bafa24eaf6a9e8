namespace WPFControls.Explorers.LightsExplorer
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Represents a converts values to width of LightItem.
    /// </summary>
    public class LightItemWidthConverter : IMultiValueConverter
    {
        /// <summary>
        /// This method calculates width of item by given actual width.
        /// </summary>
        /// <param name="values">looked object's properties</param>
        /// <param name="targetType">converter's type</param>
        /// <param name="parameter">optional parameter</param>
        /// <param name="culture">used culture or null</param>
        /// <returns>converted value</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects the first value to be a double width; the item takes a third of it but never
            // less than 85, so 300 gives 100 and 210 gives 85.
            double result = (double)values[0] / 3;
            if (result < 85) return 85d;
            return result;
        }

        /// <summary>
        /// Conversion back is not supported.
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetTypes">target types</param>
        /// <param name="parameter">optional parameter</param>
        /// <param name="culture">used culture or null</param>
        /// <returns>conversion back converted value</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way converter; binding back to source throws.
            throw new NotSupportedException();
        }
    }
}
