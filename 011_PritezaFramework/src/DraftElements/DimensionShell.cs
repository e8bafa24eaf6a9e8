/*
 * Builds the pick shapes, bounding rectangles, label areas, text and default styling used to draw
 * and hit-test dimension annotations in a 2D drawing. An instance wraps one Dimension and branches
 * on its runtime type (RadiusDimension, GroutInfoDimension, ChainDimension) into static helpers,
 * which other code can also call directly. Those helpers share GetStartLinePoint/GetEndLinePoint,
 * which move the measured points off the geometry by Shift along the normal, and
 * GetTextShiftDirection/GetTextOffsetValue, which decide on which side of the line, and how far,
 * the text box sits. Results also depend on global state: PritezaView.OutputMode switches between
 * screen and output units, and BaseDraftElementTool.Scale and the current user settings feed the
 * sizes and colours.
 */
using System;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Lines;
using System.Linq;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using System.Globalization;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools.Snaping;
using System.Collections.Generic;

namespace Priteza.Framework.DraftElements {
    public class DimensionShell : DraftElementShell {
        #region Fields

        /// <summary>
        /// The wrapped dimension; the constructor rejects null, so every member can use it without
        /// checking.
        /// </summary>
        readonly Dimension dimension;
        public const double APEX = 2;
        /// <summary>
        /// Multiplier applied to Shift only on the oldVersion path of
        /// GetStartLinePoint/GetEndLinePoint.
        /// </summary>
        public const double SPAN = 3;
        public const double SCALE = 3;

        /// <summary>
        /// Used as the base half-width (divided by scale) of the pick band drawn for a
        /// RadiusDimension.
        /// </summary>
        public const double MIN_CHAIN_DIMENSION_SEGMENT_LENGTH = 5;

        #endregion
		
        #region Constructors

        public DimensionShell(Dimension dimension) {
            if (dimension == null)
                throw new ArgumentNullException("dimension");
            this.dimension = dimension;
        }

        #endregion
		
        #region Properties

