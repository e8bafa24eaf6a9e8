/*
 * Draws small GDI+ decorations onto a System.Drawing.Graphics supplied by the caller: separator
 * lines, triangular corner indicators, a bevelled border and an open frame whose sides fade out at
 * the bottom. Each method stands alone and creates and disposes its own pens, brushes and paths in
 * using blocks. Indicator sizes go through DpiCompensateHelper.CompensateDpi, except in the
 * right-click variant, which uses fixed pixel sizes. Several methods take their colours from
 * ColorSchema rather than from parameters.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin
{
    public static class CommonGraphicMethods
    {
        /// <summary>
        /// Draws one solid 2-pixel line of the given colour straight down from p1 for height
        /// pixels; no gradient is applied.
        /// </summary>
        public static void DrawVerticalSeparatorGradient(System.Drawing.Graphics g, Point p1, int height, Color color)
        {
            var aSeparatorTop = p1;
            var aSeparatorBot = new Point(p1.X, p1.Y + height);

            using (Pen aPen = new Pen(color, 2.0f))
            {
                g.DrawLine(aPen, aSeparatorTop, aSeparatorBot);
            }
        }

        /// <summary>
        /// Draws a filled right triangle in the bottom-right corner of bound. Its right angle is
        /// inset by a scaled 4 pixels and each leg is a scaled 7 pixels long; unscaled, bound
        /// (0,0,100,40) gives the points (96,36), (89,36) and (96,29). The outline is drawn in
        /// backColor first, then the fill uses ColorSchema.FontColor, or gray when disabled.
        /// </summary>
        public static void DrawSettingsIndicator(Graphics g, Rectangle bound, Color backColor, bool enabled)
        {

            int indicSize = DpiCompensateHelper.CompensateDpi(4);
            int indicTriSize = DpiCompensateHelper.CompensateDpi(7);
            Point p1 = new Point(bound.Right - indicSize, bound.Bottom - indicSize);
            Point p2 = new Point(bound.Right - indicSize - indicTriSize, bound.Bottom - indicSize);
            Point p3 = new Point(bound.Right - indicSize, bound.Bottom - indicSize - indicTriSize);

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(p1, p2);
                path.AddLine(p2, p3);
                path.AddLine(p3, p1);

                using (Pen pathPen = new Pen(backColor))
                {
                    g.DrawPath(pathPen, path);
                }
                using (SolidBrush pathBrush = new SolidBrush(ColorSchema.FontColor))
                {
                    // Brushes.Gray is a shared system brush, so it is passed directly and not
                    // disposed; the FontColor brush is created and disposed even when it goes
                    // unused.
                    g.FillPath(enabled ? pathBrush : Brushes.Gray, path);
                }
            }
        }

        /// <summary>
        /// Draws an upward-pointing triangle near the top of bound: apex at Top + 4, base at Top +
        /// 10 and 10 wide, all scaled. The horizontal centre is bound.Right / 2, which is the
        /// middle of the bound only when Left is 0; unscaled, (0,0,40,20) gives (20,4), (15,10) and
        /// (25,10). Integer division drops the half pixel when the scaled width is odd.
        /// </summary>
        public static void DrawMenuIndicator(Graphics g, Rectangle bound, Color backColor, bool enabled)
        {
            int indicSize = DpiCompensateHelper.CompensateDpi(4);
            int indicTriSize = DpiCompensateHelper.CompensateDpi(10);
            Point p1 = new Point(bound.Right / 2, bound.Top + indicSize);
            Point p2 = new Point(bound.Right / 2 - indicTriSize / 2, bound.Top + indicTriSize);
            Point p3 = new Point(bound.Right / 2 + indicTriSize / 2, bound.Top + indicTriSize);

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(p1, p2);
                path.AddLine(p2, p3);
                path.AddLine(p3, p1);

                using (Pen pathPen = new Pen(backColor))
                {
                    g.DrawPath(pathPen, path);
                }
                using (SolidBrush pathBrush = new SolidBrush(ColorSchema.FontColor))
                {
                    g.FillPath(enabled ? pathBrush : Brushes.Gray, path);
                }
            }
        }

        public static void DrawSettingsIndicator(Graphics g, Rectangle bound, Color backColor)
        {
            DrawSettingsIndicator(g, bound, backColor, true);
        }

        /// <summary>
        /// Mirrors the settings indicator into the bottom-left corner, with the right angle at
        /// (Left + 4, Bottom - 4) and the legs running up and to the right. When enabled it fills
        /// with black rather than the scheme font colour.
        /// </summary>
        public static void DrawDialogIndicator(Graphics g, Rectangle bound, Color backColor, bool enabled)
        {
            int indicSize = DpiCompensateHelper.CompensateDpi(4);
            int indicTriSize = DpiCompensateHelper.CompensateDpi(7);
            Point p1 = new Point(bound.Left + indicSize, bound.Bottom - indicSize);
            Point p2 = new Point(bound.Left + indicSize, bound.Bottom - indicSize - indicTriSize);
            Point p3 = new Point(bound.Left + indicSize + indicTriSize, bound.Bottom - indicSize);

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(p1, p2);
                path.AddLine(p2, p3);
                path.AddLine(p3, p1);

                using (Pen pathPen = new Pen(backColor))
                {
                    g.DrawPath(pathPen, path);
                }
                g.FillPath(enabled ? Brushes.Black : Brushes.Gray, path);
            }
        }

        /// <summary>
        /// Draws the same bottom-right triangle as DrawSettingsIndicator, but with fixed 4 and 7
        /// pixel sizes that are not DPI-scaled, and a black fill when enabled.
        /// </summary>
        public static void DrawDialogIndicatorForRightClick(Graphics g, Rectangle bound, Color backColor, bool enabled)
        {
            int indicSize = 4;
            int indicTriSize = 7;
            Point p1 = new Point(bound.Right - indicSize, bound.Bottom - indicSize);
            Point p2 = new Point(bound.Right - indicSize, bound.Bottom - indicSize - indicTriSize);
            Point p3 = new Point(bound.Right - indicSize - indicTriSize, bound.Bottom - indicSize);

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(p1, p2);
                path.AddLine(p2, p3);
                path.AddLine(p3, p1);

                using (Pen pathPen = new Pen(backColor))
                {
                    g.DrawPath(pathPen, path);
                }
                g.FillPath(enabled ? Brushes.Black : Brushes.Gray, path);
            }
        }

        public static void DrawDialogIndicator(Graphics g, Rectangle bound, Color backColor)
        {
            DrawDialogIndicator(g, bound, backColor, true);
        }

        /// <summary>
        /// Draws thicknes + 1 nested one-pixel rings because the loop bound is inclusive, so
        /// thicknes 0 still draws one ring. Top and left edges use lightColor and right and bottom
        /// use darkColor, which gives a raised look when lightColor is the brighter one.
        /// </summary>
        public static void Draw3DBorder(Graphics g, Rectangle rect, int thicknes, Color lightColor, Color darkColor)
        {
            using (Pen lightPen = new Pen(lightColor))
            using (Pen darkPen = new Pen(darkColor))
            {
                for (int i = 0; i <= thicknes; i++)
                {
                    Point p1 = new Point(rect.Left + i, rect.Top + i);
                    // Rectangle.Right and Bottom lie one past the last pixel, hence the - 1, so
                    // ring 0 sits on the rectangle's own edge.
                    Point p2 = new Point(rect.Right - i - 1, rect.Top + i);
                    Point p3 = new Point(rect.Right - i - 1, rect.Bottom - i - 1);
                    Point p4 = new Point(rect.Left + i, rect.Bottom - i - 1);
                    g.DrawLine(lightPen, p1, p2);
                    g.DrawLine(darkPen, p2, p3);
                    g.DrawLine(darkPen, p3, p4);
                    g.DrawLine(lightPen, p4, p1);
                }
            }
        }

        /// <summary>
        /// Draws an open frame: a top line, a cross line at Bottom - gradientHeight, solid sides
        /// down to that line, and short side segments below it that fade from ControlBackColor to
        /// transparent. For bound (0,0,100,60) and gradientHeight 20, the cross line is at y 40 and
        /// the fades run 12 pixels (20 / 2 + 2) to y 52, leaving the last 8 pixels empty.
        /// </summary>
        public static void DrawPrevNextGroupFrame(Graphics g, Rectangle bound, int gradientHeight)
        {
            int startingGradientY = bound.Bottom - gradientHeight;
            int gradientFromTo = gradientHeight / 2 + 2;

            using (Pen linePen = new Pen(ColorSchema.ControlBackColor))
            {
                g.DrawLine(linePen, bound.Left, bound.Top, bound.Right - 1, bound.Top);
                g.DrawLine(linePen, bound.Left, startingGradientY, bound.Right - 1, startingGradientY);

                Color transparent = Color.FromArgb(0, ColorSchema.ControlBackColor);
                // The gradient rectangle sits at x 0 with width 1, but a vertical gradient varies
                // only with y, so it colours segments at any x. It spans the fading segment's y
                // range exactly when gradientHeight is even.
                using (Brush leftGradBrush = new LinearGradientBrush(
                    (new Rectangle(0, startingGradientY, 1, gradientFromTo)),
                    ColorSchema.ControlBackColor,
                    transparent, LinearGradientMode.Vertical))
                {
                    using (Pen gradPen = new Pen(leftGradBrush))
                    {
                        g.DrawLine(gradPen, new Point(bound.Left, startingGradientY), new Point(bound.Left, bound.Bottom - gradientHeight / 2 + 2));
                    }
                }
                g.DrawLine(linePen, bound.Left, bound.Top, bound.Left, startingGradientY);
            }

            using (Pen linePen = new Pen(ColorSchema.ControlBackColor))
            {
                Color transparent = Color.FromArgb(0, ColorSchema.ControlBackColor);
                using (Brush rightGradBrush = new LinearGradientBrush(
                    (new Rectangle(0, startingGradientY, 1, gradientFromTo)),
                    ColorSchema.ControlBackColor,
                    transparent, LinearGradientMode.Vertical))
                {
                    using (Pen gradPen = new Pen(rightGradBrush))
                    {
                        g.DrawLine(gradPen, new Point(bound.Right - 1, startingGradientY), new Point(bound.Right - 1, bound.Bottom - gradientHeight / 2 + 2));
                    }
                }
                g.DrawLine(linePen, bound.Right - 1, bound.Top, bound.Right - 1, startingGradientY);
            }
        }
    }
}
