/*
 * Level graphic that gathers drawn geometry as untransformed Line2D segments in the collection
 * passed in. DXFExporter2D uses it for the Floor view mode and hands over its shared Lines. Null
 * shapes and null lines are skipped.
 */
using System.Drawing;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.Util.DXF
{
    /// <summary>
    /// Used to draw levels in the dxf file.
    /// </summary>
    public class DxfLevelGraphic2D : LevelGraphic2D
    {
        private Line2DCollection lines = new Line2DCollection();

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="lines"></param>
        public DxfLevelGraphic2D(Line2DCollection lines)
        {
            Graphics = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
            this.lines = lines;
            SetClipRectangle(new Rectangle2D(-1E+10, -1E+10, 2E+10, 2E+10));
        }
        public override void DrawShape(Shape shape, Pen pen, Brush brush)
        {
            if (shape == null)
            {
                return;
            }
            // Shapes are broken into segments with 1 as the last argument, where the face variant
            // passes 0.1.
            Line2DCollection lines = ShapeTools.CreateLinesFromShape(shape, null, 1);
            this.lines.AddRange(lines);
        }

        public override void DrawLine(Pen pen, Line2D line)
        {
            if(line == null)
            {
                return;
            }
            this.lines.Add(line);
        }

        public override void DrawLine(Pen pen, Point2D p1, Point2D p2)
        {
            // Unlike the overloads above there is no null check; the two points become one
            // segment.
            this.lines.Add(new Line2D(p1, p2));
        }
    }
}
