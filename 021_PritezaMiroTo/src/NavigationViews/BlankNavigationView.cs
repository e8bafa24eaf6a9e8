/*
 * Plain white placeholder control with no drawing or input of its own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.MiroTo.NavigationViews
{
    public class BlankNavigationView : UserControl
    {
        public BlankNavigationView()
        {
            BackColor = Color.White;
        }
    }
}
