/*
 * Provides a horizontal slider control whose value, Percent, always stays between 0 and 1. A mouse
 * press or a drag with the left button maps the pointer's x position onto the bar. The arrow keys
 * step the value by one hundredth through the overload of SetPercent that takes 0 to 100. Both
 * SetPercent overloads are virtual and end in the clamping Percent setter, and every setter
 * repaints the bar and its marker.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ColorPickerHelpers
{
    /// <summary>
    /// Horizontal slider over a gradient, holding a value from 0 to 1 (Percent). The gradient runs
    /// from Color1 over Color2 to Color3; a click or a drag moves the marker to the mouse.
    /// </summary>
    class PercentSliderBase : Control
    {
        private float percent;
        private Color color1 = Color.Black;
        private Color color2 = Color.Red;
        private Color color3 = Color.White;

        public PercentSliderBase()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public float Percent
        {
            get { return percent; }
            set
            {
                // Out-of-range values are clamped, not rejected: 1.3 becomes 1 and -0.2 becomes 0.
                percent = Math.Max(0f, Math.Min(1f, value));
                Invalidate();
            }
        }

        public Color Color1
        {
            get { return color1; }
            set { color1 = value; Invalidate(); }
        }

        public Color Color2
        {
            get { return color2; }
            set { color2 = value; Invalidate(); }
        }

        public Color Color3
        {
            get { return color3; }
            set { color3 = value; Invalidate(); }
        }

        private RectangleF BarRectangle
        {
            // Leaves 4 pixels on the left and right, 2 on top and 8 below the bar for the marker.
            // A 200 by 30 client gives a bar at (4, 2) sized 192 by 20, and its marker reaches y
            // 29, the last row.
            get { return new RectangleF(4, 2, Math.Max(1, ClientSize.Width - 8), Math.Max(1, ClientSize.Height - 10)); }
        }

        /// <summary>Sets the value from a mouse position over the bar.</summary>
        protected virtual void SetPercent(PointF mousepoint)
        {
            RectangleF bar = BarRectangle;
            // With a bar starting at x 4 and 192 wide, a press at x 100 gives 96 / 192 = 0.5.
            // Points left or right of the bar clamp to 0 or 1.
            Percent = (mousepoint.X - bar.Left) / bar.Width;
        }

        /// <summary>Sets the value from 0 to 100.</summary>
        protected virtual void SetPercent(float percent)
        {
            Percent = percent / 100;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus lets the arrow keys act on this slider and switches the marker to the
            // highlight color.
            Focus();
            if (e.Button == MouseButtons.Left)
            {
                SetPercent(new PointF(e.X, e.Y));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                SetPercent(new PointF(e.X, e.Y));
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Down)
            {
                // Steps one percentage point: 0.5 becomes 49 and then 0.49. At 0 or at 1 the clamp
                // holds the value where it is.
                SetPercent((Percent * 100) - 1);
            }
            else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Up)
            {
                SetPercent((Percent * 100) + 1);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            RectangleF bar = BarRectangle;
            using (LinearGradientBrush brush = new LinearGradientBrush(bar, color1, color3, LinearGradientMode.Horizontal))
            {
                // The three-stop blend overrides the two colors given to the brush and puts Color2
                // at the middle of the bar.
                ColorBlend blend = new ColorBlend();
                blend.Colors = new[] { color1, color2, color3 };
                blend.Positions = new[] { 0f, 0.5f, 1f };
                brush.InterpolationColors = blend;
                e.Graphics.FillRectangle(brush, bar);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bar.X, bar.Y, bar.Width, bar.Height);
            // The marker's tip sits on the bar's bottom edge under the value; the marker is a
            // triangle 8 pixels wide and 7 high.
            float x = bar.Left + (percent * bar.Width);
            PointF[] marker = { new PointF(x, bar.Bottom), new PointF(x - 4, bar.Bottom + 7), new PointF(x + 4, bar.Bottom + 7) };
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.FillPolygon(Focused ? SystemBrushes.Highlight : SystemBrushes.ControlText, marker);
        }
    }
}
