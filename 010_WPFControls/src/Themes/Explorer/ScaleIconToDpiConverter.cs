/*
 * A binding converter that ignores its input and returns a ScaleTransform that undoes screen DPI
 * scaling. At 144 DPI the factor is 96/144 ≈ 0.667, and at 96 DPI it returns an identity
 * transform. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Priteza.Framework.Skin.Controls.ColorPickerDialog;
using Priteza.Framework.UI.Graphics;
using Size = System.Drawing.Size;

namespace WPFControls.Themes.Explorer
{
    public class ScaleIconToDpiConverter : IValueConverter
    {
        #region IValueConverter Members
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            var scale = 96F / Graphic2D.ScreenDpi;
            if (scale == 1)
            {
                return new ScaleTransform();
            }

            return new ScaleTransform(scale, scale);
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
