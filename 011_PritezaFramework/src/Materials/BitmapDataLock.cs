using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Priteza.Framework.Materials
{
    /// <summary>
    /// Locks the whole bitmap for reading in its own pixel format and unlocks it on Dispose.
    /// </summary>
    public sealed class BitmapDataLock : IDisposable
    {
        private readonly Bitmap m_bitmap;

        public BitmapData Data { get; private set; }

        public BitmapDataLock(Bitmap bitmap)
        {
            m_bitmap = bitmap;
            Data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
        }

        public void Dispose()
        {
            if (Data != null)
            {
                m_bitmap.UnlockBits(Data);
                Data = null;
            }
        }
    }
}
