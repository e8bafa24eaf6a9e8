/*
 * Builds a front from two full-height side posts of the body material with a full-height glass
 * slab between them. Build reads the side frame widths and the thickness and resolves the
 * materials. The private Build places all three parts by projecting front points onto the back
 * line and returns them as one group without transforms.
 */
using Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace FrontShapes
{
    class SideFrameGlassFront :DoorFrontShapeBuilder
    {
        public override Object3D Build(string databaseID, Segment2D back, Segment2D front, double h, IDMFrontShape frontShape, IDMMaterialData mainMaterial)
        {
            double leftFrame = getDoorAttributeValue(frontShape, AttrNameDict.LEFT_FRAME, 0.0);
            double rightFrame = getDoorAttributeValue(frontShape, AttrNameDict.RIGHT_FRAME, 0.0);
            double fThickness = getDoorAttributeValue(frontShape, AttrNameDict.THICKNESS, 0.0);
            IDMMaterialData glassMaterial = GetFrontMaterial(databaseID, frontShape, mainMaterial);
            IDMMaterialData bodyMaterial = mainMaterial != null ? mainMaterial : GetParameterMaterial(databaseID, frontShape, default_body_material);
            return Build(back, front, h, bodyMaterial, glassMaterial, leftFrame, rightFrame, fThickness);
        }

        private Object3D Build(Segment2D back, Segment2D front, double h, IDMMaterialData bodyMaterial, IDMMaterialData glassMaterial, double leftFrame, double rightFrame, double fThickness)
        {
            // The depth is the distance from front.P1 to the back line. The glass is thinner by
            // fThickness, so depth 20 and fThickness 4 give a slab 16 deep.
            Point2D basePoint = ((StreightLine2D)back).Project(((StreightLine2D)front).P1);
            double depth = basePoint.Distance(((StreightLine2D)front).P1);
            // The frame insets follow the back line's direction, and the inner corners are
            // projected onto it, so the posts and the glass share the same back edge points.
            Vector2D direction = ((StreightLine2D)back).GetNormalizedVector();
            Point2D leftInner = ((StreightLine2D)front).P1 + leftFrame * direction;
            Point2D rightInner = ((StreightLine2D)front).P2 - rightFrame * direction;
            Point2D leftBack = ((StreightLine2D)back).Project(leftInner);
            Point2D rightBack = ((StreightLine2D)back).Project(rightInner);
            Object3D leftPart = IDMCarcaseBasicShape.GetGeometryByParallelLines(new Segment2D(((StreightLine2D)back).P1, leftBack), new Segment2D(((StreightLine2D)front).P1, leftInner), bodyMaterial, h);
            Object3D rightPart = IDMCarcaseBasicShape.GetGeometryByParallelLines(new Segment2D(rightBack, ((StreightLine2D)back).P2), new Segment2D(rightInner, ((StreightLine2D)front).P2), bodyMaterial, h);
            double glassDepth = depth - fThickness;
            Vector2D normal = direction.Normal();
            // The glass starts on the back line between the two projected points and extends
            // glassDepth along the normal of the back direction.
            Object3D glassPart = IDMCarcaseBasicShape.GetGeometryByParallelLines(new Segment2D(leftBack, rightBack), new Segment2D(leftBack + glassDepth * normal, rightBack + glassDepth * normal), glassMaterial, h);
            return new Object3DGroup
            {
                Children = {
            leftPart,
            rightPart,
            glassPart
        }
            };
        }
    }
}
