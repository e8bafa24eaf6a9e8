/*
 * Turns a polyline outline into a band of quadrilateral border pieces, one per edge plus optional
 * corner pieces, each with a tile direction and a tiling starting point. The path is first reduced
 * to points at a given flatness and stripped of repeated points; closed rings of non-simple
 * borders are turned out of clockwise order. GetCorners then walks the path and builds one
 * SingleCorner per vertex from where the offset neighbouring edges cross. GetBorders joins each
 * corner with the next into pieces, using the tiling schemas and the corner type. The static
 * CalculateBorder takes a lighter route through GetBordersLight and temporarily sets the static
 * CutCorners flag, which GetCornerPoints reads.
 */
using System;
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D.Shapes.Tools;
using Math = System.Math;
namespace Priteza.Geom2D.Shapes.BorderTools
{
    public class ComplexBorder
    {
        /// <summary>
        /// Working outline. When the constructor builds borders it holds the cleaned, closed result
        /// of the Shape setter; otherwise it holds the path exactly as passed in.
        /// </summary>
        private GeneralPath m_shape;
        private readonly bool m_isClosed;
        private readonly CreatingTypes m_creatingType;
        private readonly CornerTypes m_cornerType;
        /// <summary>
        /// Null until CreateBorders runs, which happens only from the constructor when
        /// autoCreateBorders is true.
        /// </summary>
        private SingleBorderCollection m_borders;
        private readonly TilingSchema m_borderTS;
        private readonly TilingSchema m_cornerTS;
        private readonly JointSettings m_jointSettings;
        private readonly bool m_isInverted;
        private readonly bool m_isSimpleBorder;
        private readonly double m_thickness;

        /// <summary>
        /// All settings are stored before Shape is assigned, because the setter reads
        /// IsSimpleBorder and IsClosed and CreateBorders reads the rest. AutoRotateTiling must also
        /// be set before CreateBorders, since GetBorders uses it.
        /// </summary>
        public ComplexBorder(GeneralPath shape, bool isClosed, CreatingTypes creatingType,
                     CornerTypes cornerType, TilingSchema borderTS,
                     TilingSchema cornerTS, JointSettings jointSettings,
                     bool autoCreateBorders, bool isInverted,
                     bool isSimpleBorder, bool autoRotateTiles, double thickness)
        {
            m_isClosed = isClosed;
            m_creatingType = creatingType;
            m_cornerType = cornerType;
            m_borderTS = borderTS;
            m_cornerTS = cornerTS;
            m_jointSettings = jointSettings;
            m_isInverted = isInverted;
            m_isSimpleBorder = isSimpleBorder;
            m_thickness = thickness;
            AutoRotateTiling = autoRotateTiles;

            if (autoCreateBorders)
            {
                Shape = shape;
                CreateBorders(m_thickness);
            }
            else
            {
                // Bypasses the setter: the path is kept without point cleanup or closing, and no
                // borders are made.
                m_shape = shape;
            }
        }

        /// <summary>
        /// Builds plain edge pieces for any shape at offset scale and always treats it as closed.
        /// The shape is flattened by its iterator with flatness 1, closed if needed, cleaned with
        /// flatness 5, corner-processed, and joined by GetBordersLight, which ignores corner types
        /// and tiling.
        /// </summary>
        public static SingleBorderCollection CalculateBorder(Shape shape, double scale, bool cutCorners= false)
        {
            // CutCorners is static and is read deep inside GetCornerPoints, so it is swapped in
            // here; the finally block restores the previous value even when a step throws.
            var prevCutCorners = CutCorners;
            CutCorners = cutCorners;
            try
            {
                GeneralPath path = new GeneralPath();

                PathIterator iterator = shape.GetPathIterator(null, 1);
                path.Append(iterator, false);

                if (path.IsClosed() == false)
                    path.ClosePath();

                // Passing isSimpleBorder false with closed true makes RemoveRepeatingPoints
                // reverse a clockwise ring, so every ring reaches GetCorners in non-clockwise
                // order.
                path = RemoveRepeatingPoints(path, 5, false, true);

                return GetBordersLight(GetCorners(path, scale, true));
            }
            finally
            {
                CutCorners = prevCutCorners;
            }
            
        }

        public bool AutoRotateTiling
        {
            get;
            set;
        }


