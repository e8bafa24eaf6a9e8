/*
 * A WinForms control that shows a float as a gradient bar with the value drawn as centred text,
 * and lets the user change it by dragging, by arrow keys or by typing into an overlaid text box.
 * Every change goes through SelectedValue, whose setter runs Normalize, raises
 * SelectedValueChanged and repaints. OnPaint, GetValueInPix and GetValueFromPoint share a 3-pixel
 * inset to convert between pixels and values. The hidden editor is shown by StartEditText and
 * committed by ParseText on Return. Escape or leaving the editor hides it without committing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Priteza.Framework.Skin.Controls
{
    [DefaultProperty("SelectedValue")]
    [DefaultEvent("SelectedValueChanged")]
    public class NumberSlider : UserControl
    {
        private const int TextPadding = 2;
        /// <summary>
        /// Set while the left button drags, so OnMouseUp can tell a plain click, which opens the
        /// editor, from a drag.
        /// </summary>
        private bool m_mouseTracking;
        private float m_minimum;
        private IContainer components;
        private TextBox m_textBoxValueEditor;
        /// <summary>
        /// With the default Minimum 0 and Maximum 1, the value starts at Maximum, so the bar is
        /// first drawn full.
        /// </summary>
        private float m_value = 1.0f;
        private float m_maximum = 1.0f;
        private Color m_endColor = Color.WhiteSmoke;
        /// <summary>
        /// Decides whether an out-of-range value widens Minimum/Maximum or is clamped to them; see
        /// Normalize.
        /// </summary>
        NumberSliderAccomodationMode m_accomodationMode = NumberSliderAccomodationMode.ExpandBounds;

        /// <summary>
        /// Map type 2 turns a virtual-key code into its unshifted character, and ProcessCmdKey uses
        /// it to spot digit keys.
        /// </summary>
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern UInt32 MapVirtualKey(UInt32 uCode, UInt32 uMapType);

        public NumberSlider()
        {
            // The control paints itself, can take focus and is double-buffered to avoid flicker
            // while dragging.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);
            int barLeft = 3;
            int barWidth = GetValueInPix(m_value);
            // The bar starts one pixel left of the inset and is one pixel wider, and it sits 3
            // pixels in from the top and bottom edges.
            Rectangle barRect = new Rectangle(barLeft - 1, barLeft, barWidth + 1, ClientSize.Height - barLeft * 2);
            // A value at or below Minimum gives a width of zero or less, so no bar is drawn.
            if (barWidth>0)
                e.Graphics.FillRectangle(new LinearGradientBrush (barRect, Color.White, m_endColor, 0f), barRect);
            StringFormat sf = new StringFormat ();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString (GetDisplayTextFormatted(),GetFont(), Brushes.Black, ClientSize.Width/2,ClientSize.Height/2,sf);
            // The border is drawn only when both sides exceed 4 pixels, which keeps its width and
            // height positive.
            if (Math.Min (ClientSize.Width ,ClientSize .Height ) >4)
                e.Graphics.DrawRectangle(new Pen(Color.Silver, (float)2), 2, 2, ClientSize.Width - 4, ClientSize.Height - 4);
            Brush cursorBrush = Focused ? Brushes.Black : Brushes.DarkGray;
            // The cursor sits at the bar's right end and is thicker and black while the control
            // has focus.
            Rectangle cursorRect = new Rectangle(barWidth +barLeft, barLeft, Focused ? 3: 2, ClientSize.Height - barLeft * 2);
            e.Graphics.FillRectangle(cursorBrush, cursorRect);
        }

        string GetDisplayTextFormatted()
        {
            // The cast truncates toward zero: 2.7 shows "2" and -2.7 shows "-2". Otherwise the
            // value is shown with two decimals in the current culture.
            if (IntegerMode)
                return ((int)m_value).ToString();
            return m_value.ToString("F2");
        }

        /// <summary>
        /// This inverts GetValueInPix. For example, with width 106, range 0..10 and x = 53, it
        /// gives 10 * 50 / 100 + 0 = 5.
        /// </summary>
        float GetValueFromPoint(int pointX)
        {
            int barLeft = 3;
            float range = (m_maximum - m_minimum);
            float pointValue = (float)(pointX - barLeft);
            float maxPointValue = (float)(ClientSize.Width - barLeft * 2);
            return range * pointValue / maxPointValue+m_minimum;
        }

        /// <summary>
        /// For example, with width 106, range 0..10 and value 5, it gives 5/10 * 100 = 50 pixels
        /// from the inset.
        /// </summary>
        int GetValueInPix(float position)
        {
            int barLeft = 3;
            float range = (m_maximum - m_minimum);
            return (int)((position-m_minimum)/range * (ClientSize.Width - barLeft * 2));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus on click lets the arrow and digit keys work at once and draws the
            // focused cursor.
            if (!Focused)
                Focus();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                m_mouseTracking = true;
                int barLeft = 3;
                // Positions outside the track clamp to the bounds instead of extrapolating beyond
                // them.
                if (e.X >= barLeft && e.X <= ClientSize.Width - barLeft)
                    SelectedValue = GetValueFromPoint(e.X);
                else if (e.X < barLeft)
                    SelectedValue = m_minimum;
                else
                    SelectedValue = m_maximum;

            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!m_mouseTracking)
                StartEditText();
            m_mouseTracking = false;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Repaints so the cursor switches between its focused and unfocused look.
            Invalidate();
        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
        /// <summary>
        /// Editor-visible checks come first because Return either commits an open editor or opens a
        /// closed one. Keys the slider does not use fall through to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && m_textBoxValueEditor.Visible )
            {
                EndEditText();
                return true;
            }
            if (keyData == Keys.Return && m_textBoxValueEditor.Visible)
            {
                ParseText();
                EndEditText();
                return true;
            }
            if (keyData == Keys.Return && ! m_textBoxValueEditor.Visible)
            {
                StartEditText();
                return true;
            }
            if (!m_textBoxValueEditor.Visible)
            {
                if (keyData == Keys.Right)
                {
                    // Each key steps by 1 whatever the range or IntegerMode. Under ExpandBounds,
                    // stepping past a bound moves that bound.
                    SelectedValue += 1.0f;
                    return true;
                }
                if (keyData == Keys.Left)
                {
                    SelectedValue -= 1.0f;
                    return true;
                }
                char symbol = Convert.ToChar(MapVirtualKey((uint)keyData, 2) & 0xFFFF);
                if ("0123456789".IndexOf(symbol) != -1)
                {
                    StartEditText();
                    // The typed digit replaces the preselected text and the caret is placed after
                    // it, so further typing continues the number.
                    m_textBoxValueEditor.Text = new string(symbol, 1);
                    m_textBoxValueEditor.SelectionStart = 1;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            m_textBoxValueEditor.Location = new Point(3, 3);
            // TextPadding 2 gives 2*2+2 = 6, so the editor fills the area inside the 3-pixel inset
            // on each side.
            m_textBoxValueEditor.Size = new Size(ClientSize.Width - TextPadding * 2 - TextPadding, ClientSize.Height - TextPadding * 2 - TextPadding);
        }

        private void StartEditText()
        {
            m_textBoxValueEditor.Text = GetDisplayTextFormatted();
            m_textBoxValueEditor.Font = GetFont();
            m_textBoxValueEditor.Visible = true;
            m_textBoxValueEditor.Focus();
            // Selecting all lets the first keystroke replace the shown value.
            m_textBoxValueEditor.SelectAll();
        }
        private void EndEditText()
        {
            m_textBoxValueEditor.Visible = false;
            // Focus returns to the slider so the arrow keys act on it again.
            Focus();
        }
        private void OnTextEditorLeave(object sender, EventArgs e)
        {
            // Leaving the editor hides it without parsing, so the typed text is discarded.
            m_textBoxValueEditor.Visible = false;
        }
        private Font GetFont()
        {
            return Font;
        }
        private void ParseText()
        {
            try
            {
                float f;
                string text = m_textBoxValueEditor.Text;
                // A current-culture parse is tried first. On failure, a '.' is swapped for the
                // culture's decimal separator, so "2.5" becomes "2,5" under a comma culture. A
                // second failure throws FormatException, which is shown in a message box and
                // leaves the value unchanged.
                if (!float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out f))
                {
                    if (text.IndexOf('.') != -1)
                        text = text.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    f = float.Parse(text);
                }
                SelectedValue = f;
            }
            catch (FormatException e)
            {
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// For range 0..1 and value 3, ExpandBounds sets Maximum to 3 and keeps 3, while
        /// TruncateValue returns 1. Expanding writes the fields directly, bypassing the property
        /// checks.
        /// </summary>
        private float Normalize(float val)
        {
            if (m_accomodationMode == NumberSliderAccomodationMode.ExpandBounds)
            {
                if (m_minimum > val)
                    m_minimum = val;
                if (m_maximum < val)
                    m_maximum = val;
            }
            if (m_accomodationMode == NumberSliderAccomodationMode.TruncateValue)
            {
                if (m_minimum > val)
                    val = m_minimum;
                if (m_maximum < val)
                    val = m_maximum;
            }


            return val;
        }
        [DefaultValue(false)]
        public bool IntegerMode
        {
            get;
            set;
        }
        [DefaultValue(10.0f)]
        public float SelectedValue
        {
            get
            {
                return m_value;
            }
            set
            {
                // An equal value returns early, with no normalization, event or repaint.
                if (m_value.Equals(value))
                    return;
                value = Normalize(value);
                m_value = value;
                OnSelectedValueChanged();
                Invalidate();
            }
        }
        public event EventHandler<EventArgs> SelectedValueChanged;
        protected void OnSelectedValueChanged()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            EventHandler<EventArgs> handler = SelectedValueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        [DefaultValue(1.0f)]
        public float Maximum
        {
            get
            {
                return m_maximum;
            }
            set
            {
                // A value equal to Minimum is allowed. The current value is not re-normalized and
                // nothing repaints.
                if (value < m_minimum)
                    throw new ArgumentException("Maximum must be greater than Minimum");
                m_maximum = value;
            }
        }
        [DefaultValue(0.0f)]
        public float Minimum
        {
            get
            {
                return m_minimum;
            }
            set
            {
                if (value > m_maximum)
                    throw new ArgumentException("Minimum must be less than Maximum");
                m_minimum = value;
            }
        }
        [DefaultValue(typeof(Color), "Silver")]
        public Color EndColor
        {
            get
            {
                return m_endColor;
            }
            set
            {
                // There is no Invalidate here, so the new colour appears on the next paint.
                m_endColor = value;
            }
        }

        [DefaultValue(typeof(NumberSliderAccomodationMode), "ExpandBounds")]
        public NumberSliderAccomodationMode AccomodationMode
        {
            get
            {
                return m_accomodationMode;
            }
            set
            {
                m_accomodationMode = value;
            }
        }
        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The editor is anchored on all sides so it follows resizes. It is multiline so it can be
        /// taller than one text line, starts hidden, and hides itself through OnTextEditorLeave.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_textBoxValueEditor = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            // m_textBoxValueEditor
            //
            this.m_textBoxValueEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxValueEditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBoxValueEditor.Multiline = true;
            this.m_textBoxValueEditor.Name = "m_textBoxValueEditor";
            this.m_textBoxValueEditor.Size = new System.Drawing.Size(251, 60);
            this.m_textBoxValueEditor.TabIndex = 0;
            this.m_textBoxValueEditor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_textBoxValueEditor.Visible = false;
            this.m_textBoxValueEditor.WordWrap = false;
            this.m_textBoxValueEditor.Leave += new System.EventHandler(this.OnTextEditorLeave);
            //
            // NumberSlider
            //
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_textBoxValueEditor);
            this.DoubleBuffered = true;
            this.Name = "NumberSlider";
            this.Size = new System.Drawing.Size(257, 66);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
