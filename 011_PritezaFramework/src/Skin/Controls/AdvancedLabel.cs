/*
 * Label that paints normally while enabled and, when disabled, draws its own text in the inactive
 * text color, placed as TextAlign says.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
  public class AdvancedLabel : Label
  {
    protected override void OnPaint(PaintEventArgs e)
    {
      if (this.Enabled) {
        base.OnPaint(e);
        return;
      }
      this.OnPaintBackground(e);
      using (Brush brush = new SolidBrush(ColorSchema.InActiveTextColor))
      {
        StringFormat sf = new StringFormat();

        // Calculate vertical alignment
        int alignment = (int)(System.Math.Log((int)this.TextAlign, 2));
        // TextAlign has one bit per cell, four bits per row: MiddleRight, bit 6, gives row 6/4 = 1
        // (Center) and column 6%4 = 2 (Far).
        sf.LineAlignment = (StringAlignment)(alignment / 4);
        sf.Alignment = (StringAlignment)(alignment % 4);
        e.Graphics.DrawString(Text, Font, brush, ClientRectangle, sf);
      }
    }
  }
}
