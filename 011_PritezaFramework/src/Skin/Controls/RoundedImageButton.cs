/*
 * Draws a panel as a button with a rounded or square outline, filled with a vertical two-color
 * gradient chosen by mouse state, plus an optional image scaled to the control's height. The mouse
 * overrides move the private State between Normal, Hovered and Pushed and invalidate. OnPaint then
 * asks GetBrush for that state's colors and GetRoundPath for the outline. Checked forces the
 * pushed colors whatever the state, and AutoCheck flips Checked on each mouse up. Every property
 * setter except Description's calls ReDraw when the value changes, so the next paint picks it up.
 * A tooltip owned by the control shows Description on hover.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// A button with rounded edges
    /// </summary>
    [ToolboxBitmap(typeof(RoundedImageButton))]
    [DefaultProperty("RoundValue")]
    [System.ComponentModel.Description("Image Button with rounded corners")]
    [ToolboxItem(true)]
    public sealed class RoundedImageButton : Panel
    {
        #region Fields

        /// <summary>
        /// When true, GetBrush uses the pushed colors in every mouse state, so a checked button
        /// always looks pressed.
        /// </summary>
        private bool _checked;
        private bool _autoCheck;
        private Image _image;
        /// <summary>
        /// The initial 10 is not passed through the RoundValue setter's clamps; only values
        /// assigned through the property are limited by the control's size.
        /// </summary>
        private float m_roundValue = 10;
        private Color m_gradientColor1 = Color.White;
        private Color m_gradientColor2 = Color.WhiteSmoke;
        private Color m_hoverColor1 = Color.WhiteSmoke;
        private Color m_hoverColor2 = Color.White;
        private Color m_pushedColor1 = Color.LightGray;
        private Color m_pushedColor2 = Color.DarkGray;
        /// <summary>
        /// Also backs Description; OnMouseEnter reads it each time, so a new value shows from the
        /// next hover on.
        /// </summary>
        public string m_description = String.Empty;
        /// <summary>
        /// Each button owns its own tooltip, which Dispose releases when disposing is true.
        /// </summary>
        private ToolTip toolTip = new ToolTip();
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RoundedImageButton"/> class.
        /// </summary>
        public RoundedImageButton()
        {
            // UserPaint leaves all drawing to OnPaint, ResizeRedraw repaints on every resize so
            // the path follows the new size, and SupportsTransparentBackColor allows a Transparent
            // BackColor behind the rounded corners.
            SetStyle(
                ControlStyles.UserPaint          |
                ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.OptimizedDoubleBuffer    , true);
            // A non-selectable control cannot take focus, so clicking it does not move focus away
            // from other controls.
            SetStyle(ControlStyles.Selectable, false);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;    // WS_EX_TRANSPARENT, makes controls transparent
                return cp;
            }
        }
        #region Properties

        /// <summary>
        /// Gets or sets value indicating whether button is in checked state
        /// </summary>
        [DefaultValue(false)]
        [Category("Misc")]
        [System.ComponentModel.Description("Determines whether button is in checked state.")]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                // Only a real change stores the value and repaints, so assigning the same value
                // costs nothing.
                if (_checked != value)
                {
                    _checked = value;
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether button should automatically 
        /// update its state when clicked
        /// </summary>
        [DefaultValue(false)]
        [Category("Misc")]
        [System.ComponentModel.Description("Determines whether button changes checked state after clicking on it.")]
        public bool AutoCheck
        {
            get { return _autoCheck; }
            set
            {
                if (_autoCheck != value)
                {
                    _autoCheck = value;
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets state of the button
        /// </summary>
        [Browsable(false)]
        private ButtonUserState State { get; set; }

        /// <summary>
        /// Circle value (radius)
        /// </summary>
        [DefaultValue(10f)]
        [System.ComponentModel.Description("Specifies the radius for rounding corners. Set 0 for straight corners.")]
        [Category("Visual")]
        [System.ComponentModel.DisplayName("Round value (radius)")]
        public float RoundValue
        {
            get
            {
                return m_roundValue;
            }
            set
            {
                // Equality is tested against the raw value before clamping, so assigning a value
                // above the limits re-runs the clamps even if the stored radius is already at
                // them.
                if (m_roundValue == value)
                {
                    return;
                }

                // Negative radii are rejected; zero is allowed and makes GetRoundPath draw a plain
                // rectangle.
                if (value < 0f)
                {
                    throw new ArgumentOutOfRangeException("value", "Corner radius must be >= than zero");
                }

                // The clamps run in order: first a cap of 100, then half the width, then half the
                // height. Example: Width 60, Height 30, value 40 stays 40 after the first check,
                // also after the width check (half width is 30), and becomes 15 after the height
                // check. They use the size at the moment of assignment, and a later resize does
                // not re-clamp.
                if (value > 100)
                {
                    value = 100;
                }

                if (value > Width / 2f)
                {
                    value = Width / 2f;
                }

                if (value > Height / 2f)
                {
                    value = Height / 2f;
                }

                m_roundValue = value;
                ReDraw();
            }
        }

        /// <summary>
        /// Starting gradient color in default state
        /// </summary>
        [Category("Visual")]
        [System.ComponentModel.Description("Specifies the starting gradient color in default state.")]
        public Color Color1
        {
            get
            {
                return m_gradientColor1;
            }
            set
            {
                if (m_gradientColor1 != value)
                {
                    m_gradientColor1 = value;
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Ending gradient color in default state
        /// </summary>
        [System.ComponentModel.Description("Specifies the ending gradient color in default state.")]
        [Category("Visual")]
        public Color Color2
        {
            get
            {
                return m_gradientColor2;
            }
            set
            {
                if (m_gradientColor2 != value)
                {
                    m_gradientColor2 = value;
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Starting gradient color in hovered state
        /// </summary>
        [System.ComponentModel.Description("Specifies the starting gradient color in hovered state.")]
        [Category("Visual")]
        public Color HoverColor1
        {
            get
            {
                return m_hoverColor1;
            }
            set
            {
                if (m_hoverColor1 != value)
                {
                    m_hoverColor1 = value;
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Ending gradient color in hovered state
        /// </summary>
        [System.ComponentModel.Description("Specifies the ending gradient color in hovered state.")]
        [Category("Visual")]
        public Color HoverColor2
        {
            get
            {
                return m_hoverColor2;
            }
            set
            {
                if (m_hoverColor2 != value)
                {
                    m_hoverColor2 = value;
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Starting gradient color in pushed state
        /// </summary>
        [Category("Visual")]
        [System.ComponentModel.Description("Specifies the starting gradient color in pushed state.")]
        public Color PushedColor1
        {
            get
            {
                return m_pushedColor1;
            }
            set
            {
                if (m_pushedColor1 != value)
                {
                    m_pushedColor1 = value;
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Ending gradient color in pushed state
        /// </summary>
        [Category("Visual")]
        [System.ComponentModel.Description("Specifies the ending gradient color in pushed state.")]
        public Color PushedColor2
        {
            get
            {
                return m_pushedColor2;
            }
            set
            {
                if (m_pushedColor2 != value)
                {
                    m_pushedColor2 = value;
                    ReDraw();
                }
            }
        }
        /// <summary>
        /// Image displayed on the button
        /// </summary>
        [Category("Visual")]
        [System.ComponentModel.Description("Specifies the image to display.")]
        public Image Image
        {
            get { return _image; }
            set
            {
                // This is a reference comparison, so reassigning the same Image instance does not
                // repaint, even if its pixels were changed.
                if (_image == value)
                {
                    return;
                }

                _image = value;
                ReDraw();
            }
        }

        /// <summary>
        /// The description which should be shown as tip when mouse hovers the button.
        /// </summary>
        [Category("Visual")]
        [System.ComponentModel.Description("Specifies the tip to display.")]
        public string Description
        {
            get
            {
                return m_description;
            }
            // Unlike the other setters, this neither repaints nor touches the tooltip; the text is
            // used on the next mouse enter.
            set { m_description = value; }
        }
        #endregion

        /// <summary>
        /// Refresh button
        /// </summary>
        private void ReDraw()
        {
            // Invalidate only queues a paint, so several setters called in a row lead to a single
            // repaint.
            Invalidate();
        }

        /// <summary>
        /// Mouse moved on the button
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Capture is true when a button was pressed on this control and is still held as the
            // pointer comes back, so the button shows as pushed instead of hovered.
            State = Capture ? ButtonUserState.Pushed : ButtonUserState.Hovered;
            Invalidate();

            // With an empty description the tooltip is not registered or activated here, so no tip
            // appears for this hover.
            if (!string.IsNullOrEmpty(Description))
            {
                toolTip.ShowAlways = true;
                toolTip.Active = true;
                toolTip.SetToolTip(this, Description);
            }
        }

        /// <summary>
        /// Mouse left the button
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // The tooltip is deactivated before the base handler runs, so the tip disappears as
            // the pointer leaves.
            toolTip.Active = false;
            base.OnMouseLeave(e);
            State = ButtonUserState.Normal;
            Invalidate();
        }

        /// <summary>
        /// Mouse pressed on the button
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            State = ButtonUserState.Pushed;
            Invalidate();
        }

        /// <summary>
        /// Mouse released from button
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // After release the pointer is treated as still over the button, so the hover colors
            // are shown until OnMouseLeave resets State.
            State = ButtonUserState.Hovered;
            // The toggle happens on every mouse up, for any mouse button; the Checked setter
            // repaints when the value flips.
            if (AutoCheck)
            {
                Checked = !Checked;
            }

            Invalidate();
        }

        /// <summary>
        /// Paint Handler
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            var g = pevent.Graphics;
            // Anti-aliasing smooths the arcs of the rounded corners.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The path is rebuilt on every paint from the current RoundValue and ClientRectangle,
            // so size and radius changes need no cached state.
            var gPath = GetRoundPath(RoundValue, ClientRectangle);
            System.Drawing.Brush bkgrBrush = GetBrush();

            g.FillPath(bkgrBrush, gPath);

            // The outline is drawn after the fill with a 1-pixel pen in ForeColor, so it sits on
            // top of the gradient.
            g.DrawPath(new Pen(this.ForeColor, 1), gPath);

            // Draw Image
            if (Image != null)
            {
                // The scale factor maps the image height onto the control height, and the same
                // factor is applied to the width to keep proportions. Example: a 32x32 image in a
                // 24-pixel-high button gives a ratio of 1.333, so both sides become 24 minus the
                // CompensateDpi(3) margin. The control's width is not considered.
                float aspectRatio = (float)(Image.Height) / (float)Height;
                int w1 = (int)(Image.Width / aspectRatio) - DpiCompensateHelper.CompensateDpi(3);
                int h1 = (int)(Image.Height / aspectRatio) - DpiCompensateHelper.CompensateDpi(3);
                // The image is centered in both directions. Example: Width 100 with w1 21 gives x
                // = 39.
                int x = ((Width - w1)/2);
                int y = (Height - h1)/2;
                g.DrawImage(Image, new Rectangle(x, y, w1, h1));

                // The disabled look is a white overlay at alpha 80 over the whole path, drawn only
                // when an image is present.
                if (!Enabled)
                {
                    SolidBrush br = new SolidBrush(Color.FromArgb(80, Color.White));
                    g.FillPath(br, gPath);
                }
                
            }

        }

        /// <summary>
        /// Returns brush depending of the button state
        /// </summary>
        /// <returns>Brush</returns>
        private System.Drawing.Brush GetBrush()
        {
            Color c1;
            Color c2;
            
            switch (State)
            {
                case ButtonUserState.Normal:
                    c1 = Color1;
                    c2 = Color2;
                    break;
                case ButtonUserState.Hovered:
                    c1 = HoverColor1;
                    c2 = HoverColor2;
                    break;
                case ButtonUserState.Pushed:
                    c1 = PushedColor1;
                    c2 = PushedColor2;
                    break;
                // Any State value other than the three handled cases throws.
                default:
                    throw new NotImplementedException();
            }


            // Checked is applied after the switch, so it overrides hover and pushed colors alike.
            if (Checked)
            {
                c1 = PushedColor1;
                c2 = PushedColor2;
            }

            

            // The gradient runs from c1 at the top edge to c2 at the bottom edge of the client
            // area.
            return new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, c1, c2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
        }

        /// <summary>
        /// Returns the path to fill
        /// </summary>
        /// <param name="m_roundRectValue">Radius of the corners</param>
        /// <param name="rectangle">Panel rectangle</param>
        /// <returns>Graphics path to draw</returns>
        private static System.Drawing.Drawing2D.GraphicsPath GetRoundPath(float m_roundRectValue, RectangleF rectangle)
        {
            // Each corner arc is drawn inside a square whose side is twice the radius.
            float diameter = m_roundRectValue * 2;

            var gPath = new System.Drawing.Drawing2D.GraphicsPath();

            // A radius of zero gives straight corners, so a plain rectangle is used.
            if (diameter <= 0f)
            {
                // One pixel is subtracted from the width and height so the 1-pixel outline's right
                // and bottom edges fall inside the client area.
                gPath.AddRectangle(new RectangleF(rectangle.X, rectangle.Y,
                    rectangle.Width - 1 - rectangle.X, rectangle.Height - 1 - rectangle.Y));
                return gPath;
            }

            // The figure starts on the left edge going up, then adds the top-left arc (180 to 270
            // degrees), the top edge, the top-right arc, the right edge going down, the
            // bottom-right arc, the bottom edge going left and the bottom-left arc. GraphicsPath
            // joins each new segment to the previous one. Example: radius 10 and Width 100 put the
            // top-right arc's square at x = 79.
            gPath.AddLine(rectangle.X, rectangle.Height - m_roundRectValue,
                rectangle.X, m_roundRectValue);
            gPath.AddArc(rectangle.X, rectangle.Y, diameter, diameter, 180, 90);

            gPath.AddLine(m_roundRectValue, rectangle.Y,
                rectangle.Width - m_roundRectValue, rectangle.Y);
            // The -1 keeps the right-hand arcs inside the last pixel column, matching the right
            // edge line at Width - 1.
            gPath.AddArc(rectangle.Width - diameter - 1, rectangle.Y,
                diameter, diameter, 270, 90);

            gPath.AddLine(rectangle.Width - 1, m_roundRectValue,
                rectangle.Width - 1, rectangle.Height - m_roundRectValue);
            gPath.AddArc(rectangle.Width - diameter - 1, rectangle.Height - diameter - 1,
                diameter, diameter, 0, 90);

            gPath.AddLine(rectangle.Width - m_roundRectValue - 1, rectangle.Height - 1,
                m_roundRectValue, rectangle.Height - 1);
            // The figure is not closed explicitly; FillPath fills it as if it were closed.
            gPath.AddArc(rectangle.X, rectangle.Height - diameter - 1,
                diameter, diameter, 90, 90);

            return gPath;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

	        // The base class is disposed first; the tooltip is released only on an explicit
	        // dispose, not during finalization.
	        if (!disposing || toolTip == null) return;
	        toolTip.Dispose();
        }
    }
}
