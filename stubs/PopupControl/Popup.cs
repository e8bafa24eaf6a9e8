// Stand-in for PopupControl.Popup (the PopupControl library is served by no registry): a
// ToolStripDropDown that shows one hosted control under the control it is shown for.
using System.Windows.Forms;

namespace PopupControl
{
    public class Popup : ToolStripDropDown
    {
        private readonly Control content;

        public Popup(Control content)
        {
            this.content = content;
            AutoSize = false;
            DoubleBuffered = true;
            Padding = Padding.Empty;
            Margin = Padding.Empty;
            ToolStripControlHost host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            Items.Add(host);
            Size = content.Size;
            content.Location = System.Drawing.Point.Empty;
        }

        /// <summary>Shows the popup right under <paramref name="control"/>.</summary>
        public void Show(Control control)
        {
            Size = content.Size;
            Show(control, new System.Drawing.Point(0, control.Height));
        }
    }
}
