/*
 * Draws selection highlights, object index badges and dimension annotations onto the view's
 * Graphics surface. DrawDimension sends each dimension to the size, radius, grout-info or
 * simple/chain routine by its runtime type. Each routine works in model coordinates and turns
 * pixel-sized amounts into model units by dividing by Scale * InnerScale. In output mode outside
 * print preview, current, selected or highlighted dimensions get a background band from
 * CreateBackgroundBrush before the lines and labels are drawn. Labels go through
 * DrawDimensionLabel, which wraps and flips the angle to keep text readable, and several routines
 * change Graphics state (SmoothingMode, PageUnit) and restore it afterwards.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;


using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.Util;
using Priteza.Framework.Settings;

namespace Priteza.Framework.UI.Graphics
{
    public partial class PritezaGraphic2D : Graphic2D
    {
        /// <summary>
        /// Draws corner marks around an element, or around the outermost group that contains it;
        /// room objects whose sanitary object type is turned off in ActiveDrawingLayers get no
        /// highlight.
        /// </summary>
        protected void HighlightRoomElement(RoomElement r)
        {
            RoomElement rootElement = r;
			
            if (r is RoomObject 
                && !ActiveDrawingLayers.IsVisibleRoomObjectType(((RoomObject)r).SanitaryObject?.GetObjectType()))
            {
                return;
            }

            if (r.Group != null)
            {
                // A grouped element highlights the bounds of its root group, so the whole group is
                // marked rather than the one member.
                rootElement = Priteza.Datamodel.Architect.GroupObjects.GroupObject.GetRootGroup(r.Group);
            }
            else if (r is Impact impact)
            {
                // Only an ungrouped impact takes this path; a grouped impact falls through and
                // gets the root group's bounds like any other member.
                HighlightImpact(impact, HighlightRoomElementPenColor);
                return;
            }           

            using (Pen p = new Pen(HighlightRoomElementPenColor))
            {
                // A free-object connector uses the element's own ground shape bounds with an empty
                // transform, even when it belongs to a group; every other element uses the root
                // element's local bounds placed by that element's matrix.
                if (r.Connector is FreeObjectConnector)
                {
                    DrawCorners(r.GetShapeOnGround().GetBounds(), AffineTransform.Empty, p);
                }
                else
                {
                    DrawCorners(rootElement.Shape.GetBounds(), rootElement.GetMatrix2D(), p);
                }
            }
        }

        /// <summary>
        /// Marks only the area of the impact's type icon, not the impact's full shape, so the marks
        /// match the icon drawn for that impact type.
        /// </summary>
        protected void HighlightImpact(Impact impact, Color color)
        {
            if (impact == null)
            {
                return;
            }

            AffineTransform m = impact.GetMatrix2D();
            Image impactImage = ImpactConstructor.GetImpactImage(impact.Type);
            // The icon's pixel size, after DPI compensation, is divided by UnitScale * InnerScale
            // to get model units; for example, 32 pixels at a combined scale of 2 give 16 units
            // before DPI compensation.
            double scale = UnitScale * InnerScale;
            double w = impactImage.Width.CompensateDpi() / scale;
            double h = impactImage.Width.CompensateDpi() / scale;
            // Moves the local origin so the icon box is centred on the impact's width, with its
            // top edge at half the impact's height.
            m.Translate(impact.Width / 2 - (w / 2), (impact.Height / 2));

            Rectangle2D shape = new Rectangle2D(0, 0, w, h);
            DrawCorners(shape, m, color);
        }

        /// <summary>
        /// Draw index of object
        /// </summary>
        /// <param name="index">Object's index</param>
        /// <param name="shape">Object's shape</param>
        /// <param name="offset">Shape offset</param>
        protected void DrawIndex(string index, Shape shape, AffineTransform offset)
        {
            if (string.IsNullOrEmpty(index))
            {
                return;
            }

            // The badge is anchored at the shape's centre of mass; if that comes back NaN, the
            // method draws nothing.
            Point2D p = ShapeTools.FindCenterOfMass(shape);

            if (p.IsNaN())
            {
                return;
            }

            // First the offset moves the point from shape space to model space, then Transform
            // turns it into device coordinates, so all later GDI+ calls work in device pixels.
            p = offset.Transform(p);
            p = Transform(p);

            var oldHint = Graphics.TextRenderingHint;
            var oldContrast = Graphics.TextContrast;

            // The user's font size is divided by InnerScale; on screen it is then multiplied by
            // Scale / UnitScale so the badge zooms with the view. For example, size 10, InnerScale
            // 2, Scale 4 and UnitScale 1 give 20, while print preview keeps 5.
            double fontSize = Get.PritezaSettings.CurrentUserSettings.OutputIndexFontSize / InnerScale;
            if (!PrintPreviewMode)
            {
                fontSize *= (Scale / UnitScale);
            }

            using (Font font = new Font(Get.PritezaSettings.CurrentUserSettings.OutputIndexFontName, 
                (float)fontSize, DefaultLabelFont.Style))
            {
                var point = new PointF((float)p.X, (float)p.Y);
                SizeF sz;
                using (var format = new StringFormat()
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                })
                {
                    // The string is measured with centred alignment, and the badge rectangle is
                    // then centred on the anchor point from that size.
                    sz = Graphics.MeasureString(index, font, point, format);
                }

                var rect = new RectangleF((float)p.X - sz.Width / 2, (float)p.Y - sz.Height / 2, sz.Width, sz.Height);

                // The black outline is drawn first, then the white fill inset by one pixel on each
                // side, so the fill leaves the one-pixel border visible.
                Graphics.DrawRectangle(Pens.Black, rect.X, rect.Y, rect.Width, rect.Height);
                Graphics.FillRectangle(System.Drawing.Brushes.White, rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);

                using (SolidBrush brush = new SolidBrush(Get.PritezaSettings.CurrentUserSettings.OutputIndexColor))
                {
                    // The text is drawn from the rectangle's top-left corner without a
                    // StringFormat, so it fills the measured box.
                    Graphics.DrawString(index, font, brush, new PointF(rect.X, rect.Y));
                }
            }

            Graphics.TextRenderingHint = oldHint;
            Graphics.TextContrast = oldContrast;
        }

        /// <summary>
        /// Outside navigation mode, an object counts as hidden when RoomShell lists it as hidden
        /// for the element now being transformed. A light being transformed is mapped to its owning
        /// room object first, and a null element is passed when nothing matches. In navigation mode
        /// nothing is hidden.
        /// </summary>
        protected virtual bool IsHidden(RoomObject roomObject)
        {
            if (!NavigationMode)
            {
                RoomElement roomElement = null;
                if (ToolManager.CurrentTransformedObject != null)
                {
                    roomElement = ToolManager.CurrentTransformedObject as RoomElement;
                    if (roomElement == null
                        && ToolManager.CurrentTransformedObject is Datamodel.Architect.Lights.RoomObjectLight)
                    {
                        roomElement = ((Datamodel.Architect.Lights.RoomObjectLight)ToolManager.CurrentTransformedObject).RoomObject;
                    }
                }

                var skipObjects = RoomShell.GetHiddenObjects(roomElement);
                return skipObjects.Contains(roomObject);
            }
            return false;
        }

        /// <summary>
        /// DimensionScale and DimensionSpan are multiplied into the extension offset in
        /// DrawSimpleDimension; with the span of 0 the offset is zero, and extensions start at the
        /// measured points.
        /// </summary>
        protected virtual double DimensionScale { get { return 3; } }
        protected virtual double DimensionSpan { get { return 0; } }

        /// <summary>
        /// Label size factor: 3.4 on the interactive screen, 2.6 in print preview or output mode.
        /// </summary>
        protected float LabelSizeFactor
        {
            get
            {
                if (!PrintPreviewMode && !PritezaView.OutputMode)
                {
                    return 3.4f;
                }

                return 2.6f;
            }
        }

        /// <summary>
        /// Порог видимости размера.
        /// </summary>
        protected virtual float MinVisibleDimensionLenght
        {
            // Compared with the on-screen length of a dimension. On output plans the limit is 15
            // unless the user shows all dimensions (0), otherwise it is 1. For example, 5 model
            // units at Scale * InnerScale = 2 give 10, which is hidden on output plans.
            get
            {
                if (OutputMode)
                {
                    return Get.PritezaSettings.CurrentUserSettings.ShowAllDimensionsOnOutputPlans ? 0 : 15;
                }

                return 1;
            }
        }

        /// <summary>
        /// Draw highlighted object
        /// </summary>
        protected virtual void DrawHighlightedDimension(Datamodel.DraftElements.Dimensions.Dimension dimension)
        {
            // A highlighted dimension is drawn as neither current nor selected, and OutputMode is
            // passed as the scaleTextLabel flag.
            DrawDimension(dimension, false, false, true, OutputMode);
        }

        /// <summary>
        /// Size, radius and grout-info dimensions go to their own routines; anything else, chain
        /// dimensions included, goes to DrawSimpleDimension. scaleTextLabel reaches only the simple
        /// routine, and angle reaches only the simple and radius routines.
        /// </summary>
        public void DrawDimension(Datamodel.DraftElements.Dimensions.Dimension dimension, bool isCurrent, bool isSelected, bool isHighlight, bool scaleTextLabel = true, double angle = 0)
        {
            if (dimension is SizeDimension)
            {
                DrawSizeDimension((SizeDimension)dimension, isCurrent, isSelected, isHighlight);
                return;
            }

            if (dimension is RadiusDimension)
            {
                DrawRadiusDimension((RadiusDimension)dimension, isCurrent, isSelected, isHighlight, angle);
                return;
            }

            if (dimension is GroutInfoDimension)
            {
                DrawGroutInfoDimension((GroutInfoDimension)dimension, isCurrent, isSelected, isHighlight);
                return;
            }

            DrawSimpleDimension(dimension, isCurrent, isSelected, isHighlight, scaleTextLabel, angle);
        }

        /// <summary>
        /// Returns a fill only in output mode outside print preview: the selection color when
        /// current (a) or selected (b), or the active-control color at alpha 50 when only
        /// highlighted (c). The caller owns and disposes the brush, and a null result means callers
        /// skip the background band.
        /// </summary>
        protected Brush CreateBackgroundBrush(bool a, bool b, bool c)
        {
            if (PrintPreviewMode)
            {
                return null;
            }

            if (!OutputMode)
            {
                return null;
            }

            if (a || b)
            {
                return new SolidBrush(ColorSchema.SelectedDimensionBrushColor);
            }

            if (c)
            {
                return new SolidBrush(Color.FromArgb(50, ColorSchema.ActiveControlColor));
            }

            return null;
        }

        /// <summary>
        /// Draws a grout swatch box centred on EndPoint, sized by DimensionShell for the current
        /// scale and DPI, plus a leader from StartPoint to the box edge and the grout's brand and
        /// order number beside the box.
        /// </summary>
        public void DrawGroutInfoDimension(GroutInfoDimension dimension, bool isCurrent, bool isSelected, bool isHighlight)
        {
            var a = dimension.EndPoint;
            var shape = DimensionShell.GetGroutInfoLabelArea(dimension.EndPoint, Scale, Dpi, InnerScale);

            double width = shape.Width;
            double height = shape.Height;
            double x1 = a.X - (width / 2);
            double y1 = a.Y - (height / 2);
            // The leader is null when Start→End crosses no box edge; then no leader and no band
            // are drawn, but the box still is.
            Segment2D ss = GetLeaderSegment(dimension, width, height);

            SmoothingMode oldSmooth = Graphics.SmoothingMode;
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            using (Pen pen = CreateDimensionPen(dimension, isCurrent | isSelected, isHighlight))
            {
                if (ss != null)
                {
                    var brush = CreateBackgroundBrush(isCurrent, isSelected, isHighlight);

                    if (brush != null)
                    {
                        // The band's half-width is 2 device pixels in model units; for example,
                        // Scale * InnerScale = 4 gives 0.5.
                        double lenght = 2 / (Scale * InnerScale);
                        Vector2D dir = new Vector2D(ss.P1, ss.P2);
                        // A zero-length or NaN direction has no usable normal, so the band is
                        // skipped while the leader line is still drawn.
                        if (!dir.IsZero() && !dir.IsNaN())
                        {
                            Vector2D normal = dir.Normal();
                            normal.Normalize();

                            FillBand(brush, ss.P1, ss.P2, lenght * normal);
                        }

                        brush.Dispose();
                    }

                    DrawLine(pen, ss.P1, ss.P2);
                }
            }

            // Anti-aliasing covers only the leader; smoothing is restored before the swatch and
            // the text are drawn.
            Graphics.SmoothingMode = oldSmooth;
            
            // With no grout assigned, only a light-gray empty outline is drawn and no text.
            if (dimension.Grout == null)
            {
                DrawRectangle2D(Pens.LightGray, new Rectangle2D(x1, y1, width, height));
                return;
            }

            using (Brush brush = new SolidBrush(dimension.Grout.RGB))
            {
                FillRectangle2D(brush, x1, y1, width, height);
            }

            // When the view rotation is at least 89.1 or below -90.1 degrees, the text is turned
            // by 180 degrees so it stays readable; for example, 120 becomes -60.
            double angle = Angle;
            if (angle >= 89.1 || angle < -90.1)
            {
                angle = angle - 180;
            }

            float fs = ConvertFontSizeToMm(dimension.FontData.Size, true);

            using (Font font = new Font(dimension.FontData.Name, fs, GraphicsUnit.Millimeter))
            {
                using (var brush = GetBrush(dimension, isCurrent | isSelected, isHighlight))
                {
                    // The brand name goes on a first line only when a grout product exists; the
                    // order number is always printed.
                    var str = (dimension.Grout.GroutProduct == null ? string.Empty : (dimension.Grout.GroutProduct.Brand.Name + "\r\n"))
                        + dimension.Grout.OrderNnumber;
                    // The font is sized in millimetres, so the page unit is switched to
                    // millimetres just for measuring and is put back at once.
                    var origGraphicUnit = Graphics.PageUnit;
                    Graphics.PageUnit = GraphicsUnit.Millimeter;
                    var size = Graphics.MeasureString(str, font);
                    Graphics.PageUnit = origGraphicUnit;
                    var line_dy = size.Height * 1.8;
                    double toPixScale = PrintPreviewMode ? (100.0f / Dpi) : Scale;
                    // The text sits 1.8 line heights beyond the box, with millimetres turned into
                    // model units by toPixScale. When Start→End runs toward negative Y, the text
                    // goes below the box's minimum Y, otherwise past its maximum Y, which places
                    // it on the far side from StartPoint.
                    var textBoxY = new Vector2D(dimension.StartPoint, dimension.EndPoint) * Vector2D.OrtY < 0 ? y1 - line_dy / toPixScale : y1 + height + line_dy / toPixScale;

                    DrawString(str, font, brush, new Point2D(x1 + width / 2, textBoxY), angle);
                }
            }
        }

        /// <summary>
        ///  Размер в виде прямоугольника с "крыльями"
        /// </summary>
        public void DrawSizeDimension(SizeDimension dimension, bool isCurrent, bool isSelected, bool isHighlight)
        {
            Point2D size = dimension.EndPoint;
            double textHeight = dimension.FontData.Size;

            string v1 = Convert(dimension.Value1);
            string v2 = Convert(dimension.Value2);

            const double thickness = 0.254;
            var uScale = BaseDraftElementTool.Scale;
            // xk turns font-size units into model units: print preview uses InnerScale, the output
            // Dpi and the screen DPI, while the screen path uses Scale, the fixed thickness and
            // the screen DPI scaled to 96; both paths are then divided by 2.66 and by uScale /
            // InnerScale.
            var xk = PrintPreviewMode ? (1 / InnerScale) * (Dpi / 72) * (96 / ScreenDpi) : Scale * thickness / uScale * (1.0f / ScreenDpi * 96);
            xk /= 2.66;
            xk /= uScale / InnerScale;

            // The width allows 0.7 font height per character of the longer value plus a padding of
            // 2 * Scale / uScale / InnerScale; for example, font 10, four characters and xk 1 give
            // 28 plus padding.
            double textWidth = (textHeight * Math.Max(v1.Length, v2.Length) * 0.7) * xk + 2 * Scale / uScale / InnerScale;
            // The box is two text lines high, plus the same padding.
            double textHeight2 = (textHeight * 2) * xk + 2 * Scale / uScale / InnerScale;

            double x = size.X - textWidth / 2;
            double y = size.Y - textHeight2 / 2;
            Rectangle2D textBackShape = new Rectangle2D(x, y, textWidth, textHeight2);
            Segment2D ss = GetLeaderSegment(dimension, textWidth, textHeight2);

            using (Pen sizePen = CreateDimensionPen(dimension, isCurrent | isSelected, isHighlight))
            {
                if (ss != null)
                {
                    var brush = CreateBackgroundBrush(isCurrent, isSelected, isHighlight);
                    
                    if (brush != null)
                    {
                        double lenght = 2 / (Scale * InnerScale);
                        Vector2D dir = new Vector2D(ss.P1, ss.P2);
                        if (!dir.IsZero() && !dir.IsNaN())
                        {
                            Vector2D normal = dir.Normal();
                            normal.Normalize();

                            FillBand(brush, ss.P1, ss.P2, lenght * normal);
                        }

                        // The box is filled only when a leader exists: with the selection brush if
                        // there is one, otherwise with white (376), so lines under the box are
                        // covered.
                        DrawShape(textBackShape, brush);

                        brush.Dispose();
                    }
                    else
                    {
                        DrawShape(textBackShape, Brushes.White);
                    }

                    DrawLine(sizePen, ss.P1, ss.P2);
                }

                // The middle divider between the two values is drawn even when there is no leader.
                DrawLine(sizePen, new Point2D(x, y + textHeight2 / 2), new Point2D(x + textWidth, y + textHeight2 / 2));
            }

            // The highlight pass redraws only the frame and the leader, not the values.
            if (isHighlight)
            {
                return;
            }

            // In an inverted view the two values swap halves.
            if (Inverted)
            {
                string swap = v1; v1 = v2; v2 = swap;
            }

            double angle = Angle;
            if (angle >= 89.1 || angle < -90.1)
            {
                angle = angle - 180;
            }

            using (Brush brush = GetBrush(dimension, isCurrent | isSelected, isHighlight))
            {
                DrawDimensionTextInternal(this, dimension.FontData.Size, dimension.FontData.Name, brush, new Point2D(x + textWidth / 2, y + textHeight2 / 2), -Vector2D.OrtY, 1, v1, v2, true, angle, false);
            }
        }

        /// <summary>
        /// Builds the four edges of a w × h box centred on EndPoint, in the order min-Y, max-X,
        /// max-Y, min-X. It returns the segment from StartPoint to the first of those edges that
        /// Start→End crosses, or null when none is crossed, for example when StartPoint lies inside
        /// the box.
        /// </summary>
        private static Segment2D GetLeaderSegment(Datamodel.DraftElements.Dimensions.Dimension dimension, double w, double h)
        {
            double minX = dimension.EndPoint.X - w / 2;
            double minY = dimension.EndPoint.Y - h / 2;

            double maxX = dimension.EndPoint.X + w / 2;
            double maxY = dimension.EndPoint.Y + h / 2;
            Segment2D[] textShape = new[]
            {
                new Segment2D(minX, minY, maxX, minY),
                new Segment2D(maxX, minY, maxX, maxY),
                new Segment2D(maxX, maxY, minX, maxY),
                new Segment2D(minX, maxY, minX, minY),
            };

            Segment2D linearSegment = new Segment2D(dimension.StartPoint, dimension.EndPoint);
            Point2D crossPoint = default(Point2D);
            foreach (var item in textShape)
            {
                if (linearSegment.CrossedWith(item, out crossPoint))
                {
                    return new Segment2D(dimension.StartPoint, crossPoint);
                }
            }

            return null;
        }

        /// <summary>
        /// Draws a simple dimension
        /// </summary>
        public void DrawSimpleDimension(Datamodel.DraftElements.Dimensions.Dimension dimension, bool isCurrent, bool isSelected,
            bool isHighlight, bool scaleLabel = true, double angle = 0)
        {
            // Lengths below 0.01 or NaN are not drawn, and neither are those whose on-screen
            // length falls under MinVisibleDimensionLenght.
            double len = dimension.CalculatedValue;
            if (len < 0.01 || double.IsNaN(len))
            {
                return;
            }

            if (len * Scale * InnerScale < MinVisibleDimensionLenght)
            {
                return;
            }

            // ek is 2 device pixels in model units. It is used as the band half-width and as the
            // overhang of the band past each end of the dimension line.
            double ek = 2 / (Scale * InnerScale);

            // These are the ends of the drawn dimension line, which DimensionShell works out for
            // the current inversion; they may differ from the measured StartPoint and EndPoint.
            var localStartPoint = DimensionShell.GetStartLinePoint(dimension, Inverted);
            var localEndPoint = DimensionShell.GetEndLinePoint(dimension, Inverted);

            Vector2D dir = DimensionShell.GetDirection(dimension);
            Vector2D nor = dir.Normal();

            ChainDimension cdim = dimension as ChainDimension;
            var b = CreateBackgroundBrush(isCurrent, isSelected, isHighlight);
           
            // A fixed light gray, used for the control-point circle and for the circles on the
            // current dimension when extension lines are off.
            using (var secondarylight = new Pen(Color.FromArgb(255, 186, 186, 186)))
            using (var vsecondary = GetPen(dimension, isCurrent | isSelected, isHighlight))
            using (var secondary = CreateDimensionPen(dimension, isCurrent | isSelected, isHighlight))
            {
                if (b != null)
                {
                    FillBand(b, localStartPoint - ek * dir, localEndPoint + ek * dir, ek * nor);
                }


                using (var primary = GetMainPen(dimension, isCurrent | isSelected, isHighlight))
                {
                    DrawLine(primary, localStartPoint, localEndPoint);
                }

                // Extension lines are drawn when the global setting is on, or for the current
                // dimension in output mode outside print preview.
                if (Priteza.Framework.Settings.CommonProperties.Instance.ShowDimensionExtensionLines || OutputMode && isCurrent && !PrintPreviewMode)
                {
                    var pen = (isCurrent && !Priteza.Framework.Settings.CommonProperties.Instance.ShowDimensionExtensionLines) ? secondarylight : secondary;

                    // The sign follows the shift side and flips in an inverted view. For example,
                    // span 5 and DimensionScale 3 at Scale * InnerScale = 5 put the external point
                    // 3 units along the normal; with the span of 0 it is the measured point
                    // itself.
                    double xk = (dimension.Shift > 0 ? 1 : -1) * (Inverted ? -1 : 1);
                    double ki = DimensionSpan * DimensionScale / (Scale * InnerScale) * xk;

                    var localStartPoint1 = localStartPoint;
                    var localEndPoint1 = localEndPoint;
                    var externalStartPoint = dimension.StartPoint + nor * ki;
                    var externalEndPoint = dimension.EndPoint + nor * ki;
                    var externalStartLine = new Line2D(localStartPoint, dimension.StartPoint);
                    var externalEndLine = new Line2D(localEndPoint, dimension.EndPoint);

                    // The external point is used only if it lies within 0.01 of the line through
                    // the dimension-line end and the measured point. Otherwise localStartPoint1
                    // stays equal to localStartPoint and this extension has zero length; the same
                    // holds for the end side at 497.
                    if (externalStartLine.IsPointBelongToLine(externalStartPoint, 0.01))
                    {
                        localStartPoint1 = externalStartPoint;
                    }

                    if (externalEndLine.IsPointBelongToLine(externalEndPoint, 0.01))
                    {
                        localEndPoint1 = externalEndPoint;
                    }

                    if (b != null)
                    {
                        FillBand(b, localStartPoint1, localStartPoint, ek * dir);
                        FillBand(b, localEndPoint1, localEndPoint, ek * dir);
                    }

                    DrawLine(vsecondary, localStartPoint1, localStartPoint);
                    DrawLine(vsecondary, localEndPoint1, localEndPoint);

                    // On the current dimension, 5-pixel circles mark the outer ends of the
                    // extensions.
                    if (OutputMode && isCurrent && !PrintPreviewMode)
                    {
                        double cr = 5 / (Scale * InnerScale);
                        DrawEllipse(new Ellipse2D(localStartPoint1, cr).GetBounds(), pen, null);
                        DrawEllipse(new Ellipse2D(localEndPoint1, cr).GetBounds(), pen, null);
                    }

                    // Нарисуем "собачьи лапки" котангенциальных размеров.
                    if (cdim != null)
                    {
                        // Only the inner joints get a tick, one per segment but the last. Each
                        // joint is projected onto the dimension line and joined to its projection;
                        // the last segment ends at the overall end, which already has an
                        // extension.
                        for (int i = 0; i < cdim.SegmentsCount - 1; i++)
                        {                            
                            Point2D p = cdim.GetChainElement(i).EndPoint;
                            Point2D d = new StreightLine2D(localStartPoint, localEndPoint).Project(cdim.GetChainElement(i).EndPoint);

                            if (b != null)
                            {
                                FillBand(b, p, d, ek * dir);
                            }

                            DrawLine(vsecondary, d, p);

                            if (OutputMode && isCurrent && !PrintPreviewMode)
                            {
                                double cr = 5 / (Scale * InnerScale);
                                DrawEllipse(new Ellipse2D(p, cr).GetBounds(), pen, null);
                            }
                        }
                    }
                }

                // Chain dimensions get marks for each segment from DrawChain; others get the
                // single overload for the two ends.
                using (var primary = GetMainPen(dimension, isCurrent | isSelected, isHighlight))
                {
                    if (cdim != null)
                    {
                        DrawChain(cdim, primary, secondary);
                    }
                    else
                    {
                        DrawDimension(dimension, primary, secondary);
                    }
                }

                //Draw a highligth circle
                if (OutputMode && !PrintPreviewMode && (isHighlight || isCurrent))
                {
                    // A 4-pixel light-gray circle marks the control point when it is defined.
                    if (!dimension.ControlPoint.IsNaN())
                    {
                        double cr = 4 / (Scale * InnerScale);
                        var circle = new Ellipse2D(dimension.ControlPoint, cr);
                        DrawEllipse(circle.GetBounds(), secondarylight, null);
                    }
                }
            }

            // The band brush lives past the using block because the extension and chain bands
            // still need it, so it is disposed here.
            b?.Dispose();

            //Draws a text label
            if (!isHighlight || !OutputMode)
            {
                // Each chain segment is labelled at the middle of its span between consecutive
                // projections onto the dimension line. For example, with the start at 0 and
                // projections at 3 and 10, the labels go at 1.5 and 6.5 with lengths 3 and 7.
                if (cdim != null && cdim.SegmentsCount > 1)
                {
                    Point2D p0 = localStartPoint;
                    for (int i = 0; i < cdim.SegmentsCount; i++)
                    {
                        var chainElement = cdim.GetChainElement(i);
                        Point2D p1 = new StreightLine2D(localStartPoint, localEndPoint).Project(chainElement.EndPoint);
                        Point2D point = p0 + (p1 - p0) / 2;

                        // Only the chain element at SelectedElementIndex of the current dimension
                        // is drawn as selected.
                        bool selected = isCurrent && (cdim.SelectedElementIndex == i);

                        using (Brush brush = GetBrush(dimension, isCurrent | isSelected, isHighlight))
                        {
                            DrawLabel(dimension, brush, dir, point, GetChainText(cdim, i, p0.Distance(p1)), chainElement.SecondLineText, scaleLabel, angle, selected);
                        }

                        p0 = p1;
                    }
                }
                else
                {
                    Point2D point = localStartPoint + (localEndPoint - localStartPoint) / 2;
                    if (!scaleLabel)
                    {
                        // Without label scaling, the direction vector passed to DrawLabel is made
                        // 1.4 times longer.
                        dir *= 1.4;
                    }

                    using (Brush brush = GetBrush(dimension, isCurrent | isSelected, isHighlight))
                    {
                        // Only a SimpleDimension has a second line of text; other kinds pass an
                        // empty string.
                        string secondLineText = dimension is SimpleDimension ? ((SimpleDimension)dimension).SecondLineText : string.Empty;
                        DrawLabel(dimension, brush, dir, point, GetDimensionText(dimension), secondLineText, scaleLabel, angle);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the quadrilateral p0+factor, p0−factor, p1−factor, p1+factor. Callers pass a
        /// perpendicular half-width for bands along a line, or ek * dir for bands across extension
        /// lines; a null brush does nothing.
        /// </summary>
        private void FillBand(Brush brush, Point2D p0, Point2D p1, Vector2D factor)
        {
            if (brush == null)
            {
                return;
            }

            GeneralPath ss = new GeneralPath();
            ss.MoveTo(p0 + factor);
            ss.LineTo(p0 - factor);
            ss.LineTo(p1 - factor);
            ss.LineTo(p1 + factor);
            ss.ClosePath();

            DrawShape(ss, brush);
        }

        #region Radius dimension
        /// <summary>
        /// Размер радиуса
        /// </summary>
        public void DrawRadiusDimension(RadiusDimension dimension, bool isCurrent, bool isSelected, bool isHighlight, double angle)
        {
            double len = dimension.CalculatedValue;
            if (len < 0.01 || double.IsNaN(len))
            {
                return;
            }

            // This visibility check uses len * Scale without InnerScale, unlike
            // DrawSimpleDimension.
            if (len * Scale < MinVisibleDimensionLenght)
            {
                return;
            }

            Point2D c = dimension.CenterPoint;
            Point2D p1 = dimension.StartPoint;
            Point2D p2 = dimension.EndPoint;
            Point2D pm = dimension.GetPointOnArc();

            // The printed radius is the distance from the centre to StartPoint, while the drawn
            // radius line goes to the point on the arc.
            double r = c.Distance(p1);

            using (Pen pen = CreateDimensionPen(dimension, isCurrent | isSelected, isHighlight))
            {
                Vector2D u = new Vector2D(c, pm);
                u.Normalize();

                var b = CreateBackgroundBrush(isCurrent, isSelected, isHighlight);

                // The dashed lines from the centre to both arc ends appear only when extension
                // lines are enabled.
                if (Priteza.Framework.Settings.CommonProperties.Instance.ShowDimensionExtensionLines)
                {
                    if (b != null)
                    {
                        FillBand(b, c, p1, new Line2D(c, p1).GetNormal(true) * 2 / (Scale * InnerScale));
                        FillBand(b, c, p2, new Line2D(c, p2).GetNormal(true) * 2 / (Scale * InnerScale));
                    }

                    DrawDashLine(pen, c, p1, false);
                    DrawDashLine(pen, c, p2, false);
                }
                
                if (b != null)
                {
                    FillBand(b, c, pm, u.Normal() * 2 / (Scale * InnerScale));
                    b.Dispose();
                }

                DrawLine(pen, c, pm);

                // DimensionOffset sets the marker size: the centre gets a filled dot of radius
                // half that size, and the arrowhead sides are 2.5 times that size.
                double triangleSize = DimensionOffset;
                double triangleHalfSize = triangleSize * 0.5;
                Vector2D v = u;
                double triangleSizeNormal = triangleSize * 2.5;
                // IsReverse on the centre, the arc point and a point beyond it decides whether the
                // arrowhead side vectors are mirrored.
                double signFactor = Datamodel.DraftElements.Dimensions.Dimension.IsReverse(c, pm, pm + v * (triangleSizeNormal + triangleHalfSize)) ? -1 : 1;

                using (var brush = new SolidBrush(pen.Color))
                {
                    DrawShape(new Ellipse2D(c, triangleHalfSize), null, brush);

                    var triangleShape = new GeneralPath();
                    triangleShape.MoveTo(pm);

                    // Both sides point back toward the centre from pm, turned +45 and −45 degrees,
                    // so the arrowhead tip at pm has a right angle.
                    v = (-v * triangleSizeNormal).Rotate(Math.PI / 4);
                    Vector2D v1 = (-u * triangleSizeNormal).Rotate(-Math.PI / 4);

                    triangleShape.LineTo(pm + v * signFactor);
                    triangleShape.LineTo(pm + v1 * signFactor);
                    triangleShape.ClosePath();

                    var old = Graphics.SmoothingMode;
                    Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    DrawShape(triangleShape, null, brush);
                    Graphics.SmoothingMode = old;

                    const double angleTextFactor = 0.6;
                    // The label sits 60% of the way from the centre to the arc point and reads "R
                    // " plus the converted radius.
                    Point2D angleTextPoint = c + (pm - c) * angleTextFactor;
                    DrawLabel(dimension, brush, u, angleTextPoint, "R " + Convert(r), string.Empty, true, angle);
                }
            }
        }
        #endregion

        /// <summary>
        /// Passes this dimension's font name and size on to the shared static label routine.
        /// </summary>
        private void DrawLabel(Datamodel.DraftElements.Dimensions.Dimension t, Brush brush, Vector2D d, Point2D p, string text, string secondLineText, bool scaleLabel, double viewAngle, bool selected = false)
        {
            PritezaGraphic2D.DrawDimensionLabel(this, t.FontData.Size, t.FontData.Name, brush, d, p, text, secondLineText, scaleLabel, viewAngle, selected);
        }


        public static void DrawDimensionLabel(Graphic2D g, double dimensionFontSize, string dimensionFontName, Brush brush, Vector2D d, Point2D p, string text,
            string secondLineText, bool scaleLabel, double viewAngle, bool selected = false)
            {
                // The angle is the direction's angle to the X axis in degrees plus the view
                // rotation and viewAngle, then wrapped into −180..180; for example, 170 + 30 = 200
                // becomes −160.
                double angle = (d.GetAngle(Vector2D.OrtX) * (180 / Math.PI)) + g.Angle + viewAngle;

                if (angle < -180)
                {
                    angle = angle + 360;
                }

                if (angle > 180)
                {
                    angle = angle - 360;
                }

                Vector2D nr = d.Normal();
                // An inverted view mirrors rotation, so both the angle and viewAngle change sign
                // and stay consistent with each other.
                if (g.Inverted)
                {
                    angle *= -1;
                    viewAngle *= -1;
                }

                int dir = 1;
                // Outside −90.1..89.1 degrees the text is turned by 180 degrees and dir becomes
                // −1, which tells the text routine to use the other side of the normal; for
                // example, 120 becomes −60.
                if (angle >= 89.1 || angle < -90.1)
                {
                    dir *= -1;
                }

                if (dir < 0)
                {
                    angle = angle - 180;
                }

                // viewAngle was added before the wrap and flip checks and is taken away here, so
                // it only affects whether the text flips, not its final rotation.
                DrawDimensionTextInternal(g, dimensionFontSize, dimensionFontName, brush, p, nr, dir, text, secondLineText, scaleLabel, angle - viewAngle, selected);
            }

        }
}
