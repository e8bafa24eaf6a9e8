/*
 * Builds 2D schematic drawings for a constructive element's movements.
 * GetTransformableElementSchematics walks the element's transformations and uses the first one
 * that applies to the aperture's hinge side. It sends a rotation or a shift to its own builder. A
 * shift in the section view becomes an arrow drawn in the XY plane beside the aperture. A shift in
 * the wall view and any rotation produce an empty area.
 */
using System.Linq;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

using Point2D = Priteza.Geom2D.Point2D;
using Vector2D = Priteza.Geom2D.Vector2D;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Util
{
    internal static class SchematicsHelper
    {
        public static ApertureSchematicPresentation GetTransformableElementSchematics(ConstructiveElement element,
            SchematicOrientation schematicOrientation)
        {
            ConstructiveAperture parentAperture = element.ParentAperture;
            // A transformation applies when its orientation is Undefined or matches the hinge
            // side. One that matches but is neither a rotation nor a shift is skipped. If nothing
            // qualifies, the result is null.
            foreach (ElementTransformation currentTransformation in element.Transformations)
            {
                if (currentTransformation.Orientation == TransformOrientation.Undefined ||
                    (parentAperture.HingesDirection == HingesDirections.Left &&
                     currentTransformation.Orientation == TransformOrientation.Left)
                    ||
                    (parentAperture.HingesDirection == HingesDirections.Right &&
                     currentTransformation.Orientation == TransformOrientation.Right))
                {
                    var rotateTransformation = currentTransformation as RotateTransformation;
                    if (rotateTransformation != null)
                    {
                        return CreateRotateSchematic(rotateTransformation);
                    }
                    var translateTransformation = currentTransformation as TranslateTransformation;
                    if (translateTransformation != null)
                    {
                        return CreateTranslateSchematic(translateTransformation, schematicOrientation);
                    }
                }
            }
            return null;
        }

        private static ApertureSchematicPresentation CreateTranslateSchematic(
            TranslateTransformation translate, SchematicOrientation schematicOrientation)
        {
            ConstructiveAperture parentAperture = translate.ParentElement.ParentAperture;
            // find part connected to this transformation
            TransformableGeometry tGeometry =
                parentAperture.TransformableParts.OfType<TranslatableGeometry>().FirstOrDefault(
                    geom => geom.Transformation == translate) ?? translate.GetTransformablePart();

            if (schematicOrientation == SchematicOrientation.Section)
            {
                // The section plane is XY through the origin. horzVector is the aperture normal
                // projected onto it, and edgeVector is the world-space shift direction projected
                // onto it.
                var sectionPlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY);
                Vector2D horzVector = sectionPlane.Project(parentAperture.BasePlane.Normal);

                Vector3D shiftVector =
                    MatrixTools.CalculateApertureMatrix(parentAperture).Transform(translate.ShiftVector);
                Vector2D edgeVector = sectionPlane.Project(shiftVector);

                // The geometry's current matrix is applied temporarily so that its projection, and
                // the projection's center, reflect its current placement.
                Matrix4D backup = tGeometry.GetMatrix();
                tGeometry.Geometry.Transform = backup;
                tGeometry.Geometry.CompileTransform();
                Point2D projectionCenter =
                    tGeometry.Geometry.BuildProjection(sectionPlane).GetBounds().Center;
                Point3D basePoint = sectionPlane.TransformTo3D(projectionCenter);

                // double fix to get section projection on backaperturable surface
                if (parentAperture.BackAperturableFace != null)
                {
                    projectionCenter = parentAperture.BackAperturableFace.Surface.Project(basePoint);
                    basePoint = parentAperture.BackAperturableFace.Surface.TransformTo3D(projectionCenter);
                    projectionCenter = sectionPlane.Project(basePoint);
                }

                // The center is moved back by half of 100 * edgeVector, so the arrow, which spans
                // 100 * edgeVector, is centered on the part. The arrow is also offset against the
                // normal by 50 + thickness; for example, a thickness of 200 gives 250.
                projectionCenter -= edgeVector * 100.0 / 2;
                Point2D basePoint1 = projectionCenter - horzVector * (50 + parentAperture.Thickness);
                Point2D basePoint2 = basePoint1 + edgeVector * 100.0;

                // The arrowhead strokes are 30 units at 30 degrees: dX is about 25.98 and dY is
                // 15.
                double dY = 30 * System.Math.Sin(System.Math.PI / 6);
                double dX = 30 * System.Math.Cos(System.Math.PI / 6);


                // Both head points step back from the tip along the edge direction and lie on
                // opposite sides of it.
                Point2D endPoint1 = (basePoint2 - edgeVector * dX - horzVector * dY);
                Point2D endPoint2 = (basePoint2 - edgeVector * dX + horzVector * dY);

                // The path draws the shaft and one head stroke, then moves back to the tip for the
                // second stroke.
                var shapes = new GeneralPath();
                shapes.MoveTo(basePoint1);
                shapes.LineTo(basePoint2);
                shapes.LineTo(endPoint1);

                shapes.MoveTo(basePoint2);
                shapes.LineTo(endPoint2);

                // restore haven't needed default position
                var presentation = new ApertureSchematicPresentation(ElementType.TransformationSchematic, shapes);

                // The presentation is created before the geometry's transform is changed again and
                // recompiled.
                tGeometry.Geometry.Transform = backup.Inverse;
                tGeometry.Geometry.CompileTransform();

                return presentation;
            }
            if (schematicOrientation == SchematicOrientation.Wall)
            {
                return new ApertureSchematicPresentation(ElementType.Unknown, Area.Empty);
            }

            // Any orientation other than Section or Wall gives null.
            return null;
        }

        /// <summary>
        /// Rotations always produce an empty area of type Unknown.
        /// </summary>
        private static ApertureSchematicPresentation CreateRotateSchematic(RotateTransformation rotate)
        {
            return new ApertureSchematicPresentation(ElementType.Unknown, Area.Empty);
        }
    }
}
