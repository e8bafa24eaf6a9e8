/*
 * Paints a square swatch for a material and turns images into icons through IconFactory. The
 * swatch is filled with the material's diffuse map when there is one, with its diffuse colour when
 * there is not, and with white for a null material, then framed in black. If any step of painting
 * throws, the swatch is replaced by a copy of a skin image.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Priteza.Datamodel.Materials;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    internal class ImageRenderer
    {    
        public static Image CreateMaterialImage(Material material, Size size)
        {
            Bitmap image = new Bitmap(size.Width, size.Height);

            Graphics graphics = Graphics.FromImage(image);

            try
            {
                Brush brush;
                if (material != null && material.DiffuseMap != null)
                {
                    Image img;
                    try
                    {
                        // If decoding returns null or reading the map throws, the same skin image
                        // is used in place of the map.
                        img = ImageUtil.LoadFromEncodedStream(material.DiffuseMap.GetStream());
                        if (img == null)
                        {
                            img = SkinManager.GetImageById(@"\NA_big.jpg");
                        }
                    }
                    catch (System.Exception)
                    {
                        img = SkinManager.GetImageById(@"\NA_big.jpg");
                    }

                    // ImageUtil fits the image to the requested size before it becomes the brush
                    // texture.
                    img = ImageUtil.FitImageToScale(img, size);

                    brush = new TextureBrush(img);

                    img.Dispose();
                }
                else if (material != null)
                {
                    // The diffuse components are cast straight to int, so they must lie in 0..255.
                    // Color.FromArgb throws otherwise, and the outer catch handles that.
                    brush = new SolidBrush(Color.FromArgb((int)(material.Diffuse.R),
                        (int)(material.Diffuse.G), (int)(material.Diffuse.B)));

                }
                else
                {
                    brush = new SolidBrush(Color.White);
                }

                Pen pen = new Pen(Color.Black, 2.0f);
                graphics.FillRectangle(brush, 0, 0, size.Width, size.Height);
                // The outline lies on the bitmap's outer edges, so only the inner part of the
                // 2-pixel pen shows on each side.
                graphics.DrawRectangle(pen, 0, 0, size.Width, size.Height);

                pen.Dispose();
                brush.Dispose();

            }
            catch
            {
                // The painted bitmap is dropped in favour of a copy of the skin image, or a blank
                // 10x10 bitmap when the skin returns null. Either one can differ from the
                // requested size.
                Image img = SkinManager.GetImageById(@"\NA_big.jpg");
                if (img != null)
                {
                    image = new Bitmap(img);
                }
                else
                {
                    image = new Bitmap(10, 10);
                }
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }

            return image;
        }   

        public static Icon CreateIconFromImage(Image img, int size, bool flip)
        {
            // Builds an icon of size by size pixels from the image.
            return IconFactory.CreateIcon(img, size);
        }
    }
}
