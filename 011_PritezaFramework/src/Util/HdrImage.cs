/*
 * Holds a floating-point image as a flat row-major array of Float4 pixels, with Size giving the
 * grid that the indexer maps onto. Pixels come in from a Bitmap by GetPixel and go out through
 * locked 32bpp ARGB bits. Normalize rescales the colour channels over one shared range and alpha
 * over its own. Persistence is a BinaryFormatter round trip: ToStream serializes the whole object,
 * Save passes that stream to ImageUtil for writing, and Load reverses it through ImageUtil and
 * FromStream, whose binder limits which types may be rebuilt.
 */
#region Using Directives

using System;
using System.IO;
using System.Linq;
using System.Drawing;
using GalmeRel;
using Rectangle = System.Drawing.Rectangle;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

#endregion

namespace Priteza.Framework.Util
{
    /// <summary>
    /// The attribute lets BinaryFormatter write the whole object, Size and Data together, in
    /// ToStream; FromStream reads it back under HdrImageBinder.
    /// </summary>
    [Serializable]
    public class HdrImage : IDisposable
    {
        /// <summary>
        /// Size and Data must agree: Data.Length is Width * Height, and the setters do not check
        /// this.
        /// </summary>
        public Size Size { get; set; }

        public Float4[] Data { get; set; }

        /// <summary>
        /// Maps (x, y) to the flat index y * Width + x, so in an image 4 pixels wide, (1, 2) is
        /// Data[9]; x at or beyond Width, or y at or beyond Height, throws ArgumentException.
        /// </summary>
        public Float4 this[int x, int y]
        {
            get
            {
                if (x >= Size.Width) throw new ArgumentException("x");
                if (y >= Size.Height) throw new ArgumentException("y");
                return Data[y * Size.Width + x];
            }

            set
            {
                if (x >= Size.Width) throw new ArgumentException("x");
                if (y >= Size.Height) throw new ArgumentException("y");
                Data[y * Size.Width + x] = value;
            }
        }

        public void Normalize()
        {
            // Data needs at least one pixel, because element 0 seeds both the running minimum and
            // the running maximum.
            Float4 min = new Float4(Data[0].R, Data[0].G, Data[0].B, Data[0].A);
            Float4 max = new Float4(Data[0].R, Data[0].G, Data[0].B, Data[0].A);
            for (int i = 1; i < Data.Length; i++)
            {
                if (min.R > Data[i].R) min.R = Data[i].R;
                if (min.G > Data[i].G) min.G = Data[i].G;
                if (min.B > Data[i].B) min.B = Data[i].B;
                if (min.A > Data[i].A) min.A = Data[i].A;
                if (max.R < Data[i].R) max.R = Data[i].R;
                if (max.G < Data[i].G) max.G = Data[i].G;
                if (max.B < Data[i].B) max.B = Data[i].B;
                if (max.A < Data[i].A) max.A = Data[i].A;
            }

            // R, G and B share one range, from the lowest of their three minima to the highest of
            // their three maxima, so their ratios are kept; with R in 0..2, G in 1..4 and B in
            // 0.5..3, min2 is 0, bound is 4, and a value of 2 becomes 0.5.
            float min2 = Math.Min(min.R, Math.Min(min.G, min.B));
            float bound = (float)Math.Max(max.R, Math.Max(max.G, max.B)) - min2;
            float alphaBound = max.A - min.A;

            // When every colour value is equal, bound is 0 and the colour channels are left as
            // they are instead of being divided by zero.
            if (bound > 0)
            {
                for (int i = 0; i < Data.Length; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        float val = Data[i][j];
                        val -= min2;
                        val /= bound;
                        Data[i][j] = val;
                    }
                }
            }

            // Alpha is stretched over its own range, so an image whose alpha is constant keeps
            // that alpha unchanged.
            if (alphaBound > 0)
            {
                for (int i = 0; i < Data.Length; i++)
                {
                    float val = Data[i][3];
                    val -= min.A;
                    val /= alphaBound;
                    Data[i][3] = val;
                }
            }
        }

        /// <summary>
        /// Samples the nearest pixel without blending: kWidth and kHeight are source-to-target
        /// ratios, so scaling 100 columns to 40 gives 2.5 and reads source columns 0, 2, 5, 7, 10
        /// and so on.
        /// </summary>
        public HdrImage Scale(Size size)
        {
            double kWidth = (double)this.Size.Width / size.Width;
            double kHeight = (double)this.Size.Height / size.Height;

            HdrImage res = new HdrImage(size);

            double cx = 0, cy = 0;
            for (int i = 0; i < res.Size.Width; i++)
            {
                for (int j = 0; j < res.Size.Height; j++)
                {
                    res[i, j] = this[(int)cx, (int)cy];
                    cy += kHeight;
                }
                // The row accumulator restarts at 0 for each new column, because the inner loop
                // walks a whole column top to bottom.
                cy = 0;
                cx += kWidth;
            }

            return res;
        }

