/*
 * Builds a door front as a framed plate with a bevelled inner panel, and returns null when the
 * door is too small for its frames and gaps. The public Build resolves the glass material, the
 * body material and three parameter materials into a dictionary keyed by the base class's material
 * names, then passes them to the private Build. That method reads the frame and gap attributes and
 * lets GetPlateWithFrame create the outer plate. It adds four slanted bevel planes when the plate
 * distance is positive, then extrudes a trapezoidal panel and translates it into the opening.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.IDM;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace FrontShapes
{
    class BevelledPanelDoorFront :DoorFrontShapeBuilder
    {
        /// <summary>
        /// The glass material comes from GetFrontMaterial. The body falls back to the shape's
        /// default_body_material parameter only when mainMaterial is null. mainMaterial is passed
        /// on unchanged as the private Build's default material.
        /// </summary>
        public override Object3D Build(string databaseID, Segment2D back, Segment2D front, double h, IDMFrontShape frontShape, IDMMaterialData mainMaterial)
        {
            IDMMaterialData glassMaterial = GetFrontMaterial(databaseID, frontShape, mainMaterial);
            IDMMaterialData bodyMaterial = mainMaterial != null ? mainMaterial : GetParameterMaterial(databaseID, frontShape, default_body_material);

            List<string> items = new List<string> { frame_material, back_left_material, back_right_material };
            Dictionary<string, IDMMaterialData> materials = new Dictionary<string, IDMMaterialData> { { glass_material, glassMaterial }, { default_body_material, bodyMaterial } };

            // Dictionary.Add throws on a duplicate key, so these names must differ from the two
            // keys already present.
            foreach (string item in items)
            {
                materials.Add(item, GetParameterMaterial(databaseID, frontShape, item));
            }

            return Build(back, front, h, frontShape, materials, mainMaterial);
        }
        private Object3D Build(Segment2D back, Segment2D front, double h, IDMFrontShape frontShape, Dictionary<string, IDMMaterialData> materials, IDMMaterialData defaultMaterial)
        {
            // The frame widths, fThickness and hThickness fall back to 1.0. The v-thickness, plate
            // distance and clearance fall back to 0.0, as passed to getDoorAttributeValue.
            double defaultValue = 1.0;
            double leftFrame = getDoorAttributeValue(frontShape, AttrNameDict.LEFT_FRAME, defaultValue);
            double rightFrame = getDoorAttributeValue(frontShape, AttrNameDict.RIGHT_FRAME, defaultValue);
            double downFrame = getDoorAttributeValue(frontShape, AttrNameDict.DOWN_FRAME, defaultValue);
            double upFrame = getDoorAttributeValue(frontShape, AttrNameDict.UP_FRAME, defaultValue);
            double fThickness = getDoorAttributeValue(frontShape, AttrNameDict.THICKNESS, defaultValue);
            double hThickness = getDoorAttributeValue(frontShape, AttrNameDict.H_THICKNESS, defaultValue);
            double vThickness = getDoorAttributeValue(frontShape, AttrNameDict.V_THICKNESS, 0.0);
            double plateDistance = getDoorAttributeValue(frontShape, AttrNameDict.DISTANCE_BETWEEN_PLATES, 0.0);
            double bottomClearance = getDoorAttributeValue(frontShape, AttrNameDict.CLEARANCE_BOTTOM, 0.0);

            // Each size must hold both frames plus, on each side, the plate distance, v-thickness
            // and clearance. For example, frames of 60, distance 10, v-thickness 5 and clearance 2
            // need h of at least 120 + 2·17 = 154.
            if (h < downFrame + upFrame + 2 * (plateDistance + vThickness + bottomClearance)) return null;
            double length = front.Length;
            if (length < leftFrame + rightFrame + 2 * (plateDistance + vThickness + bottomClearance)) return null;
            // Materials resolve in a chain: the body falls back to the given default or the helper
            // material, and the glass and frame lookups fall back to the body.
            if (defaultMaterial == null) defaultMaterial = IDMMaterialBuilder.Instance.GetHelperMaterialData();
            IDMMaterialData databaseMaterial = GetMaterial(default_body_material, materials, defaultMaterial);
            IDMMaterialData bestMaterial = GetMaterial(glass_material, materials, databaseMaterial);
            GetMaterial(back_left_material, materials, databaseMaterial);
            IDMMaterialData frameMaterial = GetMaterial(back_right_material, materials, databaseMaterial);
            // The outer plate is built with zero edge distance and no separate frame material; the
            // bevels and the panel are appended to its children.
            Object3DGroup result = GetPlateWithFrame(back, front, databaseMaterial, h, leftFrame, rightFrame, downFrame, upFrame, fThickness, 0.0, null);
            // direction runs along the front from P1 to P2, and inward is the negated front
            // normal; every bevel and panel point below is placed with these two vectors.
            Vector2D direction = ((StreightLine2D)front).GetNormalizedVector();
            Vector2D inward = -((StreightLine2D)front).Normal;
            if (plateDistance > 0.0)
            {
                // Each bevel is the hypotenuse of the thickness step and the plate distance:
                // fThickness 3 and plateDistance 4 give a bevel width of 5.
                double bevelWidth = (fThickness * inward + plateDistance * direction).Length();
                // The left and bottom bevels share this start: the inner left corner of the
                // opening at the height of the down frame.
                Point3D startPoint = new Point3D(((StreightLine2D)front).P1 + leftFrame * direction, downFrame);
                Vector2D bevelDirection = plateDistance * direction - fThickness * inward;
                bevelDirection.Normalize();
                // The vertical bevels span the opening height between the down and up frames. The
                // left and right bevels use mirrored directions and opposite flip values.
                MaterialObejct3D leftBevel = CreatePlane(startPoint, new Vector3D(bevelDirection.X, bevelDirection.Y, 0.0), Vector3D.OrtZ, bevelWidth, h - downFrame - upFrame, frameMaterial, flip: true);
                result.Children.Add(leftBevel);
                Point3D rightStartPoint = new Point3D(((StreightLine2D)front).P2 - rightFrame * direction, downFrame);
                bevelDirection = -(plateDistance * direction + fThickness * inward);
                bevelDirection.Normalize();
                MaterialObejct3D rightBevel = CreatePlane(rightStartPoint, new Vector3D(bevelDirection.X, bevelDirection.Y, 0.0), Vector3D.OrtZ, bevelWidth, h - downFrame - upFrame, frameMaterial, flip: false);
                result.Children.Add(rightBevel);
                Point3D topStartPoint = new Point3D(((StreightLine2D)front).P1 + leftFrame * direction, h - upFrame);
                // The horizontal bevels run along the front for the opening length and tilt out of
                // the horizontal by the same thickness-to-distance ratio. The top one has a
                // negative Z part and the bottom one a positive Z part.
                Vector3D simpleVector = new Vector3D(-fThickness * inward, 0.0) - plateDistance * Vector3D.OrtZ;
                simpleVector.Normalize();
                MaterialObejct3D topBevel = CreatePlane(topStartPoint, new Vector3D(direction, 0.0), simpleVector, length - leftFrame - rightFrame, bevelWidth, frameMaterial, flip: false);
                result.Children.Add(topBevel);
                simpleVector = new Vector3D(-fThickness * inward, 0.0) + plateDistance * Vector3D.OrtZ;
                simpleVector.Normalize();
                MaterialObejct3D bottomBevel = CreatePlane(startPoint, new Vector3D(direction, 0.0), simpleVector, length - leftFrame - rightFrame, bevelWidth, frameMaterial, flip: true);
                result.Children.Add(bottomBevel);
            }
            double panelLength = length - leftFrame - rightFrame;
            double panelHeight = h - downFrame - upFrame;
            // The panel's cross-section is a trapezoid drawn from a zero origin in world-aligned
            // axes. It has a full-length edge along direction and a second edge hThickness inward,
            // shortened by vThickness at both ends.
            GeneralPath generalPath = new GeneralPath();
            Point2D origin = Point2D.Zero;
            generalPath.MoveTo(origin);
            // The panel length leaves clearance and plate distance on both sides: an opening of
            // 500 with clearance 2 and distance 10 gives 476.
            Point2D corner1 = origin + (panelLength - 2.0 * bottomClearance - 2.0 * plateDistance) * direction;
            generalPath.LineTo(corner1);
            Point2D corner2 = corner1 - vThickness * direction + hThickness * inward;
            generalPath.LineTo(corner2);
            Point2D corner3 = origin + vThickness * direction + hThickness * inward;
            generalPath.LineTo(corner3);
            generalPath.ClosePath();
            // The extrusion height is the panel height reduced by the same clearance and plate
            // distance at top and bottom.
            double zTranslation = panelHeight - 2.0 * bottomClearance - 2.0 * plateDistance;
            Vector3D startNormal = hThickness * new Vector3D(inward, 0.0) + vThickness * Vector3D.OrtZ;
            startNormal.Normalize();
            Plane startPlane = new Plane(Point3D.Zero, new Vector3D(direction, 0.0), startNormal);
            // The end plane passes through the full-length edge at zTranslation and through
            // corner3 vThickness lower, so the top of the panel slants like its side edges.
            Plane endPlane = new Plane(new Point3D(Point2D.Zero, zTranslation), new Point3D(corner3, zTranslation - vThickness), new Point3D(corner1, zTranslation));
            IndexedFaceSet indexedFaceSet = BaseTool3D.ExtrudeWithCaps(new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY), new Area((Shape)generalPath), startPlane, endPlane, true, true);
            // Texture mapping uses the glass material's alignment and size, so the panel is
            // textured like the glass.
            GeometryBuilder.ApplyAutoMappingIfNeeded(indexedFaceSet, 0.0, bestMaterial.TextureAllignment, bestMaterial.TextureHeight, bestMaterial.TextureWidth, 0.0, 0.0, default(Vector3D));
            MaterialObejct3D panel = new MaterialObejct3D(bestMaterial.Material, indexedFaceSet);
            // The panel was built at the origin, so one translation places it. It moves along the
            // front past the left frame, clearance and plate distance, is set back by fThickness,
            // and is lifted by the down frame plus clearance and plate distance.
            Point2D panelOrigin = ((StreightLine2D)front).P1 + leftFrame * direction + (bottomClearance + plateDistance) * direction - fThickness * inward;
            panel.Transform = (ITransform3D)Matrix4D.BuildTranslation(panelOrigin.X, panelOrigin.Y, downFrame + bottomClearance + plateDistance);
            panel.CompileTransform();
            result.Children.Add(panel);
            return result;
        }
    }
}
