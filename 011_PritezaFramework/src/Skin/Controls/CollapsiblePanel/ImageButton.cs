/*
 * Owner-drawn button that fills its area with a color picked from its mouse state and draws
 * outline lines on its left and bottom edges. It then centers an Image at native size or, when
 * there is none, an Icon. Mouse enter, leave, down and up set Mode, whose setter invalidates, so
 * each change repaints with the matching color. No click logic lives here; owners react to the
 * standard mouse events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls.CollapsiblePanel
{
    public class ImageButton : Control
    {
        private ImageButtonState m_mode;
        private IContainer components;
        [Category("Appearance")]
        public Image Image { get; set; }
        [Category("Appearance")]
        public Icon Icon { get; set; }
        [Category("Appearance")]
        public Color HoveredColor { get; set; }
        [Category("Appearance")]
        public Color PressedColor { get; set; }

        private Color m_outlineColor = Color.LightGray;

        private ImageButtonState Mode
        {
            get
            {
                return m_mode;

            }
            set
            {
                m_mode = value;
                // Repaints even when the value is unchanged.
                Invalidate();
            }
        }

        public ImageButton()
        {
            InitializeComponent();

            // All painting happens in OnPaint, and the control repaints on every resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);

            HoveredColor = Color.LightGray;
            PressedColor = Color.Gray;
        }

        [Category("Appearance")]
        [Description("Gets or sets the color of outline.")]
        public Color OutlineColor
        {
            get { return m_outlineColor; }
            set { m_outlineColor = value; }
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Draw nothing here, since we re the only drawing thing!
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics paintingGDI = pe.Graphics;

#region Button tmp drawing

            Color b2 = GetBackgroundColor();

            paintingGDI.FillRectangle(
                new SolidBrush(b2), ClientRectangle);
#endregion


            // Shrunk by one pixel so the dashed design-time outline stays inside the control.
            Rectangle tempRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);


            // Allow to draw margins.
            if (DesignMode)
            {
                Pen desPen = new Pen(Color.DarkRed, 1f);
                desPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                pe.Graphics.DrawRectangle(desPen, tempRect);
            }

            Pen borderPen = new Pen(OutlineColor);

            // Only the left and bottom edges get a line.
            paintingGDI.DrawLine(borderPen, 0, 0, 0, Height);

            paintingGDI.DrawLine(borderPen, 0, Height - 1, Width, Height - 1);

            paintingGDI.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
            paintingGDI.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            paintingGDI.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            paintingGDI.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;

            if (Image != null)
            {
                // Drawn at native size and centered. A larger image gets a negative offset and is
                // clipped on both sides. Example: a 16×16 image in a 31×38 button lands at (7,
                // 11).
                paintingGDI.DrawImage(Image, (Width - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);

            }
            else if (Icon != null)
            {
                // Icon smaller then button
                if (Icon.Width < Width && Icon.Height < Height)
                {
                    paintingGDI.DrawIcon(Icon, (Width - Icon.Width) / 2, (Height - Icon.Height) / 2);
                }

                // Img bigger then area
                // Following algorithm prevent stretching > original imgHeight/imgWidth

                else
                {
                    // Usable area inside Padding. tmpImgHeight is the icon height when scaled to
                    // Xzone width, and tmpImgWidth is its width when scaled to Yzone height.
                    // Clamping each to its zone keeps the aspect ratio for the tighter side.
                    // Example: a 32×32 icon in a 31×38 button with no padding gives 31 and 38,
                    // clamped to 31×31.
                    Int32 Xzone = Width - Padding.Left - Padding.Right;
                    Int32 Yzone = Height - Padding.Top - Padding.Bottom;

                    Int32 tmpImgHeight = Xzone * Icon.Height / Icon.Width;
                    Int32 tmpImgWidth = Yzone * Icon.Width / Icon.Height;

                    Rectangle rectangle = new Rectangle(
                        tmpImgWidth > Xzone ? 0 : (Xzone - tmpImgWidth) / 2,
                        tmpImgHeight > Yzone ? 0 : (Yzone - tmpImgHeight) / 2,
                        tmpImgWidth > Xzone ? Xzone : tmpImgWidth,
                        tmpImgHeight > Yzone ? Yzone : tmpImgHeight
                        );
                    // Offset discards the X and Y just computed and keeps only the size. The
                    // rectangle is then centered in the whole control, ignoring Padding; the 31×31
                    // example ends at (0, 3).
                    rectangle.Offset(-rectangle.X, -rectangle.Y);
                    rectangle.X = rectangle.X + (Width - rectangle.Width) / 2;
                    rectangle.Y = rectangle.Y + (Height - rectangle.Height) / 2;

                    paintingGDI.DrawIcon(Icon, rectangle);

                }
            }
        }

        /// <summary>
        /// Any Mode outside the three known states throws during painting.
        /// </summary>
        private Color GetBackgroundColor()
        {
            switch (Mode)
            {
                case ImageButtonState.Normal:
                    return BackColor;
                case ImageButtonState.Hovered:
                    return HoveredColor;
                case ImageButtonState.Pressed:
                    return PressedColor;
                default:
                    throw new InvalidOperationException();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Mode = ImageButtonState.Hovered;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Mode = ImageButtonState.Normal;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Mode = ImageButtonState.Pressed;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Boolean inside = ClientRectangle.Contains(e.Location);
            // Releasing over the button returns to Hovered, and releasing elsewhere returns to
            // Normal.
            Mode = inside ? ImageButtonState.Hovered : ImageButtonState.Normal;
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose later disposes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

    }
}
