/*
 * Draws the on-screen outline of a TransformRectangle on this Graphic2D surface, in one of two
 * styles chosen by its Transform flag. Each line is stroked twice with one reused pen, first solid
 * and then dashed in a second colour, so the dashes alternate between two colours.
 */
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;

namespace Priteza.Framework.Util.BaseNSFunctionality
{
    public class NSGraphics : Graphic2D
    {
        #region Visualization

        public NSGraphics()
            : base()
        { }

        public void DrawTransformRectangle(TransformRectangle trect)
        {
            Pen pen = new Pen(Color.DarkGray, 2);
            Brush brush = new SolidBrush(Color.Transparent);

            // In transform mode every handle rectangle and segment is drawn solid black and then
            // dashed dark gray at width 2. The style is reset at the start of each pass because
            // the previous pass leaves the pen dashed and gray.
            if (trect.Transform)
            {
                foreach (ResizeRect rc in trect.Rectangles)
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    pen.Color = Color.Black;
                    DrawShape(rc.Bounds, pen, brush);
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    pen.Color = Color.DarkGray;
                    DrawShape(rc.Bounds, pen, brush);
                }

                foreach (Segment2D seg in trect.Segments)
                {
                    pen.Color = Color.Black;
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    DrawLine(pen, seg.P1, seg.P2);
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    pen.Color = Color.DarkGray;
                    DrawLine(pen, seg.P1, seg.P2);
                }
            }
            else
            {
                // Otherwise only the overall bounds are drawn, 1 pixel wide, as white under red
                // dashes.
                pen.Color = Color.White;
                pen.Width = 1;
                DrawShape(trect.GetBounds(), pen, brush);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                pen.Color = Color.Red;
                DrawShape(trect.GetBounds(), pen, brush);
            }
            pen.Dispose();
            brush.Dispose();
        }

        #endregion Visualization
    }
}
