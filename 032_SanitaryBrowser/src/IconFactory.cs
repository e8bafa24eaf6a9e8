/*
 * Scales an image to a square bitmap, encodes it as PNG and wraps the PNG in a single-image icon.
 * It patches a shared static header array in place, writes that header followed by the PNG bytes,
 * and loads the result as an Icon, so each call overwrites the values the previous call left in
 * the header.
 */
using System.Drawing;

namespace SanitaryBrowser
{
    public static class IconFactory
    {
        public static Icon CreateIcon(Image image, int size = 16)
        {
            // The image is stretched to size by size pixels whatever its aspect ratio, so a 640 by
            // 480 image becomes 16 by 16 by default.
            using (Bitmap bitmap = new Bitmap(image, new Size(size, size)))
            {
                byte[] pngData;
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    memoryStream.Position = 0;
                    pngData = memoryStream.ToArray();
                }

                using (System.IO.MemoryStream memoryStream2 = new System.IO.MemoryStream())
                {
                    // A byte holds at most 255, so any size of 256 or more is written as 0 rather
                    // than wrapping; without this step 300 would be stored as 44.
                    if (size >= 256)
                    {
                        size = 0;
                    }

                    IconHeader[6] = (byte)size;
                    IconHeader[7] = (byte)size;
                    // The PNG length is split into four bytes, lowest first. For example, 1000
                    // bytes gives 232, 3, 0 and 0.
                    IconHeader[14] = (byte)(pngData.Length & 255);
                    IconHeader[15] = (byte)((pngData.Length >> 8) & 255);
                    IconHeader[16] = (byte)((pngData.Length >> 16) & 255);
                    IconHeader[17] = (byte)((pngData.Length >> 24) & 255);
                    // Stores the header's own length, 22, as the offset of the image data, which
                    // matches the PNG being written directly after the header.
                    IconHeader[18] = (byte)IconHeader.Length;
                    memoryStream2.Write(IconHeader, 0, IconHeader.Length);
                    memoryStream2.Write(pngData, 0, pngData.Length);
                    // Rewinds so the Icon constructor reads from the first header byte instead of
                    // the end of the stream.
                    memoryStream2.Position = 0;
                    return new System.Drawing.Icon(memoryStream2);
                }
            }
        }

        private static byte[] IconHeader = new byte[]
        {
        0,
        0,
        1,
        0,
        1,
        0,
        0,
        0,
        0,
        0,
        1,
        0,
        24,
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0
        };
    }
}
