/*
 * Builds ToolStripItem arrays for a PritezaView at a 2D point, optionally with a tag. It also
 * builds a set of bottom items and clears a given item collection.
 */
using System.Windows.Forms;
using Priteza.Geom2D;

namespace Priteza.Framework.UI.Auxiliary
{
	public interface IActionMenuBuilder
	{
        ToolStripItem[] Create(PritezaView view, Point2D point);
        ToolStripItem[] Create(PritezaView view, Point2D point, object tag);
		ToolStripItem[] CreateBottomItems(PritezaView view, Point2D point);
		void ClearItems(ToolStripItemCollection items);
	}
}
