using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Loading, decoding, encoding, scaling and drawing of images.
    /// Encoded image files come in two forms: the legacy scrambled JPEG (its first four bytes
    /// read 224 242 240 16 instead of the JPEG marker) and the swapped-bits form (a 16-byte
    /// GUID header followed by the bytes with their two 4-bit halves swapped).
    /// </summary>
    public static class ImageUtil
    {
        #region Constants

        /// <summary>
        /// Header of a file in the swapped-bits form.
        /// </summary>
        private static readonly Guid SwappedBitsHeader = new Guid("0A490C08-375D-11DF-BC0A-FF5955D89593");

        private const int SwappedBitsHeaderLength = 16;

        /// <summary>
        /// Largest side of a texture image; the Direct3D 11 renderer takes no larger textures.
        /// </summary>
        public const int MaximumTextureImageSide = 16384;

        #endregion

        #region Delegates and exceptions

        public delegate Color ProcessPixelDelegate(int x, int y, Color pixel);

        public delegate void TraversePixelDelegate(int x, int y, Color pixel);

        /// <summary>
        /// Thrown when an image file or stream cannot be decoded.
        /// </summary>
        public class ImageDecoderException : Exception
        {
            public ImageDecoderException(string message)
                : base(message)
            {
            }

            public ImageDecoderException(string message, Exception exc)
                : base(message + "\nbecause of " + exc.GetType().Name + " : " + exc.Message, exc)
            {
            }
        }

        #endregion

        #region Encoding and decoding

        /// <summary>
        /// Returns true when the bytes are in one of the encoded forms.
        /// </summary>
        public static bool IsArrayEncoded(byte[] bytes)
        {
            return HasSwappedBitsHeader(bytes) || HasLegacyHeader(bytes);
        }

        private static bool HasSwappedBitsHeader(byte[] bytes)
        {
            if (bytes == null || bytes.Length <= SwappedBitsHeaderLength)
                return false;
            byte[] header = SwappedBitsHeader.ToByteArray();
            for (int i = 0; i < SwappedBitsHeaderLength; i++)
            {
                if (header[i] != bytes[i])
                    return false;
            }
            return true;
        }

        private static bool HasLegacyHeader(byte[] bytes)
        {
            // The decimal text of bytes 1 and 0 reads "24224", that of bytes 3 and 2 "16240".
            return bytes != null && bytes.Length > 4 &&
                   (bytes[1].ToString() + bytes[0].ToString()) == "24224" &&
                   (bytes[3].ToString() + bytes[2].ToString()) == "16240";
        }

        /// <summary>
        /// Swaps the two 4-bit halves of each byte from start on; the operation is its own inverse.
        /// </summary>
        private static byte[] SwapBits(byte[] bytes, int start, int count)
        {
            byte[] result = new byte[count];
            for (int i = 0; i < count; i++)
            {
                byte value = bytes[start + i];
                result[i] = (byte)((value << 4) | (value >> 4));
            }
            return result;
        }

        /// <summary>
        /// Undoes the per-byte scramble of the legacy form and puts the JPEG marker back.
        /// </summary>
        private static byte[] DecodeLegacy(byte[] bytes)
        {
            byte[] result = (byte[])bytes.Clone();
            result[0] = 0xFF;
            result[1] = 0xD8;
            result[2] = 0xFF;
            result[3] = 0xE0;
            byte key = 0;
            int counter = 0;
            for (int i = 4; i < result.Length; i++)
            {
                counter++;
                if (counter <= 7)
                    key = 0x11;
                else if (counter <= 23)
                    key = 0xAA;
                else if (counter <= 27)
                    key = 0x32;
                else if (counter <= 49)
                    key = 0xBC;
                else if (counter <= 52)
                    key = 0x45;
                else
                {
                    key = 0x55;
                    counter = 0;
                }
                byte value = (byte)(result[i] - (byte)(counter * 2));
                value = (byte)(value ^ counter);
                result[i] = (byte)(value ^ key);
            }
            return result;
        }

        /// <summary>
        /// Decodes an encoded byte array; returns null when the bytes are not encoded.
        /// </summary>
        private static byte[] DecodeBytes(byte[] bytes)
        {
            if (HasSwappedBitsHeader(bytes))
                return SwapBits(bytes, SwappedBitsHeaderLength, bytes.Length - SwappedBitsHeaderLength);
            if (HasLegacyHeader(bytes))
                return DecodeLegacy(bytes);
            return null;
        }

        private static byte[] ReadAllBytes(Stream stream)
        {
            if (stream.CanSeek)
                stream.Seek(0, SeekOrigin.Begin);
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns a new stream with the decoded image when the stream is encoded, otherwise null
        /// (the given stream is then rewound and can be read as it is).
        /// </summary>
        public static Stream DecodeStream(Stream stream)
        {
            if (stream == null)
                return null;
            try
            {
                byte[] bytes = ReadAllBytes(stream);
                byte[] decoded = DecodeBytes(bytes);
                if (decoded != null)
                    return new MemoryStream(decoded);
                if (stream.CanSeek)
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    return null;
                }
                // A stream that cannot be rewound is handed on as the bytes already read.
                return new MemoryStream(bytes);
            }
            catch (Exception exc)
            {
                throw new ImageDecoderException("Decoding of image failed", exc);
            }
        }

        /// <summary>
        /// Reads data written by WriteStreamWithSwappedBits; data without the header is returned as it is.
        /// </summary>
        public static Stream DecodeSwappedBitsData(Stream stream)
        {
            byte[] bytes = ReadAllBytes(stream);
            if (HasSwappedBitsHeader(bytes))
                return new MemoryStream(SwapBits(bytes, SwappedBitsHeaderLength, bytes.Length - SwappedBitsHeaderLength));
            return new MemoryStream(bytes);
        }

        /// <summary>
        /// Writes the data of the stream to a file in the swapped-bits form.
        /// </summary>
        public static void WriteStreamWithSwappedBits(MemoryStream stream, string fileName)
        {
            using (MemoryStream encoded = EncodeTextureStream(stream))
            using (FileStream fs = File.Create(fileName))
            {
                encoded.WriteTo(fs);
            }
        }

        /// <summary>
        /// Returns the data of the stream in the swapped-bits form, rewound to the start.
        /// </summary>
        public static MemoryStream EncodeTextureStream(MemoryStream stream)
        {
            byte[] data = stream.ToArray();
            MemoryStream result = new MemoryStream();
            byte[] header = SwappedBitsHeader.ToByteArray();
            result.Write(header, 0, header.Length);
            byte[] swapped = SwapBits(data, 0, data.Length);
            result.Write(swapped, 0, swapped.Length);
            result.Seek(0, SeekOrigin.Begin);
            return result;
        }

        /// <summary>
        /// Saves the image as PNG in the swapped-bits form.
        /// </summary>
        public static void SaveEncodedVsPng(Image image, string fileName)
        {
            using (MemoryStream ms = GetMemoryStreamFromImage(image, ImageFormat.Png))
            {
                WriteStreamWithSwappedBits(ms, fileName);
            }
        }

        /// <summary>
        /// Reads an image file that may be encoded. A missing file throws FileNotFoundException,
        /// data that is no image gives null, other failures throw ImageDecoderException.
        /// </summary>
        public static Image DecodeVsJpeg(string fileName, bool removeAlpha)
        {
            if (String.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                throw new FileNotFoundException("Cannot find image file:" + fileName);
            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(fileName);
            }
            catch (FileNotFoundException)
            {
                throw new FileNotFoundException("Cannot find image file:" + fileName);
            }
            catch (DirectoryNotFoundException)
            {
                throw new FileNotFoundException("Cannot find image file:" + fileName);
            }
            catch (Exception exc)
            {
                throw new ImageDecoderException("Decoding of image failed", exc);
            }
            byte[] decoded = DecodeBytes(bytes) ?? bytes;
            using (MemoryStream ms = new MemoryStream(decoded))
            {
                Image image;
                return TryReadImageFromStream(ms, out image, removeAlpha) ? image : null;
            }
        }

        /// <summary>
        /// Reads an image from a stream that may be encoded.
        /// </summary>
        public static Image LoadFromEncodedStream(Stream stream)
        {
            if (stream == null)
                return null;
            Stream decoded = DecodeStream(stream);
            try
            {
                return ReadImageFromStream(decoded ?? stream, false);
            }
            finally
            {
                if (decoded != null)
                    decoded.Dispose();
            }
        }

        public static Image GetImageFromEncodedStream(Stream stream)
        {
            return LoadFromEncodedStream(stream);
        }

        /// <summary>
        /// Reads the image of a texture source, decoding it where needed; null when the source
        /// gives no stream.
        /// </summary>
        public static Image ReadImageFromTextureSource(ITextureSource source)
        {
            if (source == null)
                return null;
            using (Stream stream = source.GetStream())
            {
                return stream == null ? null : LoadFromEncodedStream(stream);
            }
        }

        #endregion

        #region Reading

        /// <summary>
        /// Reads an image into memory, so the stream can be closed afterwards. With replaceColor
        /// the transparent parts are replaced by white.
        /// </summary>
        public static Image ReadImageFromStream(Stream stream, bool replaceColor)
        {
            if (stream.CanSeek)
                stream.Seek(0, SeekOrigin.Begin);
            using (Image source = Image.FromStream(stream))
            {
                Bitmap result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
                if (source.HorizontalResolution > 0 && source.VerticalResolution > 0)
                    result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
                using (Graphics g = Graphics.FromImage(result))
                {
                    if (replaceColor)
                        g.Clear(Color.White);
                    g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
                }
                return result;
            }
        }

        public static bool TryReadImageFromStream(Stream stream, out Image image, bool replaceColor = false)
        {
            try
            {
                image = ReadImageFromStream(stream, replaceColor);
                return true;
            }
            catch (ArgumentException)
            {
                image = null;
                return false;
            }
            catch (OutOfMemoryException)
            {
                // GDI+ reports data it cannot decode as out of memory.
                image = null;
                return false;
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                image = null;
                return false;
            }
        }

        /// <summary>
        /// Reads an image file without keeping it locked; null when it is missing or no image.
        /// </summary>
        public static Image ReadImageFromFile(string fileName, bool replaceColor)
        {
            Image image;
            return TryReadImageFromFile(fileName, out image, replaceColor) ? image : null;
        }

        public static bool TryReadImageFromFile(string fileName, out Image image, bool replaceColor)
        {
            image = null;
            if (String.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return false;
            try
            {
                using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(fileName)))
                {
                    return TryReadImageFromStream(ms, out image, replaceColor);
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads only the size of an image file (decoding it where needed).
        /// </summary>
        public static Size GetDimensions(string fileName)
        {
            byte[] bytes = File.ReadAllBytes(fileName);
            using (MemoryStream ms = new MemoryStream(DecodeBytes(bytes) ?? bytes))
            using (Image image = Image.FromStream(ms, false, false))
            {
                return image.Size;
            }
        }

        /// <summary>
        /// True when the image file can be read and no side exceeds the texture limit.
        /// </summary>
        public static bool IsValidImageSize(string fileName)
        {
            try
            {
                Size size = GetDimensions(fileName);
                return size.Width > 0 && size.Height > 0 &&
                       size.Width <= MaximumTextureImageSide && size.Height <= MaximumTextureImageSide;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the size of the image in the stream (rewound afterwards) and tells the user when
        /// it is too large.
        /// </summary>
        public static bool CheckTextureImageSize(Stream stream, IWin32Window owner)
        {
            long position = stream.Position;
            Size size;
            try
            {
                byte[] bytes = ReadAllBytes(stream);
                using (MemoryStream ms = new MemoryStream(DecodeBytes(bytes) ?? bytes))
                using (Image image = Image.FromStream(ms, false, false))
                {
                    size = image.Size;
                }
            }
            catch (ArgumentException)
            {
                // Not an image: its size cannot be the reason to refuse it.
                return true;
            }
            finally
            {
                if (stream.CanSeek)
                    stream.Seek(position, SeekOrigin.Begin);
            }
            if (size.Width <= MaximumTextureImageSide && size.Height <= MaximumTextureImageSide)
                return true;
            MessageBox.Show(owner,
                String.Format(FrameworkStrings.MAXIMUM_SUPPORTED_IMAGE_SIZE, MaximumTextureImageSide + " x " + MaximumTextureImageSide),
                FrameworkStrings.IMAGE_IS_TOO_LARGE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// An equirectangular panorama is twice as wide as it is high.
        /// </summary>
        public static bool IsPanoramic(Image image)
        {
            return image != null && image.Height > 0 && image.Width == 2 * image.Height;
        }

        #endregion

        #region Saving

        public static MemoryStream GetMemoryStreamFromImage(Image image, ImageFormat format)
        {
            MemoryStream ms = new MemoryStream();
            image.Save(ms, format);
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        /// <summary>
        /// Saves the image as JPEG with the given quality (0-100).
        /// </summary>
        public static void SaveJpeg(string fileName, Image image, long quality)
        {
            ImageCodecInfo codec = null;
            foreach (ImageCodecInfo info in ImageCodecInfo.GetImageEncoders())
            {
                if (info.FormatID == ImageFormat.Jpeg.Guid)
                    codec = info;
            }
            if (codec == null)
            {
                image.Save(fileName, ImageFormat.Jpeg);
                return;
            }
            using (EncoderParameters parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                image.Save(fileName, codec, parameters);
            }
        }

        public static void CopyPropertyItems(Image source, Image destination)
        {
            foreach (PropertyItem item in source.PropertyItems)
                destination.SetPropertyItem(item);
        }

        #endregion

        #region Scaling

        /// <summary>
        /// Size of the image scaled into the box keeping its aspect ratio; images that already
        /// fit keep their size unless enlarge is set.
        /// </summary>
        private static Size GetFittedSize(Size imageSize, Size box, bool enlarge)
        {
            if (imageSize.Width <= 0 || imageSize.Height <= 0)
                return Size.Empty;
            if (!enlarge && imageSize.Width <= box.Width && imageSize.Height <= box.Height)
                return imageSize;
            double factor = Math.Min((double)box.Width / imageSize.Width, (double)box.Height / imageSize.Height);
            return new Size(Math.Max(1, (int)(imageSize.Width * factor)), Math.Max(1, (int)(imageSize.Height * factor)));
        }

        public static Image FitImageToScale(Image image, Size size)
        {
            return FitImageToScale(image, size, Color.Transparent);
        }

        public static Image FitImageToScale(Image image, Size size, Color backColor)
        {
            return FitImageToScale(image, size, backColor, true);
        }

        public static Image FitImageToScale(Image image, Size size, Color backColor, bool enlarge)
        {
            return FitImageToScale(image, size, backColor, InterpolationMode.HighQualityBicubic, enlarge);
        }

        /// <summary>
        /// Draws the image centred, keeping its aspect ratio, into a new bitmap of the given size
        /// filled with backColor. Smaller images are scaled up only when enlarge is set. A null
        /// image or an empty size gives null.
        /// </summary>
        public static Image FitImageToScale(Image image, Size size, Color backColor, InterpolationMode interpolationMode, bool enlarge)
        {
            if (image == null || size.Width <= 0 || size.Height <= 0)
                return null;
            Size fitted = GetFittedSize(image.Size, size, enlarge);
            Bitmap result = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                if (backColor != Color.Empty)
                    g.Clear(backColor);
                g.InterpolationMode = interpolationMode;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(image, new Rectangle((size.Width - fitted.Width) / 2, (size.Height - fitted.Height) / 2, fitted.Width, fitted.Height));
            }
            return result;
        }

        /// <summary>
        /// Scales the image down (or, with enlarge, also up) to fit the size keeping its aspect
        /// ratio. The result has the scaled size; an image that fits is returned as it is.
        /// </summary>
        public static Image ScaleImage(Image image, Size size, bool enlarge)
        {
            if (image == null || size.Width <= 0 || size.Height <= 0)
                return null;
            Size fitted = GetFittedSize(image.Size, size, enlarge);
            if (fitted == image.Size)
                return image;
            return ResizeImage(image, fitted.Width, fitted.Height);
        }

        /// <summary>
        /// Returns a copy of the image scaled to width x height.
        /// </summary>
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            Bitmap result = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(image, new Rectangle(0, 0, width, height));
            }
            return result;
        }

        /// <summary>
        /// Returns a copy of the image of the given size; with keepAspectRatio the image is
        /// fitted and centred on a transparent background, otherwise stretched.
        /// </summary>
        public static Bitmap ResizeImage(Image image, Size size, bool keepAspectRatio)
        {
            if (!keepAspectRatio)
                return ResizeImage(image, size.Width, size.Height);
            return (Bitmap)FitImageToScale(image, size, Color.Transparent, InterpolationMode.HighQualityBicubic, true);
        }

        /// <summary>
        /// Fits the image into a square of the given side.
        /// </summary>
        public static Image ScaleToCubicImage(Image image, int side)
        {
            return FitImageToScale(image, new Size(side, side), Color.Transparent, true);
        }

        public static Icon ResizeIcon(Icon icon, int width, int height)
        {
            Icon sized = new Icon(icon, width, height);
            if (sized.Width == width && sized.Height == height)
                return sized;
            using (Bitmap source = sized.ToBitmap())
            using (Bitmap bitmap = ResizeImage(source, width, height))
            {
                return Icon.FromHandle(bitmap.GetHicon());
            }
        }

        /// <summary>
        /// Returns a copy of the image with a transparent border of the given width around it.
        /// </summary>
        public static Bitmap AddPaddingToImage(Image image, int padding)
        {
            Bitmap result = new Bitmap(image.Width + 2 * padding, image.Height + 2 * padding, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(image, new Rectangle(padding, padding, image.Width, image.Height));
            }
            return result;
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Returns a copy of the image with its alpha multiplied by opacity (0-1).
        /// </summary>
        public static Image ChangeImageOpacity(Image image, double opacity)
        {
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                ColorMatrix matrix = new ColorMatrix();
                matrix.Matrix33 = (float)opacity;
                attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }

        /// <summary>
        /// A bitmap of the given size filled with one colour.
        /// </summary>
        public static Image GetColorPicture(Size size, Color color)
        {
            Bitmap result = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height), PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.Clear(color);
            }
            return result;
        }

        /// <summary>
        /// A picture of the given size with the text centred on the background colour; the font
        /// grows with scale (the DPI factor).
        /// </summary>
        public static Image GetTextPicture(Size size, Color backColor, Color foreColor, string text, float scale)
        {
            Bitmap result = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height), PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.Clear(backColor);
                DrawCentredText(g, new Rectangle(0, 0, result.Width, result.Height), foreColor, text, scale);
            }
            return result;
        }

        /// <summary>
        /// A copy of the image with the text drawn centred over it.
        /// </summary>
        public static Image GetTextPicture(Image image, Color foreColor, string text, float scale)
        {
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
                DrawCentredText(g, new Rectangle(0, 0, result.Width, result.Height), foreColor, text, scale);
            }
            return result;
        }

        private static void DrawCentredText(Graphics g, Rectangle bounds, Color foreColor, string text, float scale)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            using (Font font = new Font(SystemFonts.DefaultFont.FontFamily, 9f * (scale > 0 ? scale : 1f), GraphicsUnit.Point))
            using (Brush brush = new SolidBrush(foreColor))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(text, font, brush, bounds, format);
            }
        }

        /// <summary>
        /// Draws the outline of a profile shape, fitted with a small margin, into a square picture
        /// of the given side; y points up as in the drawing.
        /// </summary>
        public static Image GenerateProfileShapeThumbnail(Shape shape, int size, Pen pen, Brush backBrush)
        {
            Bitmap result = new Bitmap(size, size, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.FillRectangle(backBrush, 0, 0, size, size);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                Rectangle2D bounds = shape.GetBounds();
                if (bounds.Width <= 0 && bounds.Height <= 0)
                    return result;
                float margin = pen.Width + 2;
                double factor = Math.Min((size - 2 * margin) / Math.Max(bounds.Width, 1e-9), (size - 2 * margin) / Math.Max(bounds.Height, 1e-9));
                double offsetX = (size - bounds.Width * factor) / 2;
                double offsetY = (size - bounds.Height * factor) / 2;
                using (GraphicsPath path = new GraphicsPath())
                {
                    double[] coords = new double[6];
                    PointF first = PointF.Empty;
                    PointF last = PointF.Empty;
                    PathIterator it = shape.GetPathIterator(null, 0.01 / factor);
                    while (!it.IsDone())
                    {
                        PathIteratorSeg segment = it.CurrentSegment(coords);
                        PointF point = new PointF((float)(offsetX + (coords[0] - bounds.X) * factor),
                                                  (float)(size - offsetY - (coords[1] - bounds.Y) * factor));
                        switch (segment)
                        {
                            case PathIteratorSeg.MoveTo:
                                path.StartFigure();
                                first = point;
                                break;
                            case PathIteratorSeg.LineTo:
                                path.AddLine(last, point);
                                break;
                            case PathIteratorSeg.Close:
                                path.CloseFigure();
                                point = first;
                                break;
                        }
                        last = point;
                        it.Next();
                    }
                    g.DrawPath(pen, path);
                }
            }
            return result;
        }

        #endregion

        #region Pixel access

        /// <summary>
        /// Replaces each pixel of the bitmap by what the delegate returns for it.
        /// </summary>
        public static void ProcessBitmap(Bitmap bitmap, ProcessPixelDelegate processPixel)
        {
            using (FastAccessBitmapWrapper wrapper = new FastAccessBitmapWrapper(bitmap, false))
            {
                for (int y = 0; y < wrapper.Height; y++)
                {
                    for (int x = 0; x < wrapper.Width; x++)
                        wrapper.SetPixel(x, y, processPixel(x, y, wrapper.GetPixelColor(x, y)));
                }
            }
        }

        /// <summary>
        /// Hands each pixel of the bitmap to the delegate without changing it.
        /// </summary>
        public static void TraverseBitmap(Bitmap bitmap, TraversePixelDelegate visitPixel)
        {
            using (FastAccessBitmapWrapper wrapper = new FastAccessBitmapWrapper(bitmap, true))
            {
                for (int y = 0; y < wrapper.Height; y++)
                {
                    for (int x = 0; x < wrapper.Width; x++)
                        visitPixel(x, y, wrapper.GetPixelColor(x, y));
                }
            }
        }

        #endregion
    }
}
