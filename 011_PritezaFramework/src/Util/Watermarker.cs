/*
 * Overlays an image or a line of text onto a picture with a chosen placement, scale, margin and
 * transparency. The single instance takes its starting values from the current user settings.
 * DrawText renders the text into a bitmap, and both paths then meet in DrawImage. DrawImage scales
 * the watermark with ScaleImage, anchors it with CalculatePosition and ApplyOffset, then paints it
 * through a colour matrix. The proportional-scale user setting decides whether scale and offsets
 * are percentages of the picture or pixel values and multipliers. ImageSize is the reference
 * picture size and is swapped for the real picture's size only while DrawImage runs.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using static Priteza.Framework.Get;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Work with watermarks
    /// </summary>
    public class Watermarker
    {
        #region Self Instance

        /// <summary>
        /// Built once for the process; its constructor reads user settings through Init.
        /// </summary>
        private static readonly Watermarker instance = new Watermarker();

        //Singleton
        private Watermarker()
        {
            Init();
        }

        private void Init()
        {
            // Assigning through the properties applies their checks. The watermark file is loaded
            // only if it exists, transparency is clamped, and the scale is limited by the current
            // scaling mode.
            WatermarkFilename = PritezaSettings.CurrentUserSettings.PhotoTuningWatermarkFilename;
            Position = PritezaSettings.CurrentUserSettings.PhotoTuningWatermarkPosition;
            OffsetX = PritezaSettings.CurrentUserSettings.PhotoTuningWatermarkOffsetX;
            OffsetY = PritezaSettings.CurrentUserSettings.PhotoTuningWatermarkOffsetY;
            Transparency = PritezaSettings.CurrentUserSettings.PhotoTuningWatermarkTransparency;
            ScaleRatio = PritezaSettings.CurrentUserSettings.PhotoTuningWatermarkScale;
        }

        /// <summary>
        /// Gets the self instance.
        /// </summary>
        /// <value>The instance.</value>
        public static Watermarker Instance
        {
            get { return instance; }
        }

        #endregion

        /// <summary>
        /// Gets or sets the watermark.
        /// </summary>
        /// <value>The watermark.</value>
        public Image Watermark { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether setted pixel value must be converted to share of spcecified size image
        /// </summary>
        public bool IsConversionNeeded { get; set; }

        private String watermarkFilename = String.Empty;

        /// <summary>
        /// Gets or sets the filename of the watermark.
        /// </summary>
        /// <value>The filename of the watermark.</value>
        public String WatermarkFilename
        {
            get { return watermarkFilename; }
            set
            {
                // A missing file clears the name but keeps whatever Watermark image was loaded
                // before. Image.FromFile keeps the file open while the image is alive.
                if (System.IO.File.Exists(value))
                {
                    Watermark = Image.FromFile(value);
                    watermarkFilename = value;
                }
                else
                {
                    watermarkFilename = String.Empty;
                }
            }
        }

        /// <summary>
        /// Default canvas and reference size, used when no picture is given and for scaling and
        /// positioning.
        /// </summary>
        private Size imageSize = new Size(1024, 768);

        /// <summary>
        /// Gets or sets the size of the image.
        /// </summary>
        /// <value>The size of the image.</value>
        public Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; }
        }

        private WatermarkPositions position;

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public WatermarkPositions Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Gets or sets the X offset value
        /// </summary>
        public int OffsetX { get; set; }

        /// <summary>
        /// Gets or sets the Y offset value
        /// </summary>
        public int OffsetY { get; set; }

        private float transparency;

        /// <summary>
        /// Gets or sets the transparency.
        /// </summary>
        /// <value>The transparency.</value>
        public float Transparency
        {
            get { return transparency; }
            set
            {
                // Clamped to 0..1. DrawImage multiplies alpha by 1 - Transparency, so 0.3 draws at
                // 70% opacity.
                if (value < 0)
                {
                    transparency = 0;
                }
                else if (value > 1)
                {
                    transparency = 1;
                }
                else
                {
                    transparency = value;
                }
            }
        }

        private float scaleRatio = 40;
        /// <summary>
        /// Gets or sets the image scale ration in percent.
        /// </summary>
        /// <value>The image scale ration.</value>
        public float ScaleRatio
        {
            get { return scaleRatio; }
            set
            {
                // The meaning depends on the proportional-scale setting read at assignment time.
                // It is either a percentage of the picture's shorter side, capped at 100, or a
                // plain size multiplier, capped at 5. Zero or negative becomes 1 in both modes.
                if (value <= 0)
                {
                    scaleRatio = 1;
                }
                else if (PritezaSettings.CurrentUserSettings.IsPhotoTuningWatermarkProportionalScaleEnabled && value > 100)
                {
                    scaleRatio = 100;
                }
                else if (!PritezaSettings.CurrentUserSettings.IsPhotoTuningWatermarkProportionalScaleEnabled && value > 5)
                {
                    scaleRatio = 5;
                }
                else
                {
                    scaleRatio = value;
                }
            }
        }

        /// <summary>
        /// Color.Empty means no colour key; any other value is made fully transparent when drawn.
        /// </summary>
        private Color transparentColor = Color.Empty;

        /// <summary>
        /// Gets or sets the transparent color.
        /// </summary>
        /// <value>The transparent color.</value>
        public Color TransparentColor
        {
            get { return transparentColor; }
            set { transparentColor = value; }
        }


        private RotateFlipType rotateFlip = RotateFlipType.RotateNoneFlipNone;
        /// <summary>
        /// Gets or sets the rotate flip.
        /// </summary>
        /// <value>The rotate flip.</value>
        public RotateFlipType RotateFlip
        {
            get { return rotateFlip; }
            set { rotateFlip = value; }
        }

        /// <summary>
        /// ScaleImage adds this transparent space around the scaled watermark, which also shifts
        /// the watermark away from its anchor point.
        /// </summary>
        private Padding margin = new Padding(0);
        /// <summary>
        /// Gets or sets the margin.
        /// </summary>
        /// <value>The margin.</value>
        public Padding Margin
        {
            get { return margin; }
            set { margin = value; }
        }

        /// <summary>
        /// Font and FontColor are read only by CreateTextImage, at the time DrawText is called.
        /// </summary>
        private Font font = new Font(FontFamily.GenericSansSerif, 10);
        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font.</value>
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }

        private Color fontColor = Color.Black;
        /// <summary>
        /// Gets or sets the font color.
        /// </summary>
        /// <value>The color of the font.</value>
        public Color FontColor
        {
            get { return fontColor; }
            set { fontColor = value; }
        }

        /// <summary>
        /// Draws the image.
        /// </summary>
        /// <param name="originalImage">The original image.</param>
        public void DrawImage(Image originalImage)
        {
            // Without a loaded watermark, this overload does nothing.
            if (Watermark == null)
            {
                return;
            }

            DrawImage(Watermark, originalImage);
        }

        /// <summary>
        /// Draws the image.
        /// </summary>
        /// <param name="watermark">The watermark.</param>
        /// <param name="originalImage">The original image.</param>
        public void DrawImage(Image watermark, Image originalImage)
        {
            if (watermark == null)
            {
                throw new ArgumentNullException("watermark");
            }

            // The reference size is saved and swapped for the picture's size, so scaling and
            // placement follow the real picture. It is restored at the end.
            var originalImageSize = ImageSize;
            if (originalImage == null)
            {
                // With no picture, the watermark is drawn onto a new blank bitmap of ImageSize.
                originalImage = new Bitmap(ImageSize.Width, ImageSize.Height);
            }
            else
            {
                ImageSize = originalImage.Size;
            }

            // ScaleImage and CalculatePosition both read the proportional-scale setting, so scale
            // and offsets are interpreted in the same units.
            var image = ScaleImage(watermark, PritezaSettings.CurrentUserSettings.IsPhotoTuningWatermarkProportionalScaleEnabled);

                
            var point = CalculatePosition(image, PritezaSettings.CurrentUserSettings.IsPhotoTuningWatermarkProportionalScaleEnabled);
            // This is cleared after ScaleImage and ApplyOffset have rewritten ScaleRatio and the
            // offsets. A unit conversion is therefore applied once, and later draws use the
            // converted values.
            IsConversionNeeded = false;
            var rect = new Rectangle(point.X, point.Y, image.Width, image.Height);

            // An identity matrix except for the alpha scale in the fourth row, which multiplies
            // every pixel's alpha by 1 - Transparency.
            var colorMatrix = new ColorMatrix(new[] { new[] { 1.0f, 0.0f, 0.0f, 0.0f, 0.0f }, new[] { 0.0f, 1.0f, 0.0f, 0.0f, 0.0f }, new[] { 0.0f, 0.0f, 1.0f, 0.0f, 0.0f }, new[] { 0.0f, 0.0f, 0.0f, 1.0f - Transparency, 0.0f }, new[] { 0.0f, 0.0f, 0.0f, 0.0f, 1.0f } });
            var imageAttributes = new ImageAttributes();

            imageAttributes.SetColorMatrix(colorMatrix);
            if (transparentColor != Color.Empty)
            {
                // Pixels of exactly this colour are keyed out to full transparency.
                imageAttributes.SetColorKey(transparentColor, transparentColor);
            }
            using (Graphics graphics = Graphics.FromImage(originalImage))
            {
                graphics.DrawImage(
                    image,
                    rect,
                    0,
                    0,
                    image.Width,
                    image.Height,
                    GraphicsUnit.Pixel,
                    imageAttributes);
            }

            ImageSize = originalImageSize;
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="originalImage">The original image.</param>
        public void DrawText(String text, Image originalImage)
        {
            // The same new bitmap is passed on to DrawImage, so the text is measured and drawn
            // against one surface.
            if (originalImage == null)
            {
                originalImage = new Bitmap(ImageSize.Width, ImageSize.Height);
            }

            var wtmImage = CreateTextImage(text, originalImage);

            DrawImage(wtmImage, originalImage);
        }

        private Image CreateTextImage(String text, Image originalImage)
        {
            Brush brush = new SolidBrush(fontColor);
            SizeF stringSize;

            using (Graphics graphics = Graphics.FromImage(originalImage))
            {
                // Measured with a Graphics on the picture itself; the fractional size is truncated
                // when the bitmap is created below.
                stringSize = graphics.MeasureString(text, font);
            }

            var img = new Bitmap((int)stringSize.Width, (int)stringSize.Height);
            img.SetResolution(originalImage.HorizontalResolution, originalImage.VerticalResolution);
            using (Graphics graphics = Graphics.FromImage(img))
            {
                // A new Bitmap starts fully transparent, so only the glyphs show when it is
                // overlaid.
                graphics.DrawString(text, font, brush, 0, 0);
            }

            return img;
        }

        /// <summary>
        /// Returns the multiplier that makes pixelValue equal ScaleRatio percent of the shorter
        /// side. With a 1920x1080 picture, ScaleRatio 40 and pixelValue 200, it is 1080 * 0.4 / 200
        /// = 2.16.
        /// </summary>
        private float GetProportionalRatio(int pixelValue)
        {
            float minImageSize = Math.Min(ImageSize.Width, ImageSize.Height);
            return (float)(minImageSize * (ScaleRatio / 100) / pixelValue);
        }

        private Image ScaleImage(Image importedImage, bool useProportionalSize)
        {
            int width, height;
            // pixelValue is the watermark's width when the picture's width is the shorter side (or
            // equals the height), otherwise its height. The watermark is thus measured along the
            // picture's shorter side.
            int pixelValue = Math.Min(ImageSize.Width, ImageSize.Height) == ImageSize.Width ? importedImage.Width : importedImage.Height;
            if (useProportionalSize)
            {
                if (IsConversionNeeded)
                {
                    // Turns a multiplier into a percentage: multiplier 2 for a 200-pixel watermark
                    // on a 1080-pixel side gives 2 * 200 / 1080 * 100 ≈ 37. The setter still caps
                    // the result at 100.
                    ScaleRatio = ScaleRatio * pixelValue / Math.Min(ImageSize.Width, ImageSize.Height) * 100;
                }
                var ratio = GetProportionalRatio(pixelValue);

                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // neighbour.
                width = Convert.ToInt32(importedImage.Width * ratio);
                height = Convert.ToInt32(importedImage.Height * ratio);
            }
            else
            {
                // With no margin and a multiplier of exactly 1, the watermark is returned as it
                // is, not copied.
                if (margin.All == 0 && ScaleRatio == 1)
                {
                    return importedImage;
                }

                if (IsConversionNeeded)
                {
                    // Turns the percentage into a multiplier by the same rule as the proportional
                    // path: 40 gives 2.16 in the example above. The setter caps the result at 5.
                    ScaleRatio = GetProportionalRatio(pixelValue);
                }
                width = Convert.ToInt32(importedImage.Width * ScaleRatio);
                height = Convert.ToInt32(importedImage.Height * ScaleRatio);
            }

            // The result holds the scaled watermark plus the margin on each side; the margin area
            // stays transparent.
            var destRect = new Rectangle(margin.Left, margin.Top, width, height);
            var srcRect = new Rectangle(0, 0, importedImage.Width, importedImage.Height);
            var result = new Bitmap(width + margin.Left + margin.Right, height + margin.Top + margin.Bottom);
            result.SetResolution(importedImage.HorizontalResolution, importedImage.VerticalResolution);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(importedImage, destRect, srcRect, GraphicsUnit.Pixel);
            }

            return result;
        }

        private Point ApplyOffset(int x, int y, bool useProportionalOffset)
        {
            if (useProportionalOffset)
            {
                if (IsConversionNeeded)
                {
                    // Pixel offsets become whole percentages of the picture size, truncated: 100
                    // on a 1920-wide picture gives 5.
                    OffsetX = (int)(((float)OffsetX / ImageSize.Width) * 100);
                    OffsetY = (int)(((float)OffsetY / ImageSize.Height) * 100);
                }
                // Percent offsets become pixels here: 5 on a 1920-wide picture adds 96.
                x += (int)((ImageSize.Width / 100f) * OffsetX);
                y += (int)((ImageSize.Height / 100f) * OffsetY);
            }
            else
            {
                if (IsConversionNeeded)
                {
                    // Percentages become pixel offsets, so 5 on a 1920-wide picture gives 96.
                    OffsetX = (int)((ImageSize.Width / 100f) * OffsetX);
                    OffsetY = (int)((ImageSize.Height / 100f) * OffsetY);
                }
                // Offsets are always added, so positive values move the watermark right and down
                // even from right or bottom anchors.
                x += OffsetX;
                y += OffsetY;
            }

            return new Point(x, y);
        }

        private Point CalculatePosition(Image wtmImage, bool useProportionalOffset)
        {
            int x = 0, y = 0;
            // Middle positions use integer division. A watermark larger than the picture yields
            // negative coordinates, and a value outside the listed positions keeps 0,0.
            switch (position)
            {
                case WatermarkPositions.TopLeft:
                    x = 0;
                    y = 0;
                    break;
                case WatermarkPositions.TopRight:
                    x = ImageSize.Width - wtmImage.Width;
                    y = 0;
                    break;
                case WatermarkPositions.TopMiddle:
                    x = (ImageSize.Width - wtmImage.Width) / 2;
                    y = 0;
                    break;
                case WatermarkPositions.BottomLeft:
                    x = 0;
                    y = (ImageSize.Height - wtmImage.Height);
                    break;
                case WatermarkPositions.BottomRight:
                    x = ImageSize.Width - wtmImage.Width;
                    y = (ImageSize.Height - wtmImage.Height);
                    break;
                case WatermarkPositions.BottomMiddle:
                    x = (ImageSize.Width - wtmImage.Width) / 2;
                    y = (ImageSize.Height - wtmImage.Height);
                    break;
                case WatermarkPositions.MiddleLeft:
                    x = 0;
                    y = (ImageSize.Height - wtmImage.Height) / 2;
                    break;
                case WatermarkPositions.MiddleRight:
                    x = ImageSize.Width - wtmImage.Width;
                    y = (ImageSize.Height - wtmImage.Height) / 2;
                    break;
                case WatermarkPositions.Center:
                    x = (ImageSize.Width - wtmImage.Width) / 2;
                    y = (ImageSize.Height - wtmImage.Height) / 2;
                    break;
            }

            return ApplyOffset(x, y, useProportionalOffset);
        }
    }
}
