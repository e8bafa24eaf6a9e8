/*
 * Builds a framed door panel through the base class helper BuildFramedPanel, optionally with a
 * glass insert. The public Build gathers the glass, body and three parameter materials into a
 * dictionary and calls the private Build. That method reads the frame widths, thickness, offset
 * height and opening side, and returns null when the door is too small. It then picks one of two
 * BuildFramedPanel calls depending on whether the offset height or the opening side is set.
 */
using System.Collections.Generic;
using Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;

namespace FrontShapes
{
    class HalfSplitDoorFront :DoorFrontShapeBuilder
    {
        public override Object3D Build(string databaseID, Segment2D back, Segment2D front, double h, IDMFrontShape frontShape, IDMMaterialData mainMaterial)
        {
            IDMMaterialData glassMaterial = GetFrontMaterial(databaseID, frontShape, mainMaterial);
            IDMMaterialData bodyMaterial = mainMaterial != null ? mainMaterial : GetParameterMaterial(databaseID, frontShape, default_body_material);

            List<string> items = new List<string> { frame_material, back_left_material, back_right_material};
            Dictionary<string, IDMMaterialData> materials = new Dictionary<string, IDMMaterialData> { { glass_material, glassMaterial }, { default_body_material, bodyMaterial } };

            foreach (string item in items)
            {
                materials.Add(item, GetParameterMaterial(databaseID, frontShape, item));
            }

            return Build(back, front, h, frontShape, materials, mainMaterial);
        }

        private Object3D Build(Segment2D back, Segment2D front, double h, IDMFrontShape frontShape, Dictionary<string, IDMMaterialData> materials, IDMMaterialData defaultMaterial)
        {
            double defaultValue = 1.0;
            double leftFrame = getDoorAttributeValue(frontShape, AttrNameDict.LEFT_FRAME, defaultValue);
            double rightFrame = getDoorAttributeValue(frontShape, AttrNameDict.RIGHT_FRAME, defaultValue);
            double downFrame = getDoorAttributeValue(frontShape, AttrNameDict.DOWN_FRAME, defaultValue);
            double upFrame = getDoorAttributeValue(frontShape, AttrNameDict.UP_FRAME, defaultValue);
            double fThickness = getDoorAttributeValue(frontShape, AttrNameDict.THICKNESS, defaultValue);
            // The offset height and opening side default to −1, which marks them as absent; a
            // value of 0 counts as set.
            double offsetHeight = getDoorAttributeValue(frontShape, AttrNameDict.OFFSET_HEIGHT, -1);
            double leftOpeningSide = getDoorAttributeValue(frontShape, AttrNameDict.LEFT_OPENING_SIDE, -1);
            getDoorAttributeValue(frontShape, AttrNameDict.RIGHT_OPENING_SIDE, -1);
            double edgeDistance = getDoorAttributeValue(frontShape, AttrNameDict.ED, 0.0);

            // Height and length must each hold both frames plus the edge distance twice; otherwise
            // no geometry is produced.
            if (h < downFrame + upFrame + 2 * edgeDistance) return null;
            double length = front.Length;
            if (length < leftFrame + rightFrame + 2 * edgeDistance) return null;
            if (defaultMaterial == null) defaultMaterial = IDMMaterialBuilder.Instance.GetHelperMaterialData();
            IDMMaterialData databaseMaterial = GetMaterial(default_body_material, materials, defaultMaterial);
            IDMMaterialData bestMaterial = GetMaterial(glass_material, materials, databaseMaterial);

            // Worked cases for the panel flag: offsetHeight 0 with no opening side gives false.
            // Opening side 0 with no offset height gives true, because offsetHeight is then −1.
            if (offsetHeight >= 0 || leftOpeningSide >= 0)
            {
                Object3DGroup result = new Object3DGroup();
                // When GLASS is 1, the panel is built with zero thickness and the glass slab below
                // fills the opening.
                Object3D body = BuildFramedPanel(back, front, databaseMaterial, h, leftFrame, rightFrame, downFrame, upFrame, leftOpeningSide > 0 || offsetHeight < 0, leftOpeningSide, frontShape.GLASS == 1 ? 0.0 : fThickness);
                result.Children.Add(body);
                if (frontShape.GLASS == 1 && bestMaterial != null)
                {
                    Vector2D direction = ((StreightLine2D)front).GetNormalizedVector();
                    Vector2D inward = -((StreightLine2D)front).Normal;
                    Point2D basePoint = ((StreightLine2D)back).Project(((StreightLine2D)front).P1);
                    double depth = basePoint.Distance(((StreightLine2D)front).P1);
                    // The glass spans the opening between the side frames and is depth −
                    // fThickness thick, centered in depth. For example, depth 20 and fThickness 4
                    // give a thickness of 16, set back 2.
                    double glassLength = front.Length - leftFrame - rightFrame;
                    double glassThickness = depth - fThickness;
                    Rectangle2D shape = new Rectangle2D(0.0, 0.0, glassLength, glassThickness);
                    Object3D geometry = IDMCarcaseBasicShape.GetGeometry(bestMaterial, new Area((Shape)shape), h - downFrame - upFrame);
                    Point2D glassOrigin = basePoint + leftFrame * direction + inward * (depth - glassThickness) / 2.0;
                    geometry.Transform = (ITransform3D)Matrix4D.BuildTranslation(glassOrigin.X, glassOrigin.Y, downFrame);
                    geometry.CompileTransform();
                    result.Children.Add(geometry);
                }
                return result;
            }
            // With neither offset height nor opening side set, the panel is built with its flag
            // true and without opening side or thickness, and no glass is added.
            return BuildFramedPanel(back, front, databaseMaterial, h, leftFrame, rightFrame, downFrame, upFrame, true);
        }
    }
}