        public GeneralPath Shape
        {
            get
            {
                return m_shape;
            }
            // Flatness 5 is used here. RemoveRepeatingPoints already ends every non-empty result
            // with ClosePath, so the check below acts only on other results, such as the empty
            // path returned when no points remain.
            set
            {
                m_shape = RemoveRepeatingPoints(value, 5, IsSimpleBorder, IsClosed);

                if (m_shape.IsClosed() == false)
                    m_shape.ClosePath();
            }
        }

        public bool IsClosed
        {
            get { return m_isClosed; }
        }

        public CreatingTypes CreatingType
        {
            get { return m_creatingType; }
        }

        public CornerTypes CornerType
        {
            get { return m_cornerType; }
        }

        public SingleBorderCollection Borders
        {
            get { return m_borders; }
        }

        public TilingSchema BorderTS
        {
            get { return m_borderTS; }
        }

        public TilingSchema CornerTS
        {
            get { return m_cornerTS; }
        }

        public JointSettings JointSettings
        {
            get { return m_jointSettings; }
        }

        public bool IsInverted
        {
            get { return m_isInverted; }
        }

        public bool IsSimpleBorder
        {
            get { return m_isSimpleBorder; }
        }

        public double Thickness
        {
            get { return m_thickness; }
        }

        /// <summary>
        /// Chooses the source path and offset sign by CreatingType, then computes corners and edge
        /// pieces. Left uses the shape and +borderHeight as they are; Right only flips the sign.
        /// Center first scales the path by half the height (ShapeScaler for closed shapes,
        /// ShapeTools for open ones), re-cleans it at flatness 1, then uses the negated full
        /// height. For example, thickness 10 gives a path scaled by 5 and corners offset by -10.
        /// </summary>
        private void CreateBorders(double borderHeight)
        {
            double border3DHeight = borderHeight;
            GeneralPath tmpPath = Shape.Clone();

            if (CreatingType == CreatingTypes.Right)
            {
                border3DHeight *= -1;
            }
            else
                if (CreatingType == CreatingTypes.Center)
                {
                    if (IsClosed == true)
                    {
                        tmpPath = new GeneralPath(ShapeScaler.ScaleShapeProtected(new Area(tmpPath), border3DHeight / 2, false));
                    }
                    else
                    {
                        tmpPath = ShapeTools.ScaleNonClosedPath(tmpPath, border3DHeight / 2);
                    }
                    tmpPath = RemoveRepeatingPoints(tmpPath, 1, IsSimpleBorder, IsClosed);
                    border3DHeight *= -1;
                }

            SingleCornerCollection corners = GetCorners(tmpPath, border3DHeight, IsClosed);
            m_borders = GetBorders(corners);
        }

        /// <summary>
        /// Walks a path of MoveTo, LineTo and Close segments and returns corners in vertex order. A
        /// corner needs both neighbours, so each inner vertex is added one LineTo late, and the
        /// first and last vertices are handled at Close. For a closed square p0..p3, the three
        /// LineTo steps add corners at p1 and p2; Close inserts p0 in front and appends p3, giving
        /// four corners.
        /// </summary>
        private static SingleCornerCollection GetCorners(GeneralPath workShape, double tileHeight, bool isClosed)
        {
            PathIterator iterator = workShape.GetPathIterator(null);

            Point2D startPoint = Point2D.NaN;
            Point2D secondPoint = Point2D.NaN;
            Point2D priorPrevPoint = Point2D.NaN;
            Point2D prevPoint = Point2D.NaN;
            int index = 0;

            SingleCornerCollection corners = new SingleCornerCollection();
            double[] segment = new double[6];

            while (!iterator.IsDone())
            {
                PathIteratorSeg pathIteratorSeg = iterator.CurrentSegment(segment);
                switch (pathIteratorSeg)
                {
                    case PathIteratorSeg.MoveTo:
                        startPoint = new Point2D(segment[0], segment[1]);
                        prevPoint = startPoint;
                        priorPrevPoint = startPoint;
                        break;
                    case PathIteratorSeg.LineTo:
                        index++;
                        Point2D curPoint = new Point2D(segment[0], segment[1]);
                        // secondPoint is kept for the wrap-around corner at the start, or for the
                        // start cap of an open path.
                        if (index == 1)
                        {
                            secondPoint = curPoint;
                        }

                        // From the second LineTo on, prevPoint has neighbours on both sides, so
                        // its corner is built from priorPrevPoint, prevPoint and curPoint.
                        if (index >= 2)
                        {
                            corners.Add(GetCornerPoints(priorPrevPoint, prevPoint, curPoint, tileHeight));
                            priorPrevPoint = prevPoint;
                        }
                        prevPoint = curPoint;
                        break;
                    case PathIteratorSeg.Close:
                        // A closed path with at least two line segments wraps around: the start
                        // vertex takes the last point as predecessor, and the last vertex takes
                        // the start point as successor. Every other case, including a closed flag
                        // with only one segment, gets flat end caps.
                        if (isClosed && index > 1)
                        {
                            corners.Insert(0, GetCornerPoints(prevPoint, startPoint, secondPoint, tileHeight));
                            corners.Add(GetCornerPoints(priorPrevPoint, prevPoint, startPoint, tileHeight));
                        }
                        else
                        {
                            // End caps have NaN projections and are neither straight nor inner.
                            // Their corner point is the offset start of the first segment or the
                            // offset end of the last one, and their source point is the path end
                            // itself.
                            Line2D outlineFirstPoint = LineSpline.GetOutline(new Line2D(startPoint, secondPoint), tileHeight);
                            corners.Insert(0, new SingleCorner(outlineFirstPoint.GetP1(), Point2D.NaN, Point2D.NaN, startPoint, false, false));

                            Line2D outlineLastPoint = LineSpline.GetOutline(new Line2D(priorPrevPoint, prevPoint), tileHeight);
                            corners.Add(new SingleCorner(outlineLastPoint.GetP2(), Point2D.NaN, Point2D.NaN, prevPoint, false, false));
                        }
                        break;
                    default:
                        // Quadratic and cubic segments throw, so the path must already consist of
                        // straight lines, as RemoveRepeatingPoints produces.
                        throw new NotImplementedException();
                }
                iterator.Next();
            }
            return corners;
        }

