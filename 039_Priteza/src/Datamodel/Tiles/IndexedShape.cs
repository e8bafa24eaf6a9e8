/*
 * Stores a 2D outline as a flat point list plus an index list, and converts it to and from paths,
 * text and images. A non-negative index entry names a segment endpoint, and its distance from the
 * previous endpoint gives the segment kind, so curve control points sit between endpoints without
 * entries of their own. Negative entries close the current subpath. FromShape fills both lists
 * from a path iterator and GetPath rebuilds a GeneralPath from them, while ToString and
 * FromStringEx write and read the same lists as text. GetGraphicsPath and GetImageFromIndexedShape
 * chain FromStringEx, GetPath and scaling to produce a GDI+ path or bitmap.
 */
#region Using directives
using MIConvexHull;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Text;
using System.Drawing.Drawing2D;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

#endregion // end Using directives

namespace Priteza.Datamodel.Tiles
{
    public class IndexedShape
    {
        /// <summary>
        /// Running point count that Add and FromShape use to number new points; Clear sets it to 0
        /// and Delete lowers it by one.
        /// </summary>
        int m_numberCoord;
        /// <summary>
        /// Writing and parsing both use '.' as the decimal separator, so the text form does not
        /// follow the current culture.
        /// </summary>
        private readonly NumberFormatInfo m_formatInfo = new NumberFormatInfo { NumberDecimalSeparator = "." };

        public IndexedShape ()
        {
            Coords = new List<Point2D> ();
            CoordIndex = new List<int> ();
        }

        public List<Point2D> Coords { get; private set; }
        /// <summary>
        /// GetPath treats -1 and -2 alike as a close. FromShape and Add(false) write -1; Add(true)
        /// writes -2. Example: [0,1,3,-1] over four points means move to point 0, line to 1,
        /// quadratic curve through 2 to 3, close.
        /// </summary>
        public List<int> CoordIndex { get; private set; }

        public IndexedShape (List<Shape> shapes)
            : this ()
        {
            FromShape (ShapeTools.GetGeneralPathFromShapes (shapes));
        }

        /// <summary>
        /// Writes each point as "Y X" rounded to three decimals, joined by commas, then ";" and the
        /// indices. Points (1.5,2) and (3,4) with indices [0,1,-1] give "2 1.5,4 3;0,1,-1".
        /// FromStringEx reads the second number of each pair as X, so the two round-trip.
        /// </summary>
        public override string ToString ()
        {
            StringBuilder strCoords = new StringBuilder ();
            bool first = false;
            foreach (Point2D pt in Coords) {
                if (first) strCoords.Append (",");
                strCoords.Append (Math.Round (pt.Y, 3).ToString (m_formatInfo) + " " + Math.Round (pt.X, 3).ToString (m_formatInfo));
                first = true;
            }
            strCoords.Append (";");
            foreach (int i in CoordIndex) {
                strCoords.Append (i + ",");
            }
            // Drops the last character, normally the comma after the final index. With no indices
            // it drops the ";" instead, and with no points and no indices the result is empty.
            return strCoords.ToString ().Substring (0, strCoords.Length - 1);
        }

        public bool FromStringEx(string stringCoords)
        {
            Clear();
            if (string.IsNullOrEmpty(stringCoords))
            {
                return false;
            }
            int start = 0;
            bool first = true;
            try
            {
                int i = 1;
                for (; i < stringCoords.Length; ++i)
                {
                    if (first)
                    {
                        if (stringCoords[i] == ';')
                        {
                            string coord = stringCoords.Substring(start, i - start);
                            for (int ii = 0; ii < coord.Length; ++ii)
                            {
                                if (coord[ii] == ' ')
                                {
                                    Coords.Add(new Point2D(
                                        ToDouble(coord.Substring(ii + 1, coord.Length - ii - 1)),
                                        ToDouble(coord.Substring(0, ii))
                                        ));
                                }
                            }
                            first = false;
                            start = i + 1;
                        }
                        else if (stringCoords[i] == ',')
                        {
                            string coord = stringCoords.Substring(start, i - start);
                            for (int ii = 0; ii < coord.Length; ++ii)
                            {
                                if (coord[ii] == ' ')
                                {
                                    Coords.Add(new Point2D(
                                        ToDouble(coord.Substring(ii + 1, coord.Length - ii - 1)),
                                        ToDouble(coord.Substring(0, ii))
                                        ));
                                }
                            }
                            start = i + 1;
                        }
                    }
                    else
                    {
                        // In the index section only commas delimit. Non-numeric or out-of-range
                        // text makes Convert.ToInt16 throw, which the catch below turns into a
                        // false result.
                        if (stringCoords[i] == ',')
                        {
                            CoordIndex.Add(Convert.ToInt16(stringCoords.Substring(start, i - start)));
                            start = i + 1;
                        }
                    }
                }
                // The text after the last comma is the final index. If no ';' was seen, this is a
                // coordinate pair, so parsing throws and the call returns false.
                CoordIndex.Add(Convert.ToInt16(stringCoords.Substring(start, i - start)));
            }
            catch
            {
                Clear();
                return false;
            }
            foreach (int index in CoordIndex)
            {
                // Only the range is checked here. Text that passes can still make GetPath throw if
                // two consecutive endpoints are not 1, 2 or 3 apart.
                if ((index < -2) | (index >= Coords.Count))
                {
                    Clear();
                    return false;
                }
            }

            return true;
        }

