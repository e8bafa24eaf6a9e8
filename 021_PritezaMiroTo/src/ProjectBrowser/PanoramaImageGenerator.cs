/*
 * Builds a preview bitmap for a panorama. The stored preview image is read from a copy of its
 * stream, drawn as a square scaled to the target height and centred horizontally. A panorama icon
 * can optionally be drawn at the square's lower right corner.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Priteza.Framework;
using Priteza.Framework.Panorama;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// Creates panorama preview images
    /// </summary>
    public class PanoramaImageGenerator
    {        
        public static Image CreatePanoramaPreviewImage(PanoramaFile panorama, Size imageSize, bool drawPanoramaIcon = true)
        {
            Image newImage = null;

            using (Stream sourceStream = panorama.MainPreview.Clone().AsIoStream)
            {                
                using (Image imageFromFile = ImageUtil.ReadImageFromStream(sourceStream, true))
                {
                    if (imageFromFile == null)
                    {
                        // An unreadable preview yields a stock skin image instead of a generated
                        // one.
                        return Get.SkinManager.GetImageById("NothingFound.png");
                    }

                    int width  = imageSize.Width;
                    int height = imageSize.Height;

                    newImage = new Bitmap(width, height);

                    using (Graphics g = Graphics.FromImage(newImage))
                    {
                        g.InterpolationMode  = InterpolationMode.High;
                        g.CompositingQuality = CompositingQuality.HighQuality;
                        g.SmoothingMode = SmoothingMode.AntiAlias;

                        Image imagePanoramaPointer = Get.SkinManager.GetImageById("Main\\Panorama.png");

                        int panoramaMarkOffset = 5;
                        // For a 200x120 target the offset is (200-120)/2 = 40, so the square
                        // covers x 40..160. When the target is taller than it is wide, the offset
                        // is negative and the square is cropped on both sides.
                        int topOffset = (width - height) / 2;

                        g.DrawImage(imageFromFile, topOffset, 0, height, height);

                        int panoramaPointerWidth  = DpiCompensateHelper.CompensateDpi(36);
                        int panoramaPointerHeight = panoramaPointerWidth;

                        // With a 36-pixel icon: x = 40 + 120 - 18 + 5 = 147 and y = 120 - 36 = 84.
                        // The icon sits on the bottom edge and straddles the square's right edge,
                        // shifted 5 pixels right.
                        int x = topOffset + height - panoramaPointerWidth / 2 + panoramaMarkOffset;
                        int y = height - panoramaPointerHeight;

                        if (drawPanoramaIcon)
                        {
                            g.DrawImage(imagePanoramaPointer, x, y, panoramaPointerWidth, panoramaPointerHeight);
                        }

                        // The returned bitmap belongs to the caller; the using blocks still
                        // dispose the Graphics and the source image on return.
                        return newImage;
                    }
                }
            }
        }
    }
}
