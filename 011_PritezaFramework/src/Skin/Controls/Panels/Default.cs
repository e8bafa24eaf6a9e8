using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls.Panels
{
    /// <summary>
    /// Plain double-buffered panel that framed controls (e.g. AdvancedTextBox) use as their border
    /// area; its back color is the border color.
    /// </summary>
    public class Default : Panel
    {
        public Default()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
