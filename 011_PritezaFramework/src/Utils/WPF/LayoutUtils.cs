using System;
using System.Windows;
using System.Windows.Media;

namespace Priteza.Utils.WPF
{
    /// <summary>
    /// Fits WPF content into the Windows Forms parts of the program, which follow the system DPI
    /// themselves.
    /// </summary>
    public static class LayoutUtils
    {
        /// <summary>
        /// The system DPI against 96 in each direction, e.g. 1.5 at 144 DPI.
        /// </summary>
        public static void GetDPIScale(out double scaleX, out double scaleY)
        {
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                scaleX = graphics.DpiX / 96.0;
                scaleY = graphics.DpiY / 96.0;
            }
        }

        /// <summary>
        /// Scales an element of owner by the system DPI scale, or with scaleUp false by its
        /// inverse, so that WPF content and the Windows Forms around it come out the same size.
        /// Nothing changes at 96 DPI or without an element.
        /// </summary>
        public static void CompensateDpiScaling(FrameworkElement owner, FrameworkElement element, bool scaleUp = true)
        {
            if (element == null)
            {
                return;
            }
            double scaleX, scaleY;
            GetDPIScale(out scaleX, out scaleY);
            if (scaleX == 1.0 && scaleY == 1.0)
            {
                return;
            }
            element.LayoutTransform = scaleUp ? new ScaleTransform(scaleX, scaleY) : new ScaleTransform(1.0 / scaleX, 1.0 / scaleY);
        }
    }
}
