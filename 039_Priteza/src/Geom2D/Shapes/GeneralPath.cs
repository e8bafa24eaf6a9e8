/*
 * Keeps a path as two growable arrays, one segment type per entry and the coordinates of those
 * segments as x, y pairs, with separate counts of the used entries. The building methods append
 * through NeedRoom, which enlarges both arrays and requires that a MoveTo comes first. The nested
 * Iterator reads those arrays in place, moving its coordinate index by the size of each segment,
 * so a path built here can feed Append, the flattening iterator and the crossing counts in Curve.
 * Contains and Intersects turn those crossing counts into answers by masking them according to the
 * winding rule.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// A path made of straight lines, quadratic and cubic curves. It may hold several subpaths,
    /// each started by MoveTo and optionally ended by ClosePath. Segment types and coordinates
    /// are kept in two arrays, the coordinates as x, y pairs.
    /// </summary>
    [Serializable]
    public class GeneralPath : DeepCloneable, Shape, ICloneableShape
    {
        /// <summary>
        /// Starting capacity of 20 segments and 40 coordinates, also the least capacity CopyFrom
        /// allocates.
        /// </summary>
        private const int InitSize = 20;
        /// <summary>
        /// Limits each enlargement to 500 segment slots and, unless one segment needs more, to 1000
        /// coordinate slots.
        /// </summary>
        private const int ExpandMax = 500;

        /// <summary>
        /// Each segment takes a fixed number of coordinates: 2 for MoveTo and LineTo, 4 for QuadTo,
        /// 6 for CubicTo, none for Close.
        /// </summary>
        private PathIteratorSeg[] m_pointTypes;
        private int m_numTypes;
        private double[] m_coords;
        private int m_numCoords;
        private PathIteratorWindRule m_windingRule;

        /// <summary>
        /// A new empty path on every read.
        /// </summary>
        public static GeneralPath Empty
        {
            // Each read returns a separate instance, so a caller that adds to it changes no other
            // caller's path.
            get { return new GeneralPath(); }
        }

        /// <summary>
        /// Empty path with the non-zero winding rule.
        /// </summary>
        public GeneralPath()
            : this(PathIteratorWindRule.NonZero)
        {
        }

        public GeneralPath(PathIteratorWindRule rule)
        {
            m_windingRule = rule;
            m_pointTypes = new PathIteratorSeg[InitSize];
            m_coords = new double[InitSize * 2];
        }

        /// <summary>
        /// Path with the outline of the shape (and its winding rule when it has one).
        /// </summary>
        public GeneralPath(Shape shape)
            : this()
        {
            // A null shape yields an empty path with the non-zero rule.
            if (shape == null)
            {
                return;
            }
            // A GeneralPath source is copied directly into new arrays, so the two paths share no
            // storage.
            GeneralPath path = shape as GeneralPath;
            if (path != null)
            {
                CopyFrom(path);
                return;
            }
            PathIterator pi = shape.GetPathIterator(null);
            // The source iterator's winding rule replaces the non-zero default set by this().
            m_windingRule = pi.GetWindingRule();
            Append(pi, false);
        }

        /// <summary>
        /// Closed polygon through the points.
        /// </summary>
        public GeneralPath(IEnumerable<Point2D> points)
            : this()
        {
            // The first point starts the subpath and each later one adds a line. Three points give
            // MoveTo, LineTo, LineTo, Close: 4 types and 6 coordinates.
            foreach (Point2D p in points)
            {
                if (m_numTypes == 0)
                {
                    MoveTo(p);
                }
                else
                {
                    LineTo(p);
                }
            }
            // No points leave the path empty. A single point still gets a Close right after its
            // MoveTo.
            if (m_numTypes > 0)
            {
                ClosePath();
            }
        }

        /// <summary>
        /// Open path along the lines. With joinLines each line after the first is drawn on from
        /// the previous end, across any gap; otherwise each line is its own subpath.
        /// </summary>
        public GeneralPath(IEnumerable<Line2D> lines, bool joinLines)
            : this()
        {
            foreach (Line2D line in lines)
            {
                // With joinLines, only the first line's start is used, and each later line adds
                // only its end point. Without it, every line is a MoveTo followed by a LineTo.
                if (!joinLines || m_numTypes == 0)
                {
                    MoveTo(line.X1, line.Y1);
                }
                LineTo(line.X2, line.Y2);
            }
        }

        protected GeneralPath(GeneralPath s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            CopyFrom(s);
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new GeneralPath(this, mapDict);
        }

        /// <summary>
        /// Only the used entries are copied. The capacity is at least InitSize, so NeedRoom always
        /// has a non-zero length to grow from.
        /// </summary>
        private void CopyFrom(GeneralPath path)
        {
            m_windingRule = path.m_windingRule;
            m_numTypes = path.m_numTypes;
            m_numCoords = path.m_numCoords;
            m_pointTypes = new PathIteratorSeg[Math.Max(path.m_numTypes, InitSize)];
            Array.Copy(path.m_pointTypes, m_pointTypes, path.m_numTypes);
            m_coords = new double[Math.Max(path.m_numCoords, InitSize * 2)];
            Array.Copy(path.m_coords, m_coords, path.m_numCoords);
        }

        public PathIteratorWindRule WindingRule
        {
            get { return m_windingRule; }
            set { m_windingRule = value; }
        }

        public PathIteratorWindRule GetWindingRule()
        {
            return m_windingRule;
        }

        #region building

        /// <summary>
        /// Every segment method calls this before writing one type entry and newCoords coordinates.
        /// Only MoveTo passes needMove false, so the first segment of any path built here is a
        /// MoveTo.
        /// </summary>
        private void NeedRoom(bool needMove, int newCoords)
        {
            // Only an empty path fails this check. A LineTo straight after a Close is accepted and
            // continues from the closed subpath.
            if (needMove && m_numTypes == 0)
            {
                throw new InternalError("missing initial moveto in path definition");
            }
            if (m_numTypes >= m_pointTypes.Length)
            {
                // The type array doubles until the step would exceed 500: 20, 40, 80 and so on up
                // to 640, then 1140.
                Array.Resize(ref m_pointTypes, m_pointTypes.Length + Math.Min(Math.Max(m_pointTypes.Length, 1), ExpandMax));
            }
            if (m_numCoords + newCoords > m_coords.Length)
            {
                // The coordinate array also doubles up to steps of 1000, but it always grows by at
                // least newCoords. From 40 used of 40, a CurveTo grows it by max(min(40, 1000), 6)
                // = 40, to 80.
                Array.Resize(ref m_coords, m_coords.Length + Math.Max(Math.Min(Math.Max(m_coords.Length, 2), ExpandMax * 2), newCoords));
            }
        }

        /// <summary>
        /// Starts a new subpath. A MoveTo right after another MoveTo replaces it.
        /// </summary>
        public void MoveTo(double x, double y)
        {
            // A trailing MoveTo holds the last two coordinates, so they are overwritten in place.
            // MoveTo(0,0) followed by MoveTo(5,5) leaves a single MoveTo at (5,5).
            if (m_numTypes > 0 && m_pointTypes[m_numTypes - 1] == PathIteratorSeg.MoveTo)
            {
                m_coords[m_numCoords - 2] = x;
                m_coords[m_numCoords - 1] = y;
            }
            else
            {
                NeedRoom(false, 2);
                m_pointTypes[m_numTypes++] = PathIteratorSeg.MoveTo;
                m_coords[m_numCoords++] = x;
                m_coords[m_numCoords++] = y;
            }
        }

        public void MoveTo(Point2D p)
        {
            MoveTo(p.X, p.Y);
        }

        public void LineTo(double x, double y)
        {
            NeedRoom(true, 2);
            m_pointTypes[m_numTypes++] = PathIteratorSeg.LineTo;
            m_coords[m_numCoords++] = x;
            m_coords[m_numCoords++] = y;
        }

        public void LineTo(Point2D p)
        {
            LineTo(p.X, p.Y);
        }

        public void QuadTo(double x1, double y1, double x2, double y2)
        {
            NeedRoom(true, 4);
            m_pointTypes[m_numTypes++] = PathIteratorSeg.QuadTo;
            m_coords[m_numCoords++] = x1;
            m_coords[m_numCoords++] = y1;
            m_coords[m_numCoords++] = x2;
            m_coords[m_numCoords++] = y2;
        }

        public void QuadTo(Point2D ctrl, Point2D end)
        {
            QuadTo(ctrl.X, ctrl.Y, end.X, end.Y);
        }

        public void CurveTo(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            NeedRoom(true, 6);
            m_pointTypes[m_numTypes++] = PathIteratorSeg.CubicTo;
            m_coords[m_numCoords++] = x1;
            m_coords[m_numCoords++] = y1;
            m_coords[m_numCoords++] = x2;
            m_coords[m_numCoords++] = y2;
            m_coords[m_numCoords++] = x3;
            m_coords[m_numCoords++] = y3;
        }

        public void CurveTo(Point2D ctrl1, Point2D ctrl2, Point2D end)
        {
            CurveTo(ctrl1.X, ctrl1.Y, ctrl2.X, ctrl2.Y, end.X, end.Y);
        }

        /// <summary>
        /// Closes the current subpath by a line back to its start; a repeated close is ignored.
        /// </summary>
        public void ClosePath()
        {
            // On an empty path this reaches NeedRoom(true, 0), which throws InternalError. A Close
            // needs room for its type entry only.
            if (m_numTypes == 0 || m_pointTypes[m_numTypes - 1] != PathIteratorSeg.Close)
            {
                NeedRoom(true, 0);
                m_pointTypes[m_numTypes++] = PathIteratorSeg.Close;
            }
        }

        /// <summary>
        /// The shape's outline is taken untransformed.
        /// </summary>
        public void Append(Shape s, bool connect)
        {
            Append(s.GetPathIterator(null), connect);
        }

        /// <summary>
        /// Appends the segments of the iterator. With connect, its first MoveTo becomes a line
        /// from the current point (dropped when it lands on the current point).
        /// </summary>
        public void Append(PathIterator pi, bool connect)
        {
            // Six entries hold the largest segment, a cubic curve.
            double[] coords = new double[6];
            while (!pi.IsDone())
            {
                switch (pi.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                        // Without connect, or on an empty path, the segment stays a MoveTo, and it
                        // may replace a trailing MoveTo.
                        if (!connect || m_numTypes < 1 || m_numCoords < 1)
                        {
                            MoveTo(coords[0], coords[1]);
                            break;
                        }
                        // After a Close the last stored point is not the current point, so the
                        // match is skipped. If the path ends at (3,4) and the iterator starts at
                        // (3,4), nothing is added; a start at (5,6) adds LineTo(5,6).
                        if (m_pointTypes[m_numTypes - 1] != PathIteratorSeg.Close &&
                            m_coords[m_numCoords - 2] == coords[0] &&
                            m_coords[m_numCoords - 1] == coords[1])
                        {
                            break;
                        }
                        LineTo(coords[0], coords[1]);
                        break;
                    case PathIteratorSeg.LineTo:
                        LineTo(coords[0], coords[1]);
                        break;
                    case PathIteratorSeg.QuadTo:
                        QuadTo(coords[0], coords[1], coords[2], coords[3]);
                        break;
                    case PathIteratorSeg.CubicTo:
                        CurveTo(coords[0], coords[1], coords[2], coords[3], coords[4], coords[5]);
                        break;
                    case PathIteratorSeg.Close:
                        ClosePath();
                        break;
                }
                pi.Next();
                // Only the iterator's first segment is subject to connect, so later MoveTos always
                // start new subpaths.
                connect = false;
            }
        }

        /// <summary>
        /// The counts are cleared, but the arrays keep their capacity and old values, and the
        /// winding rule stays.
        /// </summary>
        public void Reset()
        {
            m_numTypes = 0;
            m_numCoords = 0;
        }

        #endregion

        #region raw data

        public bool IsEmpty()
        {
            return m_numTypes == 0;
        }

        /// <summary>
        /// True when the path is empty or its last segment closes a subpath, so that the next
        /// point has to start a new one.
        /// </summary>
        public bool IsClosed()
        {
            return m_numTypes == 0 || m_pointTypes[m_numTypes - 1] == PathIteratorSeg.Close;
        }

        public int GetNumTypes()
        {
            return m_numTypes;
        }

        /// <summary>
        /// Number of used entries of the coordinate array (two per point).
        /// </summary>
        public int GetNumCoords()
        {
            return m_numCoords;
        }

        /// <summary>
        /// The coordinate array itself (x, y pairs; only GetNumCoords entries are used). Changes
        /// to it change the path.
        /// </summary>
        public double[] GetPointCoords()
        {
            return m_coords;
        }

        /// <summary>
        /// Moves the end point of the last segment that has coordinates. After a Close, that is the
        /// point before the close. Nothing happens on an empty path.
        /// </summary>
        public void SetLastPointCoords(double x, double y)
        {
            if (m_numCoords < 2)
            {
                return;
            }
            m_coords[m_numCoords - 2] = x;
            m_coords[m_numCoords - 1] = y;
        }

        public Point2D GetFirstPoint()
        {
            // Because the first segment is always a MoveTo, these are its coordinates.
            return m_numCoords < 2 ? Point2D.NaN : new Point2D(m_coords[0], m_coords[1]);
        }

        /// <summary>
        /// The point the next segment starts from: the last point, or after a close the start of
        /// the closed subpath. NaN for an empty path.
        /// </summary>
        public Point2D GetCurrentPoint()
        {
            int index = m_numCoords;
            if (m_numTypes < 1 || index < 1)
            {
                return Point2D.NaN;
            }
            if (m_pointTypes[m_numTypes - 1] == PathIteratorSeg.Close)
            {
                // The loop walks back from the Close and removes each segment's coordinates from
                // index until it reaches the subpath's MoveTo. Close entries on the way have no
                // coordinates and are skipped. The loop stops above 0 because entry 0 is the first
                // MoveTo, at coords[0] and coords[1]. For MoveTo(0,0) LineTo(1,0) LineTo(1,1)
                // Close MoveTo(5,5) LineTo(6,5) Close, index goes from 10 to 8 and the result is
                // (5,5).
                for (int i = m_numTypes - 2; i > 0; i--)
                {
                    switch (m_pointTypes[i])
                    {
                        case PathIteratorSeg.MoveTo:
                            return new Point2D(m_coords[index - 2], m_coords[index - 1]);
                        case PathIteratorSeg.LineTo:
                            index -= 2;
                            break;
                        case PathIteratorSeg.QuadTo:
                            index -= 4;
                            break;
                        case PathIteratorSeg.CubicTo:
                            index -= 6;
                            break;
                    }
                }
                return new Point2D(m_coords[0], m_coords[1]);
            }
            return new Point2D(m_coords[index - 2], m_coords[index - 1]);
        }

        /// <summary>
        /// Rounds every coordinate to 9 decimals.
        /// </summary>
        public void RoundValues()
        {
            // Only the used entries are rounded. The spare capacity beyond them is left as it is.
            for (int i = 0; i < m_numCoords; i++)
            {
                m_coords[i] = Math.Round(m_coords[i], 9);
            }
        }

        #endregion

        #region transforming

        public void Transform(AffineTransform at)
        {
            // Transforms the stored points in place. Curve control points are moved like any other
            // point.
            at.Transform(m_coords, 0, m_coords, 0, m_numCoords / 2);
        }

        public GeneralPath CreateTransformedPath(AffineTransform at)
        {
            // The transform is applied to a copy, which leaves this path unchanged. A null
            // transform returns a plain copy.
            GeneralPath result = Clone();
            if (at != null)
            {
                result.Transform(at);
            }
            return result;
        }

        public Shape CreateTransformedShape(AffineTransform at)
        {
            return CreateTransformedPath(at);
        }

        /// <summary>
        /// Moves the path so that its bounds start at the origin.
        /// </summary>
        public void Normalize()
        {
            // The bounds include control points, so the shift is taken from the lowest stored
            // coordinates, not from the drawn curve.
            Rectangle2D bounds = GetBounds2D();
            Transform(AffineTransform.GetTranslateInstance(-bounds.MinX, -bounds.MinY));
        }

        #endregion

        #region Shape

        /// <summary>
        /// Bounds of all points of the path, curve control points included.
        /// </summary>
        public Rectangle2D GetBounds2D()
        {
            // A path without a single point gets a default rectangle.
            if (m_numCoords < 2)
            {
                return new Rectangle2D();
            }
            double x1 = m_coords[0];
            double y1 = m_coords[1];
            double x2 = x1;
            double y2 = y1;
            // Starting from the first point, the loop widens the box with every later x, y pair.
            for (int i = 2; i < m_numCoords; i += 2)
            {
                double x = m_coords[i];
                double y = m_coords[i + 1];
                if (x < x1) x1 = x;
                if (y < y1) y1 = y;
                if (x > x2) x2 = x;
                if (y > y2) y2 = y;
            }
            return new Rectangle2D(x1, y1, x2 - x1, y2 - y1);
        }

        public Rectangle2D GetBounds()
        {
            return GetBounds2D();
        }

        /// <summary>
        /// Bounds of the path with its curves flattened to lines (no control points).
        /// </summary>
        public Rectangle2D GetLinearizedBounds()
        {
            GeneralPath path = new GeneralPath();
            // Flattening with a fixed flatness of 1 keeps curve points within 1 unit and drops the
            // control points from the box.
            path.Append(GetPathIterator(null, 1), false);
            return path.GetBounds2D();
        }

        /// <summary>
        /// Inside test by the winding rule; each open subpath counts as closed.
        /// </summary>
        public bool Contains(double x, double y)
        {
            // A path of fewer than two segments cannot enclose anything. NaN or infinite
            // coordinates give false.
            if (double.IsNaN(x) || double.IsNaN(y) || double.IsInfinity(x) || double.IsInfinity(y) || m_numTypes < 2)
            {
                return false;
            }
            // With non-zero, any crossing count other than 0 means inside. Otherwise only the
            // lowest bit is tested, so an odd count means inside.
            int mask = m_windingRule == PathIteratorWindRule.NonZero ? -1 : 1;
            return (Curve.PointCrossingsForPath(GetPathIterator(null), x, y) & mask) != 0;
        }

        public bool Contains(Point2D p)
        {
            return Contains(p.X, p.Y);
        }

        public bool Intersects(double x, double y, double w, double h)
        {
            // Summing the position and size rejects a NaN in either of them. An empty or negative
            // size gives false.
            if (double.IsNaN(x + w) || double.IsNaN(y + h) || w <= 0 || h <= 0)
            {
                return false;
            }
            // The even-odd case tests the bit of value 2 in the rectangle crossing count, not bit
            // 1 as the point test does.
            int mask = m_windingRule == PathIteratorWindRule.NonZero ? -1 : 2;
            int crossings = Curve.RectCrossingsForPath(GetPathIterator(null), x, y, x + w, y + h);
            // The RectIntersects result counts as intersecting here. In the Contains check below,
            // it means not contained.
            return crossings == Curve.RectIntersects || (crossings & mask) != 0;
        }

        public bool Intersects(Rectangle2D r)
        {
            return Intersects(r.X, r.Y, r.Width, r.Height);
        }

        public bool Contains(double x, double y, double w, double h)
        {
            if (double.IsNaN(x + w) || double.IsNaN(y + h) || w <= 0 || h <= 0)
            {
                return false;
            }
            int mask = m_windingRule == PathIteratorWindRule.NonZero ? -1 : 2;
            int crossings = Curve.RectCrossingsForPath(GetPathIterator(null), x, y, x + w, y + h);
            return crossings != Curve.RectIntersects && (crossings & mask) != 0;
        }

        public bool Contains(Rectangle2D r)
        {
            return Contains(r.X, r.Y, r.Width, r.Height);
        }

        public PathIterator GetPathIterator(AffineTransform at)
        {
            return new Iterator(this, at);
        }

        public PathIterator GetPathIterator(AffineTransform at, double flatness)
        {
            // The flattening wraps the already transformed iterator, so flatness is measured in
            // transformed units.
            return new FlatteningPathIterator(GetPathIterator(at), flatness);
        }

        public double GetDistanceFromPoint(Point2D point)
        {
            return ShapeTools.GetDistanceFromPoint(this, point);
        }

        /// <summary>
        /// The points of the path, its curves flattened to lines.
        /// </summary>
        public Point2DCollection CreatePointsFromShape(AffineTransform matrix, double flatness)
        {
            return ShapeTools.CreatePointsFromShape(this, matrix, flatness);
        }

        public GeneralPath Clone()
        {
            // CopyFrom overwrites the winding rule as well, so the constructor's rule only sets
            // the starting state.
            GeneralPath result = new GeneralPath(m_windingRule);
            result.CopyFrom(this);
            return result;
        }

        public Shape Copy()
        {
            return Clone();
        }

        #endregion

        /// <summary>
        /// Walks the segments of a path, transforming the returned coordinates.
        /// </summary>
        private sealed class Iterator : PathIterator
        {
            /// <summary>
            /// The table is indexed by the numeric value of the segment type and gives the
            /// coordinate counts for MoveTo, LineTo, QuadTo, CubicTo and Close in that order.
            /// </summary>
            private static readonly int[] CoordsPerType = { 2, 2, 4, 6, 0 };

            /// <summary>
            /// The iterator reads the path's live fields rather than a copy. Segments added while
            /// iterating are visited, and replaced arrays are picked up.
            /// </summary>
            private readonly GeneralPath m_path;
            private readonly AffineTransform m_transform;
            private int m_typeIndex;
            private int m_coordIndex;

            public Iterator(GeneralPath path, AffineTransform at)
            {
                m_path = path;
                m_transform = at;
            }

            public PathIteratorWindRule GetWindingRule()
            {
                return m_path.m_windingRule;
            }

            public bool IsDone()
            {
                return m_typeIndex >= m_path.m_numTypes;
            }

            public void Next()
            {
                // The coordinate index moves past the current segment's coordinates before the
                // type index moves on.
                m_coordIndex += CoordsPerType[(int)m_path.m_pointTypes[m_typeIndex++]];
            }

            /// <summary>
            /// The coords array needs room for 6 values. A Close writes nothing and leaves the
            /// previous values in place.
            /// </summary>
            public PathIteratorSeg CurrentSegment(double[] coords)
            {
                PathIteratorSeg type = m_path.m_pointTypes[m_typeIndex];
                int numCoords = CoordsPerType[(int)type];
                if (numCoords > 0)
                {
                    if (m_transform != null)
                    {
                        // The transform maps numCoords / 2 points from the path's array into the
                        // caller's array, leaving the path unchanged.
                        m_transform.Transform(m_path.m_coords, m_coordIndex, coords, 0, numCoords / 2);
                    }
                    else
                    {
                        Array.Copy(m_path.m_coords, m_coordIndex, coords, 0, numCoords);
                    }
                }
                return type;
            }
        }
    }
}
