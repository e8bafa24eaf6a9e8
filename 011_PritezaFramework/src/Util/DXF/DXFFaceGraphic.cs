/*
 * Face graphic that writes each drawn shape or line straight into a DXF entities section as LINE
 * entities on BASE_LAYER, with the value 4 and z = 0. Coordinates pass through DXFUtil's transform
 * together with the Inverted flag. Pen and brush are ignored.
 */
using System.Drawing;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.Util.DXF.DXFEntities;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Util.DXF
{
    /// <summary>
	/// Used to draw faces in the dxf file.
	/// </summary>
    public sealed class DXFFaceGraphic : FaceGraphic2D
    {
        private readonly DXFEntities.DXFEntities entities;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="entities"></param>
        public DXFFaceGraphic(DXFEntities.DXFEntities entities)
        {
            // The 1x1 bitmap gives the base class a Graphics object without any window. The clip
            // rectangle starts at -1E+10 and spans 2E+10, reaching +1E+10 on both axes, so
            // practically nothing is clipped.
            Graphics = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
            this.entities = entities;
            SetClipRectangle(new Rectangle2D(-1E+10, -1E+10, 2E+10, 2E+10));
        }

        public override void DrawShape(Shape shape, Pen pen, Brush brush)
        {
            // DXFUtil splits the shape into line entities, receiving 0.1, the layer, the value 4
            // and the Inverted flag.
            foreach (DXFEntityLine line in DXFUtil.GetShapeAsLines(shape, 0.1, "BASE_LAYER", 4, Inverted))
            {
                entities.AddLine(line);
            }
        }

        public override void DrawLine(Pen pen, Point2D p1, Point2D p2)
        {
            Line2D line = DXFUtil.GetTransformedLine(p1, p2, Inverted);
            entities.AddLine("BASE_LAYER", 4, line.GetP1().X, line.GetP1().Y, 0, line.GetP2().X, line.GetP2().Y, 0);
        }

        public override void DrawLine(Pen pen, Line2D line)
        {
            Line2D transformed = DXFUtil.GetTransformedLine(line, Inverted);
            entities.AddLine("BASE_LAYER", 4, transformed.GetP1().X, transformed.GetP1().Y, 0, transformed.GetP2().X, transformed.GetP2().Y, 0);
        }
    }
}
