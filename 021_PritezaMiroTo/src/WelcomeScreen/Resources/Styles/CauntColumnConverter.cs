/*
 * Turns a bound width into a column count. With a converter parameter the count is the width
 * divided by it, truncated. Without one, fixed width bands give 3 to 7 columns.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priteza.MiroTo.WelcomeScreen.Resources.Styles
{
    public class CauntColumnConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double val = System.Convert.ToDouble(value);
            if (parameter == null)
            {
                return GetColumnCount(val);
            }

            var param = System.Convert.ToDouble(parameter);
            return GetColumnCount(val, param);
        }

        public static int GetColumnCount(double val, double param)
        {
            // Truncates toward zero: 1000 / 240 = 4.17 gives 4.
            return (int)(val / param);
        }

        public static int GetColumnCount(double val)
        {
            // A zero width, as before layout has run, gives the widest layout of 7 columns.
            if (val == 0)
                return 7;

            // Bands: under 800 gives 3, 800–999 gives 4, 1000–1249 gives 5, 1250–1499 gives 6,
            // 1500 and up gives 7. For example, 1100 gives 5.
            if (val < 800)
                return 3;

            if (val < 1000)
                return 4;

            if (val < 1250)
                return 5;

            if (val < 1500)
                return 6;

            return 7;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; nothing is converted back.
            return null;
        }
    }
}
