/*
 * Gives direct access to a bitmap's pixel memory for reading and writing single pixels or
 * rectangular blocks. The constructor locks the whole bitmap in one of two layouts: 3-byte RGB
 * when the source is already 24 bpp RGB, and 4-byte ARGB for everything else. Every accessor then
 * computes byte offsets from Scan0 and Stride and goes through Marshal reads and writes. The lock
 * stays held until Dispose unlocks it. No accessor checks coordinates.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Locks the bits of a bitmap and gives fast access to its pixels.
    /// Only 24 bpp RGB and 32 bpp ARGB layouts are used.
    /// </summary>
    public class FastAccessBitmapWrapper : IDisposable
    {
        private readonly BitmapData m_bitmapData;
        private readonly Bitmap m_bitmap;
        private readonly PixelFormat m_pixelFormat;

        public int Width
        {
            get { return m_bitmapData.Width; }
        }

        public int Height
        {
            get { return m_bitmapData.Height; }
        }

        /// <summary>
        /// Locks the bits of the given bitmap.
        /// </summary>
        /// <param name="bitmap">The bitmap to wrap.</param>
        /// <param name="readOnly">Lock the bits for reading only.</param>
        public FastAccessBitmapWrapper(Bitmap bitmap, bool readOnly = false)
        {
            if (bitmap == null) throw new ArgumentNullException("bitmap");

            m_bitmap = bitmap;
            m_pixelFormat = bitmap.PixelFormat;
            // Any other format, including indexed or 16 bpp layouts, is locked as 32 bpp ARGB.
            // GDI+ converts the pixels into that layout on lock and, for a read-write lock, back
            // on unlock.
            if (m_pixelFormat != PixelFormat.Format24bppRgb)
                m_pixelFormat = PixelFormat.Format32bppArgb;

            ImageLockMode lockMode = readOnly ? ImageLockMode.ReadOnly : ImageLockMode.ReadWrite;
            m_bitmapData = m_bitmap.LockBits(new Rectangle(0, 0, m_bitmap.Width, m_bitmap.Height), lockMode, m_pixelFormat);
        }

        /// <summary>
        /// Must be called before the bitmap is used normally again, because the bits stay locked
        /// until UnlockBits.
        /// </summary>
        public void Dispose()
        {
            m_bitmap.UnlockBits(m_bitmapData);
        }

        public Color GetPixelColor(int x, int y)
        {
            return Color.FromArgb(GetPixelArgb(x, y));
        }

        public int GetPixelArgb(int x, int y)
        {
            return ReadPixelArgb(x, y);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private int ReadPixelArgb(int x, int y)
        {
            int offset;
            switch (m_pixelFormat)
            {
                case PixelFormat.Format24bppRgb:
                    // The offset is the row start plus 3 bytes per pixel. Rows are padded, so
                    // Stride can exceed Width * 3: width 5 gives a stride of 16, so pixel (2,1)
                    // sits at 16 + 6 = 22.
                    offset = y * m_bitmapData.Stride + x * 3;
                    // A little-endian 16-bit read puts blue in bits 0-7 and green in bits 8-15,
                    // already the low bits of an ARGB int. Red is shifted to bits 16-23, and alpha
                    // is forced to 255 because this layout stores none.
                    ushort blueGreen = (ushort)Marshal.ReadInt16(m_bitmapData.Scan0, offset);
                    byte red = Marshal.ReadByte(m_bitmapData.Scan0, offset + 2);
                    return blueGreen | red << 16 | unchecked((int)0xFF000000);

                case PixelFormat.Format32bppArgb:
                    offset = y * m_bitmapData.Stride + x * 4;
                    // The bytes are stored B, G, R, A, so a little-endian 32-bit read gives
                    // 0xAARRGGBB, the packing used by Color.FromArgb and ToArgb.
                    return Marshal.ReadInt32(m_bitmapData.Scan0, offset);
            }
            return 0;
        }

        public void SetPixel(int x, int y, Color color)
        {
            int offset;
            int argb = color.ToArgb();
            switch (m_pixelFormat)
            {
                case PixelFormat.Format24bppRgb:
                    offset = y * m_bitmapData.Stride + x * 3;
                    // The low 16 bits of the ARGB value are written as bytes B then G, red goes to
                    // the third byte, and the color's alpha is dropped.
                    Marshal.WriteInt16(m_bitmapData.Scan0, offset, (short)(argb & 0xFFFF));
                    Marshal.WriteByte(m_bitmapData.Scan0, offset + 2, color.R);
                    break;

                case PixelFormat.Format32bppArgb:
                    offset = y * m_bitmapData.Stride + x * 4;
                    Marshal.WriteInt32(m_bitmapData.Scan0, offset, argb);
                    break;
            }
        }

        /// <summary>
        /// Colors are row-major in data, so data[column + row * width] lands at (locationX +
        /// column, locationY + row). Data needs at least width * height entries.
        /// </summary>
        public void SetPixelBlock(int locationX, int locationY, int width, int height, Color[] data)
        {
            int offset;
            switch (m_pixelFormat)
            {
                case PixelFormat.Format24bppRgb:
                    for (int row = 0; row < height; row++)
                    {
                        for (int column = 0; column < width; column++)
                        {
                            int argb = data[column + row * width].ToArgb();
                            offset = (row + locationY) * m_bitmapData.Stride + (column + locationX) * 3;
                            Marshal.WriteInt16(m_bitmapData.Scan0, offset, (short)(argb & 0xFFFF));
                            Marshal.WriteByte(m_bitmapData.Scan0, offset + 2, data[column + row * width].R);
                        }
                    }
                    break;

                case PixelFormat.Format32bppArgb:
                    for (int row = 0; row < height; row++)
                    {
                        for (int column = 0; column < width; column++)
                        {
                            int argb = data[column + row * width].ToArgb();
                            offset = (row + locationY) * m_bitmapData.Stride + (column + locationX) * 4;
                            Marshal.WriteInt32(m_bitmapData.Scan0, offset, argb);
                        }
                    }
                    break;
            }
        }

        public IntPtr Scan0
        {
            get { return m_bitmapData.Scan0; }
        }

        public int Stride
        {
            get { return m_bitmapData.Stride; }
        }

        /// <summary>
        /// Size of the locked buffer including row padding.
        /// </summary>
        public uint TotalBytes
        {
            get { return (uint)(m_bitmapData.Stride * m_bitmapData.Height); }
        }
    }
}
