using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Get = Priteza.Framework.Skin.SkinManager;
using System.Drawing.Text;
using System.ComponentModel;
using Priteza.Framework.Util;
using Color = System.Drawing.Color;
using SystemColors = System.Drawing.SystemColors;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Group box with tiled or drawn separator borders at top and bottom and a header that is
    /// either painted text or an optional check box; when the check box is visible, its state
    /// enables or disables every child except itself and labels.
    /// </summary>
    public class SeparatedGroupBox : GroupBox, IPriteZaLiteControl
    {
        #region IPriteZaLiteControl Members

        private bool TopMarginGoodForVisibleChecbox = true;

        bool hideInLiteMode;
        public int TopMarginDiference { get; set; }

        public bool IsSmallMode { get; set; }

        public bool HideInLiteMode
        {
            get { return hideInLiteMode; }
            set { hideInLiteMode = value; }
        }
        #endregion
        public SeparatedGroupBox()
        {
            InitializeComponent();
        }
        public SeparatedGroupBox(IContainer container)
        { container.Add(this); InitializeComponent(); }

        public event EventHandler CheckedChanged;

        // Extension properties
        private const int DefaultTextX = 16;
        private const int DefaultTextY = 10;
        private int m_textLocationX = DefaultTextX;
        private int m_textLocationY = DefaultTextY;
        private int m_textWidth = 0;
        private StringAlignment m_textAlignment = StringAlignment.Near;
        private IContainer components;
        private AdvancedCheckBox m_checkBox;

        public int TextLocationX
        {
            get { return DpiCompensateHelper.CompensateDpi(m_textLocationX); }
            set
            {
                // Out-of-range values are silently ignored, so the previous position stays; the
                // bound uses Width at the time of the call, so a later shrink is not re-checked.
                if (value < 0 || value > Width - DefaultTextX)
                    return;
                m_textLocationX = value;
                Invalidate();
            }
        }

        public int TextLocationY
        {
            get { return DpiCompensateHelper.CompensateDpi(m_textLocationY); }
            set
            {
                if (value < 0 || value > Height - DefaultTextY)
                    return;
                m_textLocationY = value;
                Invalidate();
            }
        }

        protected int TextWidth
        {
            get
            {
                // When no width was set, the header spans the box minus equal margins; with Width
                // 200 and X 16 that is 200 - 32 = 168.
                return m_textWidth <= 0 ? Width - (2 * TextLocationX) : m_textWidth;
            }
            set
            {
                if (value <= 0)
                    return;
                // Clamps so the text plus its left offset and a default right margin fit; with
                // Width 200, X 16 and value 190, 190 + 16 + 16 > 200 gives 200 - 16 - 16 = 168.
                m_textWidth = ((value + TextLocationX + DefaultTextX) > Width) ? Width - TextLocationX - DefaultTextX : value;
                // Keeps the header check box as wide as the header text area.
                m_checkBox.Width = TextWidth;
                Invalidate();
            }
        }

        protected StringAlignment TextAlignment
        {
            get { return m_textAlignment; }
            set { m_textAlignment = value; Invalidate(); }
        }

        public Image BottomBorderImage { get; set; }

        public Image TopBorderImage { get; set; }

        SeparatedGroupBoxBorderTypes m_TopBorderType = SeparatedGroupBoxBorderTypes.Single;
        public SeparatedGroupBoxBorderTypes TopBorderType
        {
            get { return m_TopBorderType; }
            set { m_TopBorderType = value; Invalidate(); }
        }

        /// <summary>
        /// Shifts every child, including the header check box, by dy pixels vertically.
        /// </summary>
        public void AdjustControlsLocationY(int dy)
        {
            foreach (Control ctrl in Controls)
            {
                ctrl.Location = new Point(ctrl.Location.X, ctrl.Location.Y + dy);
            }
        }

        SeparatedGroupBoxBorderTypes m_BottomBorderType = SeparatedGroupBoxBorderTypes.Single;
        public SeparatedGroupBoxBorderTypes BottomBorderType
        {
            get { return m_BottomBorderType; }
            set { m_BottomBorderType = value; Invalidate(); }
        }

        /// <summary>
        /// Height reserved per border line; DisplayRectangle reserves one for Single and two for
        /// Double at each edge.
        /// </summary>
        public int BorderHeight
        {
            get { return DefaultTextY; }
        }
        bool m_drawLeftLine = true;
        public bool DrawLeftLine
        {
            get { return m_drawLeftLine; }
            set { m_drawLeftLine = value; }
        }

        // Checkbox properties

        public bool Checked
        {
            get { return m_checkBox.Checked; }
            set { m_checkBox.Checked = value; }
        }

        public bool VisibleCheckbox
        {
            get { return m_checkBox.Visible; }
            set
            {
                if (m_checkBox.Visible != value)
                {
                    m_checkBox.Visible = value;
                    UpdateCheckBoxChanges();
                }
            }
        }

        // Private methods

        private void UpdateCheckBoxChanges()
        {
            if (m_checkBox.Visible)
            {
                // The 2-pixel nudge is DPI-scaled like the text location, so the check box lines
                // up with where the header text would be painted.
                m_checkBox.Location = new Point(TextLocationX + DpiCompensateHelper.CompensateDpi(2), TextLocationY);
                m_checkBox.Text = Text;
                m_checkBox.Font = BoldHeader ? Get.SkinManager.DefaultBoldFont : Get.SkinManager.DefaultFont;
            }
            else
            {
                m_checkBox.Text = string.Empty;
            }
            // Reapplied even when the check box is hidden, so hiding it with Checked false leaves
            // children disabled.
            SetEnabledState(m_checkBox.Checked);
        }

        private void SetEnabledState(bool state)
        {
            // The check box must stay enabled or the user could never re-enable the group; labels
            // are skipped so they keep their own state.
            foreach (Control c in Controls)
                if (c != m_checkBox && !(c is Label))
                    c.Enabled = state;
        }

        // Virtual methods
        public override Rectangle DisplayRectangle
        {
            get
            {
                // Reserves border space above and below the children, e.g. Padding.Top 3 with a
                // Double top border gives top 3 + 2 * 10 = 23.
                int top = Padding.Top, bottom = Padding.Bottom;
                if (BottomBorderType == SeparatedGroupBoxBorderTypes.Double)
                    bottom += BorderHeight * 2;
                else if (BottomBorderType == SeparatedGroupBoxBorderTypes.Single)
                    bottom += BorderHeight;

                if (TopBorderType == SeparatedGroupBoxBorderTypes.Double)
                    top += BorderHeight * 2;
                else if (TopBorderType == SeparatedGroupBoxBorderTypes.Single)
                    top += BorderHeight;

                return new Rectangle(
                    base.DisplayRectangle.X,
                    top,
                    base.DisplayRectangle.Width,
                    Height - (top + bottom)
                );
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (m_checkBox.Visible)
            {
                m_checkBox.Text = Text;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            m_checkBox.Width = TextWidth;
        }

        /// <summary>
        /// Enabling runs before subscribers are notified, so handlers see children already in the
        /// new state; the sender passed on is the check box, not this group box.
        /// </summary>
        private void checkBox_CheckedChanged(Object sender, EventArgs e)
        {
            SetEnabledState(m_checkBox.Checked);
            CheckedChanged?.Invoke(sender, e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            m_checkBox.Location = new Point(TextLocationX + DpiCompensateHelper.CompensateDpi(2), TextLocationY);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!DesignMode && TopMarginGoodForVisibleChecbox)
            {
                TopMarginGoodForVisibleChecbox = false;
            }

            // The back color is forced from the color schema on every paint, overriding any value
            // set in the designer.
            BackColor = ColorSchema.PanelBackgroundColor;
            // Only the background is painted; the base group box frame and caption are never
            // drawn.
            base.OnPaintBackground(e);

            // The designer always shows plain drawn lines, ignoring border images.
            if (DesignMode)
            {
                DrawBorderSingle(e.Graphics, true); //Draw Top border
                DrawBorderSingle(e.Graphics, false); //Draw Bottom border
            }
            else
            {
                DrawTopBorder(e.Graphics); //Draw Top border
                DrawBottomBorder(e.Graphics); //Draw Bottom border
            }
            if (!string.IsNullOrEmpty(Text))
                DrawHeader(e.Graphics); //Draw Header

            if (DrawLeftLine)
            {
                using (Pen dottedLine = new Pen(ColorSchema.HeaderSeparatorColor))
                    e.Graphics.DrawLine(dottedLine, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Left, ClientRectangle.Bottom);
            }
        }

        private void DrawTopBorder(Graphics gr)
        {
            // Double puts BottomBorderImage above TopBorderImage at the top edge; DrawBottomBorder
            // stacks the same pair mirrored at the bottom.
            if (TopBorderType == SeparatedGroupBoxBorderTypes.Double)
            {
                int yPos = 0;
                DrawBorderImage(gr, BottomBorderImage, yPos);
                if (BottomBorderImage != null)
                    yPos += BottomBorderImage.Height;
                DrawBorderImage(gr, TopBorderImage, yPos);
            }
            else if (TopBorderType == SeparatedGroupBoxBorderTypes.Single)
            {
                // Without a bottom image the Single top falls back to a drawn line, and
                // TopBorderImage, if any, is tiled over it.
                if (BottomBorderImage == null)
                    DrawBorderSingle(gr, true);
                DrawBorderImage(gr, TopBorderImage, 0);
            }
            else if (m_TopBorderType == SeparatedGroupBoxBorderTypes.Line)
            {
                using (Pen p = new Pen(ColorSchema.HeaderSeparatorColor, DpiCompensateHelper.CompensateDpi(2)))
                    gr.DrawLine(p, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right, ClientRectangle.Top + 1);
            }
        }

        private void DrawBottomBorder(Graphics gr)
        {
            if (BottomBorderType == SeparatedGroupBoxBorderTypes.Double)
            {
                // Stacks upward from the bottom edge: TopBorderImage outermost, BottomBorderImage
                // just above it.
                int yPos = ClientRectangle.Height;
                if (TopBorderImage != null)
                    yPos -= TopBorderImage.Height;
                DrawBorderImage(gr, TopBorderImage, yPos);
                if (BottomBorderImage != null)
                    yPos -= BottomBorderImage.Height;
                DrawBorderImage(gr, BottomBorderImage, yPos);
            }
            else if (BottomBorderType == SeparatedGroupBoxBorderTypes.Single)
            {
                if (BottomBorderImage == null)
                    DrawBorderSingle(gr, false);
                else
                    DrawBorderImage(gr, BottomBorderImage, ClientRectangle.Height - BottomBorderImage.Height);
            }
            else if (BottomBorderType == SeparatedGroupBoxBorderTypes.Line)
            {
                using (Pen p = new Pen(ColorSchema.HeaderSeparatorColor, DpiCompensateHelper.CompensateDpi(2)))
                    gr.DrawLine(p, ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right, ClientRectangle.Bottom - 1);
            }
        }

        private void DrawBorderImage(Graphics gr, Image img, int yPos)
        {
            if (img == null)
                return;
            using (TextureBrush tb = new TextureBrush(img, WrapMode.Tile))
            {
                // Shifting the brush origin to yPos makes the tile start at the strip's top
                // instead of repeating from the control origin.
                tb.TranslateTransform(0, yPos);
                gr.FillRectangle(tb, 0, yPos, ClientRectangle.Width, img.Height);
            }
        }

        private void DrawBorderSingle(Graphics gr, bool isTop)
        {
            SeparatedGroupBoxBorderTypes pen = isTop ? m_TopBorderType : m_BottomBorderType;
            int yPos = isTop ? ClientRectangle.Top : ClientRectangle.Bottom - 1;
            using (Pen p = new Pen(ColorSchema.HeaderSeparatorColor, 2f))
            {
                if (pen == SeparatedGroupBoxBorderTypes.Double)
                {
                    using (Pen p2 = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
                        gr.DrawLine(p2, ClientRectangle.Left, yPos, ClientRectangle.Right, yPos);
                    // The second line of a Double border sits one BorderHeight inward from the
                    // edge.
                    yPos += isTop ? BorderHeight : -BorderHeight;
                    gr.DrawLine(p, ClientRectangle.Left, yPos, ClientRectangle.Right, yPos);
                }
                else
                {
                    gr.DrawLine(p, ClientRectangle.Left, yPos, ClientRectangle.Right, yPos);
                }
            }
        }

        public bool HideText { get; set; }

        private void DrawHeader(Graphics gr)
        {
            if (HideText)
                return;
            try
            {
                // With a visible check box the header text is the check box caption, so drawing it
                // here would duplicate it.
                if (m_checkBox.Visible)
                    return;

                StringFormat stringFormat = new StringFormat()
                {
                    Alignment = TextAlignment,
                    LineAlignment = StringAlignment.Center
                };
                gr.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                gr.TextContrast = 0;

                Rectangle textRect = new Rectangle()
                {
                    X = TextLocationX,
                    Y = TextLocationY,
                    Width = TextWidth
                };
                Font ff = Get.SkinManager.DefaultFont;
                // Height is measured with the width fixed, so long captions wrap and the rectangle
                // grows to fit them.
                var size = gr.MeasureString(Text, ff, textRect.Width);
                textRect.Height = (int)size.Height;


                using (SolidBrush b = new SolidBrush(Enabled ? ColorSchema.FontColor : Color.Gray))
                {
                    using (Font f = new Font(ff, BoldHeader ? FontStyle.Bold : Font.Style))
                        gr.DrawString(Text, f, b, textRect, stringFormat);
                }

                gr.TextRenderingHint = TextRenderingHint.SystemDefault;
                if (DesignMode)
                {
                    using (Pen p = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
                        gr.DrawRectangle(p, textRect);
                }
            }
            catch (Exception)
            {
            }
        }

        internal void adjustBorderAndFormElements(int adjustToDistance)
        {
            foreach (Control ctrl in Controls)
            {
                ctrl.Location = new Point(ctrl.Location.X, ctrl.Location.Y + adjustToDistance);
            }
        }

        bool boldHeader = true;
        public bool BoldHeader
        {
            get { return boldHeader; }
            set { boldHeader = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            m_checkBox = new AdvancedCheckBox();
            m_checkBox.AutoSize = false;
            m_checkBox.BackColor = Color.Transparent;
            m_checkBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            m_checkBox.Location = new Point(1, 10);
            m_checkBox.Name = "m_checkBox";
            m_checkBox.Size = new Size(100, 17);
            m_checkBox.TabIndex = 1;
            m_checkBox.Text = "";
            m_checkBox.UseVisualStyleBackColor = false;
            m_checkBox.Visible = false;
            m_checkBox.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            Controls.Add(m_checkBox);
        }
    }

    /// <summary>
    /// Behaves exactly as SeparatedGroupBox; it adds no members.
    /// </summary>
    public class FakeButtonsPanel : SeparatedGroupBox
    {
        public FakeButtonsPanel() : base()
        {
        }
    }
}
