using System.Windows.Forms;
using Priteza.Framework.UI.Tools;

namespace Priteza.MiroTo.NavigationViews
{
    /// <summary>
    /// Default tool of the wall mini-map: like FreeTool it leaves the mouse to the view's hand
    /// panning, and it redraws the view when Control goes down or up, since the view shows the wall
    /// face's projection line only while Control is held.
    /// </summary>
    public class PanZoomRotateTool : Tool
    {
        public PanZoomRotateTool() : base(null)
        {
        }

        /// <summary>
        /// Reads the keyboard state itself, so it holds whichever control has the focus.
        /// </summary>
        public static bool IsControlDown => (Control.ModifierKeys & Keys.Control) == Keys.Control;

        protected override bool OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
                View.Invalidate();
            return base.OnKeyDown(e);
        }

        protected override bool OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
                View.Invalidate();
            return base.OnKeyUp(e);
        }
    }
}