        /// <summary>
        /// The rectangle must lie inside the image, since every source read goes through the
        /// bounds-checked indexer; the result is rect.Width by rect.Height pixels, and position
        /// (rect.Left, rect.Top) lands at (0, 0).
        /// </summary>
        public HdrImage Crop(Rectangle rect)
        {
            HdrImage result = new HdrImage(new Size(rect.Width, rect.Height));
            for (int X = rect.Left, cx = 0; X < rect.Right; X++, cx++)
            {
                for (int Y = rect.Top, cy = 0; Y < rect.Bottom; Y++, cy++)
                {
                    result[cx, cy] = this[X, Y];
                }
            }

            return result;
        }

        /// <summary>
        /// Each 0..255 byte becomes a float in 0..1, so a pixel of (255, 128, 0, 255) becomes about
        /// (1, 0.502, 0, 1).
        /// </summary>
        public static HdrImage FromBitmap(Bitmap bitmap)
        {
            HdrImage result = new HdrImage(bitmap.Size);
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    result[x, y] = new Float4(c.R / 255.0f, c.G / 255.0f, c.B / 255.0f, c.A / 255.0f);
                }
            }

            return result;
        }

        public void SaveBitmap(string fileName)
        {
            using (Bitmap bmp = new Bitmap(this.Size.Width, this.Size.Height))
            {
                {
                    // At 32bpp every row is exactly Width * 4 bytes, so pixel i of the row-major
                    // Data array lands at byte offset i * 4 from Scan0.
                    BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                                   ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                    for (int i = 0; i < Data.Length; i++)
                    {
                        Marshal.WriteInt32(data.Scan0, i * 4, Data[i].ToArgb(true));
                    }
                    // The bits must be unlocked before saving, because Save cannot run while the
                    // bitmap is locked.
                    bmp.UnlockBits(data);

                    bmp.Save(fileName);
                }
            }
        }

        public static HdrImage Load(string fileName)
        {
            HdrImage result = null;
            // The file is decoded by ImageUtil before deserialization, matching the encoding that
            // Save applies on the way out.
            using (FileStream fs = new FileStream(fileName, FileMode.Open))
            {
                using (Stream str = ImageUtil.DecodeSwappedBitsData(fs))
                {
                    result = FromStream(str);
                }
            }
            return result;
        }

        public void Save(string fileName)
        {
            using (Stream str = this.ToStream())
            {
                // The cast holds because ToStream always creates a MemoryStream.
                ImageUtil.WriteStreamWithSwappedBits((MemoryStream)str, fileName);
            }
        }

        public HdrImage(Size size)
        {
            // Zero width or height is allowed and gives an empty Data array; only negative sizes
            // are rejected.
            if (size.Width < 0 || size.Height < 0) throw new ArgumentException("size");

            Size = size;
            Data = new Float4[Size.Width * Size.Height];
        }

        public Stream ToStream()
        {
            Stream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            // The stream is left positioned at its end after writing; FromStream seeks back to the
            // start itself.
            formatter.Serialize(stream, this);
            return stream;
        }

        public static HdrImage FromStream(Stream str)
        {
            str.Seek(0, SeekOrigin.Begin);
            BinaryFormatter formatter = new BinaryFormatter();
            // Without the binder, the formatter would rebuild any type named in the stream.
            formatter.Binder = new HdrImageBinder();
            HdrImage result = (HdrImage)formatter.Deserialize(str);
            return result;
        }

        /// <summary>
        /// Copies every pixel into a fresh array, so editing the clone leaves this image unchanged.
        /// </summary>
        public HdrImage Clone()
        {
            HdrImage result = new HdrImage(new Size(this.Size.Width, this.Size.Height));
            for (int i = 0; i < this.Data.Length; i++)
            {
                result.Data[i] = new Float4(this.Data[i].X, this.Data[i].Y, this.Data[i].Z, this.Data[i].W);
            }
            return result;
        }

        /// <summary>
        /// After disposal, Data is null and Size is empty, so the indexer and the conversion
        /// methods can no longer be used on this instance.
        /// </summary>
        public void Dispose()
        {
            if (this.Data != null)
            {
                Array.Clear(this.Data, 0, this.Data.Length);
                this.Data = null;
            }

            this.Size = Size.Empty;
        }

        /// <summary>
        /// The caller owns the returned Bitmap and must dispose it; pixels are written in the same
        /// way as SaveBitmap.
        /// </summary>
        public Bitmap ToBitmap()
        {
            Bitmap bmp = new Bitmap(Size.Width, Size.Height);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                           ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            for (int i = 0; i < Data.Length; i++)
            {
                Marshal.WriteInt32(data.Scan0, i * 4, Data[i].ToArgb(true));
            }
            bmp.UnlockBits(data);
            return bmp;
        }

        /// <summary>
        /// Allows only the types an image is made of to be read back from a stream
        /// </summary>
        private sealed class HdrImageBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError set to false, a name that does not resolve yields null, which
                // then falls through to the exception below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                Type element = type;
                // Array types are judged by their innermost element type, so Float4[] passes
                // through the Float4 assembly check.
                while (element != null && element.IsArray)
                    element = element.GetElementType();

                // Accepted types are HdrImage, Size, primitives and any type from the assembly
                // that defines Float4; everything else stops deserialization with a
                // SerializationException.
                if (element != null &&
                    (element == typeof(HdrImage) || element == typeof(Size) || element.IsPrimitive ||
                     element.Assembly == typeof(Float4).Assembly))
                    return type;

                throw new SerializationException("Unexpected type in image data: " + typeName);
            }
        }
    }
}
