/*
 * A TextBox that draws a grey hint over its own client area while it is empty and unfocused. The
 * hint is painted after each WM_PAINT the control handles, and changing Hint or HintColor
 * invalidates the control so the hint is redrawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Priteza.Framework.Skin.Controls
{
    public class AdvancedTextBoxWatermark : TextBox
    {
        private string _Hint;

        [System.ComponentModel.DefaultValue("")]
        public string Hint
        {
            get
            {
                return _Hint;
            }
            set
            {
                _Hint = value;
                this.Invalidate();
            }
        }

        private Color _HintColor = SystemColors.GrayText;

        public Color HintColor 
        {
            get
            {
                return _HintColor;
            }
            set
            {
                _HintColor = value; 
                this.Invalidate(); 
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first so the native text box has finished painting before the
            // hint is drawn on top of it.
            base.WndProc(ref m);

            // 0xf will tell you that is a WM_PAINT message
            if (m.Msg == 0xf && !Focused && string.IsNullOrEmpty(this.Text)
                             && !String.IsNullOrEmpty(Hint))
            {
                // The hint is drawn with a fresh Graphics from CreateGraphics, because WM_PAINT
                // handled in WndProc supplies no PaintEventArgs.
                using(var g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, Hint, Font, ClientRectangle, 
                                          HintColor, BackColor, TextFormatFlags.Default);
                }
            }

        }
        /// <summary>
        /// The designer finds ShouldSerializeHintColor and ResetHintColor by name, so HintColor is
        /// saved only when it differs from GrayText.
        /// </summary>
        private bool ShouldSerializeHintColor()
        {
            return HintColor != SystemColors.GrayText;
        }

        private void ResetHintColor()
        {
            HintColor = SystemColors.GrayText;
        }
    }
}
