/*
 * A tab control that adds the WS_EX_COMPOSITED extended style to its window, so Windows paints it
 * and its child windows with double buffering to reduce flicker.
 */
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public class DoubleBufferedTabControl : AdvancedTabControl
    {
        protected override CreateParams CreateParams
        {
            get
            {
                var ws_bar = base.CreateParams;
                ws_bar.ExStyle = ws_bar.ExStyle | 0x02000000; // WS_EX_COMPOSITED       
                return ws_bar;
            }
        }
    }
}
