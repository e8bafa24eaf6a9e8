/*
 * Finds the midpoint of a rectangle and collects the named System.Drawing colors by reading every
 * public static Color property of Color through reflection. Colors with alpha 0 are dropped.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;

namespace ColorPickerHelpers
{
    internal class ColorHelper
    {
        public static PointF Center(RectangleF r)
        {
            PointF result = r.Location;
            // Offsets the top-left corner by half the size, e.g. a rectangle at (10, 20) sized 40
            // by 60 gives (30, 50).
            result.X += r.Width / 2;
            result.Y += r.Height / 2;
            return result;
        }

        public static List<Color> GetKnownColors()
        {
            List<Color> lstColors = new List<Color>();

            foreach (PropertyInfo pi in typeof(Color).GetProperties(BindingFlags.Static | BindingFlags.Public))
            {
                if (pi.PropertyType == typeof(Color))
                {
                    Color c = (Color)pi.GetValue(typeof(Color), null);
                    // Alpha 0 marks a fully transparent color such as Transparent, which a picker
                    // list cannot show.
                    if (c.A != 0)
                        lstColors.Add(c);
                }
            }

            return lstColors;
        }
    }
}
