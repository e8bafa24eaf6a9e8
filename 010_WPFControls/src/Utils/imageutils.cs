using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using Priteza;
using Priteza.Framework;
using Priteza.Framework.Util;

namespace WPFControls.Utils
{
    /// <summary>
    ///     Class for work with images on UI
    /// </summary>
    [NineRays.Obfuscator.NotObfuscate]
    static public class ImageUtils
    {
        /// <summary>
        ///     WPF image of a GDI icon. GetHbitmap creates a GDI bitmap handle on every call; it is released after copying.
        /// </summary>
        static public BitmapSource IconToImageSource(Icon icon)
        {
            using (Bitmap bitmap = icon.ToBitmap())
            {
                IntPtr hBitmap = bitmap.GetHbitmap();
                try
                {
                    return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }
        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        ///     Method tries to find image to be shown in UI, if can't find, returns image which is specified by the library. Bitmap frame is alwais fills in readable format.
        /// </summary>
        /// <param name="fileName"> Name of the file witch contents an image </param>
        /// <returns> Readable bitmap image </returns>
        static public BitmapFrame GetDecodedImage(string fileName)
        {
            // Every failure path yields the skin's "not available" image, so callers always get a
            // frame.
            try
            {
                // Passing through a Bitmap and PNG stream gives WPF a format it can always decode,
                // whatever the source encoding.
                Image img = ImageUtil.DecodeVsJpeg(fileName, true);
                Bitmap bmp = null;

                if(img == null)
                {
                    bmp = new Bitmap(Get.SkinManager.GetImageById("\\NA_big.jpg"));
                }
                else
                {
                    bmp = new Bitmap(img);
                }

                MemoryStream stream = new System.IO.MemoryStream();
                bmp.Save(stream, ImageFormat.Png); // this way it Returns you as PNG and not as MemoryStream    
                stream.Position = 0;
                // The stream stays open and is held by the frame, so it must not be disposed here.
                BitmapFrame bmpFrame = BitmapFrame.Create(stream);

                return bmpFrame;
            }
            catch
            {
                Bitmap bmp = new Bitmap(Get.SkinManager.GetImageById("\\NA_big.jpg"));
                MemoryStream stream = new System.IO.MemoryStream();
                bmp.Save(stream, ImageFormat.Png); // this way it Returns you as PNG and not as MemoryStream    
                stream.Position = 0;
                BitmapFrame bmpFrame = BitmapFrame.Create(stream);

                return bmpFrame;
            }
        }

        /// <summary>
        ///     Method tries to find image to be shown in UI, If file is failed, try to use Vs010 decoder.
        /// </summary>
        /// <param name="fileName"> Name of the file witch contents an image </param>
        /// <returns> Readable bitmap image </returns>
        static public Image GetImageWithDecoding(string fileName)
        {
            // The ordinary GDI+ loader is tried first; the special decoder is only a fallback and
            // may itself return null.
            try
            {
                return Image.FromFile(fileName);
            }
            catch (Exception)
            {
                return ImageUtil.DecodeVsJpeg(fileName, true);
            }
        }

        /// <summary>
        /// Return a wpf-image object from a URI containing an image.
        /// </summary>
        /// <param name="uri">URI of the image</param>
        /// <returns></returns>
        static public BitmapImage GetBitmapImage(Uri uri)
        {
            // Without a cache option the image loads from the URI on demand and may keep the
            // source in use.
            var myBitmapImage = new BitmapImage();
            myBitmapImage.BeginInit();
            myBitmapImage.UriSource = uri;
            myBitmapImage.EndInit();
            return myBitmapImage;
        }

        /// <summary>
        ///     Convert System.Drawing.Image to System.Windows.Media.Imaging.BitmapImage
        /// </summary>
        /// <param name="img">Image to converting</param>
        /// <returns>Returns BitmapImage which was converted from another source</returns>
        static public BitmapImage ConvertToBitmapImage(Image img)
        {
            using (var memory = new MemoryStream())
            {
                img.Save(memory, ImageFormat.Png);
                // Rewind is required, otherwise the decoder reads from the end of the stream and
                // gets nothing.
                memory.Position = 0;

                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad decodes fully before EndInit returns, which is why the stream can be
                // disposed on leaving the using block.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();

                return bitmapImage;
            }
        }
    }
}
