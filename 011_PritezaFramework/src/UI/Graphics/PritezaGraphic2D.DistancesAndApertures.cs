/*
 * These are the drawing routines of the 2D plan renderer. They draw distance dimensions from a
 * room element to its connector, highlights for the tool manager's background objects,
 * corner-bracket marks around bounds, the document's draft elements, and apertures with their
 * schematic wall and floor geometry. Most routines depend on the view's shared mode flags
 * (OutputMode, NavigationMode, PrintPreviewMode) and on Scale, which turns screen-sized marks into
 * model units. Several routines skip ToolManager.CurrentTransformedObject so the object being
 * moved is not drawn in its old place. DrawAperture hands schematic apertures to
 * DrawApertureProjectedGeometryOnFloor, and DrawCorners serves the highlight routines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Priteza.Datamodel.BuildingMaterials;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.DraftElements.Lines;
using Label = Priteza.Datamodel.DraftElements.Labels.Label;

namespace Priteza.Framework.UI.Graphics
{
    public partial class PritezaGraphic2D : Graphic2D
    {
        #region Draw Services

        /// <summary>
        /// Рисует размер
        /// </summary>
        /// <param name="element">Элемент, для которого рисуется размер</param>
        /// <param name="userLocation">Координата элемента, для которой рисуется размер</param>
        /// <param name="drawOrts">Отображать сечения</param>
        public void DrawDistances(RoomElement element, Point2D userLocation, bool drawOrts = true)
        {
            // Starts from the element's stored location type; a valid caller-supplied point below
            // switches it to LocalEnd.
            RoomElement.UserLocationTypes locationType = element.UserLocationType;
            AffineTransform matrix = element.GetMatrix2D();

            // A supplied point is kept only if it is not NaN and lies strictly inside (0, Width).
            // With Width 900, X = 450 is kept, while X = 0 or X = 900 falls back to the element's
            // own insertion point for its location type.
            if (!(!Point2D.IsNaN(userLocation) && userLocation.X > 0 && userLocation.X < element.Width))
            {
                // если не передана предустановленная координата пользовательского элемента 
                // определяем координату по точке вставки размера
                userLocation = element.GetUserLocationPoint(locationType);
            }
            else
            {
                //пусть координаты отображаются вдоль линии
                locationType = RoomElement.UserLocationTypes.LocalEnd;
            }



            //элемент привязан к заданной координате
            Point2D globalPosition = element.GlobalConnector.Location.ToPointXY();
            //для правильного отображения размера в случае вычисления координат при ограничении длины объекта
            // корректируем координату пользователя
            Point2D transPoint = matrix.Transform(userLocation);

            // The connector's local X axis, rotated by its matrix and projected onto the plan,
            // gives the element's axis direction. Normalizing after dropping Z keeps it a unit
            // vector even when the axis is tilted.
            Vector3D rotatedVector = element.LocalConnectorMatrix.Transform(Vector3D.OrtX);
            Vector2D orientation = new Vector2D(rotatedVector.X, rotatedVector.Y);
            orientation.Normalize();

            //Координаты элемента который задает заданную координату пользователя
            Point2D elementLocation = (element.Connector.Parent != null ? element.Connector.Parent.GlobalMatrix : new Matrix4D()).Transform(element.Connector.Origin).ToPointXY();
            // Keeps the unflipped origin and direction, because elementLocation and orientation
            // may be moved to the far end and reversed just below. Later code compares against
            // these copies to tell which end is the reference.
            Point2D connectorLocation = elementLocation;
            Vector2D connectorOrientation = orientation;
            
            //для правильного отображения размера в случае вычисления координат при ограничении длины объекта
            if (locationType == RoomElement.UserLocationTypes.LocalCenter || element.Connector.UserOriginType == UserConnectorOriginTypes.Manual)
            {
                // With a NaN Length there is no far end, so the reference stays at the connector
                // origin.
                if (!double.IsNaN(element.Connector.Length))
                {
                    // Moves the reference to the far end and measures back toward the origin. For
                    // example, origin (0,0), axis (1,0) and Length 3000 give a reference of
                    // (3000,0) with axis (-1,0).
                    elementLocation += orientation * element.Connector.Length;
                    orientation = -orientation;
                }
            }
            
            //Перпендикуляр к оси элемента
            Vector2D orientationNormal = -connectorOrientation.Normal();

            //отображаем оси размеров
            if (drawOrts)
            {
                // The axes use the possibly flipped reference point and direction, so they sit at
                // whichever end the measurement starts from.
                DrawOrts(elementLocation, orientation, orientationNormal);
            }

            // A 5-unit marker in screen terms converted to model units. At Scale 0.5 it is 10
            // model units wide, so it looks the same size at any zoom.
            double markWidth = 5 / Scale;
            //выделяем перемещаемую точку
            using (SolidBrush brush = new SolidBrush(ColorSchema.CreateObjectPenColor))
            {
                // The square is centred on the transformed user point.
                FillRectangle2D(brush, transPoint.X - markWidth / 2, transPoint.Y - markWidth / 2, markWidth, markWidth);
            }
            // The marker has already been drawn by this point. Without a location there is nothing
            // to measure, so no dimension lines follow.
            if (userLocation.IsNaN())
            {
                return;
            }
            //проверка длины объекта
            Segment2D elementSegment = double.IsNaN(element.Connector.Length) ? null : new Segment2D(connectorLocation, connectorOrientation);
            //смещение двойных проставок
            Vector2D distanceOffset = (Math.Abs(element.Connector.RotationZ) > 1e-9 || locationType == RoomElement.UserLocationTypes.LocalStart)
                ? Vector2D.Zero
                : orientationNormal * GetOffsetForDimensions(element.Thickness, transPoint, elementSegment);
            
            // The vector from the reference to the user point is split into two parts: dotProduct,
            // its projection on the (possibly flipped) axis, and distance, its projection on the
            // normal. With reference (0,0), axis (1,0), point (1200,300) and a normal of (0,1),
            // these are 1200 and 300.
            Vector2D userVector = new Vector2D(elementLocation, transPoint);
            double dotProduct = orientation * userVector;
            double distance = orientationNormal * userVector;
            
            //если проставка должна быть укорочена, то определяем 
            //координату проставки
            bool truncatedElement = CheckTruncateElement(element.Connector.Length, new Vector2D(elementLocation, transPoint), orientation);
            // The point's local coordinates (along the axis, across the axis) are passed together
            // with the truncation flag, so the extension lines can be shortened when the point
            // lies outside the element's length.
            DrawExtendedDimensioningLines(elementLocation, transPoint, new Point2D(dotProduct, distance), orientation, orientationNormal, distanceOffset, truncatedElement);

            // For LocalStart only the extension lines are shown; no extra distance dimensions are
            // added.
            if (locationType == RoomElement.UserLocationTypes.LocalStart)
            {
                return;
            }

            //Можно сдвигать только по оси элемента
            if (dotProduct < 0 || (element.Connector.Length <= dotProduct))
            {
                // Stops when the point lies behind the reference or at or past the far end. With
                // Length 3000, a dotProduct of 3200 stops here. A NaN Length makes the second
                // comparison false, so only a negative projection stops.
                return;
            }

            // Extra dimensions are drawn only for elements with no rotation angle; a NaN angle is
            // treated like zero.
            double actualAngle = element.Angle;

            // Any angle larger in magnitude than 1e-9 ends the method here.
            if (!double.IsNaN(actualAngle) && Math.Abs(actualAngle) > 1e-9)
            {
                return;
            }

            //Дополняем размер расстоянием к алемьному созданному размеру
            if (!double.IsNaN(element.Connector.Length))
            {
                // конец элемента   
                Point2D additionalUserLocation = elementLocation == connectorLocation ? connectorLocation + connectorOrientation * element.Connector.Length : connectorLocation;
                //Начало расчетного размера 
                Point2D startPoint = globalPosition;
                
                //если нужно отображать дополнительное расстояние
                if (locationType == RoomElement.UserLocationTypes.LocalEnd)
                {
                    // For LocalEnd the computed dimension starts at the user point itself.
                    // Otherwise it starts at the global connector position, or at the element's
                    // transformed (Width, 0) corner when the far end is the connector origin.
                    // additionalUserLocation is always the end opposite the reference: the far end
                    // when no flip happened, the origin after a flip.
                    startPoint = transPoint;
                }
                else if (additionalUserLocation != connectorLocation)
                {
                    //если расчетная координата определена не в точке привязки
                    startPoint = matrix.Transform(new Point2D(element.Width, 0));
                }

                //Координата для размера. по перпендикуляру к ориентации элемента
                Point2D offsetPoint = new Line2D(additionalUserLocation, orientationNormal)
                    .CalculateCrossPoint(new Line2D(startPoint, connectorOrientation));

                //Рисуем размер
                SimpleDimension dimension = CreateDistanceDimension(offsetPoint + distanceOffset, startPoint + distanceOffset);
                // The extension line runs from the opposite end to the dimension's offset start,
                // so the dimension reads as measured from that end.
                using (Pen pen = new Pen(ColorSchema.TransformObjectDimensionExtensionLineColor))
                {
                    // Both ends of the extension are shifted by distanceOffset, which is zero for
                    // rotated connectors and for LocalStart.
                    DrawLine(pen, additionalUserLocation, offsetPoint + distanceOffset);
                }
                // The distance dimension is drawn with all flags false and angle 0, so it appears
                // as a plain, unselected, unrotated dimension.
                DrawSimpleDimension(dimension, false, false, false, false, 0);

                // A second dimension is needed only when the start point is not the user point,
                // which happens outside LocalEnd.
                if (startPoint != transPoint)
                {
                    // The vector now runs from the opposite end to the start point.
                    userVector = new Vector2D(additionalUserLocation, startPoint); 
                    // The reversed axis measures this vector from the opposite end back toward the
                    // reference.
                    dotProduct = -orientation * userVector;
                    if (dotProduct < 0)
                    {
                        // A negative projection means the start point lies outside the element on
                        // the other side, so the second dimension is not drawn.
                        return;
                    }

                    // The second dimension spans the user point to the start point, shifted by the
                    // same offset as the first so the two sit on one line.
                    SimpleDimension dimension2 = CreateDistanceDimension(transPoint + distanceOffset, startPoint + distanceOffset);

                    // It is drawn with the same plain flags as the first dimension.
                    DrawSimpleDimension(dimension2, false, false, false, false, 0);
                }
            }
        }

        /// <summary>
        /// Reports whether the user point falls outside the element's extent along its axis. NaN
        /// length counts as outside. With length 3000, projections of 1500 give false, while 3500
        /// and -200 give true.
        /// </summary>
        private bool CheckTruncateElement(double elementLength, Vector2D vector, Vector2D orientation)
        {
            // Without a length there is no extent to fit inside, so the point is always treated as
            // truncated.
            if (double.IsNaN(elementLength))
            {
                return true;
            }
            // A negative projection means the point lies behind the reference.
            if (vector * orientation < 0)
            {
                return true;
            }
            // The projection onto the axis is compared with the length.
            return Math.Abs(vector * orientation) > elementLength;
        }

        /// <summary>
        /// Returns how far along the normal the dimensions are pushed away from the element's axis
        /// so they clear its body. The result is zero when there is no segment, or when the element
        /// is thin and the point is off its line.
        /// </summary>
        private double GetOffsetForDimensions(double thickness, Point2D dimensionStart, Segment2D segment)
        {
            // A null segment comes from a NaN connector length, and then no offset is applied.
            if (segment == null)
            {
                return 0.0;
            }

            // Elements thinner than 10 units get an offset only when the dimension start lies
            // within 1 unit of the element's line; the distance is measured through
            // StreightLine2D.
            if (thickness < 10)
            {
                if (((StreightLine2D)segment).Distance(dimensionStart) < 1)
                {
                    // A fixed clearance of 100 keeps the dimension from sitting on the thin
                    // element.
                    return 100;
                }
                return 0;
            }

            // Thicker elements clear their full thickness plus 100; a thickness of 250 gives 350.
            return thickness + 100;
        }

        /// <summary>
        /// конвертит в текст единицы измерения согласно настройкам пользователя
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string Convert(double value)
        {
            // A factor of 1 leaves the converted value unchanged.
            return ConvertInternal(value, 1);
        }

        /// <summary>
        /// конвертит в текст единицы измерения согласно настройкам пользователя
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="factor">The factor.</param>
        /// <returns>System.String.</returns>
        protected static string ConvertInternal(double value, double factor)
        {
            // A NaN value is shown as "---" instead of a number.
            if (double.IsNaN(value))
            {
                // The placeholder text is returned before the measurement system is consulted.
                return "---";
            }

            // The imperial path multiplies by the factor before converting to feet.
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
            {
                // The product is converted from millimetres to feet and formatted with the default
                // ToString.
                return Unit.ConvertMillimetersToFeet(value * factor).ToString();
            }

            // The metric path converts first and then multiplies the converted figure by the
            // factor.
            return (NumericFormatter.FromMillimetre(value) * factor).ToString();
        }

        /// <summary>
        /// конвертит в текст единицы измерения согласно настройкам пользователя
        /// конвертиртирование в миллиметрах
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        protected static string ConvertToMm(double value)
        {
            // When the user's unit is centimetres, the factor 10 is applied through
            // ConvertInternal. In the metric path the number from FromMillimetre is multiplied by
            // 10; in the imperial path the value is multiplied by 10 before the feet conversion.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentUnit == Unit.cm)
            {
                // The factor 10 is applied only for centimetres.
                return ConvertInternal(value, 10);
            }

            // Every other unit takes the plain conversion with factor 1.
            return Convert(value);
        }

        /// <summary>
        /// отображит вразноцветье объекты
        /// </summary>
        public override void DrawHighlightings()
        {
            // The base highlights are drawn first, then the tool manager's background objects on
            // top.
            base.DrawHighlightings();

            // Navigation mode shows only the base highlights.
            if (NavigationMode)
            {
                return;
            }

            //если определена группировка
            foreach (Object o in ToolManager.BackObjects)
            {
                // Type checks run in order and the first match wins, so each object takes one
                // branch only.
                if (o is Dimension)
                {
                    // Dimensions get their dedicated highlighted drawing.
                    DrawHighlightedDimension((Dimension)o);
                }
                else if (o is DimensionKnot)
                {
                    // A knot is drawn only when it has a dimension. The dimension is drawn with
                    // its third flag true, unlike the normal pass in DrawDraftElement, which
                    // passes false; the knot is then marked on top.
                    DimensionKnot knot = (DimensionKnot)o;
                    if (knot.Dimension != null)
                    {
                        // The whole parent dimension is redrawn so the knot is shown in its
                        // context.
                        DrawDimension(knot.Dimension, false, false, true, true, 0);
                        // The knot is drawn after its dimension so it stays visible on top.
                        DrawDimensionKnot(knot, true);
                    }
                }
                else if (o is Label)
                {
                    // Labels, symbols and elevation marks are skipped while current or selected,
                    // since those draw their own state.
                    Label label = (Label)o;
                    if (Get.CurDraftElement != label &&
                        !Get.Document.DraftElements.Selected.Contains(label))
                    {
                        // The label is drawn with its last flag true.
                        DrawLabel(label, false, false, true);
                    }
                }
                else if (o is SimpleOutputSymbol)
                {
                    // Simple output symbols follow the same current-or-selected rule as labels.
                    SimpleOutputSymbol os = (SimpleOutputSymbol)o;
                    if (Get.CurDraftElement != os &&
                        !Get.Document.DraftElements.Selected.Contains(os))
                    {
                        // The symbol is drawn with its last flag true.
                        DrawOutputSymbol(os, false, false, true);
                    }
                }
                else if (o is PictureOutputSymbol)
                {
                    // Picture symbols are highlighted only by outlining their shape with the
                    // room-element highlight pen.
                    PictureOutputSymbol os = (PictureOutputSymbol)o;
                    if (Get.CurDraftElement != os &&
                        !Get.Document.DraftElements.Selected.Contains(os))
                    {
                        // The pen is disposed as soon as the outline is drawn.
                        using (Pen pen = new Pen(HighlightRoomElementPenColor)) DrawShape(os.Shape, pen);
                    }
                }
                else if (o is SegmentElevationMark)
                {
                    // Elevation marks follow the same current-or-selected rule as labels.
                    SegmentElevationMark em = (SegmentElevationMark)o;
                    if (Get.CurDraftElement != em &&
                        !Get.Document.DraftElements.Selected.Contains(em))
                    {
                        // The mark is drawn with its last flag true.
                        DrawElevationMark(em, false, false, true);
                    }
                }
                else if (o is OutputLine)
                {
                    // Output lines are highlighted even when current or selected.
                    OutputLine line = (OutputLine)o;
                    // The line is drawn with its last flag true.
                    DrawOutputLine(line, false, false, true);
                }
                else if (!NavigationMode && OutputMode)
                {
                    //Для случая когда режим отображения этажа
                    if (o is RoomElement)
                    {
                        // Room elements get their own highlight and skip the face-object checks
                        // below.
                        HighlightRoomElement((RoomElement)o);
                        // Continuing here keeps a room element from also matching a face-object
                        // branch.
                        continue;
                    }
                    
                    // Objects on faces are marked with corner brackets around their bounds, not
                    // redrawn.
                    if (o is RoomObjectOnFace)
                    {
                        // The cast is safe to use because the type check above matched.
                        RoomObjectOnFace roomObjOnFace = (RoomObjectOnFace)o;

                        //не обводим объекты, которые скрыты
                        if (!ActiveDrawingLayers.IsVisibleRoomObjectType(roomObjOnFace.RoomObject.SanitaryObject?.GetObjectType(), DrawingLayersTypes.RoomObject))
                        {
                            // An object whose sanitary-object type is hidden on the current
                            // drawing layers gets no mark. A missing sanitary object passes a null
                            // type to the visibility check.
                            continue;
                        }
                            
                        // A fresh highlight pen is created and disposed for each object.
                        using (Pen pen = new Pen(HighlightRoomElementPenColor))
                        {
                            // Corner brackets go around the face segments' bounds.
                            DrawCorners(roomObjOnFace.SegmentsOnFace.GetBounds(), AffineTransform.Empty, pen);
                        }
                        // The remaining face-object checks are skipped for this object.
                        continue;
                    }

                    if (o is MuralOnFace || o is MuralOnFaceEx)
                    {
                        // Both mural-on-face kinds are marked through their on-plane shape bounds.
                        HighlightShapeOnPlain((Transformed2DObject)o);
                    }
                    else if (o is MuralProjectionOnFace)
                    {
                        // Projections are marked through their on-face shape bounds.
                        using (Pen pen = new Pen(HighlightRoomElementPenColor))
                        {
                            // The brackets use AffineTransform.Empty, so the bounds are used as
                            // they are.
                            DrawCorners(((MuralProjectionOnFace)o).ShapeOnFace.GetBounds(), AffineTransform.Empty, pen);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws corner brackets around the bounds of a transformed object's on-plane shape, using
        /// a temporary highlight pen.
        /// </summary>
        private void HighlightShapeOnPlain(Transformed2DObject obj)
        {
            // The pen is disposed when the brackets are drawn.
            using (Pen pen = new Pen(HighlightRoomElementPenColor))
            {
                // The bounds are used with AffineTransform.Empty.
                DrawCorners(obj.ShapeOnPlane.GetBounds(), AffineTransform.Empty, pen);
            }
        }

        /// <summary>
        /// Return master object for RoomElement
        /// </summary>
        protected GroupObject GetMaster(GroupObject element)
        {
            // Recursion climbs Group links until it reaches an object with no group, and that
            // topmost object is returned.
            if (element.Group == null)
            {
                // An object without a group is its own master.
                return element;
            }

            // Each call moves one level up the group chain.
            return GetMaster(element.Group);
        }


        /// <summary>
        /// Determines if should draw element
        /// You need handle objects selection status in element group
        /// </summary>
        protected bool NeedDrawElementForGroupSelection(GroupObject element, List<GroupObject> processedGroups, bool selectAllElementInGroupWhenTargetSelect)
        {
            // processedGroups accumulates across calls; an element already recorded is never drawn
            // again in the same pass.
            if (processedGroups.Contains(element))
            {
                // A recorded element is not drawn a second time.
                return false;
            }

            // Elements outside a room are never drawn by this check.
            if (element.Room == null)
            {
                return false;
            }

            // The room's current selection decides the result.
            List<RoomElement> selected = element.Room.GetSelectedElements();
            // Any selection at all in the room changes the answer.
            if (selected.Count > 0)
            {
                // If the element's group is selected, the element is recorded and not drawn, so
                // only the group is drawn as selected.
                if (element.Group != null && selected.Contains(element.Group))
                {
                    // Recording the element stops later calls in the same pass from drawing it.
                    processedGroups.Add(element);
                    // The element is not drawn while its group is selected.
                    return false;
                }
                // With a selection but an unselected group, the element is drawn on its own.
                return true;
            }

            // With nothing selected, the caller's flag decides.
            return selectAllElementInGroupWhenTargetSelect;
        }

        /// <summary>
        /// Рисует пунктирную линию вокруг прямоугольника
        /// </summary>
        /// <param name="rect">Прямоугольник</param>
        /// <param name="matrix">Матрица преобразований</param>
        /// <param name="pen">Перо</param>
        public void DrawCorners(Rectangle2D rect, AffineTransform matrix, Pen pen)
        {
            // The default margin depends on the current view mode.
            DrawCorners(rect, matrix, pen, GetDrawCornersLineMargin());
        }

        /// <summary>
        /// Рисует пунктирную линию вокруг прямоугольника
        /// </summary>
        /// <param name="rect">Прямоугольник</param>
        /// <param name="matrix">Матрица преобразований</param>
        /// <param name="color">Перо</param>
        public void DrawCorners(Rectangle2D rect, AffineTransform matrix, Color color)
        {
            // A temporary pen of the given colour is created and disposed around the call.
            using (Pen pen = new Pen(color))
            {
                // The same default margin as the pen overload is used.
                DrawCorners(rect, matrix, pen, GetDrawCornersLineMargin());
            }
        }

        /// <summary>
        /// The margin is 3 in navigation or output mode and 5 otherwise, adjusted for screen DPI,
        /// before DrawCorners turns it into model units.
        /// </summary>
        private double GetDrawCornersLineMargin()
        {
            // The mode check picks the smaller margin for navigation and output views.
            return DpiCompensateHelper.CompensateDpi((NavigationMode || OutputMode) ? 3 : 5);
        }

        /// <summary>
        /// Рисует пунктирную линию вокруг прямоугольника
        /// </summary>
        /// <param name="rect">Прямоугольник</param>
        /// <param name="matrix">Матрица преобразований</param>
        /// <param name="pen">Перо</param>
        /// <param name="margin">Отступ пунктирной линии от прямоугольника</param>
        public void DrawCorners(Rectangle2D rect, AffineTransform matrix, Pen pen, double margin)
        {
            // The caller owns the pen, so its width is saved and restored after the four brackets
            // are drawn at width 2.
            float oldWidth = pen.Width;
            // Width 2 is used for the bracket lines only.
            pen.Width = 2;
            // The margin is in screen units and becomes model units by dividing by Scale *
            // InnerScale. Margin 5 at Scale 2 and InnerScale 1 gives 2.5.
            margin /= Scale*InnerScale;
            // The rectangle is grown by the margin so the brackets stand clear of the shape.
            rect.Enlarge(margin);
            // Corners go counter-clockwise from min/min. p1 is (MinX,MinY), p2 is (MaxX,MinY), p3
            // is (MaxX,MaxY) and p4 is (MinX,MaxY), each transformed by the matrix.
            Point2D p1 = matrix.Transform(new Point2D(rect.MinX, rect.MinY));
            Point2D p2 = matrix.Transform(new Point2D(rect.MaxX, rect.MinY));
            Point2D p3 = matrix.Transform(new Point2D(rect.MaxX, rect.MaxY));
            Point2D p4 = matrix.Transform(new Point2D(rect.MinX, rect.MaxY));

            // Each bracket arm is a quarter of the enlarged side, so the middle half of every side
            // stays blank. A 400 x 200 rectangle gets arms of 100 and 50.
            double valueX = rect.Width / 4;
            // The vertical arms use a quarter of the height.
            double valueY = rect.Height / 4;

            // Directions come from the transformed corners, but their lengths come from the
            // untransformed rectangle, so a scaling matrix does not scale the arms.
            Vector2D v1_2 = new Vector2D(p1, p2);
            v1_2.Normalize();
            v1_2 *= valueX;

            // This arm runs from p1 toward p4 along the left side.
            Vector2D v1_3 = new Vector2D(p1, p4);
            v1_3.Normalize();
            v1_3 *= valueY;

            // This vector points from p3 toward p2, down the right side.
            Vector2D v2_3 = new Vector2D(p3, p2);
            v2_3.Normalize();
            v2_3 *= valueY;

            // This vector points from p3 toward p4, along the top side.
            Vector2D v3_4 = new Vector2D(p3, p4);
            v3_4.Normalize();
            v3_4 *= valueX;

            // Each list is a three-point polyline forming an L: one arm, the corner, then the
            // other arm.
            List<Point2D> lpoints1 = new List<Point2D>
                                         {
                                             p1 + v1_3,
                                             p1,
                                             p1 + v1_2
                                         };

            // At p3 the two arms head toward p4 and toward p2.
            List<Point2D> lpoints3 = new List<Point2D>
                                         {
                                             p3 + v3_4,
                                             p3,
                                             p3 + v2_3
                                         };

            // Subtracting reverses the vectors: p2 - v1_2 heads back toward p1, and p2 - v2_3
            // heads toward p3.
            List<Point2D> lpoints2 = new List<Point2D>
                                         {
                                             p2 - v1_2,
                                             p2,
                                             p2 - v2_3
                                         };
            // Here p4 - v1_3 heads toward p1, and p4 - v3_4 heads toward p3.
            List<Point2D> lpoints4 = new List<Point2D>
                                         {
                                             p4 - v1_3,
                                             p4,
                                             p4 - v3_4
                                         };

            // Each L is drawn as its own polyline so the four corners stay separate.
            DrawLines(pen, lpoints1);
            DrawLines(pen, lpoints3);
            DrawLines(pen, lpoints2);
            DrawLines(pen, lpoints4);
            // The caller's original width is put back.
            pen.Width = oldWidth;
        }


        /// <summary>
        /// Рисует все черновые объекты документа.
        /// </summary>
        /// <param name="document">Документ, черновые отметки которого нужно нарисовать</param>
        /// <param name="associatedMode"></param>
        public void DrawDraftElements(Priteza.Datamodel.Document.Document document, AssociatedMode associatedMode)
        {
            // A missing document draws nothing.
            if (document == null)
            {
                // Nothing is drawn without a document.
                return;
            }

            //для случаев когда с одной поверхности перепрыгиваем на другую, чтобы избежать рисование чернового элемента,
            //который не принадлежит этой поверхности Беловой (занимает больше памяти)
            if (DoNotDrawDraftElements)
            {
                // The flag suppresses all draft drawing while the view switches between surfaces.
                return;
            }

            // The element set depends on the mode: work-view elements while editing, only visible
            // elements in output mode.
            if (!OutputMode)
            {
                // The work-view set is fetched for the associated mode with a null second
                // argument.
                DrawDraftElements(document, DraftElementManager.GetWorkViewDraftElements(associatedMode, null), 0);
            }
            else
            {
                // Перерисовываем только видимые элементы
                DrawDraftElements(document, DraftElementManager.GetVisibleDraftElements(document, associatedMode, true), 0);
            }
        }

        /// <summary>
        /// Рисует все объекты из коллекции
        /// </summary>
        /// <param name="document">Документ, которому принадлежат черновые объекты</param>
        /// <param name="draftElements">Черновые объекты</param>
        /// <param name="angle">Угол поворота</param>
        public void DrawDraftElements(Priteza.Datamodel.Document.Document document, DraftElementCollection draftElements, double angle = 0)
        {
            // Either argument missing draws nothing.
            if (document == null || draftElements == null)
            {
                // Nothing is drawn without both a document and a collection.
                return;
            }

            //для случаев когда с одной поверхности перепрыгиваем на другую, чтобы избежать рисование чернового элемента,
            //который не принадлежит этой поверхности Беловой (занимает больше памяти)
            if (DoNotDrawDraftElements)
            {
                // This is the same suppression flag checked by the other overload.
                return;
            }

            // Elements are drawn in collection order, so later ones paint over earlier ones.
            foreach (DraftElement elem in draftElements)
            {
                // The current and selected states are shown only in output mode; elsewhere every
                // element is drawn plain. The current element is taken from Get.Document, while
                // the selection comes from the passed document.
                bool isCurrent = OutputMode && ReferenceEquals(elem, Get.Document.DraftElements.Current);
                //Отображаем выделенными только выделенные черновые элементы, но не тот, который создается.
                bool isSelected = OutputMode && document.DraftElements.IsSelected(elem);

                // The collection's rotation angle is passed through to each element.
                DrawDraftElement(elem, isCurrent, isSelected, angle);
            }
        }

        /// <summary>
        /// Отображает черновой элемент документа
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="isCurrent">Определяет будет ли выделен текущим </param>
        /// <param name="isSelected">Определяет будет ли выделен как выделенный </param>
        /// <param name="angle">Угол поворота</param>
        protected void DrawDraftElement(DraftElement element, bool isCurrent, bool isSelected, double angle)
        {
            //перемещаемый элемент не рисуем
            if (element == ToolManager.CurrentTransformedObject)
            {
                // The element being moved is drawn by the transform tool, not here.
                return;
            }

            // Type checks run in order; an element matching none of them is not drawn.
            if (element is Dimension)
            {
                // Dimensions pass false and true for their extra flags, plus the collection angle.
                DrawDimension((Dimension)element, isCurrent, isSelected, false, true, angle);
            }
            else if (element is Label)
            {
                // The label open in the editor is hidden so it is not drawn twice, except in print
                // preview, where it must appear.
                if (!PrintPreviewMode &&
                    element == DraftElementManager.CurrentEditedLabel)
                {
                    // The edited label is left out of the screen drawing.
                    return;
                }
                // Labels are drawn with their last flag false.
                DrawLabel((Label)element, isCurrent, isSelected, false);
            }
            else if (element is OutputSymbol)
            {
                // Symbols pass two false flags and the collection angle.
                DrawOutputSymbol((OutputSymbol)element, isCurrent, isSelected, false, false, angle);
            }
            else if (element is SegmentElevationMark)
            {
                // Elevation marks are drawn with their last flag false.
                DrawElevationMark((SegmentElevationMark)element, isCurrent, isSelected, false);
            }
            else if (element is OutputLine)
            {
                // Output lines are drawn with their last flag false.
                DrawOutputLine((OutputLine)element, isCurrent, isSelected, false);
            }
        }


        /// <summary>
        /// Возвращает тень для цвета
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public Color ShadowColor(Color c)
        {
            //на экспорте нарисуем светлее
            if (OutputMode)
            {
                // In output mode the shadow is a much lighter tint instead of a transparent
                // colour.
                return ControlPaint.LightLight(c);
            }

            // Otherwise only the alpha changes, divided with integer division: 255 becomes 85, and
            // values below 3 become 0.
            return Color.FromArgb(c.A / 3, c.R, c.G, c.B);
        }

        /// <summary>
        /// определяет нужно ли рисовать объект в виде тени
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns><c>true</c> if the specified object is shadowing; otherwise, <c>false</c>.</returns>
        public bool IsShadowingObject(object obj)
        {
            //для комнатной схемы в принципе тени не нужны
            //все элементы слоя выделены
            if (!OutputMode || NavigationMode)
            {
                // Shadows are used only in output mode outside navigation.
                return false;
            }

            // Objects the current associated mode does not treat as of interest are drawn as
            // shadows.
            return !DraftElementManager.GetCurrentAssociatedModeShell().IsInterestinObject(obj);
        }

        /// <summary>
        /// флаг привязки к координатным линиям, когда начинается движение этого объекта
        /// </summary>
        protected bool IsWallBind => Get.UIManager.CurrentToolType == ToolTypes.DrawWalls;

        /// <summary>
        /// Рисует отверстие.
        /// </summary>
        /// <param name="aperture">Отверстие</param>
        /// <param name="isCurrent">Flag that shows if aperture is current</param>
        /// <param name="isSelected">Определяет будет ли выделен как выделенный </param>
        /// <param name="isHighlight">Determine is aperture highlighting</param>
        protected virtual void DrawAperture(Aperture aperture, bool isCurrent, bool isSelected, bool isHighlight, bool isShadowing)
        {
            //Потолочные отверстия рисуются только в режиме отверстий или в режиме вывода
            bool isCeilAperture = aperture.Owner is RoomCeil;
            // Ceiling apertures appear only in aperture work mode or output mode; floor and wall
            // apertures always pass.
            if (isCeilAperture && Get.UIManager.WorkMode != WorkModes.Aperture && !PritezaView.OutputMode)
            {
                // The ceiling aperture is left out in every other mode.
                return;
            }

            //перемещаемое отверстие не рисуем
            if (!NavigationMode)
            {
                // Outside navigation, an aperture being moved is not drawn, and neither is one
                // whose floor wrapper is being moved.
                if (aperture == ToolManager.CurrentTransformedObject)
                {
                    // The moving aperture is drawn by the tool instead.
                    return;
                }

                if (ToolManager.CurrentTransformedObject is ApertureOnFloor
                    && ((ApertureOnFloor)ToolManager.CurrentTransformedObject).Aperture == aperture)
                {
                    // An aperture whose floor wrapper is being moved is also left out.
                    return;
                }
            }

            // brushColor ends up as the outline pen's colour and penColor as the fill colour.
            Color penColor = ApertureColor;
            // In output mode the outline is black; otherwise it uses the wall border colour.
            Color brushColor = PritezaView.OutputMode ? Color.Black : WallBorderColor;
            // The same ground shape is used for the main drawing and the selection overlay.
            var apertureShape = aperture.ShapeOnGround;
            // Режим отверстия
            var drawApertureShadow = aperture.Owner is PipeShaftMural;
            // Apertures owned by a pipe shaft mural keep their base colours, ignoring shadowing
            // and highlighting.
            if (!drawApertureShadow)
            {
                // Shadowing takes priority over highlighting.
                if (isShadowing)
                {
                    // Both colours are turned into their shadow versions.
                    brushColor = ShadowColor(brushColor);
                    // The fill colour is shadowed the same way as the outline.
                    penColor = ShadowColor(penColor);
                }
                else if (isHighlight)
                {
                    // The highlight outline uses the level graphic's highlight pen colour.
                    brushColor = ColorSchema.LevelGraphic.HighlightPenColor;
                    // The highlight fill is the highlight fill colour at alpha 70, so the shape
                    // shows through.
                    penColor = Color.FromArgb(70, ColorSchema.LevelGraphic.HighlightFillColor);
                }
            }

            // In navigation, floor and ceiling apertures are outlined only and all others are
            // filled. Elsewhere, filling follows the Apertures drawing layer.
            var fillAperture = NavigationMode
                                   ? !(aperture.Owner is RoomFloor || isCeilAperture)
                                   : ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Apertures);

            // The owner decides the line type of the outline pen.
            using (Pen pen = LineDrawingHelper.Instance.GetApertureLineType(aperture.Owner, this, brushColor))
            {
                // With the communication-device layer on, schematic apertures show their floor
                // projection instead of the ground shape, with no fill.
                if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.CommunicationDevice) && aperture is ISupportSchematicPresentation)
                {
                    // The projection is drawn with this outline pen's colour.
                    DrawApertureProjectedGeometryOnFloor(aperture, pen);
                }
                else if (!fillAperture)
                {
                    // Unfilled apertures get the outline only.
                    DrawShape(apertureShape, pen);
                }
                else
                {
                    // Filled apertures get the outline plus the fill colour.
                    using (Brush brush = new SolidBrush(penColor))
                    {
                        // The brush is disposed right after the fill.
                        DrawShape(apertureShape, pen, brush);
                    }
                }

                // Режим отверстия
                if (drawApertureShadow && aperture.Owner != ToolManager.CurrentTransformedObject)
                {
                    // The cross starts at the aperture location shifted along the base plane's X
                    // axis by Distance and along its Y axis by MountingHeight. With location
                    // (0,0), axes (1,0) and (0,1), Distance 200 and MountingHeight 0, it starts at
                    // (200,0).
                    Point2D pipeShaftMuralLocation = aperture.Location.ToPointXY();
                    // Only the plan components of the base plane's X axis are used.
                    Vector2D pipeShaftMuralOrtX = new Vector2D(aperture.BasePlane.OrtX.X, aperture.BasePlane.OrtX.Y);
                    // Only the plan components of the base plane's Y axis are used.
                    Vector2D pipeShaftMuralOrtY = new Vector2D(aperture.BasePlane.OrtY.X, aperture.BasePlane.OrtY.Y);
                    // This gives the cross's start corner in plan coordinates.
                    pipeShaftMuralLocation += (aperture.Distance * pipeShaftMuralOrtX) + (aperture.MountingHeight * pipeShaftMuralOrtY);

                    //не потолстевшим же делать линии
                    pen.Width = 0.1f;
                    // Фронтальные линии
                    DrawLine(pen,
                            pipeShaftMuralLocation,
                            pipeShaftMuralLocation + (aperture.Width * pipeShaftMuralOrtX) + (aperture.Height * pipeShaftMuralOrtY));
                    // The second diagonal completes an X across the Width by Height rectangle.
                    // With Width 600 and Height 400 the diagonals are (200,0)-(800,400) and
                    // (800,0)-(200,400).
                    DrawLine(pen,
                            pipeShaftMuralLocation + (aperture.Width * pipeShaftMuralOrtX),
                            pipeShaftMuralLocation + (aperture.Height * pipeShaftMuralOrtY));
                }
            }

            // The selection overlay is drawn on top of the normal shape. It is skipped for
            // shadowed apertures and for pipe-shaft ones.
            if ((isCurrent || isSelected) && !isShadowing && !drawApertureShadow)
            {
                // The overlay outline uses the selection colour.
                brushColor = SelectedObjectColor;
                // The overlay fill is the selection colour at alpha 60.
                penColor = Color.FromArgb(60, SelectedObjectColor);

                // The overlay outline gets the same owner-based line type.
                using (Pen pen = LineDrawingHelper.Instance.GetApertureLineType(aperture.Owner, this, brushColor))
                using (Brush brush = new SolidBrush(penColor))
                {
                    // Both pen and brush are disposed after the overlay.
                    DrawShape(apertureShape, pen, brush);
                }
            }
            
            // Doors also get their standard segments drawn, whatever their highlight state.
            var doorAperture = aperture as DoorAperture;
            if (doorAperture != null)
            {
                // The segments are drawn with the flag true.
                DrawStandardApertureSegments(doorAperture, true);
            }
        }

        /// <summary>
        /// Returns the image resized to the bounds, so a stretched texture covers the shape once.
        /// </summary>
        private static Image GetCorrectedTextureImage(Image image, Rectangle2D bounds)
        {
            // Bounds are rounded to whole pixels with a minimum of 1, so 0.3 becomes 1 and 1234.6
            // becomes 1235.
            int width = Math.Max(1, (int)Math.Round(bounds.Width));
            // The height follows the same rounding and minimum.
            int height = Math.Max(1, (int)Math.Round(bounds.Height));
            // The resized bitmap is a new image owned by the caller.
            return new Bitmap(image, new System.Drawing.Size(width, height));
        }

        /// <summary>
        /// Рисует геометрию элемента запдоления проема на стене (подельник DrawApertureProjectedGeometryOnFloor)
        /// </summary>
        /// <param name="aperture">Отверстия, элементы которого нужно нарисовать</param>
        /// <param name="shapeMatrix">Матрица трансформации (null - для матрицы по умолчанию)</param>
        /// <param name="riv">регион видимости, где рисовать</param>
        /// <param name="drawTexture">рисовать текстуру</param>
        public void DrawApertureProjectedGeometryOnWall(Aperture aperture, AffineTransform shapeMatrix, RegionInView riv, bool drawTexture = true)
        {
            // A null aperture draws nothing.
            if (aperture == null)
            {
                // Nothing is drawn without an aperture.
                return;
            }

            // An explicit matrix wins; otherwise the transform is derived from the aperture and
            // the region in view.
            var apertureShapeGeometryMatrix = shapeMatrix ?? GetPositionedRegionTransform(aperture, riv);

            // Apertures without a schematic presentation draw nothing here.
            var schematicAperture = aperture as ISupportSchematicPresentation;
            if (schematicAperture == null)
            {
                // Nothing more is drawn for them.
                return;
            }

            // Each presentation part is drawn in turn, possibly with its own cached texture brush.
            foreach (ApertureSchematicPresentation schematicPresentation in schematicAperture.GetSchematicGeometryOnWall())
            {
                // Each part's shape is wrapped in a new path before it is transformed.
                GeneralPath shape = new GeneralPath(schematicPresentation.Shape);

                //пустую геометрию не рисуем
                if (shape.GetBounds().IsEmpty())
                {
                    // Parts with empty bounds are skipped before any transform or texture work.
                    continue;
                }

                // A null matrix leaves the shape in its own coordinates.
                if (apertureShapeGeometryMatrix != null)
                {
                    // The region or caller matrix is applied first.
                    shape.Transform(apertureShapeGeometryMatrix);
                }

                // With the left corner enabled, the shape is shifted by Distance along X after the
                // main transform.
                if (aperture.EnabledLeftCorner)
                {
                    //сдвигаем максимально близко к стенке
                    shape.Transform(AffineTransform.GetTranslateInstance(aperture.Distance, 0));
                }


                // The default outline is translucent black at alpha 100.
                Pen pen = new Pen(Color.FromArgb(100, Color.Black));
                if (schematicPresentation.ElementType == ElementType.AperturePartMarker)
                {
                    // Part markers get a thicker, darker outline with round caps.
                    pen.DashCap = DashCap.Triangle;
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    pen.Color = Color.FromArgb(130, Color.Black);
                    pen.Width = 2;

                }

                // A cached brush is reused only while the exact zoom it was built at is unchanged.
                // Any change of Scale rebuilds it.
                if (drawTexture && schematicPresentation.TextureBrush != null && Scale == schematicPresentation.ViewScale)
                {
                    // The cached texture brush fills the shape.
                    DrawShape(shape, pen, schematicPresentation.TextureBrush);
                }
                else
                {

                    // The fallback fill is translucent grey, or no fill when textures are off.
                    Brush texture = drawTexture ? new SolidBrush(Color.FromArgb(70, Color.Gray)) : null;

                    // The image stays null unless a material texture is found.
                    Image textureImage = null;

                    // A material with an available image replaces the fallback and is cached on
                    // the presentation. The brush clamps when the texture is stretched and tiles
                    // otherwise.
                    if ((schematicPresentation.Material != null) & drawTexture)
                    {
                        // The material's texture image is fetched from the texture manager.
                        textureImage = TextureImageManager.GetTextureImage(schematicPresentation.Material);
                        if (textureImage != null)
                        {
                            // The new brush is stored on the presentation so later draws can reuse
                            // it.
                            schematicPresentation.TextureBrush = new TextureBrush(textureImage,
                                schematicPresentation.StretchedTexture ? WrapMode.Clamp : WrapMode.Tile);
                            // The texture takes the presentation's rotation angle.
                            schematicPresentation.TextureBrush.RotateTransform(schematicPresentation.RotationAngle);
                            // The current Scale is recorded so the cache check above can compare
                            // it.
                            schematicPresentation.ViewScale = Scale;
                            // The material brush replaces the grey fallback.
                            texture = schematicPresentation.TextureBrush;
                        }
                    }

                    // A stretched texture is rebuilt from an image resized to the shape's bounds,
                    // replacing the brush just cached.
                    if (schematicPresentation.StretchedTexture && textureImage != null)
                    {
                        // The bounds are taken after all transforms, so they match what is drawn.
                        Rectangle2D boundRect = shape.GetBounds();
                        
                        //растягивать слой только под размеры окна, если очень длинная стена
                        if (schematicPresentation.StretchedTexture)
                        {
                            // The image is resized so one copy covers the whole shape.
                            textureImage = GetCorrectedTextureImage(textureImage, boundRect);
                        }

                        // The rebuilt brush tiles the resized image.
                        schematicPresentation.TextureBrush = new TextureBrush(textureImage) { WrapMode = WrapMode.Tile };
                        // The rebuilt brush gets the same rotation.
                        schematicPresentation.TextureBrush.RotateTransform(schematicPresentation.RotationAngle);
                        // The current Scale is recorded for the rebuilt brush as well.
                        schematicPresentation.ViewScale = Scale;

                        // GDI+ prepends brush transforms by default, so texture coordinates are
                        // flipped in Y first, then moved to the bounds' min corner, then mapped by
                        // the view Matrix. This anchors the image to the shape's corner.
                        schematicPresentation.TextureBrush.MultiplyTransform(Matrix);
                        schematicPresentation.TextureBrush.TranslateTransform((float)boundRect.MinX, (float)boundRect.MinY);
                        schematicPresentation.TextureBrush.ScaleTransform(1, -1);
                        // The stretched texture fills the shape.
                        DrawShape(shape, pen, schematicPresentation.TextureBrush);
                    }
                    else
                    {
                        // Without a stretched texture, the grey fallback or material brush is
                        // used, or no fill at all.
                        DrawShape(shape, pen, texture);
                    }
                }
            }
        }

        /// <summary>
        /// Рисует геометрию элемента запдоления проема на полу (подельник DrawApertureProjectedGeometryOnWall)
        /// </summary>
        /// <param name="aperture">Отверстия, элемены которого нужно нарисовать</param>
        /// <param name="pen">pen, чтобы рисовать те же границы</param>
        public void DrawApertureProjectedGeometryOnFloor(Aperture aperture, Pen pen)
        {
            // The aperture must implement ISupportSchematicPresentation, or this cast throws
            // InvalidCastException.
            var apertureSchematicPresentations = ((ISupportSchematicPresentation)aperture).GetSchematicGeometryOnFloor();

            // Only the caller's pen colour is reused here, with normal thickness. The caller's own
            // pen is used later for the ground outline.
            using (Pen apertureProjectedPen = LineDrawingHelper.Instance.GetPen(
                        LineThickness.Normal, this, pen.Color, false))
            {
                // Each floor projection part is outlined in turn.
                foreach (var l in apertureSchematicPresentations)
                {
                    GeneralPath shape = new GeneralPath(l.Shape);

                    // Parts with empty bounds are skipped.
                    if (shape.GetBounds().IsEmpty())
                    {
                        continue;
                    }

                    // The parts are outlined with the normal-thickness pen.
                    DrawShape(shape, apertureProjectedPen);
                }

                //нарисуем движущиеся части (подвижные элементы) отверстия, где необходимо
                var apertureWithTransformableParts = aperture as ISupportTransformableParts;
                
                // Movable parts are drawn only for apertures that provide them.
                if (apertureWithTransformableParts != null)
                {
                    // The movable parts' floor geometry is walked part by part.
                    foreach (var l in apertureWithTransformableParts.GetTransformableSchematicGeometryOnFloor())
                    {
                        GeneralPath shape = new GeneralPath(l.Shape);

                        // Fan blades are drawn with a smooth dim grey width-2 pen even when their
                        // bounds are empty. Other parts are skipped when their bounds are empty.
                        if (l.ElementType == ElementType.FanBladeOnRotate)
                        {
                            // The pen gets triangle dash caps and round joins.
                            Pen windowPen = new Pen(Color.DimGray, 2)
                                            {
                                                DashCap = DashCap.Triangle,
                                                LineJoin = LineJoin.Round,
                                            }; 

                            // The blade is drawn smoothly with no fill.
                            DrawShapeSmooth(shape, windowPen, null);
                        }
                        else if (!shape.GetBounds().IsEmpty())
                        {
                            // Non-empty movable parts use the normal-thickness pen.
                            DrawShape(shape, apertureProjectedPen);
                        }
                    }
                }

                // Windows and the two arch types also get their ground outline drawn with the
                // caller's pen.
                if (aperture is WindowAperture || aperture.Type == ApertureTypes.Arkabasselniyane || aperture.Type == ApertureTypes.Arka)
                {
                    // The ground outline is drawn last, on top of the projection.
                    DrawShape(aperture.ShapeOnGround, pen);
                }
            }
        }
        #endregion
    }
}