        /// <summary>
        /// Intersects the infinite lines through both segments. tmpx is the parameter t along
        /// line1, and the result is line1.P1 + t·(line1.P2 − line1.P1). For line1 (0,0)-(1,0) and
        /// line2 (2,-1)-(2,1), the numerator is 4 and the denominator 2, so t = 2 and the point is
        /// (2,0). Parallel lines make the denominator zero.
        /// </summary>
        private static Point2D CalculateCrossPoint(Line2D line1, Line2D line2)
        {
            double tmpx = ((line2.X2 - line2.X1) * (line1.Y1 - line2.Y1) - (line2.Y2 - line2.Y1) * (line1.X1 - line2.X1)) /
                        ((line2.Y2 - line2.Y1) * (line1.X2 - line1.X1) - (line2.X2 - line2.X1) * (line1.Y2 - line1.Y1));
            return new Point2D(line1.X1 + tmpx * (line1.X2 - line1.X1), line1.Y1 + tmpx * (line1.Y2 - line1.Y1));
        }

        /// <summary>
        /// False by default; only CalculateBorder changes it, and only for the duration of its own
        /// call.
        /// </summary>
        private static bool CutCorners { get; set; }


        /// <summary>
        /// Builds the corner for vertex pt2 between edges pt1-pt2 and pt2-pt3, both offset by
        /// scaleCoeff. The corner point is where the two offset lines meet, so its distance from
        /// pt2 grows as the turn sharpens: offset 10 at a right angle puts it about 14.1 away. The
        /// two projections and the straight flag feed the corner piece in GetBorders.
        /// </summary>
        private static SingleCorner GetCornerPoints(Point2D pt1, Point2D pt2, Point2D pt3, double scaleCoeff)
        {
            Line2D prevLine = LineSpline.GetOutline(new Line2D(pt1, pt2), scaleCoeff);
            Line2D curLine = LineSpline.GetOutline(new Line2D(pt2, pt3), scaleCoeff);
            Point2D crossPoint = CalculateCrossPoint(prevLine, curLine);
            // Parallel offset lines give no intersection; the start of the next offset line is used
            // instead.
            if (crossPoint.IsNaN())
                crossPoint = curLine.GetP1();

            // With CutCorners set, a corner point farther than 1.5·|scaleCoeff| from the vertex is
            // pulled back along the same direction. For offset 10, a right angle (14.1 away) is
            // kept, while a 60 degree vertex (about 20 away) is moved to 15.
            if (CutCorners)
            {
                Vector2D v = (crossPoint - pt2);

                if (v.Length() > Math.Abs(scaleCoeff)*1.5)
                {
                    v.Normalize();
                    crossPoint = pt2 + v*Math.Abs(scaleCoeff)*1.5;
                }
            }

            Point2D projection1 = Point2D.NaN;
            Point2D projection2 = Point2D.NaN;
            Segment2D prevSegment = null;
            Segment2D curSegment = null;
            // The sign of the turn decides which side is inner. Direction 0 (collinear
            // points) is handled like an outer turn.
            int direction = Line2D.RelativeCCW(pt1.X, pt1.Y, pt2.X, pt2.Y, pt3.X, pt3.Y);

            // A negative offset lies on the other side of the path, so the turn sign is flipped;
            // direction 1 then keeps meaning the offset is on the inner side of the turn.
            if (scaleCoeff < 0)
                direction *= -1;

            // At an outer turn the vertex is projected onto both offset segments; at an inner turn
            // the corner point is projected onto both source segments. Either way, source, first
            // projection, corner and second projection form the quad GetBorders uses as the corner
            // piece.
            if (direction <= 0)
            {
                prevSegment = new Segment2D(prevLine.GetP1(), prevLine.GetP2());
                curSegment = new Segment2D(curLine.GetP1(), curLine.GetP2());

                projection1 = prevSegment.Project(pt2);
                projection2 = curSegment.Project(pt2);
            }
            else
                if (direction == 1)
                {
                    prevSegment = new Segment2D(pt1, pt2);
                    curSegment = new Segment2D(pt2, pt3);

                    projection1 = prevSegment.Project(crossPoint);
                    projection2 = curSegment.Project(crossPoint);
                }

            bool isInner = direction == 1;

            bool isStreight = false;
            // The angle is taken modulo 90, so only turns within about a degree of a multiple of
            // 90 count as straight: a remainder below 1, or between 89 and 91.
            double tmpAngle = prevSegment.GetAngle(curSegment) % 90;

            if (tmpAngle < 1 || (tmpAngle > 89 && tmpAngle < 91))
                isStreight = true;

            // A corner next to an edge shorter than the offset is never marked straight.
            if (pt1.Distance(pt2) < Math.Abs(scaleCoeff) || pt2.Distance(pt3) < Math.Abs(scaleCoeff))
                isStreight = false;

            SingleCorner corner = new SingleCorner(crossPoint, projection1, projection2, pt2, isStreight, isInner);

            return corner;
        }