        Dimension Dimension {
            get { return dimension; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The contour has an empty area and no lines and holds only the start and end points, so
        /// snapping sees just those two points.
        /// </summary>
        public override Contour GetContour()
        {
            Point2DCollection points = new Point2DCollection { Dimension.StartPoint, Dimension.EndPoint };
            return new Contour(Area.Empty, new Line2DCollection(), points);
        }

        /// <summary>
        /// View scale and inner scale are multiplied into one factor before the type-specific shape
        /// builders run; unitScale is not passed on.
        /// </summary>
        public override Shape GetShape(double scale, double innerScale, double unitScale, bool invertedView) {
            var radiusDimension = Dimension as RadiusDimension;
            if(radiusDimension != null)
                return GetShape(radiusDimension, scale * innerScale, invertedView);

            return GetShape(Dimension, scale * innerScale, invertedView);
        }


        /// <summary>
        /// Unit vector from StartPoint to EndPoint; the normal, the text side and the bounds are
        /// all derived from it.
        /// </summary>
        public static Vector2D GetDirection(Dimension dimension)
        {
            if (dimension == null)
                throw new ArgumentNullException("dimension");
            Vector2D result = new Vector2D(dimension.StartPoint, dimension.EndPoint);
            result.Normalize();
            return result;
        }

        public static Vector2D GetNormal(Dimension dimension)
        {
            if (dimension == null)
                throw new ArgumentNullException("dimension");
            return GetDirection(dimension).Normal();
        }

        /// <summary>
        /// Returns where the dimension line starts once the shift and the optional control-point
        /// offset are applied.
        /// </summary>
        public static Point2D GetStartLinePoint(Dimension dimension, bool invertedView, bool oldVersion = false)
        {
            if (dimension == null)
                throw new ArgumentNullException("dimension");
            // Get geometry without shift
            Point2D pt = dimension.StartPoint;
            Vector2D normal = GetNormal(dimension); 

            // Virtual points have never a shift
            if (double.IsNaN(dimension.Shift))
                return pt;

            if (oldVersion)
                return pt + normal*dimension.Shift*SPAN*(invertedView ? -1 : 1);

            // Shift is stored in display units: on screen one unit is 0.5, in output 10 * Scale.
            // Example on screen with Shift 2 and normal (0,1): the point moves by 2 / 0.5 = 4 in
            // Y, or -4 when the view is inverted.
            var unit = PritezaView.OutputMode ? 10 * BaseDraftElementTool.Scale : 0.5;

            pt += normal * dimension.Shift / unit * (invertedView ? -1 : 1);
            Point2D controlPoint = dimension.ControlPoint;
            // A set control point moves the whole line by the offset from StartPoint to the
            // control point.
            if (!controlPoint.IsNaN())
            {
                pt += new Vector2D(dimension.StartPoint, controlPoint);
            }
            return pt;
        }
        /// <summary>
        /// Mirror of GetStartLinePoint for the end point; it uses the same normal, so both ends
        /// move by the same vector.
        /// </summary>
        public static Point2D GetEndLinePoint(Dimension dimension, bool invertedView, bool oldVersion = false) {
            if (dimension == null)
                throw new ArgumentNullException("dimension");
            // Get geometry without shift
            Point2D pt = dimension.EndPoint;
            Vector2D normal = GetNormal(dimension);

            // Virtual points have never a shift
            if (double.IsNaN(dimension.Shift))
                return pt;

            if (oldVersion)
                return pt + normal*dimension.Shift*SPAN*(invertedView ? -1 : 1);

            var unit = PritezaView.OutputMode ? 10 * BaseDraftElementTool.Scale : 0.5;
            pt += normal * dimension.Shift / unit * (invertedView ? -1 : 1);

            Point2D controlPoint = dimension.ControlPoint;
            // The offset is measured from StartPoint, not EndPoint, so both ends receive the same
            // translation and the line keeps its length.
            if (!controlPoint.IsNaN())
            {
                pt += new Vector2D(dimension.StartPoint, controlPoint);
            }
            return pt;
        }

        /// <summary>
        /// Builds the pick shape: a band around the shifted line plus one text box for a plain
        /// dimension, or one text box per segment for a chain dimension.
        /// </summary>
        public static Shape GetShape(Dimension dimension, double scale, bool invertedView)
        {
            Point2D p1 = GetStartLinePoint(dimension, invertedView);
            Point2D p2 = GetEndLinePoint(dimension, invertedView);

            Vector2D direction = new Vector2D(p1, p2);
            direction.Normalize();
            Vector2D normal = direction.Normal();

            // Half-width of 8 DPI-compensated pixels converted to drawing units; at scale 2 and no
            // compensation the band reaches 4 units to each side of the line.
            double adjustHalfWidth = DpiCompensateHelper.CompensateDpi(8) / scale;
            GeneralPath path = new GeneralPath();
            path.MoveTo(p1 + normal * adjustHalfWidth);
            path.LineTo(p1 - normal * adjustHalfWidth);
            path.LineTo(p2 - normal * adjustHalfWidth);
            path.LineTo(p2 + normal * adjustHalfWidth);
            path.ClosePath();

            // The shift magnitude is signed (negative when inverted), and its direction picks the
            // side where the text is drawn.
            Vector2D shift = GetTextOffsetValue(dimension, invertedView) * GetTextShiftDirection(dimension, invertedView);

            // Off output mode, the text height is brought back from drawing units to the screen
            // scale and corrected for DPI.
            if (!PritezaView.OutputMode)
            {
                shift /= scale * 2;
                shift *= DpiCompensateHelper.CompensateDpi(1);
            }

            ChainDimension chainDimension = dimension as ChainDimension;
            if (chainDimension == null)
            {
                path.Append(GetDimensionTextShape(p1, p2, adjustHalfWidth*direction, shift), true);
            }
            else
            {
                Point2D start = p1;
                // Each chain element end is projected onto the shifted line, so segment boxes sit
                // along it even when the element points lie off it.
                StreightLine2D streightLine2D = new StreightLine2D(p1,p2); 
                for (int i = 0; i < chainDimension.SegmentsCount; i++)
                {
		            Point2D end = streightLine2D.Project(chainDimension.GetChainElement(i).EndPoint);
                    path.Append(GetDimensionTextShape(start, end, adjustHalfWidth*direction, shift), true);
                    // The next segment starts where this one ended, so consecutive boxes touch
                    // without gaps.
                    start = end;
                }
            }
            return path;
        }

        /// <summary>
        /// Hit-tests a point against the dimension's text boxes. The int is -1 for a non-chain
        /// dimension, the segment index for a chain, and the result is null when no box contains
        /// the point.
        /// </summary>
        public static Tuple<Shape, int> GetDimensionTextShapeInPoint(Point2D p, Dimension dimension, double scale, bool invertedView)
        {
            Point2D p1 = GetStartLinePoint(dimension, invertedView);
            Point2D p2 = GetEndLinePoint(dimension, invertedView);

            Vector2D direction = new Vector2D(p1, p2);
            direction.Normalize();

            double textOffset = GetTextOffsetValue(dimension, invertedView);
            Vector2D shift = textOffset * GetTextShiftDirection(dimension, invertedView);

            // The box half-width here grows with the text offset and the scale, unlike the fixed
            // DPI-based width used in GetShape.
            double adjustHalfWidth = textOffset * 3 * scale;

            if (!PritezaView.OutputMode)
            {
                shift /= scale * 2;
            }

            ChainDimension chainDimension = dimension as ChainDimension;
            if (chainDimension == null)
            {
                Shape textShape = GetDimensionTextShape(p1, p2, adjustHalfWidth * direction, shift);
                if(textShape.Contains(p))
                    return new Tuple<Shape, int>(textShape, -1);
            }
            else
            {
                Point2D start = p1;
                StreightLine2D streightLine2D = new StreightLine2D(p1,p2); 
                for (int i = 0; i < chainDimension.SegmentsCount; i++)
                {
		            Point2D end = streightLine2D.Project(chainDimension.GetChainElement(i).EndPoint);
                    Shape textShape = GetDimensionTextShape(start, end, adjustHalfWidth * direction, shift);
                    // The first segment whose box contains the point wins, so overlapping boxes
                    // resolve to the lower index.
                    if (textShape.Contains(p))
                        return new Tuple<Shape, int>(textShape, i);
                    start = end;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a quadrilateral with corners at mid+offset, mid+offset+shift, mid-offset+shift
        /// and mid-offset. It spans ±offset along the line around its midpoint and extends by shift
        /// to one side.
        /// </summary>
        public static Shape GetDimensionTextShape(Point2D p1, Point2D p2, Vector2D offset, Vector2D shift)
        {
            Point2D pm = Point2D.GetMiddlePoint(p1, p2) + offset;

            GeneralPath path = new GeneralPath();
            path.MoveTo(pm);
            path.LineTo(pm + shift);
            path.LineTo(pm + shift - 2*offset);
            path.LineTo(pm - 2*offset);
            path.ClosePath();
            return path;
        }

        /// <summary>
        /// Pick band for a radius dimension from the centre to the point on the arc; at scale 2 its
        /// half-width is 5 / 2 = 2.5 units.
        /// </summary>
        public static Shape GetShape(RadiusDimension dimension, double scale, bool invertedView)
        {
            Point2D p2, p1 = dimension.CenterPoint;
            p2 = dimension.GetPointOnArc();

            Vector2D direction = new Vector2D(p1, p2);
            direction.Normalize();
            Vector2D normal = direction.Normal();

            double adjustHalfWidth = MIN_CHAIN_DIMENSION_SEGMENT_LENGTH / scale;
            GeneralPath path = new GeneralPath();
            path.MoveTo(p1 + normal * adjustHalfWidth);
            path.LineTo(p1 - normal * adjustHalfWidth);
            path.LineTo(p2 - normal * adjustHalfWidth);
            path.LineTo(p2 + normal * adjustHalfWidth);
            path.ClosePath();
            return path;
        }

        /// <summary>
        /// Knot pick shape: the end knot of a SizeDimension is its label rectangle, and every other
        /// knot is a small ellipse at the knot location.
        /// </summary>
        public static Shape GetKnotShape(DimensionKnot knot, double scale, double innerScale, double unitScale) {
            // Check
            if(knot == null)
                throw new ArgumentNullException("knot");

            if (knot.Dimension is SizeDimension && knot == knot.Dimension.EndKnot)
                return GetSizeDimensionLabelArea((SizeDimension)knot.Dimension, scale, innerScale, unitScale);

            // The 6 is in screen units; dividing by the combined scale keeps the ellipse the same
            // size on screen at any zoom.
            double size = (6 / (scale * innerScale));
            return new Ellipse2D(knot.Location, size);
        }

        /// <summary>
        /// The screen path: screen DPI and the current, not old, line geometry.
        /// </summary>
        public override Rectangle2D GetBounds(double scale, double innerScale, double unitScale, bool invertedView)
        {
            return GetBounds(invertedView, false, scale, Graphic2D.ScreenDpi, innerScale);
        }

        /// <summary>
        /// Type checks run in order, radius first, then grout info, so a type matching both would
        /// take the radius branch.
        /// </summary>
        public Rectangle2D GetBounds(bool invertedView, bool oldVersion, double scale, double dpi, double innerScale)
        {
            var radiusDimension = Dimension as RadiusDimension;
            if (radiusDimension != null)
                return GetBounds(radiusDimension);

            GroutInfoDimension groutInfoDimension = Dimension as GroutInfoDimension;
            if (groutInfoDimension != null)
                return GetBounds(groutInfoDimension);

            return GetBounds(Dimension, invertedView, oldVersion, scale, dpi, innerScale);
        }

        /// <summary>
        /// Compared with the current skin's URL to detect the dark skin in
        /// SetDefaultDimensionFontData.
        /// </summary>
        const string themeDark = "Dark";
        private static Rectangle2D GetBounds(Dimension dimension, bool invertedView, bool oldVersion, double scale, double dpi, double innerScale)
        {
            // Starts from the measured points and then grows to include the shifted line, the text
            // band and margins around the end point.
            Rectangle2D bnd = new Rectangle2D(dimension.StartPoint, dimension.EndPoint);
            Point2D p1 = GetStartLinePoint(dimension, invertedView);
            Point2D p2 = GetEndLinePoint(dimension, invertedView);
            bnd.Add(GetStartLinePoint(dimension, invertedView, oldVersion));
            bnd.Add(GetEndLinePoint(dimension, invertedView, oldVersion));

            // A perfectly horizontal or vertical dimension would give a zero-size rectangle, so
            // that side is forced to 1.
            if (Math.Abs(bnd.Width) < float.Epsilon)
                bnd.Width = 1;
            if (Math.Abs(bnd.Height) < float.Epsilon)
                bnd.Height = 1;

            // Despite its name, this vector is the unit direction along the dimension, not its
            // normal.
            Vector2D normal = GetDirection(dimension);
            double dgh = BaseDraftElementTool.Scale;

            Vector2D textVector = GetTextShiftDirection(dimension, invertedView);
            Vector2D offset = GetTextOffsetValue(dimension, invertedView) * textVector;
            // Covers the text band on its side of the line at both ends.
            bnd.Add(p1 + offset);
            bnd.Add(p2 + offset);

            // A margin of 2 / Scale is added around the line ends; at Scale 0.5 that is 4 units.
            offset = 2 / dgh*textVector;
            bnd.Add(p1 - offset - normal*(2/dgh));

            bnd.Add(p2 + offset - normal * (2 / dgh));
            bnd.Add(p2 - offset + normal * (2 / dgh));
            bnd.Add(p2 + offset + normal * (2 / dgh));

            // Chain element end points can lie off the dimension line, so each is added
            // separately.
            ChainDimension chainDimension = dimension as ChainDimension;
            if(chainDimension != null)
                for (int i = 0; i < chainDimension.SegmentsCount; i++)
                {
                    bnd.Add(chainDimension.GetChainElement(i).EndPoint);
                }
            return bnd;
        }


        /// <summary>
        /// Picks which normal the text sits on so that it stays readable. The direction's angle to
        /// the X axis is brought into (-180, 180] degrees, and negated when inverted. From 89.1
        /// degrees up, or below -90.1, the normal is flipped; at 0 degrees the plain normal is
        /// kept, at 180 it is reversed.
        /// </summary>
        private static Vector2D GetTextShiftDirection(Dimension dimension, bool invertedView)
        {
            Vector2D normal = GetDirection(dimension);

            double val = normal.GetAngle(Vector2D.OrtX) * 180 / Math.PI;

            if (val < -180)
                val += 360;

            if (val > 180)
                val -= 360;

            Vector2D reserve = normal.Normal();
            int znak = 1;
            if (invertedView)
                val *= -1;

            if (val >= 89.1 || val < -90.1)
            {
                znak *= -1;
            }
            return reserve * znak;
        }

        /// <summary>
        /// Distance from the line to the text. On screen (unit 0.1) with font size 10: res = 3.759,
        /// xx = 1.880, xx2 = 18.80, size = 10 / 0.1 * 0.254 = 25.4, giving 18.80 + 12.7 = 31.5,
        /// which becomes -31.5 when inverted.
        /// </summary>
        private static double GetTextOffsetValue(Dimension dimension, bool invertedView)
        {
            double size = dimension.FontData.Size;
            double unitpseudolength = PritezaView.OutputMode ? BaseDraftElementTool.Scale : 0.1;

            var res = size / 2.66;
            double xx = res * 0.5;
            double xx2 = xx / unitpseudolength;
            size = size * 1 / unitpseudolength * 0.254;
            double textOffsetValue = xx2 + size / 2;
            if (invertedView)
                textOffsetValue *= -1;
            return textOffsetValue;
        }

        /// <summary>
        /// Radius bounds ignore text and shift; they cover only the start, end and centre points
        /// and the point on the arc.
        /// </summary>
        private static Rectangle2D GetBounds(RadiusDimension dimension)
        {
            Rectangle2D bnd = new Rectangle2D(dimension.StartPoint, dimension.EndPoint);
            bnd.Add(dimension.CenterPoint);
            bnd.Add(dimension.GetPointOnArc());

            return bnd;
        }

        private static Rectangle2D GetBounds(GroutInfoDimension dimension)
        {
            Rectangle2D bnd = new Rectangle2D(dimension.StartPoint, dimension.EndPoint);
            double characterHeight = dimension.FontData.Size;
            double fontCorrect = 0.254;
            // Label height in drawing units; with font size 10 and Scale 1 this is 10 * 0.254 * 2
            // * 1.8 = 9.144.
            characterHeight *= (1 / BaseDraftElementTool.Scale) * fontCorrect * 2 * 1.8;

            Vector2D shiftDir = new Vector2D(dimension.StartPoint, dimension.EndPoint);

            // If the dimension runs downward (negative Y component), the label anchor moves down
            // by one label height. The label is then a rectangle two heights wide, centred in X on
            // the anchor.
            Point2D p2 = shiftDir * Vector2D.OrtY < 0 ? dimension.EndPoint - characterHeight*Vector2D.OrtY : dimension.EndPoint;
            bnd.Add(new Rectangle2D(p2.X - characterHeight, p2.Y, characterHeight * 2, characterHeight));

            return bnd;
        }

        public static Rectangle2D GetSizeDimensionLabelArea(SizeDimension dimension, double scale, double dpi, double innerScale, double unitScale) {
            return GetSizeDimensionLabelArea(dimension.FontData.Size, dimension.EndPoint, scale, dpi, innerScale, unitScale);
        }

        /// <summary>
        /// Label rectangle centred on p. With font size 10, dpi equal to screen DPI and a combined
        /// scale of 1, it is 25 wide and 30 high; doubling the zoom halves both.
        /// </summary>
        public static Rectangle2D GetSizeDimensionLabelArea(double fontSize, Point2D p, double scale, double dpi, double innerScale, double unitScale)
        {
            double ratio = dpi / Graphic2D.ScreenDpi / (scale * innerScale);
            double width = (fontSize * 1.5 + 10) * ratio;
            double height = (fontSize * 2 + 10) * ratio;
            double x = p.X - width / 2;
            double y = p.Y - height / 2;
            return new Rectangle2D(x, y, width, height);
        }

        /// <summary>
        /// Fixed 16 by 16 screen-unit square centred on p, scaled the same way as the
        /// size-dimension label.
        /// </summary>
        public static Rectangle2D GetGroutInfoLabelArea(Point2D p, double scale, double dpi, double innerScale)
        {
            double ratio = dpi / Graphic2D.ScreenDpi / (scale * innerScale);
            double width = 16 * ratio;
            double height = 16 * ratio;
            double x = p.X - width / 2;
            double y = p.Y - height / 2;
            return new Rectangle2D(x, y, width, height);
        }

        public static Rectangle2D GetSizeDimensionLabelArea(SizeDimension dimension, double scale, double innerScale, double unitScale) {
            return GetSizeDimensionLabelArea(dimension, scale, Graphic2D.ScreenDpi, innerScale, unitScale);
        }

        /// <summary>
        /// Explicit text always wins; otherwise the millimetre value is formatted for the current
        /// measurement system, and NaN yields an empty string.
        /// </summary>
        public static string GetDimensionText(string text, double defaultValue) {
            if (!string.IsNullOrEmpty(text))
                return text;

            if (double.IsNaN(defaultValue))
                return string.Empty;

            if (Get.CurrentMeasurementSystem != Unit.MeasurementSystem.Imperial) {
                return
                    NumericFormatter.FromMillimetre(defaultValue).ToString(
                        System.Globalization.CultureInfo.InvariantCulture);
            } else {
                // The imperial branch converts to feet and formats it with the current culture.
                return Unit.ConvertMillimetersToFeet(defaultValue).ToString();
            }
        }

        /// <summary>
        /// Applies the current user's dimension style settings to each given dimension and
        /// overwrites its font, colours and line settings.
        /// </summary>
        public static void SetDefaultDimensionFontData(IEnumerable<Dimension> dimensions, bool enabledDimensionCategories) {
            var defaultFont = Get.PritezaSettings.CurrentUserSettings.DimensionFontName;
            var defaultSize = Get.PritezaSettings.CurrentUserSettings.DimensionFontSize;
            var defaultColor = Get.PritezaSettings.CurrentUserSettings.DimensionFontColor;
            var lineThickness = Get.PritezaSettings.CurrentUserSettings.DimensionLineThickness;
            var extensionLineThickness = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineThickness;
            var extensionLineColor = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineColor;
            var extensionLineStyle = Get.PritezaSettings.CurrentUserSettings.DimensionExtensionLineStyle;
            // Category colouring applies only when both the user setting and the caller's flag are
            // on.
            var colorByCategory = Get.PritezaSettings.CurrentUserSettings.ColorDimensionsByCategory && enabledDimensionCategories;
            var categories = new Dictionary<DimensionCategories, System.Drawing.Color> {
                {DimensionCategories.InteriorDecoration, Get.PritezaSettings.CurrentUserSettings.WallDimensionColor},
                {DimensionCategories.OpeningDecoration, Get.PritezaSettings.CurrentUserSettings.ApertureDimensionColor},
                {DimensionCategories.GroupDecoration, Get.PritezaSettings.CurrentUserSettings.GroupDimensionColor},
                {DimensionCategories.FurnitureDecoration, Get.PritezaSettings.CurrentUserSettings.MuralDimensionColor},
                {DimensionCategories.ToiletWare, Get.PritezaSettings.CurrentUserSettings.SanitaryDimensionColor},
                {DimensionCategories.ToiletComponent, Get.PritezaSettings.CurrentUserSettings.SanitaryDimensionColor},
                {DimensionCategories.ElectricalEquipment, Get.PritezaSettings.CurrentUserSettings.ElectricalDimensionColor},
                {DimensionCategories.ElectricalComponent, Get.PritezaSettings.CurrentUserSettings.ElectricalDimensionColor},
                {DimensionCategories.ElectricalCable, Get.PritezaSettings.CurrentUserSettings.ElectricalDimensionColor},
                {DimensionCategories.AssembledFurniture, Get.PritezaSettings.CurrentUserSettings.FurnitureDimensionColor},
                {DimensionCategories.ClosetInteriorAreaBaseCabinet, Get.PritezaSettings.CurrentUserSettings.BaseCabinetDimensionColor},
                {DimensionCategories.ClosetFurnitureComponentBaseCabinet, Get.PritezaSettings.CurrentUserSettings.BaseCabinetDimensionColor},
                {DimensionCategories.ClosetInteriorAreaWallCabinet, Get.PritezaSettings.CurrentUserSettings.WallCabinetDimensionColor},
                {DimensionCategories.ClosetFurnitureComponentWallCabinet, Get.PritezaSettings.CurrentUserSettings.WallCabinetDimensionColor},
                {DimensionCategories.ClosetInteriorAreaTallCabinet, Get.PritezaSettings.CurrentUserSettings.WallCabinetDimensionColor},
                {DimensionCategories.Fitting, Get.PritezaSettings.CurrentUserSettings.ArmatureDimensionColor},
                {DimensionCategories.HeatingComponent, Get.PritezaSettings.CurrentUserSettings.HeatingDimensionColor},
                {DimensionCategories.WaterConnection, Get.PritezaSettings.CurrentUserSettings.WaterConnectionDimensionColor},
                {DimensionCategories.RWCItem, Get.PritezaSettings.CurrentUserSettings.OthersSanitaryDimensionColor},
                {DimensionCategories.AuxiliaryElement, Get.PritezaSettings.CurrentUserSettings.OthersSanitaryDimensionColor}
            };

            // On screen with the dark skin, pure black (compared by ARGB, so alpha counts) is
            // replaced by gray in the default, extension-line and category colours.
            if (!PritezaView.OutputMode && Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL == themeDark)
            {
                if (defaultColor.ToArgb() == System.Drawing.Color.Black.ToArgb())
                    defaultColor = System.Drawing.Color.Gray;

                if (extensionLineColor.ToArgb() == System.Drawing.Color.Black.ToArgb())
                    extensionLineColor = System.Drawing.Color.Gray;

                // Keys are copied to a list first because the dictionary is changed inside the
                // loop.
                foreach (var keyColor in categories.Keys.ToList())
                {
                    if (categories[keyColor].ToArgb() == System.Drawing.Color.Black.ToArgb())
                        categories[keyColor] = System.Drawing.Color.Gray;
                }
            }

            foreach (var dimension in dimensions) {
                dimension.FontData.Name = defaultFont;
                // On screen the font size is fixed at 10; the user's size applies only in output
                // mode.
                dimension.FontData.Size = !PritezaView.OutputMode ? 10 : defaultSize;

                // When this stays true, the extension line takes the dimension's font colour; when
                // set to false, it takes the extension-line colour setting.
                var useDefaultColor = true;

                if (colorByCategory) {
                    // DoorDecoration dimensions keep their existing font colour, and their
                    // extension line follows it.
                    if (dimension.Category != DimensionCategories.DoorDecoration) {
                        if (categories.ContainsKey(dimension.Category))
                            dimension.FontData.Color = categories[dimension.Category];
                        else {
                            // Categories missing from the map fall back to the default colour with
                            // the separate extension-line colour.
                            dimension.FontData.Color = defaultColor;
                            useDefaultColor = false;
                        }
                    }
                } else
                {
                    dimension.FontData.Color = defaultColor;
                    useDefaultColor = false;
                }

                dimension.ExtensionLineColor = useDefaultColor ? dimension.FontData.Color : extensionLineColor;
                dimension.LineWidth = lineThickness;
                dimension.ExtensionLineThickness = extensionLineThickness;
                // The stored setting is cast straight to OutputLineStyle, so its numeric values
                // must match that enum.
                dimension.ExtensionLineStyle = (OutputLineStyle)extensionLineStyle;
            }
        }

        #endregion

    }

}
