using System;
using System.Drawing;

namespace Priteza.Utils
{
    /// <summary>
    /// Colour comparisons for picture colour processing.
    /// </summary>
    public partial class PictureColorProcessor
    {
        /// <summary>
        /// Euclidean distance of the two colours in RGB space: 0 for equal colours, about 441.7
        /// for black against white.
        /// </summary>
        public static double GetColorDistance(Color first, Color second)
        {
            int r = first.R - second.R;
            int g = first.G - second.G;
            int b = first.B - second.B;
            return Math.Sqrt(r * r + g * g + b * b);
        }
    }
}
