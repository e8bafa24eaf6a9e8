/*
 * Builds a front from a solid bottom slab, a solid top slab and a glass slab filling the height
 * between them. Build reads the frame heights and the edge distance, resolves the body and glass
 * materials, and passes them to BuildSimpleSideAccessWithBottom, which assembles the three parts
 * into one Object3DGroup.
 */
using Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D.Shapes;

namespace FrontShapes
{
    class BottomTopGlassFront :DoorFrontShapeBuilder
    {
        public override Object3D Build(string databaseID, Segment2D back, Segment2D front, double h, IDMFrontShape frontShape, IDMMaterialData mainMaterial)
        {
            double downFrame = getDoorAttributeValue(frontShape, AttrNameDict.DOWN_FRAME, 0.0);
            double upFrame = getDoorAttributeValue(frontShape, AttrNameDict.UP_FRAME, 0.0);
            double fThickness = getDoorAttributeValue(frontShape, AttrNameDict.THICKNESS, 0.0);
            double edgeDistance = getDoorAttributeValue(frontShape, AttrNameDict.ED, 0.0);
            IDMMaterialData glassMaterial = GetFrontMaterial(databaseID, frontShape, mainMaterial);
            IDMMaterialData bodyMaterial = mainMaterial != null ? mainMaterial :GetParameterMaterial(databaseID, frontShape, default_body_material);
            return BuildSimpleSideAccessWithBottom(back, front, h, bodyMaterial, glassMaterial, downFrame, upFrame, fThickness, edgeDistance);
        }
        private Object3D BuildSimpleSideAccessWithBottom(Segment2D back, Segment2D front, double h, IDMMaterialData bodyMaterial, IDMMaterialData glassMaterial, double downFrame, double upFrame, double fThickness, double offsetTop)
        {
            Object3DGroup result = new Object3DGroup();
            // Both slabs use the same quadrilateral footprint joining the back and front segments.
            // It is traversed back.P1, back.P2, front.P2, front.P1, so the outline goes around its
            // edge.
            GeneralPath generalPath = new GeneralPath();
            generalPath.MoveTo(((StreightLine2D)back).P1);
            generalPath.LineTo(((StreightLine2D)back).P2);
            generalPath.LineTo(((StreightLine2D)front).P2);
            generalPath.LineTo(((StreightLine2D)front).P1);
            generalPath.ClosePath();
            Object3D geometry = IDMCarcaseBasicShape.GetGeometry(bodyMaterial, new Area((Shape)generalPath), downFrame);
            result.Children.Add(geometry);
            Object3D geometry2 = IDMCarcaseBasicShape.GetGeometry(bodyMaterial, new Area((Shape)generalPath), upFrame);
            // The top slab is extruded from zero like the bottom one and then moved up by h −
            // upFrame, so its top face lies at h.
            geometry2.Transform = (ITransform3D)Matrix4D.BuildTranslation(0.0, 0.0, h - upFrame);
            result.Children.Add(geometry2);
            Vector2D normal = ((StreightLine2D)front).Normal;
            // The glass lies between the back segment and the front segment shifted by offsetTop
            // along the front normal. Its height is what remains between the slabs, and it is
            // lifted by downFrame to sit on the bottom slab.
            Object3D glassGeometry = IDMCarcaseBasicShape.GetGeometryByParallelLines(back, new Segment2D(((StreightLine2D)front).P1 + offsetTop * normal, ((StreightLine2D)front).P2 + offsetTop * normal), glassMaterial, h - downFrame - upFrame);
            glassGeometry.Transform = (ITransform3D)Matrix4D.BuildTranslation(0.0, 0.0, downFrame);
            glassGeometry.CompileTransform();
            result.Children.Add(glassGeometry);
            return result;
        }
    }
}