        private double ToDouble(string data)
        {
            double result;
            if (double.TryParse(data, NumberStyles.Any, m_formatInfo, out result))
                return result;
            else return double.NaN;
        }

        /// <summary>
        /// Walks CoordIndex. A negative entry closes the subpath, and the first entry after it, or
        /// the very first entry, starts a subpath with MoveTo. After that, the step from the
        /// previous endpoint picks the segment: 1 is a line, 2 a quadratic curve with control i-1,
        /// 3 a cubic curve with controls i-2 then i-1. Any other step, including 0 or a step
        /// backwards, throws InvalidOperationException.
        /// </summary>
        public GeneralPath GetPath ()
        {
            GeneralPath path = new GeneralPath ();
            int setsec = -1;
            foreach (int i in CoordIndex) {
                Point2D pt;
                if (i < 0) {
                    path.ClosePath ();
                    setsec = i;
                }
                else {
                    pt = Coords [i];
                    if (setsec < 0) {
                        path.MoveTo (pt.X, pt.Y);
                        setsec = i;
                        continue;
                    }
                    switch (i - setsec) {
                        case 1:
                            path.LineTo (pt.X, pt.Y);
                            break;
                        case 2:
                            Point2D pt1 = Coords [i - 1];
                            path.QuadTo (pt1.X, pt1.Y, pt.X, pt.Y);
                            break;
                        case 3:
                            Point2D pt2 = Coords [i - 1];
                            Point2D pt3 = Coords [i - 2];
                            path.CurveTo (pt3.X, pt3.Y, pt2.X, pt2.Y, pt.X, pt.Y);
                            break;
                        default:
                            throw new InvalidOperationException ("invalid state");
                    }
                    setsec = i;
                }
            }
            return path;
        }

        public void Add (Point2D point)
        {
            m_numberCoord = Coords.Count;
            Coords.Add (point);
            CoordIndex.Add (m_numberCoord);
            m_numberCoord++;
        }

        public void Add (bool val)
        {
            CoordIndex.Add (val ? -2 : -1);
        }

        public void Clear ()
        {
            Coords.Clear ();
            CoordIndex.Clear ();
            m_numberCoord = 0;
        }

        /// <summary>
        /// Does nothing while there are three or fewer points. Deleting an endpoint removes its
        /// index entry. Deleting a control point shortens the following segment instead: with
        /// [0,1,3,-1], deleting point 2 gives [0,1,2,-1], so the quadratic curve becomes a line.
        /// </summary>
        public void Delete (int index)
        {
            if(Coords.Count <= 3)
            {
                return;
            }

            // Snapshot used to rebuild the outline if a step below throws, for example when index
            // is outside Coords. The rebuild goes through FromShape, which writes every close
            // marker back as -1.
            GeneralPath oldPath = this.GetPath();

            try
            {
                Coords.RemoveAt(index);

                for (int i = 0; i < CoordIndex.Count; ++i)
                {
                    // The first entry at or past the deleted position is either that point's own
                    // entry, which is removed, or the endpoint just after a deleted control point.
                    // From there on, each positive entry moves down by one and close markers stay
                    // unchanged.
                    if (CoordIndex[i] >= index)
                    {
                        if (CoordIndex[i] == index) CoordIndex.RemoveAt(i);

                        for (int j = i; j < CoordIndex.Count; ++j)
                        {
                            int oldValue = CoordIndex[j];
                            if (oldValue > 0)
                            {
                                --oldValue;
                                CoordIndex[j] = oldValue;
                            }
                        }
                        break;
                    }
                }
                --m_numberCoord;

                // Removing an endpoint can leave a close marker at the front or several in a row.
                // A leading -1 is dropped and each run of -1 collapses to one; stepping i back
                // rechecks the same position, so long runs collapse fully.
                if (CoordIndex.Count > 0 && CoordIndex[0] == -1) CoordIndex.RemoveAt(0);
                for (int i = 0; i < CoordIndex.Count - 1; ++i)
                {
                    if (CoordIndex[i] == -1 && CoordIndex[i + 1] == -1)
                    {
                        CoordIndex.RemoveAt(i + 1);
                        --i;
                    }
                }
            }
            catch
            {
                FromShape(oldPath);
            }
        }

