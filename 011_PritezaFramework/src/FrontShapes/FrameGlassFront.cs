/*
 * Builds a framed front whose opening is filled with a slab centered in depth. The instance Build
 * reads the four frame widths and resolves the body and glass materials. The public static Build
 * asks GetFrame for the frame and adds the center slab only when a center material is given.
 */
using Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace FrontShapes
{
    class FrameGlassFront :DoorFrontShapeBuilder
    {
        public override Object3D Build(string databaseID, Segment2D back, Segment2D front, double h, IDMFrontShape frontShape, IDMMaterialData mainMaterial)
        {
            double leftFrame = getDoorAttributeValue(frontShape, AttrNameDict.LEFT_FRAME, 0.0);
            double rightFrame = getDoorAttributeValue(frontShape, AttrNameDict.RIGHT_FRAME, 0.0);
            double downFrame = getDoorAttributeValue(frontShape, AttrNameDict.DOWN_FRAME, 0.0);
            double upFrame = getDoorAttributeValue(frontShape, AttrNameDict.UP_FRAME, 0.0);
            IDMMaterialData glassMaterial = GetFrontMaterial(databaseID, frontShape, mainMaterial);
            IDMMaterialData bodyMaterial = mainMaterial != null ? mainMaterial : GetParameterMaterial(databaseID, frontShape, default_body_material);
            return Build(back, front, bodyMaterial, h, leftFrame, rightFrame, downFrame, upFrame, glassMaterial);
        }
        public static Object3D Build(Segment2D back, Segment2D front, IDMMaterialData frameMat, double h, double b1, double b2, double h1, double h2, IDMMaterialData centerMat, double innerThickness = 0.0, double ed = 0.0)
        {
            Object3DGroup frame = GetFrame(back, front, frameMat, h, b1, b2, h1, h2, 0.0);
            Vector2D direction = ((StreightLine2D)front).GetNormalizedVector();
            Vector2D inward = -((StreightLine2D)front).Normal;
            // The depth is the distance from front.P1 to its projection on the back line, which is
            // where the center slab is measured from.
            Point2D basePoint = ((StreightLine2D)back).Project(((StreightLine2D)front).P1);
            double depth = basePoint.Distance(((StreightLine2D)front).P1);
            if (centerMat != null)
            {
                double centerLength = front.Length - b1 - b2;
                // An innerThickness below 1 means the thickness is derived, leaving 1 unit on each
                // side. For example, depth 20 gives 18, set back (20 − 18) / 2 = 1 from the base
                // point.
                if (innerThickness < 1.0) innerThickness = depth - 2.0;
                Rectangle2D shape = new Rectangle2D(0.0, 0.0, centerLength, innerThickness);
                Object3D geometry = IDMCarcaseBasicShape.GetGeometry(centerMat, new Area((Shape)shape), h - h1 - h2);
                Point2D centerOrigin = basePoint + b1 * direction + inward * (depth - innerThickness) / 2.0;
                geometry.Transform = (ITransform3D)Matrix4D.BuildTranslation(centerOrigin.X, centerOrigin.Y, h1);
                geometry.CompileTransform();
                frame.Children.Add(geometry);
            }
            return frame;
        }
    }
}
