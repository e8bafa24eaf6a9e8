using System;
using System.Drawing;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Class that helps adapting sizes to DPI setting of the current screen
    /// </summary>
    public static class DpiCompensateHelper
    {
        /// <summary>
        /// Amount of DPI factor. Eg.: 1 is 96dpi
        /// </summary>
        private static readonly double dpiFactor = Graphics.FromHwnd(IntPtr.Zero).DpiX / 96.0f;

        /// <summary>
        /// Compensates the number for the current DPI setting.
        /// </summary>
        /// <param name="number"></param>
        public static int CompensateDpi(this int number)
        {
            // The factor is read from the screen once, when the class is first used, so later DPI
            // changes are not picked up. The int result is truncated: at 120 dpi (factor 1.25), 15
            // becomes 18.
            return (int)(number * dpiFactor);
        }

        /// <summary>
        /// Compensates the number for the current DPI setting.
        /// </summary>
        /// <param name="number"></param>
        public static double CompensateDpi(this double number)
        {
            return number * dpiFactor;
        }

        /// <summary>
        /// Compensates the size for the current DPI setting.
        /// </summary>
        /// <param name="size"></param>
        public static Size CompensateDpi(this Size size)
        {
            // Each side is truncated separately.
            return new Size(size.Width.CompensateDpi(), size.Height.CompensateDpi());
        }

        /// <summary>
        /// Compensates the point for the current DPI setting.
        /// </summary>
        /// <param name="point"></param>
        public static Point CompensateDpi(this Point point)
        {
            return new Point(point.X.CompensateDpi(), point.Y.CompensateDpi());
        }

        /// <summary>
        /// Gets the dpi factor by dividing the current dpi setting through 96 dpi.
        /// </summary>
        public static double GetDpiFactor()
        {
            return dpiFactor;
        }
    }
}
