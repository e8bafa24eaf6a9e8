using System;
using System.Drawing;

namespace Priteza.Framework.Rendering
{
    /// <summary>
    /// Argumenty události aktualizace náhledu
    /// </summary>
    public class ReportRenderingPrevewEventArgs : EventArgs
    {
        /// <summary>
        /// Souřadnice v PixelBuffer
        /// </summary>
        public int LocationX { get; private set; }

        /// <summary>
        /// Souřadnice v PixelBuffer
        /// </summary>
        public int LocationY { get; private set; }

        /// <summary>
        /// Šířka aktualizovaného bufferu
        /// </summary>
        public int Width { get; private set; }

        /// <summary>
        /// Výška aktualizovaného bufferu
        /// </summary>
        public int Height { get; private set; }
        
        /// <summary>
        /// Data aktualizovaného bufferu
        /// </summary>
        public Color[] Data { get; private set; }

        /// <summary>
        /// Argumenty události aktualizace náhledu
        /// </summary>
        public ReportRenderingPrevewEventArgs(int locationX, int locationY, int width, int height, Color[] data)
        {
            // The rectangle locates the updated region inside PixelBuffer; Data is stored as
            // given, not copied.
            LocationX = locationX;
            LocationY = locationY;
            Width = width;
            Height = height;
            // Data is expected to hold Width * Height colours for that region.
            Data = data;
        }
    }
}
