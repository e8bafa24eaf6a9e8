/*
 * Tints a relief pattern bitmap with one color to produce a texture. GenerateTexture copies the
 * input into a 32bpp ARGB bitmap and stores the requested color in a static field. It then has
 * ImageUtil.ProcessBitmap call ProcessPixel for each pixel, and ProcessPixel reads the color back
 * from that field, so the field must be set before processing starts. Each pixel's brightness,
 * measured against a fixed threshold, shifts the color's channels up or down, while the pixel
 * keeps its own alpha.
 */
namespace Priteza.Framework.Forms.MaterialAssistant
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using Priteza.Framework.Settings;
    using Priteza.Framework.Util;

    /// <summary>
    /// Has only static members; the private constructor below blocks instances.
    /// </summary>
    public sealed class MaterialAssistant
    {
        private MaterialAssistant()
        {
        }

        #region Constanst

        /// <summary>
        /// Average channel value at which a pixel leaves the tint color unchanged; brighter pixels
        /// lighten it and darker ones darken it.
        /// </summary>
        private const float HighlightBorder = 160.0f;

        #endregion

        #region Fields

        /// <summary>
        /// Carries the tint color from GenerateTexture to the ProcessPixel callback, which gets no
        /// color argument of its own.
        /// </summary>
        private static Color _color = Color.Empty;

        private static string _defaultPatternName = "Pattern";

        #endregion

        #region Properties
        private static Color Color
        {
            get { return _color; }
            set { _color = value; }
        }
        public static string PatternFolderAbsolutePath
        {
            get { return AllUsersDataPaths.MaterialTemplatesDirectoryPath; }
        }

        public static string PatternFolderPath
        {
            get { return "MaterialTemplates"; }
        }

        public static string DefaultPatternName
        {
            get { return _defaultPatternName; }
            set { _defaultPatternName = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Generates a texture from the specified relief pattern and color
        /// </summary>
        public static Image GenerateTexture(Bitmap reliefPatternImage, Color color)
        {            
            if (reliefPatternImage == null)
            {
                throw new ArgumentNullException("Relief pattern image can't be null");
            }

            Bitmap bitmap;
            
            // Other pixel formats are redrawn onto a new bitmap in the default 32bpp ARGB format;
            // drawing copies only pixels, so property items are copied separately.
            if (reliefPatternImage.PixelFormat != PixelFormat.Format32bppArgb)
            {
                bitmap = new Bitmap(reliefPatternImage.Width, reliefPatternImage.Height);
                using (var gr = Graphics.FromImage(bitmap))
                {
                    gr.DrawImage(reliefPatternImage, 0, 0, reliefPatternImage.Width, reliefPatternImage.Height);
                }
                ImageUtil.CopyPropertyItems(reliefPatternImage, bitmap);
            }
            else
            {
                // Already ARGB, so a clone is processed and the caller's bitmap stays untouched;
                // the caller still owns and disposes the original.
                bitmap = (Bitmap)reliefPatternImage.Clone();
                
            }

            Color = color;

            ImageUtil.ProcessBitmap(bitmap,
                new ImageUtil.ProcessPixelDelegate(ProcessPixel));

            return bitmap;
        }
        #endregion

        #region Private Methods

        private static Color ProcessPixel(int x, int y, Color pixel)
        {
            // Example: pixel (200,200,200) gives (200-160)*1.2 = 48, so a tint R of 100 becomes
            // 148; a black pixel gives -192, so 100 becomes -92 and clamps to 0.
            float brightness = (((pixel.R + pixel.G + pixel.B) / 3.0f) - HighlightBorder)*1.2f;

            int r_ = (int)(Color.R + brightness);
            int g_ = (int)(Color.G + brightness);
            int b_ = (int)(Color.B + brightness);
            
            return Color.FromArgb(pixel.A, CheckByte(r_), CheckByte(g_), CheckByte(b_));
        }

        /// <summary>
        /// Clamps to the 0..255 range that Color.FromArgb accepts, since brightness can push
        /// channels past either end.
        /// </summary>
        private static int CheckByte(int value)
        {
            value = Math.Max(value, 0);
            value = Math.Min(value, 255);
            return value;
        }

        #endregion
    }

    #region OperationFailedException

    public class OperationFailedException : Exception
    {
        #region Constructors

        public OperationFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public OperationFailedException(string message)
            : base(message)
        {
        }
        #endregion Constructors
    }

    #endregion Exceptions
}
