/*
 * A panel whose background is painted in OnPaint instead of the separate background pass, so
 * background and content are drawn together in one paint.
 */
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    internal class ScrollablePanel : Panel
    {
        private bool paintBackground;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            paintBackground = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The flag is set by the suppressed background pass and cleared once the background
            // has been drawn here.
            if (paintBackground)
            {
                base.OnPaintBackground(e);
                paintBackground = false;
            }
            base.OnPaint(e);
        }
    }
}
