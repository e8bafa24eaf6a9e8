/*
 * Wraps a grid cell mouse event so that a cell can report back, through a settable flag, whether
 * the event involved its action button.
 */
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public class ActionButtonClickEventArgs : DataGridViewCellMouseEventArgs
    {
        public ActionButtonClickEventArgs(DataGridViewCellMouseEventArgs e, bool clickActionButton)
            : base(e.ColumnIndex, e.RowIndex, e.Location.X, e.Location.Y, e)
        {
            this.ClickActionButton = clickActionButton;
        }

        public bool ClickActionButton { get; set; }
    }
}
