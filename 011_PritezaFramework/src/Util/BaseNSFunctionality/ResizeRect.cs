/*
 * Holds one resize handle: its bounds, the cursor to show over it and the edges it resizes. All
 * three are set once in the constructor and exposed read-only, and NSGraphics draws each handle's
 * Bounds.
 */
using System.Windows.Forms;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Util.BaseNSFunctionality
{
    public class ResizeRect
    {
        public ResizeRect(Rectangle2D bounds, Cursor cur, ResizeEdges redges)
        {
            cursor = cur;
            rectangle = bounds;
            edgesResize = redges;
        }

        ResizeEdges edgesResize;
        Cursor cursor;
        Rectangle2D rectangle;

        public ResizeEdges EdgesResize
        {
            get { return edgesResize; }
        }

        public Cursor Cursor
        {
            get { return cursor; }
        }

        public Rectangle2D Bounds
        {
            get { return rectangle; }
        }
    }
}
