/*
 * Implements a screen eyedropper as a Windows Forms control. A left press starts picking and
 * captures the mouse. Every move, and the release, copies a small screen area centred on the
 * pointer into the snapshot bitmap and reads its centre pixel into SelectedColor. The bitmap is
 * the client size divided by Zoom, so drawing it back at Zoom times fills the control while
 * picking. Otherwise the control paints the chosen color with a pipette symbol. The control owns
 * the bitmap: it recreates it when the size or zoom changes and frees it on dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ColorPickerHelpers
{
    /// <summary>
    /// Eyedropper: press the mouse on it and drag anywhere on the screen; it shows the pixels
    /// around the pointer, magnified Zoom times, and SelectedColor is the pixel under the pointer.
    /// The owner reads SelectedColor on MouseUp.
    /// </summary>
    public class ColorPicker : Control
    {
        private Bitmap snapshot;
        /// <summary>
        /// Default magnification; the constructor sizes the bitmap with it before any property can
        /// be set.
        /// </summary>
        private int zoom = 4;
        private bool picking;
        private Color selectedColor = Color.Empty;

        public ColorPicker()
        {
            // Double buffering with all painting done in OnPaint keeps the magnifier from
            // flickering while it redraws on every mouse move. ResizeRedraw repaints the whole
            // control after a resize.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            RecalcSnapshotSize();
        }

        [Browsable(true)]
        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                selectedColor = value;
                Invalidate();
            }
        }

        /// <summary>Magnification of the screen snapshot, at least 1.</summary>
        [DefaultValue(4)]
        public int Zoom
        {
            get { return zoom; }
            set
            {
                // Values below 1 are raised to 1, so the division in RecalcSnapshotSize never
                // divides by zero.
                zoom = Math.Max(1, value);
                RecalcSnapshotSize();
                Invalidate();
            }
        }

        /// <summary>
        /// Sizes the snapshot to the part of the screen that fits the control at the current zoom.
        /// </summary>
        public void RecalcSnapshotSize()
        {
            // Uses integer division: a 65 by 50 client at zoom 4 gives a 16 by 12 snapshot, drawn
            // back as 64 by 48. Math.Max keeps at least one pixel for a tiny control.
            int width = Math.Max(1, ClientSize.Width / zoom);
            int height = Math.Max(1, ClientSize.Height / zoom);
            // Keeps the existing bitmap when its size is unchanged, so repeated resize events do
            // not reallocate it.
            if (snapshot != null && snapshot.Width == width && snapshot.Height == height)
            {
                return;
            }
            if (snapshot != null)
            {
                snapshot.Dispose();
            }
            snapshot = new Bitmap(width, height);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RecalcSnapshotSize();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                picking = true;
                // Capture keeps mouse moves and the release coming to this control while the
                // pointer is outside it.
                Capture = true;
                Cursor = Cursors.Cross;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (picking)
            {
                // Cursor.Position is in screen coordinates, which CopyFromScreen needs; e.Location
                // would be relative to the control.
                TakeSnapshot(Cursor.Position);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (picking)
            {
                // The last snapshot is taken before picking is reset, and base.OnMouseUp runs at
                // the very end, so MouseUp handlers already see the color under the release point.
                TakeSnapshot(Cursor.Position);
                picking = false;
                Capture = false;
                Cursor = Cursors.Default;
            }
            base.OnMouseUp(e);
        }

        private void TakeSnapshot(Point screenPoint)
        {
            try
            {
                using (Graphics g = Graphics.FromImage(snapshot))
                {
                    // Copies a region centred on the point. For a 16 by 12 snapshot at screen
                    // point (500, 300) the copy starts at (492, 294), so pixel (8, 6) is the one
                    // under the pointer.
                    g.CopyFromScreen(screenPoint.X - (snapshot.Width / 2), screenPoint.Y - (snapshot.Height / 2), 0, 0, snapshot.Size);
                }
                // Setting the property rather than the field invalidates the control, so the
                // magnifier repaints after each snapshot.
                SelectedColor = snapshot.GetPixel(snapshot.Width / 2, snapshot.Height / 2);
            }
            catch (Exception)
            {
                // The screen could not be read (e.g. no desktop session): the color stays.
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // One pixel smaller than the client, so the right and bottom edges of the border fall
            // inside the client area.
            Rectangle bounds = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            if (picking)
            {
                e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                // Nearest-neighbour scaling with a half-pixel offset draws each snapshot pixel as
                // a sharp square Zoom pixels wide, aligned to the grid.
                e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                e.Graphics.DrawImage(snapshot, new Rectangle(0, 0, snapshot.Width * zoom, snapshot.Height * zoom));
            }
            else
            {
                // An empty color, the starting value, shows the back color instead.
                using (Brush brush = new SolidBrush(selectedColor.IsEmpty ? BackColor : selectedColor))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
                // A pipette symbol: a slanted stroke with a drop at its tip.
                using (Pen pen = new Pen(ForeColor, 2))
                using (Brush drop = new SolidBrush(ForeColor))
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    e.Graphics.DrawLine(pen, bounds.Right - 4, bounds.Top + 4, bounds.Left + 6, bounds.Bottom - 6);
                    e.Graphics.FillEllipse(drop, bounds.Left + 3, bounds.Bottom - 7, 4, 4);
                }
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && snapshot != null)
            {
                snapshot.Dispose();
                snapshot = null;
            }
            base.Dispose(disposing);
        }
    }
}