        /// <summary>
        /// Rebuilds the path as a polyline of points taken at the given flatness, with repeated
        /// points removed; an empty point list yields an empty path. The result always ends with
        /// ClosePath, even for open paths, and GetCorners depends on that Close segment to add its
        /// first and last corners. Whether those ends wrap is then decided by the isClosed flag,
        /// not by the path.
        /// </summary>
        private static GeneralPath RemoveRepeatingPoints(GeneralPath path, double flatness, bool isSimpleBorder, bool isClosed)
        {
            Point2DCollection points = ShapeTools.CreatePointsFromShape(path, null, flatness);

            RingTools.RemoveRepeatingPoints(points, isClosed);

            GeneralPath newPath = new GeneralPath();
            if (points.Count == 0)
                return newPath;

            if (isSimpleBorder == false && isClosed)
            {
                if (DirectionCalculator.GetRingBypassDirection(points) == Directions.Clockwise)
                {
                    points.Reverse();
                }
            }

            newPath.MoveTo(points[0]);
            for (int i = 1; i < points.Count; i++)
                newPath.LineTo(points[i]);

            newPath.ClosePath();

            return newPath;
        }

        /// <summary>
        /// Joins each corner with the next into pieces. With CornerType Non, each edge gives one
        /// quad from its two source points and two corner points. With CornerType Line, each
        /// straight corner also gets its own Corner piece, and the edge quads stop at the
        /// projections instead. Other corner types produce no pieces.
        /// </summary>
        private SingleBorderCollection GetBorders(SingleCornerCollection corners)
        {
            SingleBorderCollection borders = new SingleBorderCollection();

            // maxSideSize is the tile length passed to GetStartingPoint: the thickness without a
            // schema, the tile width with one, or the larger of width and height when tiles may be
            // rotated.
            double maxSideSize = Thickness;

            if (BorderTS != null)
            {
                double borderInnerCornerMaxSize = BorderTS.TileSize(this.JointSettings).Width;
                if (AutoRotateTiling)
                {
                    double stylobatHeight = BorderTS.TileSize(this.JointSettings).Height;
                    maxSideSize = stylobatHeight > borderInnerCornerMaxSize ? stylobatHeight : borderInnerCornerMaxSize;
                }
                else
                {
                    maxSideSize = borderInnerCornerMaxSize;
                }
            }

            // Offset of the starting point from the edge midpoint; with a schema it comes from the
            // schema's calculated thickness.
            var startingPointShift = BorderTS == null? Thickness: Priteza.Datamodel.Regions.Borders.BorderCalculator.CalculateThickness(BorderTS, JointSettings, AutoRotateTiling);

            for (int i = 0; i < corners.Count; i++)
            {
                SingleCorner corner = corners[i];
                // The loop ends at the first next corner whose corner point is NaN.
                SingleCorner nextCorner = corners.GetNext(i, IsClosed);

                if (Point2D.IsNaN(nextCorner.CornerPoint))
                    break;

                GeneralPath newBorderShape = new GeneralPath();

                // Unit vector from this vertex to the next. It is the edge piece's tile direction,
                // and its normal shifts the starting point off the edge.
                Vector2D tmpVect = new Vector2D(corner.SourcePoint, nextCorner.SourcePoint);
                tmpVect.Normalize();

                Vector2D tileNormal = tmpVect.Normal();
                tileNormal.Normalize();

                SingleBorder border;
                Point2D borderStartingPoint;
                if (CornerType == CornerTypes.Non)
                {
                    newBorderShape.MoveTo(corner.SourcePoint);
                    newBorderShape.LineTo(corner.CornerPoint);
                    newBorderShape.LineTo(nextCorner.CornerPoint);
                    newBorderShape.LineTo(nextCorner.SourcePoint);
                    newBorderShape.ClosePath();

                    borderStartingPoint = GetStartingPoint(corner.SourcePoint, nextCorner.SourcePoint, corner.CornerPoint, nextCorner.CornerPoint,
                        maxSideSize, tileNormal, tmpVect, startingPointShift, newBorderShape);

                    border = new SingleBorder(SingleBorderType.Line, newBorderShape, tmpVect, borderStartingPoint);

                    borders.Add(border);
                }
                else
                    if (CornerType == CornerTypes.Line)
                    {
                        Point2D cp1 = corner.SourcePoint;
                        Point2D cp2 = corner.CornerPoint;
                        Point2D cp3 = nextCorner.SourcePoint;
                        Point2D cp4 = nextCorner.CornerPoint;

                        // At a straight corner the edge piece begins at the second projection. On
                        // the inner side this replaces the source point; on the outer side it
                        // replaces the offset point, so the edge quad does not reach into the
                        // corner piece.
                        if (corner.IsStreight)
                        {
                            if (corner.IsInner)
                            {
                                cp1 = corner.SecondProjection;
                            }
                            else
                            {
                                cp2 = corner.SecondProjection;
                            }

                            GeneralPath cornerShape = new GeneralPath();
                            cornerShape.MoveTo(corner.SourcePoint);
                            cornerShape.LineTo(corner.FirstProjection);
                            cornerShape.LineTo(corner.CornerPoint);
                            cornerShape.LineTo(corner.SecondProjection);
                            cornerShape.ClosePath();

                            Vector2D v = corner.CornerPoint - corner.SourcePoint;
                            v.Normalize();

                            // The corner piece's starting point is moved thickness·√2/2 from the
                            // source toward the corner point, the half-diagonal of a square with
                            // that side; thickness 10 gives about 7.07. A NaN thickness from the
                            // calculator falls back to Thickness.
                            double thickness = Priteza.Datamodel.Regions.Borders.BorderCalculator.CalculateThickness(BorderTS, JointSettings, AutoRotateTiling);
                            if (double.IsNaN(thickness))
                                thickness = Thickness;

                            thickness *= Math.Sqrt(2)/2;

                            borderStartingPoint = corner.SourcePoint + v*thickness;
                            Vector2D tileDirection = tmpVect;
                            double alpha = 0;
                            // alpha turns the edge direction by quarter turns. Right and Center
                            // give π/2 for inner and 0 for outer corners, Left swaps the two, and
                            // IsInverted adds one more quarter turn in each case. Any other
                            // CreatingType leaves alpha at 0.
                            if (CreatingType == CreatingTypes.Right ||
                                CreatingType == CreatingTypes.Center)
                            {
                                if (corner.IsInner)
                                {
                                    alpha = IsInverted ? Math.PI : Math.PI/2;
                                }
                                else
                                {
                                    alpha = IsInverted ? Math.PI/2 : 0;
                                }
                            }
                            else
                                if (CreatingType == CreatingTypes.Left)
                                {
                                    if (corner.IsInner)
                                    {
                                        alpha = IsInverted ? Math.PI/2 : 0;
                                    }
                                    else
                                    {
                                        alpha = IsInverted ? Math.PI : Math.PI/2;
                                    }
                                }

                            tileDirection = tileDirection.Rotate(alpha);

                            border = new SingleBorder(SingleBorderType.Corner, cornerShape, tileDirection, borderStartingPoint);
                            borders.Add(border);
                        }

                        // A straight next corner shortens the far end the same way, using its
                        // first projection.
                        if (nextCorner.IsStreight)
                        {
                            if (nextCorner.IsInner)
                            {
                                cp3 = nextCorner.FirstProjection;
                            }
                            else
                            {
                                cp4 = nextCorner.FirstProjection;
                            }
                        }

                        borderStartingPoint = GetStartingPoint(cp1, cp3, cp2, cp4, maxSideSize, tileNormal, tmpVect, startingPointShift, newBorderShape);

                        newBorderShape.MoveTo(cp1);
                        newBorderShape.LineTo(cp2);
                        newBorderShape.LineTo(cp4);
                        newBorderShape.LineTo(cp3);
                        newBorderShape.ClosePath();

                        border = new SingleBorder(SingleBorderType.Line, newBorderShape, tmpVect, borderStartingPoint);
                        borders.Add(border);
                    }
            }

            return borders;
        }

