/*
 * Wraps a System.Drawing.Graphics and draws model-space geometry on it: points, lines, shapes,
 * text, images and grids are mapped to device pixels through one cached matrix, and GDI+ is called
 * with the result. The matrix is built from Offset, Scale, Inverted, Area and Angle. Each of those
 * setters disposes the cached copy so the next access rebuilds it. Colors and rendering quality
 * come either from ColorSchema or from local fields, chosen by UseColorSchema and
 * UseSystemQualitySetting. Graphics must be assigned before any drawing call or Dpi read. Image
 * and rotated-text paths change Graphics.Transform for a while and put the previous transform back
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using Priteza.Datamodel.Output;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Unit = Priteza.Framework.Unit;
using Converter = Priteza.Geom2D.Shapes.Converter;
namespace Priteza.Framework.UI.Graphics
{
    /// <remarks>This graphic draws drawing view. DrawingObjects should call this class to do a drawing.</remarks>

    public class Graphic2D : IDisposable
    {
        /// <summary>
        /// When true, the color getters below read ColorSchema and ignore their backing fields;
        /// their setters still write those fields, so a value set now only takes effect once this
        /// is false.
        /// </summary>
        private bool _useColorSchema = true;
        /// <summary>
        /// When true, Quality returns ColorSchema.GraphicQuality; a value given to the Quality
        /// setter is stored but not returned until this is false.
        /// </summary>
        private bool _useSystemQualitySetting = true;

        #region ~
        /// <summary>
        /// Graphics is left null here, so a caller must assign it (or call setDpiScaledGraphics)
        /// before drawing or reading Dpi.
        /// </summary>
        public Graphic2D()
        {
            ForceAntialiasing = false;
            ActiveDrawingLayers = DrawingLayers.Empty;
        }

        /// <summary>
        /// Static Win32 binding to User32 GetDC, which returns a device-context handle for the
        /// given window handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "GetDC")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        /// <summary>
        /// Disposes whatever Graphics was last assigned, so this instance owns that object from
        /// then on; clearing the field makes a second Dispose do nothing.
        /// </summary>
        public virtual void Dispose ()
        {
            if (_graphics != null)
            {
                _graphics.Dispose();
                _graphics = null;
            }
        }
        #endregion ~

        #region color schema

        /// <summary>
        /// Switches every selection and grid color getter between ColorSchema and the local fields
        /// at once.
        /// </summary>
        public bool UseColorSchema
        {
            get { return _useColorSchema; }
            set { _useColorSchema = value; }
        }

        public bool UseSystemQualitySetting
        {
            get { return _useSystemQualitySetting; }
            set { _useSystemQualitySetting = value; }
        }

        /// <summary>
        /// Returned by GridColor only when UseColorSchema is false.
        /// </summary>
        private Color _gridColor = Color.LightGray;
        /// <summary>
        /// Black at alpha 40, used for minor grid lines when a derived class turns on
        /// UseGridColorWithTransparency.
        /// </summary>
        private readonly Color _gridColorTransparent = Color.FromArgb(40, Color.Black);
        /// <summary>
        /// The checks run in order: local field when the schema is off, then translucent black if
        /// transparency is requested, otherwise the schema color. The transparency override
        /// therefore applies only while UseColorSchema is true.
        /// </summary>
        public Color GridColor
        {
            get { 
                if (!UseColorSchema)
                    return _gridColor;

                return UseGridColorWithTransparency ? _gridColorTransparent : ColorSchema.GridColor; 
            }
            set { _gridColor = value; }
        }
        /// <summary>
        /// The base class always answers false; a derived class overrides it to draw the grid in
        /// translucent black.
        /// </summary>
        public virtual bool UseGridColorWithTransparency 
        {
            get { return false; }
        }

        /// <summary>
        /// Ignores UseColorSchema. With the transparency override on, it returns black at alpha 60,
        /// darker than the alpha-40 minor lines, so major grid lines stand out.
        /// </summary>
        public Color GridStepColor
        {
            get { 
                if (UseGridColorWithTransparency)
                    return Color.FromArgb(60, Color.Black);

                return ColorSchema.GridStepColor; 
            }
        }

        private Color _gridAxisColor = Color.DarkGray;
        public Color GridAxisColor
        {
            get
            {
                if (UseColorSchema)
                    return ColorSchema.GridAxisColor;
                else
                    return _gridAxisColor;
            }
            set { _gridAxisColor = value; }
        }

        /// <summary>
        /// In print preview the pen grows with resolution, for example 600 dpi × 0.005 = 3 pixels;
        /// on screen it stays 1 pixel.
        /// </summary>
        public float GridPenThickness
        {
            get { return PrintPreviewMode ? Dpi * 5E-3f : 1f; }
        }

        /// <summary>
        /// Returns horizontal dpi resolution of graphic.
        /// </summary>
        public float Dpi
        {
            // Reads the Graphics object directly, so this throws if Graphics has not been assigned
            // yet.
            get { return Graphics.DpiX; }
        }

        /// <summary>
        /// Default selection fill is blue at alpha 16. Like the fields that follow, it is used only
        /// when UseColorSchema is false.
        /// </summary>
        private Color _selectedRegionColor = Color.FromArgb(16, Color.Blue);
        public Color SelectedRegionColor
        {
            get { 
                if (!UseColorSchema)
                    return _selectedRegionColor;

                return ColorSchema.SelectedRegionColor; 
            }
            set
            {
                _selectedRegionColor = value;
            }
        }

        /// <summary>
        /// Border dash style for the selected region, paired with SelectedRegionColor and taken
        /// from ColorSchema unless the schema is off.
        /// </summary>
        private DashStyle _selectedRegionBorderStyle = DashStyle.Dot;
        public DashStyle SelectedRegionBorderStyle
        {
            get { 
                if (!UseColorSchema)
                    return _selectedRegionBorderStyle;

                return ColorSchema.SelectedRegionBorderStyle; 
            }
            set
            {
                _selectedRegionBorderStyle = value;
            }
        }

        private Color _selectedObjectColor = Color.Blue;
        public Color SelectedObjectColor
        {
            get {
                if (!UseColorSchema)
                    return _selectedObjectColor;

                return ColorSchema.SelectedObjectColor; 
            }
            set
            {
                _selectedObjectColor = value;
            }
        }

        private Color _selectedMuralColor = Color.Blue;
        public Color SelectedMuralColor
        {
            get
            {
                if (!UseColorSchema)
                    return _selectedMuralColor;

                return ColorSchema.SelectedMuralColor;
            }
            set
            {
                _selectedMuralColor = value;
            }
        }

        private Color _selectedGroupColor = Color.BlueViolet;
        public Color SelectedGroupColor
        {
            get { 
                if (!UseColorSchema)
                    return _selectedGroupColor;

                return ColorSchema.SelectedGroupColor; 
            }
            set
            {
                _selectedGroupColor = value;
            }
        }

        private Color _transformedObjectColor = Color.FromArgb(100, Color.Yellow);
        public Color TransformedObjectColor
        {
            get { 
                if (!UseColorSchema)
                    return _transformedObjectColor;

                return ColorSchema.TransformedObjectColor; 
            }
            set
            {
                _transformedObjectColor = value;
            }
        }

        #endregion color schema

        /// <summary>
        /// Special property.
        /// In this property we can specify if we are drawing into print preview or
        /// drawing normal. In some specific case we need to change drawing depending
        /// from preview mode.
        /// </summary>
        public bool PrintPreviewMode { get; set; }
        /// <summary>
        /// Always false in this class; there is no setter.
        /// </summary>
        public bool DimensionViewMode
        {
            get { return false; }
        }

        /// <summary>
        /// Derived classes can return false so ClipRectangle ignores any rectangle given to
        /// SetClipRectangle and always reports Area.
        /// </summary>
        protected virtual bool EnableClipRectangle
        {
            get { return true; }
        }
        /// <summary>
        /// Set only through SetClipRectangle; null means the clip is the whole Area.
        /// </summary>
        Rectangle2D _clipRectangle;

        /// <summary>
        /// Copy of clip rectangle, used when setted clipping rectangle is different from
        /// graphic's area bound.
        /// </summary>
        public Rectangle2D ClipRectangle
        {
            // Both branches clone, so callers such as DrawGrid can change the returned rectangle
            // without touching Area or the stored clip.
            get { return (_clipRectangle == null || !EnableClipRectangle) ?
                    (Area.Clone()) : (_clipRectangle.Clone()); }
        }

        /// <summary>
        /// Local quality level, returned by Quality only when UseSystemQualitySetting is false.
        /// </summary>
        GraphicQuality _quality = GraphicQuality.Default;

        /// <summary>
        /// Changing Quality does not touch the current Graphics; the new level is applied only by
        /// repairGraphicsQuality or by assigning Graphics again.
        /// </summary>
        public GraphicQuality Quality
        {
            get { 
                if (UseSystemQualitySetting)
                    return ColorSchema.GraphicQuality;

                return _quality; 
            }
            set { _quality = value; }
        }

        System.Drawing.Graphics _graphics;
        public System.Drawing.Graphics Graphics
        {
            get { return _graphics; }
            // Assigning a Graphics immediately applies compositing, smoothing and interpolation
            // for the current Quality; assigning null skips that step.
            set
            {
                _graphics = value;
                repairGraphicsQuality(_graphics);
            }
        }

        /// <summary>
        /// Visible area in graphic
        /// </summary>
        public Rectangle2D Area
        {
            get
            {
                return _area;
            }
            set
            {
                // The Equals check keeps the cached matrix when the same area is assigned again,
                // so no rebuild is forced.
                if (_area.Equals(value))
                    return;
                
                _area = value;
                matrixChanged();
            }
        }

        /// <summary>
        /// Starts as a default rectangle, and its MinX, MinY and Height feed the view matrix.
        /// </summary>
        Rectangle2D _area = new Rectangle2D();

        /// <summary>
        /// Scale factor
        /// </summary>
        public double Scale   
        {
            get { return _scale; }
            set
            {
                // Exact comparison: only a bit-identical scale skips the matrix rebuild.
                if (_scale == value)
                    return;
                
                _scale = value;
                matrixChanged();
            }
        }

        /// <summary>
        /// A Scale of 0 makes the matrix non-invertible; TransformCursorPosition then returns the
        /// input point unchanged.
        /// </summary>
        double _scale = 1.0;

        /// <summary>
        /// Graphic point in which drawing start.
        /// </summary>
        public Point2D Offset
        {
            get { return _offset; }
            set
            {
                if (_offset == value)
                    return;
                
                _offset = value;
                matrixChanged();
            }
        }

        /// <summary>
        /// With the default zero offset, Area.Min maps to the device origin (Area's top-left corner
        /// instead when Inverted).
        /// </summary>
        Point2D _offset = Point2D.Zero;

        /// <summary>
        /// Angle of drawing in degrees.
        /// </summary>
        public double Angle    
        {
            get { return _angle; }
            set
            {
                if (_angle == value)
                    return;
                
                _angle = value;
                matrixChanged();
            }
        }

        /// <summary>
        /// Degrees. GetMatrix applies this rotation about the model origin, before Area is shifted
        /// to the device origin.
        /// </summary>
        double _angle;

        /// <summary>
        /// Force GraphicStrokeCreator.GetPen method to return pen with antialiasing mode.
        /// </summary>
        public bool ForceAntialiasing { get; set; }

        /// <summary>
        /// When true, model Y increases upward on the device: Area.MaxY maps to Offset.Y and
        /// Area.MinY maps Height × Scale pixels below it.
        /// </summary>
        bool _inverted;

        /// <summary>
        /// Object Graphic in the drawing should be inverted in Y (position).
        /// </summary>
        public bool Inverted
        {
            get { return _inverted; }
            set 
            {
                if (_inverted == value)
                    return;
                
                _inverted = value;
                matrixChanged();
            }
        }

        /// <summary>
        /// Set to false in case when some drawing routines should not draw tool's additional
        /// flags and etalons in current drawing operation.
        /// </summary>
        public bool IsDrawToolPropertiesNeeded
        {
            get { return _isDrawToolPropertiesNeeded; }
            set { _isDrawToolPropertiesNeeded = value; }
        }

        bool _isDrawToolPropertiesNeeded = true;

        /// <summary>
        /// Built on first use and cached until matrixChanged runs. The returned instance is shared,
        /// so callers must not dispose or change it; GetMatrix() hands out a copy for that purpose.
        /// </summary>
        protected Matrix Matrix
        {
            get
            {
                return _matrix ?? (_matrix = GetMatrix(Area, Scale, Angle, Offset, Inverted));
            }
        }

        /// <summary>
        /// Returns copy of complex transformation matrix includes inversion, scaling, rotation and offset
        /// </summary>
        public Matrix GetMatrix()
        {
            // Returns a clone so the caller may change or dispose it without affecting the cached
            // matrix.
            return Matrix.Clone();
        }

        /// <summary>
        /// System.Drawing Matrix calls prepend by default, so points go through these steps in
        /// reverse order: rotate by angle, shift by -area.Min (and by -Height when inverted),
        /// scale, then add offset. Example: area (0,0) with height 100, scale 2, offset (10,20),
        /// inverted, angle 0. The point (5,30) becomes (5,-70), then (10,140), then (20,160).
        /// </summary>
        public static Matrix GetMatrix(Rectangle2D area, double scale, double angle, 
            Point2D offset, bool inverted)
        {
            // Y-scale sign factor; -1 flips the vertical axis when inverted.
            float ko = 1.0f;

            if (inverted)
                ko = -1.0f;

            var result = new Matrix();

            //Transform to desired position.
            result.Translate((float)offset.X, (float)offset.Y);

            //Transform to scale.
            result.Scale((float)scale, (float)scale * ko);

            //Move area of work to (0, 0).
            result.Translate((float)-area.MinX, (float)-area.MinY);

            // Added to the -MinY shift, this makes the net shift -MaxY. Under the negative Y
            // scale, the top of the area then lands on offset.Y instead of above the device.
            if (inverted)
                result.Translate(0, -(float)area.Height);

            //Transform by angle.
            result.Rotate((float)angle);

            // The caller owns the new matrix and must dispose it; the Matrix property caches its
            // own copy.
            return result;
        }

        double _innerScale = 1;
        /// <summary>
        /// Virtual and set independently of Scale; DrawSnappingCursor divides its 4-pixel half-size
        /// by it.
        /// </summary>
        public virtual double InnerScale
        {
            get { return _innerScale; }
            set { _innerScale = value; }
        }

        /// <summary>
        /// Scaling factor for small objects.
        /// </summary>
        public double UnitScale
        {
            get { return _unitScale; }
            set { _unitScale = value; }
        }

        /// <summary>
        /// Default factor is 1; the property only stores it.
        /// </summary>
        double _unitScale = 1;

        /// <summary>
        /// The constructor sets this to DrawingLayers.Empty.
        /// </summary>
        public DrawingLayers ActiveDrawingLayers { get; set; }

        /// <summary>
        /// Only one saved state is kept, so PushGraphicsState/PopGraphicsState pairs must not nest:
        /// a second push overwrites the first saved state.
        /// </summary>
        GraphicsState _oldState;

        /// <summary>
        /// The saved state covers transform, clip and rendering settings; pair every call with
        /// PopGraphicsState on the same Graphics.
        /// </summary>
        protected void PushGraphicsState()
        {
            _oldState = Graphics.Save();
        }

        protected void PopGraphicsState()
        {
            Graphics.Restore(_oldState);
        }

        /// <summary>
        /// Returns transformed point using dependency of the current graphic.
        /// </summary>
        /// <param name="x">Non-transformed cursor X position</param>
        /// <param name="y">Non-transformed cursor Y position</param>
        public Point2D TransformCursorPosition(float x, float y)
        {
            // Maps a device pixel back to model coordinates by applying the inverse of the view
            // matrix to a copy of the point.
            PointF[] pts = new PointF[1];
            pts[0] = new PointF(x, y);

            // When the matrix cannot be inverted (for example Scale 0), the device coordinates are
            // returned unchanged as if they were model coordinates.
            if (Matrix != null && Matrix.IsInvertible)
            {
                using (Matrix invertedMatrix = Matrix.Clone())
                {
                    invertedMatrix.Invert();
                    invertedMatrix.TransformPoints(pts);
                    invertedMatrix.Dispose();

                }

            }

            return new Point2D(pts[0].X, pts[0].Y);
        }

        /// <summary>
        /// Returns transformed point using dependency of the current graphic.
        /// </summary>
        /// <param name="p">Non-transformed cursor position</param>
        public Point2D TransformCursorPosition(Point p)
        {
            return TransformCursorPosition(p.X, p.Y);
        }

        /// <summary>
        /// Maps a model point to an integer device Point using the cached matrix.
        /// </summary>
        public Point TransformPoint(Point2D p)
        {
            PointF[] pts = new PointF[1];
            // The point is transformed in floating point to keep sub-unit precision, and the
            // device result is then truncated toward zero.
            pts[0] = new PointF((float) p.X, (float) p.Y);
            Matrix.TransformPoints(pts);
            return new Point((int) pts[0].X, (int) pts[0].Y);
        }

        /// <summary>
        /// Goes through float, so model coordinates beyond about seven significant digits lose
        /// precision before the transform.
        /// </summary>
        public Point2D Transform (Point2D p)
        {
            PointF[] pts = new PointF[1];
            pts[0] = new PointF((float) p.X, (float) p.Y);
            Matrix.TransformPoints(pts);
            return new Point2D(pts[0].X, pts[0].Y);
        }

        /// <summary>
        /// Convenience overload used by the ellipse and rectangle helpers.
        /// </summary>
        protected Point2D Transform (double x, double y)
        {
            return Transform(new Point2D(x, y));
        }

        /// <summary>
        /// Transforms 2D rectangle by current transformation matrix.
        /// </summary>
        /// <param name="rect">Non-transformed 2D rectangle.</param>
        public RectangleF Transform (Rectangle2D rect)
        {
            // Only two opposite corners are mapped. The result is the box they span, which matches
            // the full bounds only when Angle is a multiple of 90 degrees.
            PointF[] rectPts = new PointF[2];
            rectPts[0] = new PointF((float) rect.MinX, (float) rect.MinY);
            rectPts[1] = new PointF((float) rect.MaxX, (float) rect.MaxY);

            Matrix.TransformPoints(rectPts);

            // Min and Abs normalize the corner order, which Inverted reverses in Y, so width and
            // height are never negative.
            float x   = Math.Min(rectPts[0].X, rectPts[1].X);
            float y   = Math.Min(rectPts[0].Y, rectPts[1].Y);
            float pW  = Math.Abs(rectPts[0].X - rectPts[1].X);
            float pH  = Math.Abs(rectPts[0].Y - rectPts[1].Y);

            return new RectangleF(x, y, pW, pH);
        }

        /// <summary>
        /// Transforms a rectangle from a virtual coordinate system to a real coordinate system.
        /// </summary>
        /// <param name="rect">Rectangle which is to be transformed.</param>
        public Rectangle2D Transform (RectangleF rect)
        {
            // Maps a device rectangle back to model space through the inverse matrix, using two
            // corners as the forward overload does.
            PointF[] rectPts = new PointF[2];
            rectPts[0] = new PointF(rect.Left, rect.Top);
            rectPts[1] = new PointF(rect.Right, rect.Bottom);

            Matrix InvertedMatrix = Matrix.Clone();
            InvertedMatrix.Invert();
            InvertedMatrix.TransformPoints(rectPts);

            double x   = Math.Min(rectPts[0].X, rectPts[1].X);
            double y   = Math.Min(rectPts[0].Y, rectPts[1].Y);
            double pW  = Math.Abs(rectPts[0].X - rectPts[1].X);
            double pH  = Math.Abs(rectPts[0].Y - rectPts[1].Y);

            return new Rectangle2D(x, y, pW, pH);
        }

        /// <summary>
        /// Maps the point (x, 0). The result equals the X of a full transform only when Angle is 0,
        /// because with rotation the device X also depends on model Y.
        /// </summary>
        public double TransformX(double x)
        {
            Point2D transformedPoint = Transform (new Point2D(x, 0.0));
            return transformedPoint.X;
        }

        /// <summary>
        /// Maps the point (0, y). Inversion is handled, but as with TransformX the value is exact
        /// only without rotation.
        /// </summary>
        public double TransformY(double y)
        {
            Point2D transformedPoint = Transform (new Point2D(0.0, y));
            return transformedPoint.Y;
        }

        /// <summary>
        /// Converts a model length to pixels using Scale alone; sign, inversion and rotation are
        /// not applied. Example: 3 model units at Scale 2 gives 6 pixels.
        /// </summary>
        public double Transform(double l)
        {
            return l * Scale;
        }

        /// <summary>
        /// Draws a transformed line from raw coordinates; the grid code uses it for every grid
        /// line.
        /// </summary>
        protected void quickDrawLine(Pen pen, double x1, double y1,
            double x2, double y2)
        {
            DrawLine(pen, new Point2D(x1, y1), new Point2D(x2, y2));
        }

        /// <summary>
        /// Line outlining.
        /// </summary>
        /// <param name="pen">Brush</param>
        /// <param name="line">Line in the current virtual coordinate system.</param>
        public virtual void DrawLine(Pen pen, Line2D line)
        {
            // Delegates to the point overload, so the line is transformed and goes through the
            // axis-aligned quality switch.
            DrawLine(pen, line.GetP1 (), line.GetP2 ());
        }

        /// <summary>
        /// Line outlining. The line is transformed by the current matrix.
        /// </summary>
        /// <param name="pen">Brush</param>
        /// <param name="p1">Begin point of the line in current virtual coordinate system.</param>
        /// <param name="p2">End point of the line in current virtual coordinate system.</param>
        public virtual void DrawLine(Pen pen, Point2D p1, Point2D p2)
        {
            // Always transforms; use DrawLineWithoutTransform for coordinates that are already in
            // pixels.
            DrawLine(pen, p1, p2, true);
        }

        /// <summary>
        /// Draws straight onto the device without the view matrix, so line, step and offset are in
        /// pixels. Each dash is step long and each gap step/2.
        /// </summary>
        public void DrawDashedLine(Pen pen, Line2D line, double step, double offset)
        {
            // With a unit vector, dashes are exactly step long. Example: step 10, offset 0, length
            // 25 gives dashes over 0–10 and 15–25.
            Vector2D vector = line.GetVector(true);
            double step2 = step / 2.0;

            // A positive offset starts the first dash before P1, but the counter i still runs from
            // 0 to Length. The pattern is shifted back without adding dashes.
            Point2D p = line.GetP1() - vector*offset;

            // The loop needs a positive step for i to advance. The last dash can run past P2 by up
            // to one step.
            for (double i = 0; i <= line.Length; )
            {
                // Stops after 1,000,000 units of travel, whatever the line length.
                if (i > 1.0E+6)
                    break;

                Point2D pt2 = p + vector * step;
                DrawLineWithoutTransform(pen, new Line2D(p, pt2));
                p += vector * (step + step2);
                i += step + step2;
            }
        }

        /// <summary>
        /// The line's coordinates are used as device pixels; no NaN-to-skip conversion or matrix is
        /// applied apart from the NaN check in DrawLine.
        /// </summary>
        public void DrawLineWithoutTransform(Pen pen, Line2D line)
        {
            DrawLine(pen, line.GetP1(), line.GetP2(), false);
        }

        /// <summary>
        /// If any point is NaN the whole polyline is skipped. Device coordinates are truncated to
        /// integers, so sub-pixel positions are lost.
        /// </summary>
        public void DrawLines(Pen pen, List<Point2D> points)
        {
            var transformedPoints = this.getPoints(points);

            if (transformedPoints == null)
                return;

            Graphics.DrawLines(pen, transformedPoints.Select(x => new Point((int)x.X, (int)x.Y)).ToArray());
        }

        /// <summary>
        /// Line outlining.
        /// </summary>
        /// <param name="pen">Brush</param>
        /// <param name="p1">Begin point of the line in current virtual coordinate system.</param>
        /// <param name="p2">End point of the line in current virtual coordinate system.</param>
        /// <param name="transform">If set to true, than line will be transformed</param>
        public void DrawLine(Pen pen, Point2D p1, Point2D p2, bool transform)
        {
            // A NaN endpoint draws nothing, with or without transform.
            if (p1.IsNaN() || p2.IsNaN())
                return;

            // getPoints returns null when a point is NaN, and null ends the call below.
            var points = transform ? getPoints(new List<Point2D> { p1, p2 }) :
                new [] { new PointF((float)p1.X, (float)p1.Y), new PointF((float)p2.X, (float)p2.Y)};

            if (points == null)
                return;

            // The current quality and its source are saved so the temporary change below can be
            // undone.
            GraphicQuality _oldQuality = Quality;
            bool _oldOverride = UseSystemQualitySetting;

            // In HighQuality mode, a line that is exactly horizontal or vertical in model
            // coordinates is drawn with Default quality, which does not antialias. This keeps it
            // one crisp pixel wide. The test uses model coordinates, so with a non-zero Angle such
            // a line may appear diagonal on screen.
            if (_oldQuality == GraphicQuality.HighQuality)
            {
                if (p1.X == p2.X || p1.Y == p2.Y)
                {
                    repairGraphicsQuality(GraphicQuality.Default, false);
                }
            }

            // Points are floats here, so sub-pixel endpoints are kept, unlike DrawLines.
            Graphics.DrawLine(pen, points[0], points[1]);

            // The saved values are restored only if quality changed. When the level came from
            // ColorSchema, this restore also writes that level into the local quality field.
            if (Quality != _oldQuality)
                repairGraphicsQuality(_oldQuality, _oldOverride);
        }

        /// <summary>
        /// Transforms each point in turn. A single NaN point discards the whole list and returns
        /// null, and callers treat null as nothing to draw.
        /// </summary>
        private PointF[] getPoints(List<Point2D> p)
        {
            var result = new List<PointF>();

            foreach (Point2D tp in p)
            {
                if (tp.IsNaN())
                    return null;

                var resPt = Transform(tp);
                result.Add(new PointF((float)resPt.X, (float)resPt.Y));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Uses the four-argument point overload, so innerStep is in pixels.
        /// </summary>
        public void DrawDashLine(Pen pen, Line2D line, double innerStep)
        {
            DrawDashLine(pen, line.GetP1 (), line.GetP2 (), innerStep);
        }

        /// <summary>
        /// Draws dash line using specified device pen
        /// </summary>
        public void DrawDashLine(Pen pen, Point2D p1, Point2D p2, double innerStep, bool correctLine = false)
        {
            // Unit direction from p1 toward p2; each dash and gap is measured along it.
            Vector2D v = new Vector2D(p1, p2);
            v.Normalize();

            // innerStep is in pixels and is converted to model units. Example: innerStep 10 at
            // Scale 2 gives a dash of 5 and a gap of 2.5, a 7.5-unit period.
            double step = innerStep / Scale;
            double half_step = step / 2.0;

            Point2D p = p1;

            // Total model length, used only to end the loop; the dash lengths come from the
            // remaining distance to p2.
            double ld = p1.Distance(p2);

            // limit preventing from endlessly drawing in cases of small scaling
            for (double i = 0; i <= ld; )
            {
                if (i > 1.0E+6)
                    break;

                // Remaining distance from the current dash start to p2.
                double l = p.Distance(p2);
                double s = step + half_step;
                // Takes the smaller of one period and what remains. Example: 12-unit line with
                // step 5: the first dash covers 0–5; at 7.5 only 4.5 remains, so the second dash
                // is 4.5 − 2.5 = 2 units (7.5–9.5) and the loop ends at 15.
                double k = s > l ? l : s;

                k -= half_step;
                // No dash is shorter than one model unit, so near p2 a dash can pass the end point
                // when the remaining length is small.
                if (k < 1.0)
                    k = 1.0;

                Point2D p_ = p + v * k;

                // Clamping only limits coordinates larger than p2's, so it trims overshoot only on
                // lines that run toward increasing X and Y. DrawSelectedArea passes its edges in
                // that direction.
                if (correctLine)
                {
                    if (p_.X > p2.X)
                        p_.X = p2.X;

                    if (p_.Y > p2.Y)
                        p_.Y = p2.Y;
                }

                DrawLine(pen, p, p_);
                p += v * s;
                i += step + half_step;
            }
        }

        /// <summary>
        /// Default dash of 10 pixels with 5-pixel gaps.
        /// </summary>
        public void DrawDashLine(Pen pen, Point2D p1, Point2D p2, bool correctLine = false)
        {
            DrawDashLine(pen, p1, p2, 10.0, correctLine);
        }

        /// <summary>
        /// Passes no step, so the 10-pixel default applies.
        /// </summary>
        public void DrawDashLine(Pen pen, Line2D line)
        {
            DrawDashLine(pen, line.GetP1 (), line.GetP2 ());
        }

        /// <summary>
        /// Approximates the circular arc around cp from p1 toward p2 in device space. It repeatedly
        /// bisects the angle at cp (see PointOnArc) and passes nine points to DrawCurve, which
        /// draws a cardinal spline through them.
        /// </summary>
        protected void drawBezierSegment(Pen pen, Point2D cp, Point2D p1, Point2D p2)
        {
            cp = Transform (cp);
            p1 = Transform (p1);
            p2 = Transform (p2);

            // Order along the arc: p1, p10 (1/8), p11 (1/4), p13 (3/8), p12 (1/2), p24 (5/8), p22
            // (3/4), p23 (7/8), p2. Each fraction is of the angle between p1 and p2.
            PointF[] points = new PointF[9];
            points[0] = new PointF((float) p1.X, (float) p1.Y);
            // The radius comes from the distance between p1 and cp, so p2 should lie at the same
            // distance. Because the bisector is the sum of the two directions, this follows the
            // shorter arc.
            Point2D p12 = PointOnArc(cp, p1, p2);
            Point2D p11 = PointOnArc(cp, p1, p12);
            Point2D p22 = PointOnArc(cp, p12, p2);
            Point2D p23 = PointOnArc(cp, p22, p2);
            Point2D p24 = PointOnArc(cp, p12, p22);
            Point2D p13 = PointOnArc(cp, p11, p12);
            Point2D p10 = PointOnArc(cp, p1, p11);
            points[1] = new PointF((float) p10.X, (float) p10.Y);
            points[2] = new PointF((float) p11.X, (float) p11.Y);
            points[3] = new PointF((float) p13.X, (float) p13.Y);
            points[4] = new PointF((float) p12.X, (float) p12.Y);
            points[5] = new PointF((float) p24.X, (float) p24.Y);
            points[6] = new PointF((float) p22.X, (float) p22.Y);
            points[7] = new PointF((float) p23.X, (float) p23.Y);
            points[8] = new PointF((float) p2.X, (float) p2.Y);

            Graphics.DrawCurve(pen, points);
        }

        /// <summary>
        /// Fill an ellipse with a specified brush.
        /// </summary>
        /// <param name="brush">The brush used to draw the fill.</param>
        /// <param name="x">X-coordinate of the Ellipse</param>
        /// <param name="y">Y-coordinate of the Ellipse</param>
        /// <param name="w">Width of the Ellipse.</param>
        /// <param name="h">Height of the Ellipse.</param>
        public void FillEllipse(Brush brush, double x, double y, double w, double h)
        {
            // Both corners are transformed so the ellipse follows Offset, Scale and Inverted; with
            // rotation the bounds are only those two corners' box.
            Point2D p1 = Transform (x, y);
            Point2D p2 = Transform (x + w, y + h);

            // Min and Abs keep width and height positive when inversion swaps the Y order of the
            // corners.
            Graphics.FillEllipse(brush, (float) Math.Min(p1.X, p2.X), (float) Math.Min(p1.Y, p2.Y),
                (float) Math.Abs(p1.X - p2.X), (float) Math.Abs(p1.Y - p2.Y));
        }

        /// <summary>
        /// Fill an ellipse with a specified brush.
        /// </summary>
        /// <param name="brush">The brush used to draw the fill.</param>
        /// <param name="rect"> Complete bound where the ellipse are placed.</param>
        public void FillEllipse(Brush brush, Rectangle2D rect)
        {
            FillEllipse(brush, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Draws a filled circle with diameter size (in model units) centered on p. X and Y are
        /// mapped separately, so centering is exact only without rotation.
        /// </summary>
        protected void fillPoint(Brush brush, Point2D p, double size)
        {
            // Diameter in pixels; for example size 4 at Scale 2.5 gives a 10-pixel dot.
            float _size = (float) Transform (size);
            Graphics.FillEllipse(brush, (float) TransformX(p.X) - _size / 2.0f,
                (float) TransformY(p.Y) - _size / 2.0f, _size, _size);
        }

        /// <summary>
        /// Only the area.X/area.Y corner is mapped, and width and height are scaled lengths. The
        /// device rectangle therefore extends right and down from that point, and rotation is not
        /// applied.
        /// </summary>
        protected void drawArc(Pen pen, Rectangle2D area, double startAngle, double arcAngle)
        {
            // Angles are passed to GDI+ unchanged, in degrees measured clockwise on the device.
            RectangleF bounds = new RectangleF((float)TransformX(area.X), (float)TransformY(area.Y),
                (float)Transform(area.Width), (float)Transform(area.Height));
            Graphics.DrawArc(pen, bounds, (float)startAngle, (float)arcAngle);
        }

        /// <summary>
        /// Outline an ellipse with a specified rectangle.
        /// </summary>
        /// <param name="rect">Complete bound where the ellipse are placed.</param>
        /// <param name="pen">Paint used to draw outline.</param>
        public void DrawEllipse(Rectangle2D rect, Pen pen)
        {
            DrawEllipse(rect, pen, null);
        }

        /// <summary>
        /// Draw an ellipse with a specified bound and filled with a given
        /// paint.
        /// </summary>
        /// <param name="rect">Complete bound where the ellipse are placed.</param>
        /// <param name="pen">Paint used to draw outline.</param>
        /// <param name="brush">Paint used to fill.</param>
        public void DrawEllipse(Rectangle2D rect, Pen pen, Brush brush)
        {
            // The smoothing mode is saved so that turning antialiasing on for this ellipse does
            // not leak to later drawing.
            SmoothingMode prevMode = Graphics.SmoothingMode;

            // Antialiasing is switched on only when smoothing is off (None or Default);
            // HighQuality or an explicit AntiAlias mode is kept.
            if (prevMode == SmoothingMode.None || prevMode == SmoothingMode.Default)
                Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Using MinX/MinY and MaxX/MaxY corners, then Min/Abs, keeps the box correct under
            // inversion.
            Point2D tp1 = Transform(rect.MinX, rect.MinY);
            Point2D tp2 = Transform(rect.MaxX, rect.MaxY);

            var area = new RectangleF((float)Math.Min(tp1.X, tp2.X), (float)Math.Min(tp1.Y, tp2.Y),
                (float)Math.Abs(tp1.X - tp2.X), (float)Math.Abs(tp1.Y - tp2.Y));

            // The fill is drawn even for a zero-size box; only the outline is skipped below.
            if (brush != null)
                Graphics.FillEllipse(brush, area);

            // A box of 0.001 pixels or less in either direction gets no outline.
            if (pen != null && area.Width > 0.001 && area.Height > 0.001)
                Graphics.DrawEllipse(pen, area);

            // Restores the previous mode on every path; nothing in between returns early.
            Graphics.SmoothingMode = prevMode;
        }

        /// <summary>
        /// Draw a string.
        /// </summary>
        ///<param name="brush">Text brush.</param>
        ///<param name="font">Text font.</param>
        ///<param name="str">Text string.</param>
        ///<param name="p">Coordinates of the text.</param>
        public void DrawString(String str, Font font, Brush brush, Point2D p)
        {
            // The model point is mapped and rounded to the nearest pixel, and the text is centered
            // on it both ways.
            p = Transform (p);
            // Rounding to whole pixels keeps the text from blurring across pixel boundaries.
            Point pt = new Point((int) Math.Round(p.X), (int) Math.Round(p.Y));
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            Graphics.DrawString(str, font, brush, pt, sf);
        }

        /// <summary>
        /// Draws into the device box of rect; with a rotated view that box comes from two corners
        /// only, as in Transform(Rectangle2D).
        /// </summary>
        public void DrawString(string str, Font font, Brush brush, Rectangle2D rect, StringFormat format)
        {
            // Saving and restoring the state keeps any changes to the Graphics made during drawing
            // from reaching later calls.
            PushGraphicsState();
            Graphics.DrawString(str, font, brush, Transform(rect), format);
            PopGraphicsState();
        }

        /// <summary>
        /// Draw a string.
        /// </summary>
        ///<param name="brush">Text brush.</param>
        ///<param name="font">Text font.</param>
        ///<param name="str">Text string.</param>
        ///<param name="p">Coordinate of the text. </param>
        ///<param name="sf">Format of string.</param>
        public void DrawString(String str, Font font, Brush brush, Point2D p, StringFormat sf)
        {
            // Uses the single-slot state save; the rotated overload below calls this while its own
            // rotation is active, and this pop restores that rotated state.
            PushGraphicsState();

            p = Transform (p);
            Point pt = new Point((int) Math.Round(p.X), (int) Math.Round(p.Y));

            Graphics.DrawString(str, font, brush, pt, sf);            

            PopGraphicsState();
        }

        /// <summary>
        /// Draw a string. (Scale and rotation factors are not included)
        /// </summary>
        ///<param name="brush">Text brush.</param>
        ///<param name="font">Text font.</param>
        ///<param name="str">Text string.</param>
        ///<param name="rect">Area of drawing.</param>
        ///<param name="format">Format of the text string.</param>
        ///<param name="angle">Angle (in degrees) to draw (clockwise) non-rotated text.</param>
        public virtual void DrawString(String str, Font font, Brush brush, Rectangle2D rect, StringFormat format,
            double angle)
        {
            // Saves the whole state so clip and settings are restored after Graphics.Transform is
            // changed below.
            PushGraphicsState();

            // The Graphics.Transform getter returns a copy, so this keeps the transform in force
            // before the rotation and restores it afterwards.
            using (Matrix initialMatrix = Graphics.Transform)
            {
                //Set correct coordinates for angle tranformations from center of dimension
                //value area on the measurement coordinate system
                Point2D p0 = Transform(new Point2D(rect.X, rect.Y));
                // The pivot is the rounded device position of the rect's X/Y corner, not its
                // center.
                Point pt = new Point((int)Math.Round(p0.X), (int)Math.Round(p0.Y));
                using (Matrix transform = new Matrix())
                {
                    // Append applies the rotation after the current Graphics transform, so the
                    // text turns about the pivot in device pixels. Positive angles turn clockwise
                    // on screen.
                    transform.RotateAt((float)angle, pt, MatrixOrder.Append);
                    // Another copy of the current transform; it is multiplied and written back
                    // because changing the copy alone would have no effect.
                    using (Matrix newMatrix = Graphics.Transform)
                    {
                        newMatrix.Multiply(transform);
                        // Assigning copies the values, so disposing newMatrix at the end of the
                        // using block is fine.
                        Graphics.Transform = newMatrix;
                    }
                }

                //transform 2d rectangle to drawning rectangle

                RectangleF transRect = (RectangleF)new Area(rect).CreateTransformedArea(new AffineTransform(Matrix)).GetBounds();
                // The target box is the bounds of all four mapped corners, computed through
                // Area/AffineTransform. Unlike Transform(Rectangle2D), it encloses the rect under
                // any view rotation.
                Graphics.DrawString(str, font, brush, transRect, format);
                // The transform is put back before the state is popped, so the Graphics is left as
                // it was even apart from the pop.
                Graphics.Transform = initialMatrix;
            }

            // Restores clip and other settings saved at the start.
            PopGraphicsState();
        }

        /// <summary>
        /// Draw a string.
        /// </summary>
        ///<param name="brush">Text brush.</param>
        ///<param name="font">Text font.</param>
        ///<param name="str">Text string.</param>
        ///<param name="p">Coordinates of the text.</param>
        ///<param name="angle">Angle (in degrees) to draw (clockwise) non-rotated text.</param>
        public virtual void DrawString(String str, Font font, Brush brush, Point2D p, double angle,
            StringFormat format = null)
        {
            // Keeps a copy of the transform in force before the call; there is no state push here,
            // so the restore at the end is what undoes the rotation.
            using (var initialMatrix = Graphics.Transform)
            {
                // Device position of p, rounded, is the pivot of the rotation.
                var p2 = Transform(p);
                var pt = new Point((int) Math.Round(p2.X), (int) Math.Round(p2.Y));
                using (var transform = new Matrix())
                {
                    // Appended after the existing transform, so the rotation is about the device
                    // pivot; the positive direction is clockwise on screen.
                    transform.RotateAt((float) angle, pt, MatrixOrder.Append);
                    using (var newMatrix = Graphics.Transform)
                    {
                        newMatrix.Multiply(transform);
                        Graphics.Transform = newMatrix;
                    }
                }

                // With no format given, the text is centered horizontally and vertically on p.
                if (format == null)
                    format = new StringFormat
                    {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center
                    };

                // The call maps p through the view matrix again and draws at that pixel. The
                // Graphics rotation set above then turns the text about the same point.
                DrawString(str, font, brush, p, format);

                // Undoes the rotation.
                Graphics.Transform = initialMatrix;
            }
        }

        /// <summary>
        /// Writes an imperial length in the form feet'-inches, with an optional stacked fraction
        /// and an inch mark. Example: 5 feet 3 1/2 inches draws "5'-3", then a small "1" over a bar
        /// over "2", then the inch mark.
        /// </summary>
        public void DrawInchValue(Unit.Foot foot, Font font,
            Brush brush, Point2D p, double angle)
        {
            // Stays empty when both feet and whole inches are zero, so only the fraction parts may
            // appear.
            string text = "";
            // Zero feet is left out entirely, so 0 feet 7 inches is written as just "7".
            if (foot.IntegerValue != 0)
                text = foot.IntegerValue + "'";
            // The hyphen is added only after a feet part.
            if (foot.InchValue.IntegerValue != 0)
                text += (text.Length > 0 ? "-" : "") + foot.InchValue.IntegerValue.ToString();
            // The main text is centered on p and rotated by angle.
            DrawString(text, font, brush, p, angle);
            // MeasureString gives the size in pixels; the lines below divide by Scale to turn it
            // into model distances.
            SizeF size = Graphics.MeasureString(text, font);

            // Text direction in model space: the X axis rotated by angle converted to radians,
            // with its perpendicular used to place numerator and denominator.
            Vector2D textRotatedVector = Vector2D.OrtX.Rotate(angle * Math.PI / 180);
            Vector2D textRotatedOrtVector = textRotatedVector.Rotate(Math.PI / 2);

            // Offset along the text from p toward the fraction, with the fixed factor 1.75 on the
            // pixel width.
            Vector2D vOffset = textRotatedVector * size.Width / (Scale * 1.75);
            // Half the vertical spacing between numerator and denominator, using the fixed factor
            // 1.8 on the text height.
            Vector2D vert = textRotatedOrtVector * size.Height / (Scale * 1.8) / 2.0;
            // Without inversion, model Y grows downward on the device, so the sign is flipped to
            // keep the numerator above the denominator.
            if (!Inverted)
                vert *= -1;
            Point2D p0 = p + vOffset;
            Point2D tnum = p0 + vert;
            Point2D tden = p0 - vert;

            // Half-size bold font for the fraction digits.
            Font fr = new Font(font.FontFamily, font.Size / 2.0f, FontStyle.Bold);
            // The fraction bar starts at 0.8 of the horizontal offset, nudged by 1/20 of the
            // vertical spacing.
            Point2D fraction1 = p + (vOffset - vOffset / 5.0 + vert / 20.0);
            // The bar is 0.4 times the horizontal offset long.
            Point2D fraction2 = fraction1 + vOffset / 2.5;
            // A zero numerator means no fraction part, so the inch mark goes straight after the
            // whole inches.
            if (foot.InchValue.Fraction.Numerator != 0)
            {
                // Bar thickness is 8.5 × Scale truncated, clamped to 1–3 pixels. Example: Scale
                // 0.2 gives 1.7, truncated to 1; Scale 1 gives 8, clamped to 3.
                int penWidth = (int)(5 * (Scale * 1.7));
                if (penWidth == 0)
                    penWidth = 1;
                if (penWidth > 3)
                    penWidth = 3;
                Pen f = new Pen(brush, penWidth);
                DrawLine(f, fraction1, fraction2);
                DrawString(foot.InchValue.Fraction.Numerator.ToString(), fr, brush, tnum, angle);
                DrawString(foot.InchValue.Fraction.Denominator.ToString(), fr, brush, tden, angle);
                Vector2D fractionVector = fraction2 - fraction1;
                Point2D fractionTexOffset = fraction2 + fractionVector / 1.4;
                DrawString("\"", font, brush, fractionTexOffset, angle);
            }
            else
            {
                // With neither a fraction nor whole inches, no inch mark is drawn.
                if (foot.InchValue.IntegerValue != 0)
                {
                    Vector2D fractionVector = fraction2 - fraction1;
                    Point2D fractionTexOffset = fraction1 + fractionVector / 2.5;
                    DrawString("\"", font, brush, fractionTexOffset, angle);
                }
            }
        }
        #region Draw snapping cursor

        /// <summary>
        /// Draws crosshair consists of two lines crossing in specified point
        /// </summary>
        /// <param name="p">Point where lines are crossing</param>
        /// <param name="color">Line color</param>
        public void DrawCrosshair(Point2D p, Color color)
        {
            // Both lines span the full Area in model coordinates, so the crosshair reaches the
            // edges of the visible region.
            using (Pen pen = new Pen(color))
            {
                //vertical line
                DrawLine(pen, new Point2D(p.X, Area.MinY), new Point2D(p.X, Area.MaxY));

                //horizontal line
                DrawLine(pen, new Point2D(Area.MinX, p.Y), new Point2D(Area.MaxX, p.Y));
            }
        }

        /// <summary>
        /// Created on first snapped cursor and then reused for the lifetime of this instance.
        /// </summary>
        private readonly Lazy<SolidBrush> _snapBrush = new Lazy<SolidBrush>(() => 
            new SolidBrush(Color.FromArgb(40, Color.Green)));

        /// <summary>
        /// Draws special cursor to indicate snapping
        /// </summary>
        public void DrawSnappingCursor(Point2D p, bool snapped)
        {
            // A NaN point draws nothing; this also ensures getPoints below returns an array and
            // not null.
            if (p.IsNaN())
                return;

            // A snapped cursor is green with a translucent fill; an unsnapped one is only an
            // outline in the schema font color.
            Color color = snapped ? Color.Green : ColorSchema.FontColor;
            Brush brush = snapped ? _snapBrush.Value : null;

            // Half-side in pixels: 4 divided by InnerScale, DPI-compensated and rounded. Example:
            // InnerScale 1 with no DPI change gives 4, so the square is 8 × 8 pixels.
            int indent = (int)Math.Round(DpiCompensateHelper.CompensateDpi(4 / InnerScale));

            // Device position of the cursor, kept as float until the corner is rounded.
            PointF tp = getPoints(new List<Point2D> { p })[0];

            // Top-left corner of a square centered on the cursor.
            var p2 = new Point((int)Math.Round(tp.X - indent), (int)Math.Round(tp.Y - indent));

            // The fill covers the same square that the outline draws.
            if (brush != null)
                Graphics.FillRectangle(brush, p2.X, p2.Y, 2 * indent, 2 * indent);

            // The four corners go clockwise from the top-left, and DrawPolygon closes the outline.
            using (var pen = new Pen(color))
                Graphics.DrawPolygon(pen, new[] { p2,  new Point(p2.X, p2.Y + indent*2),  new Point(p2.X + indent * 2,
                    p2.Y + indent * 2),  new Point(p2.X + indent * 2,  p2.Y)});
        }

        #endregion Draw snapping cursor

        /// <summary>
        /// Draw icon.
        /// </summary>
        /// <param name="p">Position of an icon base.</param>
        public void DrawIcon(Icon icon, Point2D p)
        {
            // The icon is centered on the device position of p, so its size does not change with
            // Scale.
            p = Transform(p);

            // The icon's pixel size, compensated for DPI, used both to center it and to size the
            // scaled bitmap.
            float width = DpiCompensateHelper.CompensateDpi(icon.Width);
            float height = DpiCompensateHelper.CompensateDpi(icon.Height);
            int x = (int) Math.Round(p.X - width / 2f);
            int y = (int) Math.Round(p.Y - height / 2f);

            // At exactly 96 dpi the icon is drawn natively; at any other DPI it is converted to a
            // bitmap and stretched to the compensated size.
            if (Dpi == 96f)
                Graphics.DrawIcon(icon, x, y);
            else
                Graphics.DrawImage(icon.ToBitmap(), x, y, width, height);
        }

        /// <summary>
        /// Instance shortcut that draws on this object's own Graphics.
        /// </summary>
        protected void drawMetafile(Metafile image, Rectangle2D originalBounds1, AffineTransform objectMatrix, ImageAttributes imageAttributes = null)
        {
            DrawMetafile(this, Graphics, image, originalBounds1, objectMatrix, imageAttributes);
        }

        /// <summary>
        /// Static so a caller can draw a metafile with one view's geometry onto any Graphics.
        /// getFinalPosition changes that Graphics' transform, and the finally block always restores
        /// it.
        /// </summary>
        public static void DrawMetafile(Graphic2D g, System.Drawing.Graphics graphics, Metafile image, Rectangle2D originalBounds1, 
                    AffineTransform objectMatrix, ImageAttributes imageAttributes = null)
        {
            // Returns null only for a null image, before any transform change, so returning early
            // here needs no restore.
            var result = getFinalPosition(g, graphics, image, originalBounds1, objectMatrix);

            if (result == null)
                return;

            // r is the pixel box in the rotated frame; the second item is the transform to
            // restore.
            RectangleF r = result.Item1;
            Matrix oldTransformMatrix = result.Item2;

            //access to image can be in another thread in drawed frame, so this catch blocked
            //for crash avoidance
            try
            {

                System.Drawing.GraphicsUnit gu = System.Drawing.GraphicsUnit.Pixel;
                // The metafile's own bounds in pixels serve as the source rectangle.
                System.Drawing.RectangleF ira = image.GetBounds(ref gu);

                // Transformation points
                PointF[] destPara = { new PointF(r.Left, r.Top), new PointF(r.Right, r.Top), new PointF(r.Left, r.Bottom) };

                //draw image
                graphics.DrawImage(image, destPara, ira, gu, imageAttributes);
            }
            catch (Exception ex)
            {
                // Drawing errors are reported to ErrorManager and not rethrown, so callers
                // continue with later objects.
                ErrorManager.Report("Graphic2D::DrawImage", "", ex, "", true);
            }
            finally
            {
                // The saved matrix is a copy from the Graphics.Transform getter, so it is disposed
                // after being assigned back.
                graphics.Transform = oldTransformMatrix;
                oldTransformMatrix.Dispose();   
            }
           
        }

        /// <summary>
        /// Draws into the rotated box from getFinalPosition and restores the transform afterwards;
        /// errors are reported, not thrown.
        /// </summary>
        public void DrawImage(System.Drawing.Graphics g, Image image, Rectangle2D originalBounds1, 
                    AffineTransform objectMatrix)
        {
            // Uses this instance's view matrix but draws on the Graphics passed in as g.
            var result = getFinalPosition(g, image, originalBounds1, objectMatrix);

            if (result == null)
                return;

            RectangleF r = result.Item1;
            Matrix oldTransformMatrix = result.Item2;


            //access to image can be in another thread in drawed frame, so this catch blocked
            //for crash avoidance
            try
            {
                //draw image
                g.DrawImage(image, r);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("Graphic2D::DrawImage", "", ex, "", true);
            }
            finally
            {
                // Runs even after a failed draw, so the rotation set by getFinalPosition never
                // stays on g.
                g.Transform = oldTransformMatrix;
                oldTransformMatrix.Dispose();
            }

        }

        /// <summary>
        /// The image's pixel width and height are used directly as a model-space size at (x, y),
        /// with no extra transform.
        /// </summary>
        public void DrawImage(Image image, double x, double y)
        {
            // Model-space bounds equal to the image's pixel size, so the drawn size follows Scale.
            Rectangle2D rect = new Rectangle2D(x, y, image.Width, image.Height);
            DrawImage(image, rect, AffineTransform.Empty);
        }

        /// <summary>
        /// Draw an image by using System.Drawning.Graphics class.
        /// </summary>
        /// <param name="image">Drawing image.</param>
        /// <param name="originalBounds1">Bounds of the image.</param>
        /// <param name="objectMatrix">Transformation of the image.</param>
        public void DrawImage(Image image, Rectangle2D originalBounds1, AffineTransform objectMatrix)
        {
            // Draws on this instance's Graphics with no transparency.
            DrawImage(Graphics, image, originalBounds1, objectMatrix);
        }

        /// <summary>
        /// Transparency 0 means opaque and 1 means invisible. Values within 0.01 of zero take the
        /// plain path with no color matrix.
        /// </summary>
        public void DrawImage(Image image, Rectangle2D originalBounds1, AffineTransform objectMatrix, float transparency)
        {
            // Values under 0.01 in magnitude are treated as opaque, which avoids building
            // ImageAttributes for the common case.
            if (Math.Abs(transparency) < 0.01)
            {
                DrawImage(Graphics, image, originalBounds1, objectMatrix);
                return;
            }

            // Past the early return the test is always false, so attributes are always built here.
            var ia = Math.Abs(transparency) < 0.01 ? null : getImageAttr(transparency);
            drawImage(Graphics, image, originalBounds1, objectMatrix, ia);
        }

        /// <summary>
        /// Binds the view-matrix source to this instance.
        /// </summary>
        private Tuple<RectangleF, Matrix> getFinalPosition(System.Drawing.Graphics graphics, Image image, Rectangle2D originalBounds, AffineTransform objectMatrix)
        {
            return getFinalPosition(this, graphics, image, originalBounds, objectMatrix);
        }

        /// <summary>
        /// Applies the image rotation to the graphics transformation and returns the target rectangle
        /// together with the previous transformation matrix.
        /// </summary>
        /// <param name="image">Drawing image</param>
        private static Tuple<RectangleF, Matrix> getFinalPosition(Graphic2D g, System.Drawing.Graphics graphics, Image image, Rectangle2D originalBounds, AffineTransform objectMatrix)
        {
            // Returns null before touching the Graphics, so callers can skip drawing without
            // restoring anything.
            if (image == null)
                return null;

            // Draw image with stretching.
            Rectangle2D bounds1 = originalBounds.Clone();
            // Only the translation of objectMatrix is applied to the bounds here, by mapping the
            // origin; its rotation is applied later through the Graphics transform.
            Point2D offset = objectMatrix.Transform(Point2D.Zero);
            // Moves the cloned bounds, so the caller's rectangle is not changed.
            bounds1.Translate(offset.X, offset.Y);

            // Sign of the view rotation, which depends on Inverted.
            int k = g.Inverted ? -1 : 1;

            // Transformation of the object.
            Point2D p1 = g.Transform(bounds1.Min);
            // The two mapped corners still carry the view rotation; the next line removes it.
            Point2D p2 = g.Transform(bounds1.Max);
            // Rotating the corners back by the view angle (radians here) gives an axis-aligned box
            // in a frame where the Graphics itself is rotated.
            AffineTransform at = AffineTransform.GetRotateInstance(-k * g.Angle * Math.PI / 180.0);
            p1 = at.Transform(p1);
            p2 = at.Transform(p2);

            // Device box spanned by the de-rotated corners.
            Rectangle2D bounds2 = new Rectangle2D(p1, p2);

            float x1 = (float)bounds2.X;
            float y1 = (float)bounds2.Y;
            float width = (float)bounds2.Width;
            float height = (float)bounds2.Height;

            // Copy of the transform in force before this call, returned to the caller, who must
            // restore it and dispose it.
            Matrix m = graphics.Transform;

            // A second, separate copy, which is changed and assigned to the Graphics.
            using (Matrix prevContextMatrix = graphics.Transform)
            {
                // The view rotation, in degrees, turns the de-rotated box back to its on-screen
                // orientation.
                Matrix imageMatrix = new Matrix();
                double objectAngle = objectMatrix.Angle;
                // Multiply prepends, so this rotation acts on points before the earlier transform.
                imageMatrix.Rotate(k * (float)g.Angle);
                prevContextMatrix.Multiply(imageMatrix);
                imageMatrix.Dispose();

                //then we need to rotate with image aroung 0 0 point
                imageMatrix = new Matrix();
                // The object's own rotation is treated as radians and converted to degrees. It
                // pivots on the box's top-left corner (x1, y1) and, being prepended last, acts
                // before the view rotation.
                imageMatrix.RotateAt((float)(objectAngle * 180 / Math.PI), new PointF(x1, y1), MatrixOrder.Append);
                prevContextMatrix.Multiply(imageMatrix);
                imageMatrix.Dispose();

                // Assignment copies the values; the using block then disposes the local copy.
                graphics.Transform = prevContextMatrix;
            }

            // The box is at least 2 × 2 pixels, so degenerate images still show up as a line or
            // dot.
            if (height < 2f)
            {
                // Minimal height is a line.
                height = 2f;
            }
            if (width < 2f)
            {
                width = 2f;
            }

            // Returns the box and the pre-call transform; the caller's finally block restores and
            // disposes it.
            return new Tuple<RectangleF, Matrix>(new RectangleF(x1, y1, width, height), m);
        }

        /// <summary>
        /// Same flow as DrawMetafile, but the source rectangle is the whole image in pixels and the
        /// optional attributes carry the transparency.
        /// </summary>
        private void drawImage(System.Drawing.Graphics graphics, Image image, Rectangle2D originalBounds1, 
                    AffineTransform objectMatrix, ImageAttributes attributes)
        {
            // Null for a null image, before any transform change.
            var result = getFinalPosition(graphics, image, originalBounds1, objectMatrix);

            if (result == null)
                return;

            Tuple<RectangleF, Matrix> ress = result;
            RectangleF r = ress.Item1;
            Matrix oldTransformMatrix = ress.Item2;

            //access to image can be in another thread in drawed frame, so this catch blocked
            //for crash avoidance
            try
            {

                // Transformation points
                PointF[] destPara = { new PointF(r.Left, r.Top), new PointF(r.Right, r.Top), new PointF(r.Left, r.Bottom) };

                //draw image
                graphics.DrawImage(image, destPara, new RectangleF(0, 0, image.Width, image.Height), System.Drawing.GraphicsUnit.Pixel, attributes);
            }
            catch (Exception ex)
            {
                // Failures are reported, not thrown; the finally block still restores the
                // transform.
                ErrorManager.Report("Graphic2D::DrawImage", "", ex, "", true);
            }
            finally
            {
                // Restores the transform from before getFinalPosition and disposes the saved copy.
                graphics.Transform = oldTransformMatrix;
                oldTransformMatrix.Dispose();
            }

        }

        /// <summary>
        /// Turns transparency into an alpha multiplier. Example: transparency 0.3 keeps 0.7 of each
        /// pixel's alpha.
        /// </summary>
        private static ImageAttributes getImageAttr(float transparency)
        {
            //transform to alpha
            transparency = 1f - transparency;

            //create colormatrix divider
            ColorMatrix _matrix = new ColorMatrix();
            // Matrix33 scales the alpha channel; a new ColorMatrix is the identity, so colors pass
            // through unchanged.
            _matrix.Matrix33 = transparency;

            //create imageAttribute
            ImageAttributes _attr = new ImageAttributes();
            // Applies to bitmap drawing only.
            _attr.SetColorMatrix(_matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            return _attr;
        }

        /// <summary>
        /// Draw a 2D shape by hatching.
        /// </summary>
        /// <param name="shape">Hatching shape.</param>
        /// <param name="angle">Angle of hatching.</param>
        /// <param name="step">Step of hatching.</param>
        /// <param name="foreColor">Color of stripes. (Color of background if backColor is set to fully transparent color)</param>
        /// <param name="backColor">Color of gaps between stripe filled areas. (Color of foreground if backColor is set to fully transparent color)</param>
        /// <param name="contourColor">Color for shape outlining.</param>
        /// <param name="contourThickness">Pen size for shape outlining.</param>
        /// <param name="stripeWidth">Pen size for stripe outlining.</param>
        public void DrawHatchedShape(Shape shape, double angle, double step, Color foreColor, Color backColor,
            Color contourColor, float contourThickness, float stripeWidth)
        {
            // Works entirely in device space: the shape is mapped through the view matrix, so step
            // and stripeWidth are in pixels.
            AffineTransform matrix = new AffineTransform(Matrix);
            // Device-space path of the shape, also used for the clip and the final outline.
            GraphicsPath shapeGP = Converter.Shape2GraphicsPath(shape, matrix);
            // Bounding box of the path, used to tell when a stripe no longer reaches the shape.
            RectangleF gpBounds = shapeGP.GetBounds();
            Rectangle2D gpRect = new Rectangle2D(gpBounds.X, gpBounds.Y,
                gpBounds.Width, gpBounds.Height);

            // Round joins on the stripe pen.
            Pen pen = new Pen(foreColor, stripeWidth);
            pen.LineJoin = LineJoin.Round;

            // The background is filled first, before the clip is set, so the stripes lie on top of
            // it.
            Graphics.FillPath(new SolidBrush(backColor), shapeGP);

            // The push/pop pair limits the clip to the stripes; the outline below is drawn
            // unclipped.
            PushGraphicsState();

            // Replace discards any earlier clip, so stripes can only land inside the shape.
            Graphics.SetClip(new Region(shapeGP), CombineMode.Replace);

            // Stripes spread outward from the center of the box in both directions.
            Point2D p = gpRect.Center;

            // The center stripe; its direction is the model X axis mapped through the view matrix
            // and then turned by angle.
            Line2D line = defineFirstLine(p, angle, matrix);
            // Empty on the first pass, so only the center stripe can be drawn then; from the
            // second pass on it holds the mirror stripe on the other side.
            Line2D line1 = Line2D.Empty;

            Point2D l = p;
            Point2D r = p;
            // Unit normal to the stripes; stepping along it keeps the spacing at exactly step
            // pixels.
            Vector2D ort = (line.GetP2() - line.GetP1()).Normal();
            ort.Normalize();

            bool leftVisible, rightVisible;

            // step must be positive for the stripes to move outward.
            do
            {
                // A stripe counts as visible when it crosses an edge of the bounding box.
                leftVisible = checkIntersection(line, gpRect);
                rightVisible = checkIntersection(line1, gpRect);

                if (leftVisible)
                    Graphics.DrawLine(pen, (float) line.X1, (float) line.Y1, (float) line.X2, (float) line.Y2);

                if (rightVisible)
                    Graphics.DrawLine(pen, (float) line1.X1, (float) line1.Y1, (float) line1.X2, (float) line1.Y2);

                // The two stripe anchors move step pixels apart in opposite directions on each
                // pass.
                l = l + ort*step;
                r = r - ort*step;

                // Both stripes are rebuilt at their new anchors, with the same direction as the
                // center stripe.
                line = defineFirstLine(l, angle, matrix);
                line1 = defineFirstLine(r, angle, matrix);
            } while (leftVisible | rightVisible);

            // Removes the clip so the outline is not cut off.
            PopGraphicsState();

            // The outline is drawn last, over the stripes' ends.
            Graphics.DrawPath(new Pen(contourColor, contourThickness), shapeGP);
        }

        /// <summary>
        /// Builds a 20000-pixel line through p in the stripe direction, long enough to cross the
        /// shape's box from any anchor.
        /// </summary>
        private static Line2D defineFirstLine(Point2D p, double angle, AffineTransform matrix)
        {
            // The hatch angle is in degrees and is converted to radians for the rotation.
            double radAngle = angle * Math.PI / 180;
            // Mapping the X axis through the view matrix keeps hatch angles relative to the
            // drawing when the view is rotated or inverted.
            Vector2D ortX = matrix.Transform(Vector2D.OrtX);
            Vector2D dir = ortX.Rotate(radAngle);
            dir.Normalize();

            // Each end is 10000 pixels from p.
            Point2D p2 = p + dir*10000;
            Point2D p1 = p - dir*10000;

            return new Line2D(p2, p1);
        }

        /// <summary>
        /// True when the line crosses any of the four edges of r. A segment lying entirely inside r
        /// without reaching an edge gives false.
        /// </summary>
        private static bool checkIntersection(Line2D line, Rectangle2D r)
        {
            double aX1 = line.X1;
            double aY1 = line.Y1;
            double aX2 = line.X2;
            double aY2 = line.Y2;

            // The edges are tested in the order top, left, bottom, right, using r's Y as the first
            // edge.
            if (Line2D.LinesIntersect(aX1, aY1, aX2, aY2, r.X, r.Y, r.X + r.Width, r.Y))
                return true;

            if (Line2D.LinesIntersect(aX1, aY1, aX2, aY2, r.X, r.Y, r.X, r.Y + r.Height))
                return true;

            if (Line2D.LinesIntersect(aX1, aY1, aX2, aY2, r.X, r.Y + r.Height, r.X + r.Width, r.Y + r.Height))
                return true;

            if (Line2D.LinesIntersect(aX1, aY1, aX2, aY2, r.X + r.Width, r.Y, r.X + r.Width, r.Y + r.Height))
                return true;

            return false;
        }


        /// <summary>
        /// Fill a polygon.
        /// </summary>
        protected void fillPolygon (Brush brush, PointF[] points, FillMode mode)
        {
            // The caller's array is changed in place into device coordinates, so it cannot be
            // reused afterwards as model points.
            Matrix.TransformPoints(points);
            Graphics.FillPolygon(brush, points, mode);
        }

        /// <summary>
        /// Draws a shape as separate polygons, one per subpath. DrawShape falls back to this when
        /// GDI+ fails on the whole path.
        /// </summary>
        public void DrawShapeByParts(Shape shape, Pen pen, Brush brush)
        {
            if (shape == null)
                return;

            // The view matrix goes into the iterator, so coordinates arrive already in pixels.
            AffineTransform matrix = new AffineTransform(Matrix);
            // Flatness 1.0 means curves are flattened to within about one pixel.
            PathIterator pi = shape.GetPathIterator(matrix, 1.0);
            double[] c = new double[2];

            // Tells the first MoveTo of a subpath apart from one that follows an unclosed subpath,
            // which must be drawn before starting over.
            bool firstMoveTo = true;
            List<PointF> result = new List<PointF>();

            while (!pi.IsDone())
            {
                switch (pi.CurrentSegment(c))
                {
                    case PathIteratorSeg.MoveTo:          //This point begin some path
                        // A MoveTo after points that were never closed draws those points as a
                        // polygon first. A last subpath with neither Close nor a later MoveTo is
                        // never drawn.
                        if (!firstMoveTo)
                        {
                            PointF[] pts = result.ToArray();

                            if (brush != null)
                                Graphics.FillPolygon(brush, pts);

                            if (pen != null)
                                Graphics.DrawPolygon(pen, pts);

                            result.Clear();
                        }

                        firstMoveTo = false;
                        result.Add(new PointF((float)c[0], (float)c[1]));
                        break;

                    case PathIteratorSeg.LineTo:          //This point connect two points
                        result.Add(new PointF((float)c[0], (float)c[1]));
                        break;

                    // Quadratic and cubic segments add no points here.
                    case PathIteratorSeg.QuadTo:          //It's not implemented
                        break;

                    case PathIteratorSeg.CubicTo:         //It's not implemented
                        break;

                    case PathIteratorSeg.Close:           //This point close outlining.
                        {
                            // Close draws the subpath collected so far as one polygon, filled
                            // and/or outlined.
                            PointF[] pts = result.ToArray();

                            if (brush != null)
                                Graphics.FillPolygon(brush, pts);

                            if (pen != null)
                                Graphics.DrawPolygon(pen, pts);

                            result.Clear();
                            // Resets the flag so a following MoveTo does not draw the just-emptied
                            // list again.
                            firstMoveTo = true;
                            break;
                        }

                    // Any other segment type aborts the whole shape with an exception.
                    default:
                        throw new NotImplementedException("Unknown type of the shape segment.");
                }

                pi.Next();
            }
        }

        /// <summary>
        /// Draw a 2D shape.
        /// </summary>
        public void DrawShape(Shape shape, AffineTransform transform, Pen pen = null, Brush brush = null)
        {
            // A new AffineTransform is built from the view matrix, so Concatenate does not change
            // the cached Matrix.
            AffineTransform matrix = new AffineTransform(Matrix);
            matrix.Concatenate(transform);

            // The path is flattened at 1.0 pixel in device space and disposed after drawing.
            using (GraphicsPath gp = Converter.Shape2GraphicsPath(shape, matrix, 1.0))
            {
                if (brush != null)
                    Graphics.FillPath(brush, gp);

                if (pen != null)
                    Graphics.DrawPath(pen, gp);
            }
        }

        /// <summary>
        /// Draw a 2D shape in Map Coordinates.
        /// </summary>
        public virtual void DrawShape(Shape shape, Pen pen, Brush brush)
        {
            // A null shape draws nothing.
            if (shape == null)
                return;

            // Copied so the cached matrix is left untouched.
            AffineTransform matrix = new AffineTransform(Matrix);

            using (GraphicsPath gp = Converter.Shape2GraphicsPath(shape, matrix, 1.0))
            {

                // Fill and outline are tried separately, so a GDI+ failure in one still lets the
                // other be drawn.
                try
                {
                    if (brush != null)
                        Graphics.FillPath(brush, gp);
                }
                catch (Exception)
                {
                    // When GDI+ refuses the path, the shape is redrawn polygon by polygon; only a
                    // failure of that fallback is reported.
                    try
                    {
                        DrawShapeByParts(shape, null, brush);
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report("Graphic2D::DrawShape", "General GDI+ error during filling shape", ex, "", true);
                    }
                }
                try
                {
                    if (pen != null)
                        Graphics.DrawPath(pen, gp);
                }
                catch (Exception)
                {
                    try
                    {
                        DrawShapeByParts(shape, pen, null);
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report("Graphic2D::DrawShape", "General GDI+ error during outlining shape", ex, "", true);
                    }
                }
            }

            // On screen, pending GDI+ commands are flushed after every shape; print preview skips
            // the flush.
            if (!PrintPreviewMode)
                Graphics.Flush(FlushIntention.Flush);
        }

        /// <summary>
        /// Flattens the shape in model coordinates with the given flatness. DrawShape then flattens
        /// the result again at 1.0 pixel in device space.
        /// </summary>
        public void DrawSmoothShape(Shape shape, double flatness, Pen pen, Brush brush)
        {
            // A null transform gives model-space segments, which DrawShape maps later.
            GeneralPath extGP = new GeneralPath();
            extGP.Append(shape.GetPathIterator(null, flatness), false);
            DrawShape(extGP, pen, brush);
        }

        /// <summary>
        /// Outline only, with no fill.
        /// </summary>
        public void DrawShape(Shape shape, Pen pen)
        {
            DrawShape(shape, pen, null);
        }

        /// <summary>
        /// Forces antialiasing for one shape, then restores the previous mode.
        /// </summary>
        public void DrawShapeSmooth(Shape shape, Pen pen, Brush brush)
        {
            // Saves the mode so antialiasing does not stay on for later drawing.
            SmoothingMode prev = Graphics.SmoothingMode;
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            DrawShape(shape, pen, brush);
            Graphics.SmoothingMode = prev;
        }

        /// <summary>
        /// Fill only; the Pen cast picks the pen/brush overload.
        /// </summary>
        public void DrawShape(Shape shape, Brush brush)
        {
            // Casting null to Pen selects the virtual DrawShape overload.
            DrawShape(shape, (Pen) null, brush);
        }

        /// <summary>
        /// Outline a rectangle.
        /// </summary>
        /// <param name="pen">Paint used to outline rectangle.</param>
        /// <param name="rect">The rectangle</param>
        public void DrawRectangle(Pen pen, Rectangle2D rect)
        {
            // Two corners are mapped; with rotation the outline is their axis-aligned box, not a
            // rotated rectangle.
            Point2D tp1 = Transform(rect.X, rect.Y);
            Point2D tp2 = Transform(rect.X + rect.Width, rect.Y + rect.Height);
            // The corner is truncated toward zero onto an integer pixel.
            Point _p = new Point((int) Math.Min(tp1.X, tp2.X), (int) Math.Min(tp1.Y, tp2.Y));
            // The size is floored. Example: device corners (10.7, 5.2) and (30.3, 25.9) give
            // origin (10, 5) and size 19 × 20.
            Size _s = new Size((int) Math.Floor(Math.Abs(tp1.X - tp2.X)), (int) Math.Floor(Math.Abs(tp1.Y - tp2.Y)));

            Graphics.DrawRectangle(pen, _p.X, _p.Y, _s.Width, _s.Height);
        }

        /// <summary>
        /// Draws a rectangle .
        /// </summary>
        /// <param name="pen">Paint used to outline rectangle.</param>
        /// <param name="rect">The rectangle</param>
        public void DrawRectangle2D(Pen pen, Rectangle2D rect)
        {
            // Four separately transformed lines, so the outline rotates with the view, and exactly
            // horizontal or vertical edges get the crisp Default-quality path in DrawLine.
            DrawLine(pen, rect.Min, new Point2D(rect.MinX, rect.MaxY));
            DrawLine(pen, rect.Min, new Point2D(rect.MaxX, rect.MinY));
            DrawLine(pen, new Point2D(rect.MaxX, rect.MinY), rect.Max);
            DrawLine(pen, new Point2D(rect.MinX, rect.MaxY), rect.Max);
        }

        /// <summary>
        /// A null brush draws nothing. Only the two corners are mapped, so with rotation the fill
        /// is their axis-aligned box.
        /// </summary>
        public void FillRectangle2D(Brush brush, double x, double y, double width, double height)
        {
            if (brush == null)
                return;

            Point2D tp1 = Transform(new Point2D(x, y));
            Point2D tp2 = Transform(new Point2D(x + width, y + height));

            // Width and height are rounded up, for example 19.2 pixels becomes 20, so the fill
            // never comes out smaller than the mapped area.
            Graphics.FillRectangle(brush, (float)Math.Min(tp1.X, tp2.X), (float)Math.Min(tp1.Y, tp2.Y),
                (float)Math.Ceiling(Math.Abs(tp2.X - tp1.X)), (float)Math.Ceiling(Math.Abs(tp2.Y - tp1.Y)));
        }

        /// <summary>
        /// Draws fuzzy point - special representation of point of interest in rect shape with
        /// specified center and width and height
        /// </summary>
        public void FillHotPointRectangle2D(Brush brush, Point2D center, double width, double height)
        {
            // A null brush draws nothing.
            if (brush == null)
                return;

            // Width and height are model lengths scaled to pixels; the center is mapped through
            // the full matrix.
            Point2D tCenter = Transform(center);
            width = Transform(width);
            height = Transform(height);

            // Snapping the center to a whole pixel lets the square be symmetric around one pixel.
            tCenter = new Point2D(Math.Round(tCenter.X), Math.Round(tCenter.Y)); ;
            // Integer division of the rounded size; the drawn side is 2·w + 1, always odd.
            // Example: 6 pixels gives w 3 and a 7-pixel square; 5 pixels gives w 2 and a 5-pixel
            // square.
            int w = (int)Math.Round(width)/2;
            int h = (int)Math.Round(height)/2 ;
            
            Graphics.FillRectangle(brush, (float)(tCenter.X - w), (float)(tCenter.Y - h), 
                (float)(2 * w + 1), (float)(2 * h + 1));
            
        }

        /// <summary>
        /// Outline a rectangle converted by the transform.
        /// </summary>
        /// <param name="pen">Paint used to outline shape.</param>
        /// <param name="rect">The rectangle</param>
        public void DrawRectangle(Pen pen, Rectangle2D rect, AffineTransform transform)
        {
            // The transform is required; pass an identity transform for none.
            if (transform == null)
                throw new ArgumentNullException("transform");

            Point2D startPoint = Point2D.NaN,
                    curPoint = Point2D.NaN;

            // The rectangle's outline is walked in the given transform. Each segment then goes
            // through DrawLine, which also applies the view matrix.
            PathIterator pi = rect.GetPathIterator(transform);
            while (!pi.IsDone())
            {
                double[] c = new double[2];
                PathIteratorSeg type = pi.CurrentSegment(c);

                if (type == PathIteratorSeg.MoveTo)
                {
                    startPoint = new Point2D(c[0], c[1]);
                    curPoint = startPoint;
                }
                else if (type == PathIteratorSeg.LineTo)
                {
                    // Draws from the previous vertex, then moves the current point forward.
                    DrawLine(pen, curPoint, new Point2D(c[0], c[1]));
                    curPoint = new Point2D(c[0], c[1]);
                }
                else if (type == PathIteratorSeg.Close)
                {
                    // Closes back to the starting vertex of this subpath.
                    DrawLine(pen, curPoint, startPoint);
                }
                else
                {
                    throw new NotImplementedException();
                }

                pi.Next();
            }
        }

        /// <summary>
        /// Draw a grid.
        /// </summary>
        /// <param name="gridDensity">Current grid step.</param>
        /// <param name="gridOrigin">Origin point of the grid.</param>
        /// <param name="drawAxis">Tag for drawing grid's x,y axis.</param>
        public virtual void DrawGrid(double gridDensity, Point2D gridOrigin, bool drawAxis)
        {
            // The grid covers ClipRectangle, which is the stored clip or the whole Area.
            DrawGrid(gridDensity, gridOrigin, ClipRectangle, drawAxis);
        }

        /// <summary>
        /// Grid anchored at the model origin.
        /// </summary>
        public void DrawGrid(double gridDensity, Rectangle2D bounds, bool drawAxis)
        {
            // Uses the model origin (0, 0) as the grid origin.
            DrawGrid(gridDensity, Point2D.Zero, bounds, drawAxis);
        }

        /// <summary>
        /// Draws minor lines, major lines at 10 or 12 times the spacing, and then the axes or
        /// origin lines. All spacing is in model units.
        /// </summary>
        public void DrawGrid(double gridDensity, Point2D gridOrigin, Rectangle2D bounds, bool drawAxis)
        {
            // Spacings below one model unit draw nothing at all.
            if (gridDensity < 1.0)
                return;

            double x1 = bounds.MinX, y1 = bounds.MinY, x2 = bounds.MaxX, y2 = bounds.MaxY;
            // The bounds are widened outward to multiples of the spacing. Example: spacing 10 with
            // X from 13 to 47 gives lines in the range 10 to 50.
            x1 = Math.Floor(x1 / gridDensity) * gridDensity;
            x2 = Math.Ceiling(x2 / gridDensity) * gridDensity;

            y1 = Math.Floor(y1 / gridDensity) * gridDensity;
            y2 = Math.Ceiling(y2 / gridDensity) * gridDensity;

            // Minor lines in GridColor; the pen is disposed right after.
            using (Pen pen = new Pen(GridColor, GridPenThickness))
                drawDenseGrid(pen, gridOrigin, gridDensity, x1, x2, y1, y2);

            using (Pen pen = new Pen(GridStepColor, GridPenThickness))
            {
                // Major lines come every 12 minor steps under imperial measurement (feet) and
                // every 10 otherwise; this reads the current user's global settings.
                double denseGridDensity = (Get.PritezaSettings.CurrentUserSettings.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial) 
                    ? gridDensity * 12.0 : gridDensity * 10.0;
                drawDenseGrid(pen, gridOrigin, denseGridDensity, x1, x2, y1, y2);
                drawGridAxis(drawAxis, gridOrigin, x1, x2, y1, y2, pen);
            }
        }

        /// <summary>
        /// With drawAxis, the axes are drawn in GridAxisColor with an origin marker. Without it,
        /// the two lines through the origin use the major-line pen passed in.
        /// </summary>
        protected void drawGridAxis(bool drawAxis, Point2D gridOrigin, double x1, double x2, double y1, double y2, Pen pen)
        {
            if (drawAxis)
            {
                using (Pen penBlue = new Pen(GridAxisColor, GridPenThickness))
                {
                    // The X axis is drawn only if the origin's Y lies within the widened bounds;
                    // otherwise the origin marker is also cancelled.
                    if (gridOrigin.Y >= y1 && gridOrigin.Y <= y2)
                        quickDrawLine(penBlue, x1, gridOrigin.Y, x2, gridOrigin.Y);
                    else
                        drawAxis = false;

                    // The Y axis follows the same rule, using the origin's X.
                    if (gridOrigin.X >= x1 && gridOrigin.X <= x2)
                        quickDrawLine(penBlue, gridOrigin.X, y1, gridOrigin.X, y2); //y-axis
                    else
                        drawAxis = false;

                    // The marker appears only when both axes were in range. Its 6-pixel size
                    // (6/Scale model units) becomes a 7 × 7 pixel square in
                    // FillHotPointRectangle2D.
                    if (drawAxis)
                    {
                        //Origin
                        double ms = (6.0 / Scale);
                        // Marker fill is the axis color, with the brush disposed right after.
                        using (Brush brush = new SolidBrush(GridAxisColor))
                            FillHotPointRectangle2D(brush, gridOrigin, ms, ms);
                    }
                }
            }
            else
            {
                // Drawn whatever the range; lines outside the visible area are clipped by GDI+.
                quickDrawLine(pen, x1, gridOrigin.Y, x2, gridOrigin.Y); //x-axis
                quickDrawLine(pen, gridOrigin.X, y1, gridOrigin.X, y2); //y-axis
            }
        }

        /// <summary>
        /// Walks outward from the origin in both directions at once, starting one spacing away, so
        /// the line through the origin itself is left to drawGridAxis.
        /// </summary>
        protected void drawDenseGrid(Pen pen, Point2D gridOrigin, double gridDensity, double x1, double x2, double y1, double y2)
        {
            // Runs while either walker is still in range. Example: origin 0, X from -20 to 30,
            // spacing 10 gives lines at -10, -20 and 10, 20, 30.
            for (double x = gridOrigin.X - gridDensity, x3 = gridOrigin.X + gridDensity; x >= x1 || x3 <= x2; x -= gridDensity, x3 += gridDensity)
            {
                if (x >= x1)
                    quickDrawLine(pen, x, y1, x, y2);

                // Lines past x2, or at or below x1, are skipped on the increasing side.
                if (x3 <= x2 && x3 > x1)
                    quickDrawLine(pen, x3, y1, x3, y2);
            }

            // Same walk for horizontal lines.
            for (double y = gridOrigin.Y - gridDensity, y3 = gridOrigin.Y + gridDensity; y >= y1 || y3 <= y2; y -= gridDensity, y3 += gridDensity)
            {
                if (y >= y1)
                    quickDrawLine(pen, x1, y, x2, y);

                if (y3 <= y2 && y3 > y1)
                    quickDrawLine(pen, x1, y3, x2, y3);
            }
        }

        /// <summary>
        /// Sets the quality source and level, then applies them to the current Graphics at once.
        /// DrawLine uses this to switch quality around one line and back.
        /// </summary>
        protected void repairGraphicsQuality(GraphicQuality tQuality, bool tUseSystem)
        {
            UseSystemQualitySetting = tUseSystem;
            Quality = tQuality;

            repairGraphicsQuality(Graphics);
        }

        /// <summary>
        /// Highlights shape
        /// </summary>
        /// <param name="shape">Shape to draw. Shape must be in map coordinates</param>
        /// <param name="fillShape">Fill shape if set to <c>true</c></param>
        /// <param name="outlineShape">Draw outline around each shape's rect if set to <c>true</c></param>
        public void DrawSelectedArea(Shape shape, bool fillShape = true, bool outlineShape = true)
        {
            // The outline follows the shape's model-space bounding box, not the shape itself.
            Rectangle2D r = shape.GetBounds();

            // Fill and border colors come from ColorSchema directly, whatever UseColorSchema says.
            if (fillShape)
                using (Brush brush = new SolidBrush(ColorSchema.SelectedAreaColor))
                {
                    DrawShape(shape, brush);
                }

            // The border is four dashed edges with the default 10-pixel dash.
            if (outlineShape)
                using (Pen pen = new Pen(ColorSchema.SelectedRegionBorderColor))
                {
                    // Every edge runs toward increasing X or Y, which is the direction correctLine
                    // clamps.
                    DrawDashLine(pen, r.Min, new Point2D(r.MinX, r.MaxY), true);
                    DrawDashLine(pen, new Point2D(r.MinX, r.MaxY), r.Max, true);
                    DrawDashLine(pen, new Point2D(r.MaxX, r.MinY), r.Max, true);
                    DrawDashLine(pen, r.Min, new Point2D(r.MaxX, r.MinY), true);
                }
        }

        /// <summary>
        /// Empty in this class; derived classes override it to draw highlights.
        /// </summary>
        public virtual void DrawHighlightings()
        {
        }

        /// <summary>
        /// Prepares a Graphics supplied from outside and then assigns it. Only the translation part
        /// of its current transform is scaled by DPI/100; scale and shear are left as they were.
        /// </summary>
        protected void setDpiScaledGraphics(System.Drawing.Graphics newGraphics)
        {
            // Example: DpiX 150 gives 1.5, so an existing X translation of 10 becomes 15.
            float dpiScaleX = newGraphics.DpiX / 100f;
            float dpiScaleY = newGraphics.DpiY / 100f;

            // Pixel page units make the model matrix map straight to device pixels.
            newGraphics.PageUnit = GraphicsUnit.Pixel;

            // Elements 4 and 5 are the matrix's X and Y translation; elements 0–3 are copied
            // unchanged.
            using (var res = new Matrix(newGraphics.Transform.Elements[0],
                newGraphics.Transform.Elements[1],
                newGraphics.Transform.Elements[2],
                newGraphics.Transform.Elements[3],
                newGraphics.Transform.Elements[4] * dpiScaleX, 
                newGraphics.Transform.Elements[5] * dpiScaleY))
            {
                newGraphics.Transform = res;
            }

            // Goes through the Graphics setter, so the current quality settings are applied too.
            Graphics = newGraphics;
        }

        /// <summary>
        /// Empty in this class; derived classes override it to draw the selection.
        /// </summary>
        public virtual void DrawSelection()
        {
        }

        /// <summary>
        /// step is in pixels, because each edge goes through the pixel-step DrawDashLine.
        /// </summary>
        public void DrawDashedShape(Shape shape, Pen pen, double step = 20.0)
        {
            // The shape is split into straight model-space lines, with curves flattened at 1.0 in
            // model units and no transform.
            var lines = ShapeTools.CreateLinesFromShape(shape, null, 1.0);

            foreach (var line in lines)
                DrawDashLine(pen, line.GetP1(), line.GetP2(), step);
        }

        /// <summary>
        /// Clears transformation matrix
        /// </summary>
        internal void matrixChanged()
        {
            // Disposes the cached matrix. Anyone still holding the instance from the Matrix
            // property is left with a disposed object, while clones from GetMatrix() stay valid.
            if (_matrix != null)
                _matrix.Dispose();

            _matrix = null;
        }

        /// <summary>
        /// Cache behind the Matrix property; null means it is rebuilt on next access.
        /// </summary>
        private Matrix _matrix;

        /// <summary>
        /// Returns the point at the same distance from cp as p1, along the bisector of the
        /// directions to p1 and p2. Example: cp (0,0), p1 (10,0), p2 (0,10) gives about (7.07,
        /// 7.07).
        /// </summary>
        public Point2D PointOnArc(Point2D cp, Point2D p1, Point2D p2)
        {
            Vector2D vStart = p1 - cp;
            Vector2D vEnd = p2 - cp;
            // When p1 and p2 lie exactly opposite across cp this sum is the zero vector, so no
            // bisector direction exists.
            Vector2D v = vStart + vEnd;
            v.Normalize();
            // The radius is taken from p1 only.
            Point2D p = cp + v * vStart.Length();
            return p;
        }

        /// <summary>
        /// Affects only the rectangle ClipRectangle reports (used by DrawGrid); the GDI+ clip on
        /// Graphics is not changed.
        /// </summary>
        public void SetClipRectangle(Rectangle2D clipRectangle)
        {
            // The caller's rectangle is stored, not copied, but ClipRectangle hands out clones.
            // Passing null returns to using Area.
            _clipRectangle = clipRectangle;
        }

        /// <summary>
        /// Maps the Quality level to GDI+ compositing, smoothing and interpolation settings; a null
        /// Graphics is ignored.
        /// </summary>
        void repairGraphicsQuality(System.Drawing.Graphics graphics)
        {
            if (graphics == null)
                return;

            // A level other than the three handled leaves the Graphics settings as they were.
            switch (Quality)
            {
                case GraphicQuality.Default:
                    {
                        graphics.CompositingQuality = CompositingQuality.Default;
                        graphics.SmoothingMode = SmoothingMode.Default;
                        graphics.InterpolationMode = InterpolationMode.Default;
                        break;
                    }

                case GraphicQuality.HighSpeed:
                    {
                        graphics.CompositingQuality = CompositingQuality.HighSpeed;
                        graphics.SmoothingMode = SmoothingMode.HighSpeed;
                        graphics.InterpolationMode = InterpolationMode.Low;
                        break;
                    }

                case GraphicQuality.HighQuality:
                    {
                        graphics.CompositingQuality = CompositingQuality.HighQuality;
                        graphics.SmoothingMode = SmoothingMode.HighQuality;
                        graphics.InterpolationMode = InterpolationMode.High;
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns system display DPI
        /// </summary>
        public static float ScreenDpi
        {
            // Example: a DPI factor of 1.25 from DpiCompensateHelper gives 120.
            get { return _screenDpi; }
        }
        /// <summary>
        /// Reads the primary display DPI once, when the type is first used, from the screen DPI that
        /// DpiCompensateHelper reads.
        /// </summary>
        private static readonly float _screenDpi = (float)(DpiCompensateHelper.GetDpiFactor() * 96);
    }
}
