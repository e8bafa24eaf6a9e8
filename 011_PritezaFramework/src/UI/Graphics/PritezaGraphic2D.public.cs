/*
 * Draws several kinds of drafting elements onto the shared 2D graphics surface: image-based output
 * symbols, elevation marks made of dash-dot segment lines with triangular end knots and name
 * labels, output lines with dash styles and optional arrowheads, and helper axes and distance
 * dimensions for placing a transformable object. Sizes are converted between stored values and
 * screen units through the shared scale values Scale, InnerScale and BaseDraftElementTool.Scale,
 * together with DPI compensation. PrintPreviewMode, NavigationMode and Inverted change colours,
 * sizes and transforms across several methods. Methods that switch Graphics.SmoothingMode save the
 * previous mode and restore it when they finish.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Priteza.Datamodel.Architect;
using static Priteza.Datamodel.Architect.RoomElement;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Datamodel.DraftElements.Lines;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;

namespace Priteza.Framework.UI.Graphics
{
    public partial class PritezaGraphic2D
    {
        /// <summary>
        /// Only the symbol itself, the current and selected flags and the Inverted state affect the
        /// output here. A missing image ends the call before anything is drawn, including the
        /// selection corners.
        /// </summary>
        public void DrawSimpleOutputSymbol(SimpleOutputSymbol outputSymbol, bool isCurrent, bool isSelected, bool isHighlight, bool scaleLabel = true, double angle = 0)
        {
            if (outputSymbol == null) throw new ArgumentNullException(nameof(outputSymbol));

            Image image = OutputSymbolConstructor.GetSimpleSymbolImage(outputSymbol.Filepath);
            if (image == null) return;

            // The rectangle starts at (0,0), so its placement comes entirely from the
            // transformation. Its height is also the offset used by the inverted transform below.
            var dimension = GetCurrentOutputSimbolSize(outputSymbol);

            double height = dimension.Height;

            var at = outputSymbol.GetTransformation(dimension);

            // Drawing uses a copy of the symbol transformation. The untouched `at` is still used
            // for the selection corners, so in inverted mode the corners follow the normal
            // placement rather than the mirrored image.
            var transform = new AffineTransform(at);
            if (Inverted)
            {
                // The inverted transform moves to the symbol location lowered by its height,
                // rotates by Angle + 180 degrees, mirrors along X and shifts back by the height.
                // Center-located symbols get a further half-width and half-height shift so they
                // stay centred on their location.
                var atInvert = new AffineTransform();
                atInvert.Translate(outputSymbol.Location.X, outputSymbol.Location.Y - height);
                atInvert.Rotate((outputSymbol.Angle + 180) * Math.PI / 180);
                atInvert.Scale(-1, 1);
                atInvert.Translate(0, -height);
                if (outputSymbol.LocationType == SimpleOutputSymbol.OutputSymbolLocationType.Center)
                    atInvert.Translate(-dimension.Width / 2, dimension.Height / 2);
                transform = atInvert;
            }

            // Colour remapping applies only to metafiles whose symbol has a non-empty Color.
            // Raster images, and metafiles without a colour, are drawn unchanged.
            if (!outputSymbol.Color.IsEmpty && image is Metafile metafile)
            {
                ImageAttributes imageAttributes = GetImageAttribute(outputSymbol, metafile);
                drawMetafile(metafile, dimension, transform, imageAttributes);
            }   
            else
            {
                DrawImage(image, dimension, transform);
            }

            // Only images whose path is a label are disposed after drawing; images for other paths
            // are left undisposed here.
            if(OutputSymbolConstructor.IsLabel(outputSymbol.Filepath))
                image.Dispose();
            
            // Selection corners are drawn on screen only, never in print preview.
            if (!PrintPreviewMode && (isSelected || isCurrent))
            {
                using (var pen = new Pen(SelectedObjectColor))
                    DrawCorners(dimension, at, pen);
            }
        }

        /// <summary>
        /// When the symbol has no colour list yet, OutputSymbolShell is asked to define one from
        /// the metafile before the remap table is built.
        /// </summary>
        private ImageAttributes GetImageAttribute(SimpleOutputSymbol so, Metafile metafile)
        {
            if (so.Colors == null)
                new OutputSymbolShell(so).DefineSymbolColors(metafile);

            return CreateMetafileImageAttributes(so.Colors, so.Color, metafile);
        }

        /// <summary>
        /// Maps every listed colour to the single target colour. For example, colours {black, gray}
        /// with color red make both draw red. A null or empty list returns null, so no remapping is
        /// applied.
        /// </summary>
        public static ImageAttributes CreateMetafileImageAttributes(List<Color> colors, Color color, Metafile metafile)
        {
            ImageAttributes imageAttributes = null;

            if (colors?.Count > 0)
            {
                imageAttributes = new ImageAttributes();
                var colorMap = new System.Drawing.Imaging.ColorMap[colors.Count];
                for (var i = 0; i < colors.Count; i++)
                {
                    colorMap[i] = new System.Drawing.Imaging.ColorMap();
                    colorMap[i].OldColor = colors[i];
                    colorMap[i].NewColor = color;
                }
                imageAttributes.SetRemapTable(colorMap);
            }
            return imageAttributes;
        }
        /// <summary>
        /// Width or height of zero or less is replaced by the file's default size and written back
        /// into the symbol, so later calls keep that size. The stored size is then multiplied by
        /// 1/(10·Scale): Width 200 at BaseDraftElementTool.Scale 0.5 gives 200 × 0.2 = 40.
        /// </summary>
        private Rectangle2D GetCurrentOutputSimbolSize(SimpleOutputSymbol outputSymbol)
        {
            if (outputSymbol.Width <= 0 || outputSymbol.Height <= 0)
            {
                var size = OutputSymbolConstructor.GetDefaultOutputSymbolSize(outputSymbol.Filepath);
                outputSymbol.Width = size.Width;
                outputSymbol.Height = size.Height;
            }
            var curScale = 1.0 / (10.0 * BaseDraftElementTool.Scale);
            double width = outputSymbol.Width * curScale;
            double height = outputSymbol.Height * curScale;
            var dim = new Rectangle2D(0, 0, width, height);
            return dim;
        }
        protected void DrawSimpleOutputSymbolFrame(SimpleOutputSymbol outputSymbol)
        {
            DrawSimpleOutputSymbolFrame(outputSymbol, GetCurrentOutputSimbolSize(outputSymbol));
        }
        /// <summary>
        /// Draws the same corner markers as the selection frame, but in the highlight room colour
        /// and with the symbol's own transformation.
        /// </summary>
        protected void DrawSimpleOutputSymbolFrame(OutputSymbol outputSymbol, Rectangle2D dimension)
        {
            using (var pen = new Pen(HighlightRoomElementPenColor))
            {
                var at = outputSymbol.GetTransformation(dimension);
                DrawCorners(dimension, at, pen);
            }
        }
        
        /// <summary>
        /// Marks with no data or no segments draw nothing. The colour is chosen in order: black in
        /// print preview, royal blue when highlighted, then the selection colour, otherwise the
        /// schema colour.
        /// </summary>
        public void DrawElevationMark(SegmentElevationMark elevationMark, bool isCurrent, bool isSelected, bool isHighlight)
        {
            if (elevationMark.ElevationData == null || elevationMark.ElevationData.Segments.Count == 0) return;

            Color color = ColorSchema.ElevationMarkColor;
            if (PrintPreviewMode)
                color = Color.Black;
            else if (isHighlight)
                color = Color.RoyalBlue;
            else if (isCurrent || isSelected)
                color = ColorSchema.SelectedObjectColor;

            DrawElevationMarkSegmentsLine(color, elevationMark.ElevationData.Segments);
            
            var direction = elevationMark.ElevationData.GetDirection();

         
            // One knot sits at the first segment's start and one at the last segment's end. The
            // isStart flag reverses the direction for the end knot, and both carry the same name.
            DrawProjectionLineKnot(color, elevationMark.ElevationData.Segments[0].P1, elevationMark.ElevationData.Name, true, direction);
            DrawProjectionLineKnot(color, elevationMark.ElevationData.Segments[elevationMark.ElevationData.Segments.Count-1].P2, elevationMark.ElevationData.Name, false, direction);             
          
				}
        
        /// <summary>
        /// The knot size follows the view scale in navigation mode and the tool scale otherwise,
        /// both DPI-compensated. Navigation mode also doubles the triangle length and uses a
        /// DPI-compensated gap from the line.
        /// </summary>
        public void DrawProjectionLineKnot(Color color, Point2D origin, string name, bool isStart, Vector2D d)
        {
            double curScale = NavigationMode ? Scale : BaseDraftElementTool.Scale;
            curScale = DpiCompensateHelper.CompensateDpi(curScale);

            double length = DpiCompensateHelper.CompensateDpi(40) / (10 * curScale);
						double offset = NavigationMode ? DpiCompensateHelper.CompensateDpi(3) : 1;
            if (NavigationMode) length *= 2;

            // The triangle starts at sp, lifted off the origin along the normal. Its apex is at
            // half length along both the normal and the direction, and its third corner is one
            // full length along the direction. With length 8 the base is 8 long and the apex 4 off
            // the base.
            var normal = d.Normal();
            
            Vector2D direction = isStart ? d : -d;
            Point2D start = origin;
            double hh = length / 2;
            Point2D sp = start + (offset / curScale) * normal;
            Point2D ep = sp + normal * hh + direction * length / 2;
            var gp = new GeneralPath();
            gp.MoveTo(sp);
            gp.LineTo(ep);
            gp.LineTo(sp + direction * length);
            gp.ClosePath();
            using (var brush = new SolidBrush(color))
            using (var pen = new Pen(color))
                DrawShapeSmooth(gp, pen, brush);

            // An empty or null name leaves only the triangle.
            if (String.IsNullOrEmpty(name))
                return;
            using (var brush = new SolidBrush(color))
            {
                // The label offset factor grows from 0.5 to 0.75 when the normal points toward
                // positive Y.
                double factor = 0.5;
                if (normal*Vector2D.OrtY > 1.0E-3)
                    factor *= 1.5;
                double fs = 8;
								double normalFactor = 0.254;
                double offsetY;

                // In navigation mode the font size is derived from the triangle's half length, and
                // the label is pushed 1.5 half lengths plus factor·fs beyond the apex.
                if (NavigationMode)
                {
                    fs = hh * curScale / 2.66 * 2;

                    offsetY = hh*3 / 2 + factor * fs;
                }
                else
                {
                    if (!PrintPreviewMode)
                        fs = DpiCompensateHelper.CompensateDpi(fs);

                    // Outside navigation mode the base size 8 is divided by 2.66 before the offset
                    // is taken. In print preview, 8/2.66 ≈ 3.01 gives offsetY = 1.5/curScale with
                    // factor 0.5, and fs then becomes 3.01/InnerScale.
                    fs = fs / 2.66;

                    offsetY = fs * factor / curScale;

                    fs = fs * (PrintPreviewMode ? 1 / InnerScale : Scale / curScale * normalFactor);
                }

                // The millimetre font size is divided by ScreenDpi/96, so it is unchanged at 96
                // dpi.
                using (var font = new Font("Arial", (float)fs/(ScreenDpi/96f), GraphicsUnit.Millimeter))
                {
                    start = ep + offsetY * normal;
                    DrawString(name, font, brush, start);
                }
            }
        }

        /// <summary>
        /// Draws only the end portions of each segment, leaving a gap in the middle. The unit scale
        /// = 40/(10·Scale) matches the knot length. With both scales 1: scale = 4 and maxLength =
        /// (6 + 2)·2 + 4 = 20.
        /// </summary>
        private void DrawElevationMarkSegmentsLine(Color color, List<Segment2D> segments)
        {
            double scale = 40.0 / (10 * BaseDraftElementTool.Scale);

            // The direction is taken once from the first segment and used for the end pieces of
            // every segment.
            var direction = new Vector2D(segments[0].P1, segments[0].P2);
            direction.Normalize();

            double maxLength = (scale + scale / 2 + 2 / Scale) * 2 + scale;

            Pen pen = new Pen(color)
            {
                DashStyle = DashStyle.DashDot
            };
            using (pen)
            {
                pen.DashStyle = DashStyle.DashDot;
                // GDI+ dash pattern entries are multiples of the pen width, so with width 1 this
                // gives a long dash, a gap, a 2-unit dot and a gap.
                double dash = scale * Scale;
                pen.DashPattern = new float[] { (float)dash, (float)(dash / 4), 2, (float)(dash / 4) };
                for (int i = 0; i < segments.Count; i++)
                {
                    var seg = segments[i];
                    var p1 = seg.P1;
                    var p2 = seg.P2;
                    // Each piece is half the segment, capped at maxLength. With maxLength 20 and
                    // scale 4, a 100-long segment gets 20 per end, while a 30-long one gets 15
                    // shortened by 2 to 13.
                    var dl = Math.Min(p1.Distance(p2) / 2, maxLength);
                    if (dl < maxLength && dl > scale)
                        dl -= scale / 2;
                    DrawLine(pen, p1, p1 + dl * direction);
                    DrawLine(pen, p2, p2 - dl * direction);

                    // From the second segment on, the joint between the previous segment's end and
                    // this segment's start is drawn from both sides along its own direction.
                    if (i > 0)
                    {
                        p1 = seg.P1;
                        p2 = segments[i - 1].P2;
                        dl = Math.Min(p1.Distance(p2) / 2, maxLength);
                        if (dl < maxLength && dl > scale)
                            dl -= scale / 2;
                        var d = new Vector2D(p1, p2);
                        d.Normalize();
                        DrawLine(pen, p1, p1 + dl * d);
                        DrawLine(pen, p2, p2 - dl * d);
                    }
                }
            }
        }

        /// <summary>
        /// On screen in output mode with an inner scale other than 1, the width is recomputed for
        /// that scale. It is then DPI-scaled and rounded to whole pixels.
        /// </summary>
        public void DrawOutputLine(OutputLine line, bool isCurrent, bool isSelected, bool isHighlight)
        {
            var color = line.Color;

            float w = line.Width;
            if (PritezaView.OutputMode && !PrintPreviewMode && 
                Math.Abs(InnerScale - 1) > 1E-6)
                w = OutputLineShell.GetLineWidth(line.Width, InnerScale);

            w = LineDrawingHelper.Instance.GetDpiScaledValue(Dpi, w);
            w = (float)Math.Round(w, 0);

            var prev = Graphics.SmoothingMode;
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var pen = new Pen(color, w))
            {
                if (line.Style == OutputLineStyle.Dash)
                {
                    pen.DashPattern = new float[] { 6, 3 };
                }
                else if (line.Style == OutputLineStyle.Dot)
                {
                    pen.DashPattern = new float[] { 1, 3 }; 
                }
                else if (line.Style == OutputLineStyle.DashDot)
                {
                    pen.DashPattern = new float[] { 6, 2, 1, 2 }; 
                }

                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;

                // With an arrowhead the shaft is pulled back 4·l from that end, so it stops at the
                // arrowhead base. For example, width 2 at tool scale 0.5 gives l = 4: a 16-unit
                // pullback and a base 8 wide.
                if (line.EnabledArrowhead || line.EnabledStartArrowhead)
                {
                    double l = Math.Max(line.Width, 1) / BaseDraftElementTool.Scale;

                    Vector2D d = line.Direction;
                    Vector2D normal = d.Normal();
                    Point2D start = line.P1;
                    Point2D end = line.P2;

                    start = line.EnabledStartArrowhead ? line.P1 + d * l * 4 : line.P1;
                    end = line.EnabledArrowhead ? line.P2 - d * l * 4 : line.P2;

                    DrawLine(pen, start, end);

                    if (line.EnabledStartArrowhead)
                        DrawArrowhead(color, start, line.P1, normal, l);

                    if (line.EnabledArrowhead)
                        DrawArrowhead(color, end, line.P2, normal, l);
                }
                else
                {
                    DrawLine(pen, line.P1, line.P2);
                }

                // The colour is reassigned only after the arrowheads are drawn, so arrowheads keep
                // the line colour. The highlight colour overrides the selected colour.
                if (!PrintPreviewMode && (isHighlight || isCurrent || isSelected))
                {
                    color = ColorSchema.SelectedObjectColor;

                    if (isHighlight)
                        color = ColorSchema.HighlightDimensionColor;
                    
                    // Dividing by Scale·InnerScale keeps the 6-unit endpoint squares the same
                    // on-screen size at any zoom.
                    double d = 3 / (Scale * InnerScale);
                    using (var brush = new SolidBrush(color))
                    {
                        FillRectangle2D(brush, line.P1.X - d, line.P1.Y - d, 2 * d, 2 * d);
                        FillRectangle2D(brush, line.P2.X - d, line.P2.Y - d, 2 * d, 2 * d);
                    }
                }                    
            }
            Graphics.SmoothingMode = prev;
        }
        
        /// <summary>
        /// Draws a filled triangle with its tip at arrowPt and its base through basePt, l to each
        /// side along the normal.
        /// </summary>
        private void DrawArrowhead(Color color, Point2D basePt, Point2D arrowPt, Vector2D normal, double l)
        {
            Point2D p1 = basePt + normal * l;
            Point2D p2 = basePt - normal * l;

            var gp = new GeneralPath();
            gp.MoveTo(arrowPt);
            gp.LineTo(p1);
            gp.LineTo(p2);
            gp.ClosePath();

            using (var pen = new Pen(color))
            using (var brush = new SolidBrush(color))
                DrawShapeSmooth(gp, pen, brush);
        }
        
        /// <summary>
        /// Draws a temporary dimension between two points with the transform-object styling.
        /// </summary>
        public void DrawDistance(Point2D p1, Point2D p2)
        {
            SimpleDimension dimension = CreateDistanceDimension(p1, p2);
            DrawSimpleDimension(dimension, false, false, false, false, 0);
        }
        /// <summary>
        /// p2 is read as coordinates along the two axes: px1 and py1 are its projections from
        /// origin. Y distance lines and dimensions are offset by yShift.
        /// </summary>
        private void DrawExtendedDimensioningLines(Point2D origin, Point2D p1, Point2D p2, Vector2D ortX, Vector2D ortY, Vector2D yShift, bool drawOrtX)
        {
            var px1 = origin + ortX * p2.X;
            var py1 = origin + ortY * p2.Y;

            SimpleDimension lenY = CreateDistanceDimension(py1 + yShift, p1 + yShift);
            SimpleDimension lenX = CreateDistanceDimension(px1, p1);

            using (var pen = new Pen(ColorSchema.TransformObjectDimensionExtensionLineColor))
            {
                if (drawOrtX)
                    DrawLine(pen, origin, px1);
                
                DrawLine(pen, origin, py1 + yShift);
            }

            DrawSimpleDimension(lenY, false, false, false, false, 0);
            DrawSimpleDimension(lenX, false, false, false, false, 0);
        }

        /// <summary>
        /// The extension line along the X axis is drawn only when no OrtXLength takes over the X
        /// distance and the user location lies off the Y axis.
        /// </summary>
        private static bool DrawOrtX(double ortXLength, Vector2D toUserLocation, Vector2D ortX)
        {
            if (!double.IsNaN(ortXLength))
                return false;

            return Math.Abs(toUserLocation * ortX) > 1e-6;
        }

        /// <summary>
        /// Shift 0 places the dimension line directly on the measured points rather than offsetting
        /// it.
        /// </summary>
        public SimpleDimension CreateDistanceDimension(Point2D p1, Point2D p2)
        {
            SimpleDimension dimension = new SimpleDimension(new AssociatedMode(), p1, p2) { Shift = 0 };
            dimension.FontData.Size = 10;
            dimension.FontData.Color = ColorSchema.TransformObjectDimensionColor;
            return dimension;
        }

        /// <summary>
        /// s converts screen pixels into drawing units, so the axis lines stay a fixed on-screen
        /// length. At Scale 2 and 96 dpi, s = 2, the lines are 20 units long and the arrow tips sit
        /// at 25.
        /// </summary>
        public void DrawOrts(Point2D origin, Vector2D ortX, Vector2D ortY)
        {
            var colorX = Color.Red;
            var colorY = Color.Green;

            double s = Scale / (ScreenDpi / 96f);
            // The origin is pushed 10/s along the X axis rotated by half of the angle GetAngle
            // reports between the two axes.
            var ax = ortY.GetAngle(ortX) / 2;
            // compensate with 10 mm
            origin += ortX.Rotate(ax) * 10 / s;

            double dd = 50 / s;
            double dm1 = 40 / s;

            var o1 = origin + ortX * dm1;
            var o2 = origin + ortX * dd;

            var penX = new Pen(colorX, 1);
            DrawLine(penX, origin, o1);
            penX.Dispose();

            var oy1 = origin + ortY * dm1;
            var oy2 = origin + ortY * dd;

            var penY = new Pen(colorY, 1);
            DrawLine(penY, origin, oy1);
            penY.Dispose();

            DrawArrow(o2, ortX, colorX, 1.0);
            DrawArrow(oy2, ortY, colorY, 1.0);

            var font = new Font("Arial", 8);

            var offset = 8 / s * (ortX + ortY);

            Brush brushX = new SolidBrush(colorX);
            DrawString("X", font, brushX, o2 + offset);
            brushX.Dispose();

            Brush brushY = new SolidBrush(colorY);
            DrawString("Y", font, brushY, oy2 + offset);
            brushY.Dispose();
            font.Dispose();
        }

        /// <summary>
        /// The arrow tip is at position. The back corners lie 2.5·MarkerSize behind it, rotated
        /// ±0.25 radians from the axis.
        /// </summary>
        private void DrawArrow(Point2D position, Vector2D ort, Color color, double factor)
        {
            var shiftToArrowPoint = 2.5 * MarkerSize; 
            var gp = new GeneralPath();
            gp.MoveTo(position);

            var left = (ort * shiftToArrowPoint).Rotate(-0.25);
            var right = (ort * shiftToArrowPoint).Rotate(0.25);

            gp.LineTo(position - left * factor);
            gp.LineTo(position - right * factor);
            gp.ClosePath();

            Brush brush = new SolidBrush(color);
            var prev = Graphics.SmoothingMode;
            Graphics.SmoothingMode = SmoothingMode.HighQuality;
            DrawShape(gp, null, brush);
            Graphics.SmoothingMode = prev;
            brush.Dispose();
        }

        /// <summary>
        /// The reference point in local coordinates depends on the location type: LeftCenter
        /// (Width/2, 0), Center (Width/2, Thickness/2), RightCenter (Width, 0), otherwise (0, 0).
        /// </summary>
        public void DrawDistances(AbstractTransformable obj, bool drawOrts = false)
        {
            UserLocationTypes locType = obj.UserLocationType;
            Point2D loc = Point2D.Zero;
            if (locType == UserLocationTypes.LeftCenter)
                loc = new Point2D(obj.Width / 2, 0);
            else if (locType == UserLocationTypes.Center)
                loc = new Point2D(obj.Width / 2, obj.Thickness / 2);
            else if (locType == UserLocationTypes.RightCenter)
                loc = new Point2D(obj.Width, 0);

            var currentUserLocation = obj.Matrix.Transform(loc);

            // The object's X axis is rotated back by its Angle, so the dimensions run along the
            // unrotated axis. xx is the user axis placed through the parent matrix.
            var ortX = obj.Matrix.Transform(Vector2D.OrtX);
            var xx = obj.ParentMatrix.Transform(obj.UserOrtX);
            if (!double.IsNaN(obj.Angle))
                ortX = ortX.Rotate(-obj.Angle * Math.PI / 180);

            // parent origin
            Point2D pOrigin = obj.ParentMatrix.Transform(obj.Origin);
            // user origin
            var origin = pOrigin + obj.ParentMatrix.Transform(obj.UserOrigin);
            
            var ortY = -ortX.Normal();

            // Axes are drawn before the UserLocation check, so they appear even when no user
            // location is set.
            if (drawOrts)
                DrawOrts(origin, xx, ortY);
            if (obj.UserLocation.IsNaN())
                return;

            // For rotated objects the X coordinate is corrected by the projected width. With
            // Location.X 100, Width 60 and Angle 60°, RightCenter gives 100 + 60·0.5 = 130 and
            // LeftCenter gives 115.
            loc = new Point2D(obj.Location.X, obj.UserLocation.Y);
            double angle = double.IsNaN(obj.Angle) ? 0 : obj.Angle * Math.PI / 180;

            if (locType == UserLocationTypes.RightCenter)
                loc = new Point2D(obj.Location.X + obj.Width * Math.Cos(angle), loc.Y);
            else if (locType == UserLocationTypes.LeftCenter)
                loc = new Point2D(obj.Location.X + obj.Width / 2 * Math.Cos(angle), loc.Y);

            double length = 9 / Scale;
            if (drawOrts) // display current location
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(80, ColorSchema.SelectedObjectColor)))
                    FillRectangle2D(brush, currentUserLocation.X - length / 2, currentUserLocation.Y - length / 2, length, length);
            }

            // When OrtXLength is set, its dimensions are pushed Thickness + 100 along the Y axis,
            // away from the object.
            var des = double.IsNaN(obj.OrtXLength) ? Vector2D.Zero : ortY * (obj.Thickness + 100);
            bool drawOrtX = DrawOrtX(obj.OrtXLength, new Vector2D(origin, currentUserLocation), xx);

            // A non-zero user origin without OrtXLength measures from the user origin along the
            // user axis. Otherwise it measures from the parent origin along the object axis.
            if (double.IsNaN(obj.OrtXLength) && !obj.UserOrigin.IsZero())
            {
                DrawExtendedDimensioningLines(origin, currentUserLocation, origin + xx * loc.X + ortY * loc.Y, xx, ortY, des,
                    drawOrtX);
            }
            else
            {
                DrawExtendedDimensioningLines(pOrigin, currentUserLocation, loc, ortX, ortY, des,
                    drawOrtX);
            }
            // Any comparison with NaN is false, so a NaN OrtXLength passes this check and is then
            // skipped by the next one.
            if (obj.OrtXLength <= Math.Abs(obj.UserLocation.X))
                return;

            if (!double.IsNaN(obj.OrtXLength))
            {
                Point2D cp = new Point2D(obj.Width, 0);
                if (locType == UserLocationTypes.LeftCenter)
                    cp = new Point2D(obj.Width / 2, 0);
                else if (locType == UserLocationTypes.RightCenter)
                    cp = new Point2D(obj.Width, 0);

                Point2D po = obj.Matrix.Transform(cp);

                double xl = obj.Width;
                if (locType == UserLocationTypes.LeftCenter)
                    xl = obj.Width/2;

                // The stored width is projected onto the axis with the cosine, and h takes the
                // sine component.
                double h = 0;  // for Ortx расчет происходит с нижней точки, поэтому тут надо учесть разницу высоты!
                double xi = xl;
                if (!double.IsNaN(obj.Angle))
                {
                    var rad = obj.Angle * Math.PI / 180;
                    xi *= Math.Cos(rad);
                    h = obj.Width*Math.Sin(rad);
                }

                // The point lies OrtXLength − xi − Location.X from the object's end. For example,
                // 300 − 60 − 100 = 140 for Width 60, Location.X 100 and no angle.
                var p1 = po + ortX * (obj.OrtXLength - xi - obj.Location.X);
                var x1 = obj.Location.Y+ h;
                if (locType == UserLocationTypes.LeftCenter)
                    x1 = obj.UserLocation.Y;
                var x = p1 - ortY * x1;
                SimpleDimension w = CreateDistanceDimension(p1 + des, po + des);
                using (var pen = new Pen(ColorSchema.TransformObjectDimensionExtensionLineColor))
                    DrawLine(pen, p1, x);

                DrawSimpleDimension(w, false, false, false, false, 0);

                // The second dimension is drawn only when the user location differs from the end
                // point, so no zero-length dimension appears.
                if (po != currentUserLocation)
                {
                    var d2 = CreateDistanceDimension(
                        currentUserLocation + des, po + des);
                    DrawSimpleDimension(d2, false, false, false, false, 0);
                }
            }
        }

        /// <summary>
        /// Forwards with a NaN point. Unlike the transformable overload, the axes are drawn by
        /// default here.
        /// </summary>
        public void DrawDistances(RoomElement element, bool drawOrts = true)
        {
            DrawDistances(element, Point2D.NaN, drawOrts);
        }
    }
}