        /// <summary>
        /// Picks where tiling of a piece starts. The offset corners are projected onto the source
        /// segment, and each end is widened to its projection when that lies beyond the source
        /// point, so pp1-pp2 covers the longer side. The point is the middle of that span moved
        /// half of scaleCoeff along the normal; the minus side is tried first, and the plus side is
        /// used if the first point is not inside borderShape.
        /// </summary>
        private static Point2D GetStartingPoint(Point2D source1, Point2D source2,
                                 Point2D corner1, Point2D corner2, double tileWidth,
                                 Vector2D normal, Vector2D curVector, double scaleCoeff, Shape borderShape)
        {
            Segment2D baseSegment = new Segment2D(source1, source2);

            Point2D p1 = baseSegment.Project(corner1);
            Point2D p2 = baseSegment.Project(corner2);

            Point2D pp1 = (source2.DistanceSqr(p1) > source2.DistanceSqr(source1)) ? p1 : source1;
            Point2D pp2 = (source1.DistanceSqr(p2) > source1.DistanceSqr(source2)) ? p2 : source2;

            Point2D middlePoint = Point2D.GetMiddlePoint(pp1, pp2);
            Point2D startingPoint = middlePoint - normal * scaleCoeff / 2;
            if (borderShape.Contains(startingPoint) == false)
            {
                startingPoint = middlePoint + normal * scaleCoeff / 2;
            }

            // Tiles narrower than 1 leave the point in the middle.
            if (tileWidth < 1)
                return startingPoint;

            // begPart is the distance from the span start to a tile centred on the middle, and
            // restPart is what is left of it after whole tiles. When restPart is over 1 and at
            // most half a tile, the point moves half a tile along the edge. For a span of 100:
            // tile 30 gives rest 5 and a shift of 15; tile 20 gives rest 0 and no shift; tile 40
            // gives rest 30 and no shift.
            double begPart = pp1.Distance(pp2) / 2 - tileWidth / 2;
            double restPart = begPart % tileWidth;
            if (restPart <= tileWidth / 2 || Math.Abs(restPart - tileWidth / 2) < 1E-6)
            {
                if (restPart > 1)
                    startingPoint = startingPoint + curVector * tileWidth / 2;
            }

            return startingPoint;
        }

        /// <summary>
        /// Edge quads for every corner and its successor, wrapping from last to first, with no
        /// corner pieces, a NaN tile direction and the source point as starting point.
        /// </summary>
        private static SingleBorderCollection GetBordersLight(SingleCornerCollection corners)
        {
             SingleBorderCollection borders = new SingleBorderCollection();

            for (int i = 0; i < corners.Count; i++)
            {
                var corner = corners[i];
                var nextCorner = corners.GetNext(i, true);
                 GeneralPath newBorderShape = new GeneralPath();

                newBorderShape.MoveTo(corner.SourcePoint);
                newBorderShape.LineTo(corner.CornerPoint);
                newBorderShape.LineTo(nextCorner.CornerPoint);
                newBorderShape.LineTo(nextCorner.SourcePoint);
                newBorderShape.ClosePath();

                var border = new SingleBorder(SingleBorderType.Line, newBorderShape, Vector2D.NaN, corner.SourcePoint);
                 borders.Add(border);
            }

             return borders;
        }
    }
}
