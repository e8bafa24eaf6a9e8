/*
 * Renders bitmap previews of a room's floor plan, showing either a sanitary layout placed into the
 * room or the room's own murals and furniture. Both public methods share one setup: they size the
 * bitmap from the walls' padded ground bounds, overwrite the inherited Scale, Graphics and clip
 * state, and translate the drawing so the bounds' corner sits at the pixel origin. Contents are
 * painted first, and walls and apertures last so they stay on top. The layout path places each
 * combination on a connector, builds its transforms and draws murals, outlines or a schematic
 * image for it. It sets connectors on combinations and helper objects but clears only the
 * combinations' connectors afterwards.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Output;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect.Layouts;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.Util;
using Priteza.Framework.UI.Auxiliary;

namespace Priteza.Framework.Document.Thumbnails
{
    public sealed class SanitaryLayoutGraphic2D : Priteza.Framework.UI.Graphics.LevelGraphic2D
    {
        /// <summary>
        /// Creates a preview bitmap of the room with the given layout, scaled to the specified size.
        /// </summary>
        public Bitmap CreateLayoutPreview(Room room, LayoutParameters layout, SizeF size)
        {
            GeneralPath gp = new GeneralPath();

            foreach (Wall w in room.Level.Walls)
                gp.Append(w.GetShapeOnGround(), false);

            Rectangle2D bounds = gp.GetBounds();
            // Pads the wall bounds before they feed the scale and bitmap size, so the margin
            // becomes part of the image.
            bounds.Enlarge(200);

            // The scale makes the padded bounds twice size.Width pixels wide. For size.Width 100
            // and bounds 5000 wide, Scale is 0.04 and the bitmap is 201 pixels wide, with its
            // height following the bounds' aspect ratio.
            Scale = (float)((2 * size.Width) / bounds.Width);
            Bitmap pi = new Bitmap((int)(bounds.Width * Scale + 1), (int)(bounds.Height * Scale) + 1);
            // The clip rectangle spans nearly the whole double range, so clipping cuts nothing
            // from the preview.
            SetClipRectangle(new Rectangle2D(double.MinValue / 2, double.MinValue / 2, double.MaxValue, double.MaxValue));
            Graphics = Graphics.FromImage(pi);

            Matrix m = new Matrix();
            var ps = new PointF[1] { new PointF((float)bounds.X, (float)bounds.Y) };
            // Maps the bounds' corner through the inherited Matrix. Translating by its negated,
            // int-truncated value then moves that corner to the bitmap's top-left.
            Matrix.TransformPoints(ps);
            m.Translate((int)(-ps[0].X), (int)(-ps[0].Y));
            Graphics.MultiplyTransform(m);

            // The layout is drawn before walls and apertures, so walls paint over any part of a
            // combination that overlaps them.
            DrawLayout(room, layout);

            foreach (Wall w in room.Level.Walls)
                DrawWall(w);

            foreach (Aperture a in room.Level.Apertures)
                DrawAperture(a);

            return pi;
        }
        /// <summary>
        /// Uses the same bitmap setup as CreateLayoutPreview, but draws the room's murals and its
        /// non-bathing furniture instead of a layout.
        /// </summary>
        public Bitmap CreateRoomPreview(Room room, SizeF size)
        {
            GeneralPath gp = new GeneralPath();

            foreach (Wall w in room.Level.Walls)
                gp.Append(w.GetShapeOnGround(), false);

            Rectangle2D bounds = gp.GetBounds();
            bounds.Enlarge(200);

            Scale = (float)((2 * size.Width) / bounds.Width);
            Bitmap pi = new Bitmap((int)(bounds.Width * Scale + 1), (int)(bounds.Height * Scale) + 1);
            SetClipRectangle(new Rectangle2D(double.MinValue / 2, double.MinValue / 2, double.MaxValue, double.MaxValue));
            Graphics = Graphics.FromImage(pi);

            Matrix m = new Matrix();
            var ps = new PointF[1] { new PointF((float)bounds.X, (float)bounds.Y) };
            Matrix.TransformPoints(ps);
            m.Translate((int)(-ps[0].X), (int)(-ps[0].Y));
            Graphics.MultiplyTransform(m);

            foreach (var mural in room.Murals)
            {
                DrawMural(mural, false, false, false, false);
            }

            // Switches the furniture layer on for this instance before room objects are drawn; it
            // is not switched back afterwards.
            ActiveDrawingLayers.SetActive(DrawingLayersTypes.Furniture, true);
            foreach (var roomObj in room.RoomObjects)
            {
                // Objects without a sanitary object or type are skipped. An object whose category
                // is null passes every inequality below and is drawn.
                var type = roomObj.SanitaryObject?.GetObjectType();
                if (type != null)
                {
                    var category = type.SubCategory.Category?.Type;
                    if (category != SanitaryCategoryTypes.Tubs
                        && category != SanitaryCategoryTypes.Baths
                        && category != SanitaryCategoryTypes.Showers
                        && category != SanitaryCategoryTypes.Jacuzziy)
                    {
                        DrawRoomObject(roomObj, false, false, false, false);
                    }
                }
            }

            foreach (Wall w in room.Level.Walls)
                DrawWall(w);

            foreach (Aperture a in room.Level.Apertures)
                DrawAperture(a);

            return pi;
        }
        private void DrawAperture(Aperture aperture)
        {
            // Apertures owned by a ceiling or a roof bevel are left out of this ground plan.
            if (aperture.Owner is RoomCeil || aperture.Owner is RoofBevel)
                return;

            // A slider window with a parent first draws that parent, cast to Mural, underneath the
            // window's own shape.
            if (aperture.Type == ApertureTypes.SliderWindow && aperture.Parent != null)
                DrawShape(((Mural)aperture.Parent).GetShapeOnGround(), Pens.Black);

            // The white fill covers the wall beneath the opening, which depends on walls being
            // drawn before apertures.
            DrawShape(aperture.ShapeOnGround, Pens.Black, Brushes.White);
            if (aperture.OpeningType == OpeningType.SimpleSlider)
                DrawStandardApertureSegments(aperture as DoorAperture, false);
        }

        private void DrawWall(Wall wall)
        {
            var shape = wall.GetShapeOnGround();

            // The pen and brush are disposed as soon as the wall has been drawn.
            using (var outlinePen = new Pen(WallBorderColor))
            using (var fillBrush = new SolidBrush(WallColor))
            {
                outlinePen.Width = ConstructionPenThickness;
                outlinePen.LineJoin = LineJoin.Round;
                DrawShape(shape, outlinePen, fillBrush);
            }
        }

        private void DrawLayout(Room room, LayoutParameters layout)
        {
            // A layout without calculated data is computed on demand. If ApplyLayout reports
            // failure, nothing is drawn, helper objects included.
            if (layout.LayoutData == null)
                if (!Get.SaniSelector.LayoutManager.LayoutCalculator.ApplyLayout(room, layout, true, false))
                    return;

            foreach (var combination in layout.Combinations)
            {
                //Put combination to its position
                var connector = ConnectorUtil.GetNearestConnectorWithoutTops(room, combination.SearchPoint);
                // Converts PlacePoint at z 0 into the connector's local frame, so the connector's
                // own matrix maps its location back to the placement point.
                connector.Location = connector.Matrix.Inverse.Transform(new Priteza.Geom3D.Point3D(combination.PlacePoint, 0));

                combination.Connector = connector;
                if (combination.SaniType == SaniObjectType.Shower)
                {
                    // For a shower whose first main object has this subcategory code, the global
                    // connector is set directly instead of through SetGlobalProperties. Its
                    // location is the connector location mapped back to global space. Its rotation
                    // is the angle between its own X axis and the connector's X axis turned back
                    // by the connector's RotationZ.
                    if (combination.MainObjects.Count > 0 && (int)combination.MainObjects[0].SanitaryObject.GetObjectSubcategory() == 702000)
                    {
                        Priteza.Geom3D.Point3D location0 = connector.Matrix.Transform(connector.Location);
                        combination.GlobalConnector.Location = location0;

                        // RotationZ is in degrees and is converted to radians here; the resulting
                        // angle is turned back into degrees when stored.
                        double tX = connector.RotationZ * Math.PI / 180;

                        Priteza.Geom3D.Vector3D ortX = connector.Matrix.Transform(Priteza.Geom3D.Vector3D.OrtX);


                        Priteza.Geom3D.Vector3D ortX1 = Priteza.Geom3D.Matrix4D.BuildRotation(Priteza.Geom3D.Vector3D.OrtZ, -tX).Transform(ortX);

                        tX = combination.GlobalConnector.OrtX.GetAngle(ortX1);


                        combination.GlobalConnector.RotationZ = tX * 180 / Math.PI;
                    }
                    else
                    {
                        combination.SetGlobalProperties(connector);
                    }
                }
                else
                {
                    combination.SetGlobalProperties(connector);
                }

                // Inner objects take the negated rotation and mural tubs take the positive one, in
                // degrees: a RotationAngle of pi/2 gives an Angle of -90 or 90 respectively. A NaN
                // angle, or any other case, leaves Angle unchanged.
                if (combination.MuralType == SaniMuralTypes.InnerObject && !double.IsNaN(combination.RotationAngle))
                {
                    combination.Angle = -combination.RotationAngle * 180 / Math.PI;
                }
                else if (combination.MuralType == SaniMuralTypes.Mural && combination.SaniType == SaniObjectType.Tub && !double.IsNaN(combination.RotationAngle))
                {
                    combination.Angle = combination.RotationAngle * 180 / Math.PI;
                }

                double complexWidth, complexThickness;
                combination.GetMaxObjectsSize(out complexWidth, out complexThickness);
                var roomObjectsRectangle = this.DrawingInternalGetCombinationObjectsShape(combination);
                double muralAreaWidth, muralAreaThickness;
                Area muralArea = null;
                // Drain showers reaching below floor level (ObjectsMinZ under 0) get no mural
                // area, so for them no mural is drawn and no centring offset is built.
                if (combination.SaniType == SaniObjectType.Shower && combination.ShowerType == ShowerTypes.Drain && combination.SizeData.ObjectsMinZ < 0)
                {
                    muralArea = null;
                }
                else
                {
                    muralArea = combination.GetMuralArea(room, false, combination.MuralSegmentLength, out muralAreaWidth, out muralAreaThickness);
                }
                AffineTransform matrix = null;

                // A NaN main-object distance counts as 0.
                var mainDistanceX = double.IsNaN(combination.MainObjectDistanceX) ? 0 : combination.MainObjectDistanceX;
                var mainDistanceY = 0.0;
                if (combination.SaniType == SaniObjectType.Shower && combination.MuralType == SaniMuralTypes.Backmural)
                {
                    mainDistanceY = -combination.BackMuralThickness;
                }
                // matrix is the offset of the main objects inside the combination. Backmural
                // showers shift by -mainDistanceX and minus the back mural thickness. Otherwise
                // the objects are centred on the mural area: complexWidth 900 and a mural width of
                // 1000 give an X offset of -50 plus mainDistanceX. With no mural area, matrix
                // stays null.
                if (combination.SaniType == SaniObjectType.Shower && combination.MuralType == SaniMuralTypes.Backmural)
                {
                    matrix = AffineTransform.GetTranslateInstance(-mainDistanceX, mainDistanceY);
                }
                else if (muralArea != null)
                {
                    Rectangle2D muralAreaShape = muralArea.GetBounds();
                    matrix = AffineTransform.GetTranslateInstance((complexWidth - muralAreaShape.Width) / 2 + mainDistanceX, mainDistanceY);
                }
                // Called before the XYTransformable wrappers below are built from the combination
                // and its objects.
                combination.SetupRoomObjectsLocation(muralArea, complexWidth, complexThickness);
                using (var combinationTransform = new XYTransformable(combination, (Area)null))
                {
                    // xytransform places combination-local shapes in the plan, and every shape
                    // drawn for this combination is mapped by it last.
                    AffineTransform xytransform = combinationTransform.Matrix;

                    if (muralArea != null)
                    {

                        muralArea.Transform(xytransform);
                        this.DrawShape(muralArea, Pens.Gray, Brushes.LightGray);
                    }

                    if (combination.SaniType == SaniObjectType.Shower && combination.MuralType == SaniMuralTypes.Backmural)
                    {
                        var backMuralArea = new Area(new Priteza.Geom2D.Shapes.Rectangle2D(combination.BackMuralWidth, combination.BackMuralThickness));
                        backMuralArea.Transform(xytransform);
                        this.DrawShape(backMuralArea, Pens.Gray, Brushes.LightGray);
                    }

                    // Drawing takes one of three routes: base-group geometry, per-object outlines
                    // from LayoutManager, or a schematic image for the first main object when
                    // neither of the others applies.
                    var drawSimpleRectangle = true;
                    if (combination.MainObjects.Count > 0)
                    {
                        if (combination.BaseGroup != null)
                        {
                            this.DrawBaseGroupCombination(combination, xytransform);
                            drawSimpleRectangle = false;
                        }
                        else if (LayoutManager.GetRoomObjectShape(combination.SaniType, combination.MainObjects[0]) != null)
                        {
                            drawSimpleRectangle = false;
                            foreach (var roomObject in combination.MainObjects)
                            {
                                using (var roomObjectTransform = new XYTransformable(roomObject, (Area)null))
                                {
                                    AffineTransform mainTransform = roomObjectTransform.Matrix;

                                    // The inverse of matrix is concatenated into the object's own
                                    // transform, and xytransform is then pre-concatenated so that
                                    // it applies last.
                                    if (matrix != null)
                                    {
                                        mainTransform.Concatenate(matrix.Inverse);
                                    }

                                    mainTransform.PreConcatenate(xytransform);

                                    var shape = LayoutManager.GetRoomObjectShape(combination.SaniType, roomObject);

                                    if (shape != null)
                                    {
                                        GeneralPath saniShape = shape.CreateTransformedPath(mainTransform);
                                        // The outline width of 2 is DPI-compensated, and the pen
                                        // is disposed after each object.
                                        using (var pen = new Pen(this.RoomObjectColor, (float)DpiCompensateHelper.CompensateDpi(2)))
                                        {
                                            this.DrawShape(saniShape as Shape, pen, null);
                                        }
                                    }
                                }
                            }

                        }
                    }

                    if (drawSimpleRectangle && combination.MainObjects.Count > 0)
                    {
                        using (var mainTransform = new XYTransformable(combination.MainObjects[0], (Area)null))
                        {
                            AffineTransform transform = mainTransform.Matrix;

                            if (matrix != null)
                            {
                                transform.Concatenate(matrix.Inverse);
                            }

                            transform.PreConcatenate(xytransform);
                            // GetMainObjectImage throws NotImplementedException for combination
                            // types it does not map. A null image draws nothing.
                            var bitmap = GetMainObjectImage(combination);
                            if (bitmap != null)
                            {
                                this.DrawImage(bitmap, roomObjectsRectangle, transform);
                            }
                        }
                    }

                    // Clears the connector assigned at the start of this iteration once the
                    // combination has been drawn.
                    combination.Connector = null;
                }
            }

            if (layout != null)
            {
                // Helper objects are tuples of object, placement point and search point. They are
                // placed like combinations but drawn only as black outlines, and their connector
                // stays assigned.
                foreach (var helperObject in layout.HelperObjects)
                {
                    var connector1 = ConnectorUtil.GetNearestConnector(room, ignoredElement: null, p: helperObject.Item3,
                        pin: null);

                    connector1.Location = connector1.Matrix.Inverse.Transform(new Priteza.Geom3D.Point3D(helperObject.Item2, 0));
                    helperObject.Item1.Connector = connector1;
                    helperObject.Item1.SetGlobalProperties(connector1);
                    Area helperObjectArea = helperObject.Item1.GetShapeOnGround();
                    this.DrawShape(helperObjectArea, Pens.Black, null);
                }
            }
        }

        /// <summary>
        /// Draws a base-group combination as black outlines. Each main object's Segments and each
        /// base-group mural shape is mapped first by its own transform and then by the combination
        /// matrix.
        /// </summary>
        private void DrawBaseGroupCombination(ObjectCombination combination, AffineTransform combinationMatrix)
        {
            if (combination.BaseGroup == null)
                return;

            foreach (var roomObject in combination.GetBaseGroupMainObjects())
            {
                using (var mainTransform = new XYTransformable(roomObject, (Area)null))
                {
                    AffineTransform transform = mainTransform.Matrix;

                    transform.PreConcatenate(combinationMatrix);

                    GeneralPath mainObjectShape = (GeneralPath)roomObject.Segments;
                    if (mainObjectShape != null)
                    {
                        GeneralPath mainShape = mainObjectShape.CreateTransformedPath(transform);
                        this.DrawShape(mainShape as Shape, Pens.Black, null);
                    }
                }
            }

            foreach (var mural in combination.BaseGroup.Murals)
            {
                using (var murals = new XYTransformable(mural, (Area)null))
                {
                    AffineTransform muralMatrix = murals.Matrix;
                    muralMatrix.PreConcatenate(combinationMatrix);
                    // Transforms a clone of the shape rather than mural.Shape itself.
                    Area muralArea = mural.Shape.Clone();
                    if (muralArea != null)
                    {
                        muralArea.Transform(muralMatrix);
                        this.DrawShape(muralArea, Pens.Black, null);
                    }
                }
            }
        }

        /// <summary>
        /// Supplies the target rectangle for the schematic image: the mural object's database
        /// bounds if it has one, else the first room object's, else Rectangle2D.Empty.
        /// </summary>
        private Rectangle2D DrawingInternalGetCombinationObjectsShape(ObjectCombination combination)
        {
            if (combination.MuralObject != null)
            {
                return combination.MuralObject.GetBoundsFromDB();
            }

            foreach (var roomObject in combination.RoomObjects)
            {
                return roomObject.GetBoundsFromDB();
            }

            return Rectangle2D.Empty;
        }

        /// <summary>
        /// Maps the combination type to the subcategory whose schematic image is drawn. Tub uses
        /// the Jacuzzis image, and any other unlisted type throws NotImplementedException.
        /// </summary>
        private Image GetMainObjectImage(ObjectCombination combination)
        {
            SanitarySubCategoryTypes subcategory;
            switch (combination.SaniType)
            {
                case SaniObjectType.Lavabo:
                    subcategory = SanitarySubCategoryTypes.Lavabos; break;
                case SaniObjectType.Shower:
                    subcategory = SanitarySubCategoryTypes.Showers; break;
                case SaniObjectType.Toilet:
                    subcategory = SanitarySubCategoryTypes.Toilets; break;
                case SaniObjectType.Tub:
                    subcategory = SanitarySubCategoryTypes.Jacuzzis; break;
                case SaniObjectType.Washing:
                    subcategory = SanitarySubCategoryTypes.WashingMachines; break;
                default:
                    throw new NotImplementedException();
            }

            return SaniManager.Instance.GetSaniSchematicImage(subcategory);
        }
    }
}