        /// <summary>
        /// Reads the same layout as FromStringEx, with three differences: coordinates must be
        /// 16-bit integers, the first number of a pair becomes X, and the last index must be a
        /// close marker. The length is read before the try block, so stringCoords must not be null.
        /// </summary>
        public bool FromString (string stringCoords)
        {
            Clear ();
            if (stringCoords.Length == 0) return false;
            int start = 0;
            bool first = true;
            try {
                int i = 1;
                for (; i < stringCoords.Length; ++i) {
                    if (first) {
                        if (stringCoords [i] == ';') {
                            string coord = stringCoords.Substring (start, i - start);
                            for (int ii = 0; ii < coord.Length; ++ii) {
                                if (coord [ii] == ' ') {
                                    Coords.Add (new Point2D (Convert.ToInt16 (coord.Substring (0, ii)),
                                        Convert.ToInt16 (coord.Substring (ii + 1, coord.Length - ii - 1))));
                                }
                            }
                            first = false;
                            start = i + 1;
                        }
                        else if (stringCoords [i] == ',') {
                            string coord = stringCoords.Substring (start, i - start);
                            for (int ii = 0; ii < coord.Length; ++ii) {
                                if (coord [ii] == ' ') {
                                    Coords.Add (new Point2D (Convert.ToInt16 (coord.Substring (0, ii)),
                                        Convert.ToInt16 (coord.Substring (ii + 1, coord.Length - ii - 1))));
                                }
                            }
                            start = i + 1;
                        }
                    }
                    else {
                        if (stringCoords [i] == ',') {
                            CoordIndex.Add (Convert.ToInt16 (stringCoords.Substring (start, i - start)));
                            start = i + 1;
                        }
                    }
                }
                CoordIndex.Add (Convert.ToInt16 (stringCoords.Substring (start, i - start)));
            }
            catch {
                Clear ();
                return false;
            }
            if (CoordIndex [CoordIndex.Count - 1] >= 0) {
                Clear ();
                return false;
            }
            foreach (int index in CoordIndex) {
                if ((index < -2) | (index >= Coords.Count)) {
                    Clear ();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null with bounds null when FromStringEx rejects the text. Otherwise bounds is
        /// the outline's extent before any move or scaling, and the result is the outline moved to
        /// the origin, scaled to the given height and flipped vertically.
        /// </summary>
        public static GraphicsPath GetGraphicsPath (string shapeString, float width, float height, out Rectangle2D bounds)
        {
            bounds = null;
            IndexedShape iShape = new IndexedShape ();
            if (!iShape.FromStringEx (shapeString)) return null;
            GeneralPath path = iShape.GetPath ();
            // A flattened copy, with curves replaced by line segments at flatness 1, is built only
            // to measure bounds; the path that is returned keeps its curves.
            PathIterator pathIterator = path.GetPathIterator (null, 1);
            GeneralPath pathNew = new GeneralPath ();
            pathNew.Append (pathIterator, true);
            bounds = pathNew.GetBounds ();
            path.Transform (AffineTransform.GetTranslateInstance (-bounds.MinX, -bounds.MinY));
            float k = height / (float)bounds.Height;
            GraphicsPath gr = Converter.Shape2GraphicsPath (path, null, 1);
            Matrix matrix = new Matrix ();
            // With width 0 both axes use k, so the aspect ratio is kept; otherwise X is stretched
            // to width. Example: bounds 10 by 20 and height 100 give k = 5, so the result spans 50
            // by 100, or 30 by 100 with width 30.
            if (width == 0)
                matrix.Scale (k, -k);
            else
                matrix.Scale (width / (float)bounds.Width, -k);

            // The negative Y scale moves the path into negative Y (in the example, 0..100 becomes
            // -100..0). Translating by r1 minus r2 puts its top-left corner back where it was
            // before scaling.
            RectangleF r1 = gr.GetBounds ();
            gr.Transform (matrix);
            RectangleF r2 = gr.GetBounds ();

            matrix = new Matrix ();
            matrix.Translate (-r2.X + r1.X, -r2.Y + r1.Y);
            gr.Transform (matrix);

            return gr;
        }

        public Area GetArea ()
        {
            return new Area (GetPath ());
        }

        public void FromShape (Shape shape)
        {
            FromShape(shape, Double.NaN, Double.NaN);
        }

        /// <summary>
        /// Replaces the current contents with the segments of shape. Each segment adds all of its
        /// points to Coords but only its last point to CoordIndex: one point for a line, two for a
        /// quadratic curve, three for a cubic. That step is what GetPath reads back. A close adds
        /// -1, and any other segment kind throws NotImplementedException.
        /// </summary>
        public void FromShape(Shape shape, double width, double height)
        {
            m_numberCoord = 0;
            Coords.Clear();
            CoordIndex.Clear();
            PathIterator pi = shape.GetPathIterator(null);
            double[] coords = new double[6];
            while (!pi.IsDone())
            {
                PathIteratorSeg seg = pi.CurrentSegment(coords);
                switch (seg)
                {
                    case PathIteratorSeg.MoveTo:
                        {
                            Point2D pt = new Point2D(coords[0], coords[1]);
                            Coords.Add(pt);
                            CoordIndex.Add(m_numberCoord);
                            m_numberCoord++;
                            break;
                        }
                    case PathIteratorSeg.LineTo:
                        {
                            Point2D pt = new Point2D(coords[0], coords[1]);
                            Coords.Add(pt);
                            CoordIndex.Add(m_numberCoord);
                            m_numberCoord++;
                            break;
                        }
                    case PathIteratorSeg.QuadTo:
                        {
                            Point2D pt = new Point2D(coords[0], coords[1]);
                            Point2D pt1 = new Point2D(coords[2], coords[3]);
                            Coords.Add(pt);
                            m_numberCoord++;
                            Coords.Add(pt1);
                            CoordIndex.Add(m_numberCoord);
                            m_numberCoord++;
                            break;
                        }
                    case PathIteratorSeg.CubicTo:
                        {
                            Point2D pt = new Point2D(coords[0], coords[1]);
                            Point2D pt1 = new Point2D(coords[2], coords[3]);
                            Point2D pt2 = new Point2D(coords[4], coords[5]);
                            Coords.Add(pt);
                            m_numberCoord++;
                            Coords.Add(pt1);
                            m_numberCoord++;
                            Coords.Add(pt2);
                            CoordIndex.Add(m_numberCoord);
                            m_numberCoord++;
                            break;
                        }
                    case PathIteratorSeg.Close:
                        CoordIndex.Add(-1);
                        break;
                    default:
                        throw new NotImplementedException();
                }
                pi.Next();
            }
        }

        /// <summary>
        /// Returns null when the text cannot be parsed. The bitmap is 2 pixels larger than the
        /// target in each dimension. With width 0 its width follows the outline's aspect ratio:
        /// bounds 10 by 20 at height 100 give 52 by 102 pixels. The outline is filled with
        /// lineColor at alpha 75 over backColor and stroked with a pen lineWidth wide.
        /// </summary>
        public static Image GetImageFromIndexedShape (string shapeString, Color backColor, Color lineColor, int lineWidth, int width, int height)
        {
            Rectangle2D r2D;
            GraphicsPath g = GetGraphicsPath (shapeString, width, height, out r2D);
            if (g == null) return null;
            float k = height / (float)r2D.Height;
            Image image = width == 0 ? new Bitmap ((int)(r2D.Width * k) + 2, height + 2) : new Bitmap (width + 2, height + 2);
            using (Graphics graphics = Graphics.FromImage (image)) {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Clear (backColor);
                Brush brush = new SolidBrush (Color.FromArgb (75, lineColor));
                Brush bgBrush = new SolidBrush (backColor);
                Pen pen = new Pen (lineColor, lineWidth);
                graphics.FillRectangle (bgBrush, 0, 0, image.Width, image.Height);
                graphics.FillPath (brush, g);
                graphics.DrawPath (pen, g);
            }
            return image;
        }
    }
}
