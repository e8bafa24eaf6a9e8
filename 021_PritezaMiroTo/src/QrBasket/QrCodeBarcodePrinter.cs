/*
 * Lays out and draws QR code images, each with an optional caption, on print pages. GetItemSize
 * gives an item's footprint: it swaps width and height when ModuleProperties asks for vertical
 * printing, and adds a caption strip. GetCountItemOnPage and GetQRCodeLocation tile that footprint
 * across the page with the configured margins. Print rotates the image if needed and draws it with
 * its caption. The strip size is shared static state set by SetCountRowOfText, so it should be set
 * before sizes are computed.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.QrBasket
{
    public class QrCodeBarcodePrinter
    {
        /// <summary>
        /// Caption strip thickness in pixels, 15 per line of text; SetCountRowOfText replaces it.
        /// </summary>
        private static int s_maximumLinesForTileInfo = 15;

        public static void Print(Graphics g, Bitmap img, string text, Point location)
        {
            Point imgLocation = location;
            if (!ModuleProperties.Instance.PrintHorizontalOrientation)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    // In vertical mode the caption runs down the left side, so the image is pushed
                    // right by the strip width.
                    imgLocation = new Point(location.X + s_maximumLinesForTileInfo, location.Y);
                }
                
                // RotateFlip turns the caller's bitmap in place, so passing the same bitmap again
                // rotates it a further quarter turn.
                img.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
            }

            g.DrawImage(img, imgLocation);
            
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            using (Font fontArial = new Font("Arial", 9))
            {
                // The text width and the image size are divided by the DPI scale factor before
                // layout.
                var textWidth = (int)(TextRenderer.MeasureText(text, fontArial).Width/DpiCompensateHelper.CompensateDpi(1d));
                Point textLocation = GetTextLocation(textWidth, location, new System.Drawing.Size((int)(img.Size.Width / DpiCompensateHelper.CompensateDpi(1d)), (int)(img.Size.Height / DpiCompensateHelper.CompensateDpi(1d))));

                StringFormat stringFormat = new StringFormat();

                if (!ModuleProperties.Instance.PrintHorizontalOrientation)
                {
                    stringFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                }

                g.DrawString(text, fontArial, Brushes.Black,textLocation, stringFormat);
            }
        }

        private static Point GetTextLocation(int textWidth, Point imgLocation, Size imgSize)
        {
            Point textLocation;
            if (ModuleProperties.Instance.PrintHorizontalOrientation)
            {
                int x = imgLocation.X;
                // Narrower text is centred under the image: image 100 and text 60 move x right by
                // 20. Wider text starts at the image's left edge.
                if (textWidth < imgSize.Width)
                {
                    x += (imgSize.Width - textWidth)/2;
                }

                // The caption sits two pixels below the image.
                textLocation = new Point(x, imgLocation.Y + imgSize.Height + 2);
            }
            else
            {
                // Vertical text runs along the image height, so centring uses the height instead
                // of the width.
                int y = imgLocation.Y;
                if (textWidth < imgSize.Height)
                {
                    y += (imgSize.Height - textWidth)/2;
                }

                textLocation = new Point(imgLocation.X, y);
            }


            return textLocation;
        }

        public static Size GetItemSize(Size imageSize, bool printText = true)
        {
            var width = ModuleProperties.Instance.PrintHorizontalOrientation
                            ? imageSize.Width
                            : imageSize.Height;
            var height = ModuleProperties.Instance.PrintHorizontalOrientation
                             ? imageSize.Height
                             : imageSize.Width;

            // Without text the footprint is just the image, with its sides swapped in vertical
            // mode.
            if (!printText)
            {
                return new Size(width, height);
            }

            if (ModuleProperties.Instance.PrintHorizontalOrientation)
            {
                height += s_maximumLinesForTileInfo;
            }
            else
            {
                width += s_maximumLinesForTileInfo;
            }

            return new Size(width, height);
        }

        public static int GetCountItemOnPage(Rectangle pageBounds, Size size)
        {
            // This setting overrides the grid count, even if the item would not fit.
            if (ModuleProperties.Instance.PrintOneItemOnPage)
            {
                return 1;
            }

            var countHor = GetHorizontalCountItemOnPage(pageBounds, size);
            var countVer = GetVerticalCountItemOnPage(pageBounds, size);

            return countHor * countVer;
        }

        private static int GetVerticalCountItemOnPage(Rectangle pageBounds, Size itemSize)
        {
            // n = H / (h + m) counts items that fit with a trailing margin; one more is added if n
            // + 1 items fit without the last margin. For H = 100, h = 30, m = 5: n = 2, 3 * 35 - 5
            // = 100 fits, so the result is 3.
            var result = pageBounds.Height / (itemSize.Height + ModuleProperties.Instance.PrintVerticalMarginBetweenItems);

            var temp = (result + 1) * (itemSize.Height + ModuleProperties.Instance.PrintVerticalMarginBetweenItems) - ModuleProperties.Instance.PrintVerticalMarginBetweenItems;

            if (pageBounds.Height >= temp)
            {
                result++;
            }

            return result;
        }

        private static int GetHorizontalCountItemOnPage(Rectangle pageBounds, Size itemSize)
        {
            // Same counting as the vertical case, using widths and the horizontal margin.
            var result = pageBounds.Width / (itemSize.Width + ModuleProperties.Instance.PrintHorizontalMarginBetweenItems);

            var temp = (result + 1) * (itemSize.Width + ModuleProperties.Instance.PrintHorizontalMarginBetweenItems) - ModuleProperties.Instance.PrintHorizontalMarginBetweenItems;

            if (pageBounds.Width >= temp)
            {
                result++;
            }

            return result;
        }

        public static Point GetQRCodeLocation(Rectangle pageBounds, Size size, int imageNumber)
        {
            var countInRow = GetHorizontalCountItemOnPage(pageBounds, size);

            // Returning early avoids dividing by zero below when no item fits across the page.
            if (countInRow == 0)
            {
                return new Point(0,0);
            }

            // Items fill left to right, then downward. With 3 per row, item 4 lands one width plus
            // one margin across and one height plus one margin down, relative to the origin rather
            // than pageBounds.
            var row = imageNumber % countInRow; 
            var x = row * size.Width;
            x += ModuleProperties.Instance.PrintHorizontalMarginBetweenItems*row;

            var col = imageNumber / countInRow;
            var y = col * size.Height;
            y += ModuleProperties.Instance.PrintVerticalMarginBetweenItems * col;

            return new Point(x,y);
        }

        public static void SetCountRowOfText(int count)
        {
            // For example, 2 lines gives a 30-pixel caption strip.
            s_maximumLinesForTileInfo = 15 * count;
        }
    }
}
