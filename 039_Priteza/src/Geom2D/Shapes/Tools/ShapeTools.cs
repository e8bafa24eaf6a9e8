/*
 * Static helpers that read 2D shapes through their PathIterator, optionally transformed and
 * flattened, and turn the segments into points, lines, segments or separate shape pieces. Distance
 * and nearest-element searches run over those pieces, mostly comparing squared distances.
 * Higher-level operations build on the same pieces: offsetting shapes with nested contours through
 * contour splitting, nesting sort, edge strips and corner patches; offsetting open paths; tracing
 * a convex hull into an area; and replacing arc-like cubics with merged arcs. The remaining
 * methods are self-contained line, angle and circle intersection formulas. No state is shared
 * between calls apart from the cutCornersLength constant, and no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom2D.Triangulation;
using Priteza.Datamodel.Sanitary;
using MIConvexHull;
using System.Linq;

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Tools to work with 2D shapes
    /// </summary>
    public static class ShapeTools
    {
        /// <summary>
        /// Factor applied to the magnitude of the offset in GetCornerFixingShape to cap how far a
        /// corner patch's miter point may reach from the corner; with a coefficient of 2 the cap is
        /// 3 units.
        /// </summary>
        internal const double cutCornersLength = 1.5;
        
        /// <summary>
        /// Splits the specified shape into segments which form this shape. For example if you have Area which consists of two triangles, 
        /// you will have 6 segments (3 * 2) after calling this method.
        /// </summary>
        /// <param name="shape">The shape to split into pieces</param>
        /// <returns>List of shape's segments</returns>
        public static List<Shape> GetSeparatedShapes(Shape shape)
        {
            // Keeps every piece, including zero-length ones produced by repeated points.
            return GetSeparatedShapes(shape, false);
        }

        /// <summary>
        /// Splits the specified shape into segments which form this shape. For example if you have Area which consists of two triangles, 
        /// you will have 6 segments (3 * 2) after calling this method.
        /// </summary>
        /// <param name="shape">The shape to split into pieces</param>
        /// <param name="removeEmptyShapes">True if empty shape should be removed. It can be useful if the shape has multiple points at the same positions and you need to find the distance between two shapes.</param>
        /// <returns>List of shape's segments</returns>
        public static List<Shape> GetSeparatedShapes(Shape shape, bool removeEmptyShapes)
        {
            // The iterator is not flattened, so curves arrive as QuadTo and CubicTo and become
            // curve objects rather than polylines; the six-slot buffer fits a cubic's two control
            // points and end point.
            PathIterator iter = shape.GetPathIterator(null);
            double[] coords = new double[6];
            List<Shape> result = new List<Shape>();
            // startPt remembers the current subpath's first point for the closing line, and lastPt
            // is the pen position each new piece starts from.
            Point2D startPt = Point2D.NaN;
            Point2D lastPt = Point2D.NaN;
            while (!iter.IsDone())
            {
                switch (iter.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                        startPt = new Point2D(coords[0], coords[1]);
                        lastPt = startPt;
                        break;
                    case PathIteratorSeg.LineTo:
                        // When filtering, a piece is dropped if its end lies within about 0.316 of
                        // its start (squared distance 0.1). The pen still moves to the new point
                        // either way, so the next piece starts where this one ended.
                        if (!removeEmptyShapes || lastPt.DistanceSqr(new Point2D(coords[0], coords[1])) > 0.1)
                        {
                            result.Add(new Line2D(lastPt, new Point2D(coords[0], coords[1])));
                        }
                        lastPt = new Point2D(coords[0], coords[1]);
                        break;
                    case PathIteratorSeg.QuadTo:
                        // For a quadratic, coords[0..1] is the control point and coords[2..3] the
                        // end, so the emptiness test looks at the end only; a curve that returns
                        // to its start is dropped too when filtering.
                        if (!removeEmptyShapes || lastPt.DistanceSqr(new Point2D(coords[2], coords[3])) > 0.1)
                        {
                            result.Add(new QuadCurve2D(lastPt.X, lastPt.Y, coords[0], coords[1], coords[2], coords[3]));
                        }
                        lastPt = new Point2D(coords[2], coords[3]);
                        break;
                    case PathIteratorSeg.CubicTo:
                        // A cubic's end point is in coords[4..5]; its two control points are not
                        // part of the emptiness test.
                        if (!removeEmptyShapes || lastPt.DistanceSqr(new Point2D(coords[4], coords[5])) > 0.1)
                        {
                            result.Add(new CubicCurve2D(lastPt.X, lastPt.Y, coords[0], coords[1], coords[2], coords[3],
                                coords[4], coords[5]));
                        }
                        lastPt = new Point2D(coords[4], coords[5]);
                        break;
                    case PathIteratorSeg.Close:
                        // Close emits the line from the pen back to the subpath start; when the
                        // pen is already there the line has zero length and is removed only when
                        // filtering.
                        if (!removeEmptyShapes || lastPt.DistanceSqr(startPt) > 0.1)
                        {
                            result.Add(new Line2D(lastPt, startPt));
                        }
                        break;
                    default:
                        throw new NotImplementedException();
                }
                iter.Next();
            }
            return result;
        }

        /// <summary>
        /// Returns the smallest distance from any vertex of shape1, flattened with flatness 5, to
        /// the outline of shape2, as measured by GetDistanceFromPoint. Only shape1's vertices are
        /// sampled, so swapping the arguments can give a different value, and a shape1 with no
        /// vertices yields double.MaxValue.
        /// </summary>
        public static double GetDistanceBetweenShapes(Shape shape1, Shape shape2)
        {
            if (shape1 == null)
            {
                throw new ArgumentNullException("shape1");
            }
            if (shape2 == null)
            {
                throw new ArgumentNullException("shape2");
            }
            double result = double.MaxValue;
            PathIterator iter = shape1.GetPathIterator(null, 5d);
            // The buffer holds one point: MoveTo and LineTo are the only segments whose
            // coordinates are read, and any kind other than these and Close throws.
            double[] coords = new double[2];
            while (!iter.IsDone())
            {
                PathIteratorSeg lastSegment = iter.CurrentSegment(coords);
                double pX, pY;
                switch (lastSegment)
                {
                    case PathIteratorSeg.MoveTo:
                        pX = coords[0];
                        pY = coords[1];
                        break;
                    case PathIteratorSeg.LineTo:
                        pX = coords[0];
                        pY = coords[1];
                        break;
                    case PathIteratorSeg.Close:
                        pX = double.NaN;
                        pY = double.NaN;
                        break;
                    default:
                        throw new NotImplementedException();
                }
                // Close carries no new vertex, so nothing is measured for it.
                if (lastSegment != PathIteratorSeg.Close)
                {
                    double distance = GetDistanceFromPoint(shape2, new Point2D(pX, pY));
                    if (distance < result)
                    {
                        result = distance;
                    }
                }
                iter.Next();
            }
            return result;
        }

        /// <summary>
        /// Gets the distance from point.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="point">The point.</param>
        /// <returns>the distance (in shape units)</returns>
        /// <exception cref="System.ArgumentNullException">shape</exception>
        public static double GetDistanceFromPoint(Shape shape, Point2D point)
        {
            // Flattens the shape with flatness 5 and returns the smallest
            // Line2D.GetDistanceFromPoint over all edges, closing edges included. A shape with no
            // edges returns double.MaxValue; any segment kind other than MoveTo, LineTo and Close
            // throws NotImplementedException.
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            double result = double.MaxValue;
            PathIterator iter = shape.GetPathIterator(null, 5d);
            double[] coords = new double[2];
            // lastX and lastY track the pen, startX and startY the start of the current subpath;
            // both stay NaN until a MoveTo arrives.
            double lastX = double.NaN;
            double lastY = double.NaN;
            double startX = double.NaN;
            double startY = double.NaN;
            while (!iter.IsDone())
            {
                PathIteratorSeg lastSegment = iter.CurrentSegment(coords);
                if (lastSegment == PathIteratorSeg.MoveTo)
                {
                    lastX = coords[0];
                    lastY = coords[1];
                    startX = lastX;
                    startY = lastY;
                }
                else if (lastSegment == PathIteratorSeg.LineTo)
                {
                    Line2D line = new Line2D(lastX, lastY, coords[0], coords[1]);
                    double distance = line.GetDistanceFromPoint(point);
                    if (distance < result)
                    {
                        result = distance;
                    }
                    lastX = coords[0];
                    lastY = coords[1];
                }
                else if (lastSegment == PathIteratorSeg.Close)
                {
                    // The closing edge runs from the pen back to the subpath start recorded at the
                    // last MoveTo.
                    Line2D line = new Line2D(lastX, lastY, startX, startY);
                    double distance = line.GetDistanceFromPoint(point);
                    if (distance < result)
                    {
                        result = distance;
                    }
                }
                else
                {
                    throw new NotImplementedException();
                }
                iter.Next();
            }
            return result;
        }
        
        /// <summary>
        /// Converts points to GeneralPath.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="closePath">if set to <c>true</c> path should be closed.</param>
        /// <returns>The created GeneralPath
        /// </returns>
        /// <exception cref="System.ArgumentNullException">points</exception>
        public static GeneralPath ConvertPointsToGeneralPath(Point2DCollection points, bool closePath)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }
            GeneralPath path = new GeneralPath();
            // An empty collection returns an empty path without ClosePath, even when closePath is
            // true.
            if (points.Count == 0)
            {
                return path;
            }
            // The first point opens the path with MoveTo and every later one adds a LineTo, so n
            // points give n - 1 drawn segments before the optional close.
            bool constructed = false;
            foreach (Point2D point in points)
            {
                if (!constructed)
                {
                    path.MoveTo(point);
                    constructed = true;
                }
                else
                {
                    path.LineTo(point);
                }
            }
            if (closePath)
            {
                path.ClosePath();
            }
            return path;
        }

        /// <summary>
        /// Finds the center of mass of the shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <returns>the center of mass</returns>
        /// <exception cref="System.ArgumentNullException">shape</exception>
        public static Point2D FindCenterOfMass(Shape shape)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            // Averages the vertices of the outline flattened with flatness 5. This is the plain
            // mean of the points, not an area-weighted centroid, so edges sampled with many points
            // pull the result toward themselves.
            Point2DCollection points = ShapeTools.CreatePointsFromShape(shape, null, 5d);
            if (points.Count == 0)
            {
                return Point2D.NaN;
            }
            double sumX = 0d, sumY = 0d;
            // remove duplicate
            if (points[0] == points[points.Count - 1])
            {
                // Dropping a repeated closing vertex keeps it from counting twice: for the points
                // (0,0), (2,0), (2,2), (0,2), (0,0) the mean becomes (1,1) instead of (0.8,0.8).
                points.RemoveAt(points.Count - 1);
            }
            foreach (Point2D point in points)
            {
                sumX += point.X;
                sumY += point.Y;
            }
            return new Point2D(sumX / points.Count, sumY / points.Count);
        }

        /// <summary>
        /// Returns the distance from the point to the nearest point on the outline flattened with
        /// flatness 10, found by SearchNearestPoint over the outline's lines. It does not test
        /// whether the point lies inside the shape, and it returns NaN when the outline yields no
        /// lines.
        /// </summary>
        public static double GetInscribedRadius(Shape shape, Point2D point)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            if (point.IsNaN())
            {
                throw new ArgumentException("Point can't be NaN", "point");
            }
            Point2D nearestPoint = SearchNearestPoint(CreateLinesFromShape(shape, null, 10d), point);
            if (nearestPoint.IsNaN())
            {
                return double.NaN;
            }
            return nearestPoint.Distance(point);
        }

        /// <summary>
        /// Gets the area from faces.
        /// </summary>
        /// <param name="shapes">The faces.</param>
        /// <returns>New area consists of shapes from faces</returns>
        public static Area GetAreaFromFaces(List<Shape> shapes)
        {
            // Every shape is appended with the connect flag set to true, and the combined path is
            // then turned into an Area.
            GeneralPath path = new GeneralPath();
            foreach (Shape shape in shapes)
            {
                path.Append(shape, true);
            }
            return new Area(path);
        }

        /// <summary>
        /// Gets the general path from shapes.
        /// </summary>
        /// <param name="shapes">The shapes.</param>
        /// <returns>New general path</returns>
        public static GeneralPath GetGeneralPathFromShapes(List<Shape> shapes)
        {
            GeneralPath result = new GeneralPath();
            Point2D lastPt = Point2D.NaN;
            foreach (Shape currentShape in shapes)
            {
                // Every element must be a ShapePart; any other Shape makes the cast throw
                // InvalidCastException.
                ShapePart iShape = (ShapePart)currentShape;
                // A piece is joined to the previous one only when its start equals the previous
                // end exactly; otherwise Append starts a new subpath. The first piece never
                // connects because lastPt starts as NaN.
                bool connect = !lastPt.IsNaN() && lastPt == iShape.GetP1();
                result.Append(currentShape, connect);
                lastPt = iShape.GetP2();
            }
            return result;
        }

        /// <summary>
        /// Builds the convex hull of the path's on-curve points with MIConvexHull and walks its
        /// faces, which are edges in two dimensions, into a closed Area. Returns false and leaves
        /// closedArea null once more than maxSegments edges have been collected.
        /// </summary>
        public static bool CreateClosedArea(GeneralPath path, out Area closedArea, int maxSegments = 1000)
        {
            closedArea = null;
            Point2DCollection points = ShapeTools.CreatePointsFromShape(path, true);
            // Each point becomes a two-coordinate Vertex, so the hull is computed in the plane
            // with a tolerance of 1e-10.
            Vertex[] vertexes = new Vertex[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                vertexes[i] = new Vertex(points[i].X, points[i].Y);
            }
            ConvexHull<Vertex, DefaultConvexFace<Vertex>> hull = MIConvexHull.ConvexHull.Create(vertexes, 1e-10);
            // First() throws InvalidOperationException when the hull has no faces.
            DefaultConvexFace<Vertex> firstFace = hull.Faces.First();
            DefaultConvexFace<Vertex> currentFace = hull.Faces.First();
            Line2DCollection lines = new Line2DCollection();
            // Each step records the current face's two vertices as a line and moves to
            // Adjacency[0]. The walk stops on reaching a face with the same end points as the
            // first one, or a face without neighbours.
            do
            {
                if (lines.Count > maxSegments)
                {
                    return false;
                }
                lines.Add(currentFace.Vertices[0].Position[0], currentFace.Vertices[0].Position[1],
                          currentFace.Vertices[1].Position[0], currentFace.Vertices[1].Position[1]);
                if (currentFace.Adjacency == null || currentFace.Adjacency.Length == 0)
                {
                    break;
                }
                currentFace = currentFace.Adjacency[0];
            } while (!EqualFaces(firstFace, currentFace));
            // The collected edges are closed into one path before becoming the Area.
            closedArea = new Area(lines.ToGeneralPath(true));
            return true;
        }

        private static bool EqualFaces(DefaultConvexFace<Vertex> v1, DefaultConvexFace<Vertex> v2)
        {
            // Two faces match when their first two vertices coincide in either order, each pair
            // within a squared distance of 0.00001, which is about 0.0032 apart.
            Point2D pt1 = new Point2D(v1.Vertices[0].Position[0], v1.Vertices[0].Position[1]);
            Point2D pt2 = new Point2D(v1.Vertices[1].Position[0], v1.Vertices[1].Position[1]);
            Point2D pt3 = new Point2D(v2.Vertices[0].Position[0], v2.Vertices[0].Position[1]);
            Point2D pt4 = new Point2D(v2.Vertices[1].Position[0], v2.Vertices[1].Position[1]);
            double eps = 0.00001;
            return (pt1.DistanceSqr(pt3) < eps && pt2.DistanceSqr(pt4) < eps) || 
                   (pt1.DistanceSqr(pt4) < eps && pt2.DistanceSqr(pt3) < eps);
        }

        /// <summary>
        /// Create points from shape
        /// </summary>
        /// <param name="shape">The shape to convert.</param>
        /// <param name="matrix">The affine transformation.</param>
        /// <param name="flatness">
        /// The distance which indicates the maximum allowed distance that any given sampling point can be from any concrete point on the actual curve. 
        /// If flatness is NaN control points of curves will be added also.
        /// </param>
        /// <returns>The 2D points collection</returns>
        public static Point2DCollection CreatePointsFromShape(Shape shape, AffineTransform matrix = null, double flatness = 1.0)
        {
            // A NaN flatness iterates the raw path so that curve control points are collected; any
            // other value passes the flatness to GetPathIterator. Each MoveTo and LineTo adds one
            // point, a quadratic adds its control and end point, and a cubic adds both controls
            // and its end. Close adds nothing, so a closed square built from four points yields
            // four corners.
            Point2DCollection points = new Point2DCollection();
            PathIterator iter;
            if (double.IsNaN(flatness))
            {
                iter = shape.GetPathIterator(matrix);
            }
            else
            {
                iter = shape.GetPathIterator(matrix, flatness);
            }
            // Six slots fit a cubic segment's two control points and end point.
            double[] coords = new double[6];
            while (!iter.IsDone())
            {
                switch (iter.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                    case PathIteratorSeg.LineTo:
                        points.Add(coords[0], coords[1]);
                        break;
                    case PathIteratorSeg.QuadTo:
                        points.Add(coords[0], coords[1]);
                        points.Add(coords[2], coords[3]);
                        break;
                    case PathIteratorSeg.CubicTo:
                        points.Add(coords[0], coords[1]);
                        points.Add(coords[2], coords[3]);
                        points.Add(coords[4], coords[5]);
                        break;
                }
                iter.Next();
            }
            return points;
        }

        /// <summary>
        /// Create points from the shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="skipControlPoints">Indicates if control points should be skipped</param>
        /// <returns>The 2D points collection</returns>
        public static Point2DCollection CreatePointsFromShape(Shape shape, bool skipControlPoints)
        {
            // Iterates the raw path, with no transform and no flattening. With skipControlPoints
            // set, only the end points of curves are kept; CreateClosedArea relies on this to hull
            // on-curve points only.
            Point2DCollection points = new Point2DCollection();
            PathIterator iter = shape.GetPathIterator(null);
            double[] coords = new double[6];
            while (!iter.IsDone())
            {
                switch (iter.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                    case PathIteratorSeg.LineTo:
                        points.Add(coords[0], coords[1]);
                        break;
                    case PathIteratorSeg.QuadTo:
                        if (!skipControlPoints)
                        {
                            points.Add(coords[0], coords[1]);
                        }
                        points.Add(coords[2], coords[3]);
                        break;
                    case PathIteratorSeg.CubicTo:
                        if (!skipControlPoints)
                        {
                            points.Add(coords[0], coords[1]);
                            points.Add(coords[2], coords[3]);
                        }
                        points.Add(coords[4], coords[5]);
                        break;
                }
                iter.Next();
            }
            return points;
        }

        /// <summary>
        /// Create lines from shape
        /// </summary>
        /// <param name="shape">The shape to convert.</param>
        /// <param name="matrix">The matrix.</param>
        /// <param name="flatness">
        /// The distance which indicates the maximum allowed distance that any given sampling point can be from any concrete point on the actual curve. 
        /// If flatness is NaN curves are not flattened and produce no lines.
        /// </param>
        /// <returns>The 2D lines collection</returns>
        public static Line2DCollection CreateLinesFromShape(this Shape shape, AffineTransform matrix = null, double flatness = 1.0)
        {
            // Turns each LineTo into a line from the pen and each Close into a line from the pen
            // back to the subpath start. Curve segments only move the pen and add no line, which
            // can only happen when flatness is NaN. For M(0,0) L(4,0) L(4,3) Close the result is
            // (0,0)-(4,0), (4,0)-(4,3) and (4,3)-(0,0).
            Line2DCollection result = new Line2DCollection();
            PathIterator iter;
            if (double.IsNaN(flatness))
            {
                iter = shape.GetPathIterator(matrix);
            }
            else
            {
                iter = shape.GetPathIterator(matrix, flatness);
            }
            // Here startPt holds the pen position and lastPt the start of the current subpath.
            Point2D startPt = Point2D.NaN;
            Point2D lastPt = Point2D.NaN;
            double[] coords = new double[6];
            while (!iter.IsDone())
            {
                PathIteratorSeg lastSegment = iter.CurrentSegment(coords);
                switch (lastSegment)
                {
                    case PathIteratorSeg.MoveTo:
                        startPt = new Point2D(coords[0], coords[1]);
                        lastPt = startPt;
                        break;
                    case PathIteratorSeg.LineTo:
                        Point2D newPt = new Point2D(coords[0], coords[1]);
                        // Covers a LineTo that arrives before any MoveTo: the point itself becomes
                        // the pen, which gives a zero-length first line.
                        if (startPt.IsNaN())
                        {
                            startPt = newPt;
                        }
                        result.Add(startPt, newPt);
                        startPt = newPt;
                        break;
                    case PathIteratorSeg.QuadTo:
                        newPt = new Point2D(coords[2], coords[3]);
                        startPt = newPt;
                        break;
                    case PathIteratorSeg.CubicTo:
                        newPt = new Point2D(coords[4], coords[5]);
                        startPt = newPt;
                        break;
                    case PathIteratorSeg.Close:
                        // A Close before any MoveTo leaves both points NaN and adds nothing; a
                        // Close right after a MoveTo adds a zero-length line at that point.
                        if (startPt.IsNaN())
                        {
                            startPt = lastPt;
                        }
                        if (!lastPt.IsNaN())
                        {
                            result.Add(startPt, lastPt);
                        }
                        break;
                }
                iter.Next();
            }
            return result;
        }

        /// <summary>
        /// Create segments from shape
        /// </summary>
        /// <param name="shape">The shape to convert.</param>
        /// <param name="matrix">The affine transformation.</param>
        /// <param name="flatness">Flatness parameter.</param>
        /// <returns>shape segments</returns>
        public static Segment2DCollection CreateSegmentsFromShape(Shape shape, AffineTransform matrix = null, double flatness = 1.0)
        {
            // Curves are not skipped in this overload, so an unflattened QuadTo would become its
            // chord and a CubicTo would throw NotImplementedException.
            return ShapeTools.CreateSegmentsFromShape(shape, matrix, flatness, false);
        }

        public static Segment2DCollection CreateSegmentsFromShape(Shape shape, AffineTransform matrix, double flatness,
                                                                  bool skipCurves)
        {
            // Mirrors CreateLinesFromShape but builds Segment2D pieces: each LineTo gives a
            // pen-to-point segment and each Close a pen-to-subpath-start segment. With skipCurves
            // set, curves just move the pen; otherwise a quadratic becomes the straight segment to
            // its end point and a cubic throws.
            Segment2DCollection result = new Segment2DCollection();

            PathIterator iter;
            if (double.IsNaN(flatness))
            {
                iter = shape.GetPathIterator(matrix);
            }
            else
            {
                iter = shape.GetPathIterator(matrix, flatness);
            }
            // As in CreateLinesFromShape, startPt is the pen and lastPt the start of the current
            // subpath.
            Point2D startPt = Point2D.NaN;
            Point2D lastPt = Point2D.NaN;
            double[] coords = new double[6];

            while (!iter.IsDone())
            {
                
                switch (iter.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                        startPt = new Point2D(coords[0], coords[1]);
                        lastPt = startPt;
                        break;
                    case PathIteratorSeg.LineTo:
                        Point2D newPt = new Point2D(coords[0], coords[1]);
                        result.Add(startPt, newPt);
                        startPt = newPt;
                        break;
                    case PathIteratorSeg.QuadTo:
                        newPt = new Point2D(coords[2], coords[3]);
                        if (!skipCurves)
                        {
                            result.Add(startPt, newPt);
                        }
                        startPt = newPt;
                        break;
                    case PathIteratorSeg.CubicTo:
                        if (!skipCurves)
                        {
                            throw new NotImplementedException();
                        }
                        newPt = new Point2D(coords[4], coords[5]);
                        startPt = newPt;
                        break;
                    case PathIteratorSeg.Close:
                        result.Add(startPt, lastPt);
                        break;
                }

                iter.Next();
            }

            return result;
        }

        /// <summary>
        /// Search most distant points in the collection of the point
        /// </summary>
        /// <param name="points">List of Point2D.</param>
        /// <param name="p1">out parameter</param>
        /// <param name="p2">out parameter</param>
        public static void SearchMostDistantPoints(Point2DCollection points, out Point2D p1, out Point2D p2)
        {
            // Compares every pair once by squared distance, which takes O(n²) time, and keeps the
            // first pair reaching the maximum. With fewer than two points the loops do not run and
            // both outputs stay NaN. For (0,0), (3,0), (0,4) the result is (3,0) and (0,4), with
            // squared distance 25.
            p2 = p1 = Point2D.NaN;
            // Starting from double.MinValue guarantees that the first pair is taken even when all
            // points coincide at distance 0.
            double maxDistance = double.MinValue;
            for (int i = 0; i < points.Count - 1; i++)
            {
                for (int j = i + 1; j < points.Count; j++)
                {
                    Point2D lastPt = points[i];
                    double distance = lastPt.DistanceSqr(points[j]);
                    if (distance > maxDistance)
                    {
                        maxDistance = distance;
                        p1 = points[i];
                        p2 = points[j];
                    }
                }
            }
        }

        /// <summary>
        /// Search nearest point in the collection for point
        /// </summary>
        /// <param name="points">the collection</param>
        /// <param name="point">the point</param>
        /// <returns>Point2D.NaN if collection is empty</returns>
        public static Point2D SearchNearestPoint(Point2DCollection points, Point2D point)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }
            if (point.IsNaN())
            {
                throw new ArgumentException("point can't be NaN", "point");
            }
            // Squared distances order points the same way as distances without a square root; ties
            // keep the earlier point.
            double minDistance = double.MaxValue;
            Point2D result = Point2D.NaN;
            foreach (Point2D pt in points)
            {
                double distance = pt.DistanceSqr(point);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    result = pt;
                }
            }
            return result;
        }

        /// <summary>
        /// Search the nearest point on a line's segment.
        /// </summary>
        /// <param name="lines">list of lines to search.</param>
        /// <param name="point">point which we use to find the nearest point on a line's segment.</param>
        /// <returns>the nearest point on a line segment</returns>
        public static Point2D SearchNearestPoint(Line2DCollection lines, Point2D point)
        {
            // Picks the line with the smallest squared point-to-segment distance, then lets
            // RingTools.FindNearestPoint find the point on that line. An empty collection gives
            // NaN.
            double result = double.MaxValue;
            Line2D line = null;
            foreach (Line2D shapeLine in lines)
            {
                double linePtDist = shapeLine.PtSegDistSq(point);
                if (linePtDist < result)
                {
                    result = linePtDist;
                    line = shapeLine;
                }
            }
            if (line == null)
                return Point2D.NaN;
            return RingTools.FindNearestPoint(line, point);
        }

        
        /// <summary>
        /// Search the nearest segment.
        /// </summary>
        /// <param name="segments">the segments.</param>
        /// <param name="checkPoint">The check point.</param>
        /// <returns>the nearest segment</returns>
        public static Segment2D SearchNearestSegment(Segment2DCollection segments, Point2D checkPoint)
        {
            // Returns null for an empty collection; on ties the first segment wins.
            double minDist = double.MaxValue;
            Segment2D result = null;
            foreach (Segment2D segment in segments)
            {
                double distance = segment.DistanceSegSqr(checkPoint);
                if (distance < minDist)
                {
                    minDist = distance;
                    result = segment;
                }
            }
            return result;
        }

        /// <summary>
        /// Iterates the cleaned area's unflattened outline and rebuilds every line, quadratic,
        /// cubic and closing line as a standalone shape starting at the pen. It keeps the piece
        /// with the smallest squared distance reported by CalculateDistance, together with the
        /// point on that piece. An empty outline returns null with a NaN nearestPoint.
        /// </summary>
        public static Shape FindNearestShape(Area area, Point2D checkPoint, AffineTransform matrix, out Point2D nearestPoint)
        {
            // The cleaned copy replaces the argument, and the matrix is applied during iteration.
            // The returned pieces and nearestPoint are therefore in transformed coordinates, while
            // checkPoint is used as given.
            area = AreaTools.CleanShape(area);
            PathIterator iter = area.GetPathIterator(matrix);
            double[] coords = new double[6];
            Point2D startPt = Point2D.NaN;
            Point2D lastPt = Point2D.NaN;
            double minDistance = double.MaxValue;
            Shape result = null;
            nearestPoint = Point2D.NaN;
            while (!iter.IsDone())
            {
                PathIteratorSeg lastSegment = iter.CurrentSegment(coords);
                Point2D nearestShapePoint;
                switch (lastSegment)
                {
                    case PathIteratorSeg.MoveTo:
                        startPt = new Point2D(coords[0], coords[1]);
                        lastPt = startPt;
                        break;
                    case PathIteratorSeg.LineTo:
                        Point2D newPt = new Point2D(coords[0], coords[1]);
                        Line2D line = new Line2D(startPt, newPt);
                        double distance = CalculateDistance(line, checkPoint, out nearestShapePoint);
                        // A NaN distance never replaces the current best; the comparison is
                        // against squared distances throughout.
                        if (!double.IsNaN(distance) && distance < minDistance)
                        {
                            minDistance = distance;
                            result = line;
                            nearestPoint = nearestShapePoint;
                        }
                        startPt = newPt;
                        break;
                    case PathIteratorSeg.QuadTo:
                        QuadCurve2D quad = new QuadCurve2D(startPt.X, startPt.Y, coords[0], coords[1], coords[2], coords[3]);
                        distance = CalculateDistance(quad, checkPoint, out nearestShapePoint);
                        if (!double.IsNaN(distance) && distance < minDistance)
                        {
                            minDistance = distance;
                            result = quad;
                            nearestPoint = nearestShapePoint;
                        }
                        // The pen moves to the curve's end point so the next piece starts there.
                        startPt = new Point2D(coords[2], coords[3]);
                        break;
                    case PathIteratorSeg.CubicTo:
                        CubicCurve2D curve = new CubicCurve2D(startPt.X, startPt.Y, coords[0], coords[1], coords[2],
                            coords[3], coords[4], coords[5]);
                        distance = CalculateDistance(curve, checkPoint, out nearestShapePoint);
                        if (!double.IsNaN(distance) && distance < minDistance)
                        {
                            minDistance = distance;
                            result = curve;
                            nearestPoint = nearestShapePoint;
                        }
                        startPt = new Point2D(coords[4], coords[5]);
                        break;
                    case PathIteratorSeg.Close:
                        // The closing line runs from the pen back to the subpath start.
                        line = new Line2D(startPt, lastPt);
                        distance = CalculateDistance(line, checkPoint, out nearestShapePoint);
                        if (!double.IsNaN(distance) && distance < minDistance)
                        {
                            minDistance = distance;
                            result = line;
                            nearestPoint = nearestShapePoint;
                        }
                        break;
                    default:
                        throw new NotImplementedException();
                }
                iter.Next();
            }
            return result;
        }

        /// <summary>
        /// Search nearest line in the area
        /// </summary>
        /// <param name="area">the area</param>
        /// <param name="checkPoint">the point</param>
        /// <param name="matrix">transformation matrix</param>
        /// <param name="linesToSkip">Lines, which should be skipped, while search for nearest line</param>
        /// <param name="nearestPoint">out variable</param>
        /// <returns>the nearest line</returns>
        public static Line2D FindNearestLine(Area area, Point2D checkPoint, AffineTransform matrix, List<Line2D> linesToSkip, out Point2D nearestPoint)
        {
            // Works like FindNearestShape, but only straight edges compete. Curves merely advance
            // the pen, and each line or closing line must first get past NeedSkipLine, which also
            // rejects edges shorter than 10.
            area = AreaTools.CleanShape(area);
            PathIterator iter = area.GetPathIterator(matrix);
            double[] coords = new double[6];
            Point2D startPt = Point2D.NaN;
            Point2D lastPt = Point2D.NaN;
            double minDistance = double.MaxValue;
            Line2D result = null;
            nearestPoint = Point2D.NaN;
            while (!iter.IsDone())
            {
                PathIteratorSeg lastSegment = iter.CurrentSegment(coords);
                Point2D nearestShapePoint;
                switch (lastSegment)
                {
                    case PathIteratorSeg.MoveTo:
                        startPt = new Point2D(coords[0], coords[1]);
                        lastPt = startPt;
                        break;
                    case PathIteratorSeg.LineTo:
                        Point2D newPt = new Point2D(coords[0], coords[1]);
                        Line2D line = new Line2D(startPt, newPt);
                        if (!NeedSkipLine(linesToSkip, line))
                        {
                            double distance = CalculateDistance(line, checkPoint, out nearestShapePoint);
                            if (!double.IsNaN(distance) && distance < minDistance)
                            {
                                minDistance = distance;
                                result = line;
                                nearestPoint = nearestShapePoint;
                            }
                        }
                        startPt = newPt;
                        break;
                    case PathIteratorSeg.QuadTo:
                        QuadCurve2D quad = new QuadCurve2D(startPt.X, startPt.Y, coords[0], coords[1], coords[2], coords[3]);
                        startPt = new Point2D(coords[2], coords[3]);
                        break;
                    case PathIteratorSeg.CubicTo:
                        CubicCurve2D curve = new CubicCurve2D(startPt.X, startPt.Y, coords[0], coords[1], coords[2],
                            coords[3], coords[4], coords[5]);
                        startPt = new Point2D(coords[4], coords[5]);
                        break;
                    case PathIteratorSeg.Close:
                        line = new Line2D(startPt, lastPt);
                        if (!NeedSkipLine(linesToSkip, line))
                        {
                            double distance = CalculateDistance(line, checkPoint, out nearestShapePoint);
                            if (!double.IsNaN(distance) && distance < minDistance)
                            {
                                minDistance = distance;
                                result = line;
                                nearestPoint = nearestShapePoint;
                            }
                        }
                        break;
                    default:
                        throw new NotImplementedException();
                }
                iter.Next();
            }
            return result;
        }

        private static bool NeedSkipLine(List<Line2D> linesToSkip, Line2D line)
        {
            // Edges shorter than 10 units are always skipped. Otherwise an edge is skipped when
            // both of its end points pass IsPointBelongToLine for some skip line and the two
            // overlap along the edge's direction.
            if (line.Length < 10)
            {
                return true;
            }
            Point2D lineP1 = line.GetP1();
            Point2D lineP2 = line.GetP2();
            Vector2D lineVector = line.GetVector(false);
            foreach (Line2D skipLine in linesToSkip)
            {
                if (skipLine.IsPointBelongToLine(lineP1) && skipLine.IsPointBelongToLine(lineP2))
                {
                    Vector2D skipLineVector = skipLine.GetVector(false);
                    double dot = lineVector*skipLineVector;
                    // When the dot product is not positive the skip line's ends are swapped, so
                    // skipP1 to skipP2 runs the same way as lineP1 to lineP2.
                    Point2D skipP1 = dot > 0 ? skipLine.GetP1() : skipLine.GetP2();
                    Point2D skipP2 = dot > 0 ? skipLine.GetP2() : skipLine.GetP1();
                    // Overlap test along the edge's axis: the skip line must end at or after the
                    // edge's start and begin at or before the edge's end. For the edge
                    // (0,0)-(20,0) and skip ends (10,0) and (30,0), (30,0)·(20,0) = 600 ≥ 0 and
                    // (-10,0)·(20,0) = -200 ≤ 0, so the edge is skipped.
                    if (new Vector2D(lineP1, skipP2)*lineVector >= 0 && new Vector2D(lineP2, skipP1)*lineVector <= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Calculates the distance from shape to checkPoint (distance without sqrt calculation).
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="checkPoint">The checkpoint.</param>
        /// <param name="nearestPoint">out parameter.</param>
        /// <returns>The distance without sqrt</returns>
        public static double CalculateDistance(Shape shape, Point2D checkPoint, out Point2D nearestPoint)
        {
            // Flattens the shape with flatness 1, takes the closest point on each line from
            // RingTools.FindNearestPoint, and keeps the smallest squared distance. A shape with no
            // lines leaves double.MaxValue and a NaN nearestPoint. Callers must compare the result
            // with other squared values.
            Line2DCollection lines = CreateLinesFromShape(shape, null, 1d);
            double minDistance = double.MaxValue;
            nearestPoint = Point2D.NaN;
            foreach (Line2D line in lines)
            {
                Point2D lineNearestPoint = RingTools.FindNearestPoint(line, checkPoint);
                double distance = checkPoint.DistanceSqr(lineNearestPoint);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    nearestPoint = lineNearestPoint;
                }
            }
            return minDistance;
        }

        /// <summary>
        /// Determines whether area contains cubic curves.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <returns>
        ///   <c>true</c> if area contains cubic curves; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAreaContainsCubicCurves(Area area)
        {
            // True when the area's internal curves list holds any Order3 element.
            return area.curves.OfType<Order3>().Any();
        }

        /// <summary>
        /// Search for the nearest line in the lines collection
        /// </summary>
        /// <param name="lines">The lines collection.</param>
        /// <param name="checkPoint">The point to check.</param>
        /// <returns>The nearest line.</returns>
        public static Line2D SearchNearestLine(Line2DCollection lines, Point2D checkPoint)
        {
            // Returns null for an empty collection; on ties the first line wins.
            double distance = double.MaxValue;
            Line2D result = null;
            foreach (Line2D line in lines)
            {
                double currentResult = line.PtSegDistSq(checkPoint);
                if (currentResult < distance)
                {
                    distance = currentResult;
                    result = line;
                }
            }
            return result;
        }

        private static Shape GetCornerFixingShape(Point2D pt1, Point2D commonPt, Point2D pt2, double coefficient)
        {
            // Builds the small polygon that fills the notch at a corner between two offset strips
            // from OutlineByTwoPoints. val is the z component of the cross product of the edge
            // into commonPt and the edge out of it, so its sign gives the turn direction. For pt1
            // (0,0), commonPt (1,0), pt2 (1,1) it is 1·1 - 0·0 = 1.
            double val = (commonPt.X - pt1.X) * (pt2.Y - commonPt.Y) - (commonPt.Y - pt1.Y) * (pt2.X - commonPt.X);
            double trueCoeff;
            if (val > 0)
            {
                // Only the magnitude of coefficient is used; its sign here comes from the turn
                // direction, and collinear edges get an empty patch.
                trueCoeff = -Math.Abs(coefficient);
            }
            else if(val < 0)
            {
                trueCoeff = Math.Abs(coefficient);
            }
            else
            {
                return new GeneralPath();
            }
            // newPt1 and newPt2 are commonPt moved by the offset along the unit normals of the two
            // edges; the second edge's vector is built from pt2 toward commonPt.
            Vector2D normal = new Vector2D(commonPt, pt1);
            normal = normal.Normal();
            normal.Normalize();
            Point2D newPt1 = new Point2D(commonPt + trueCoeff * normal);
            normal = new Vector2D(pt2, commonPt);
            normal = normal.Normal();
            normal.Normalize();
            Point2D newPt2 = new Point2D(commonPt + trueCoeff * normal);

            // Both edges are offset by the same distance and intersected to find the miter point
            // where the offset outlines meet. When no crossing point is found, the patch is empty.
            Line2D line1 = ConvertToNormalizedLines(pt1, commonPt, -trueCoeff);
            Line2D line2 = ConvertToNormalizedLines(pt2, commonPt, trueCoeff);
            Point2D crossPt = RingTools.CalculateCrossPoint(line1, line2);
            if (Point2D.IsNaN(crossPt))
            {
                return new GeneralPath();
            }
            // The miter point is pulled back along its own direction to at most |coefficient| ×
            // cutCornersLength from the corner. With coefficient 2 the cap is 3: a right-angle
            // corner's miter point lies about 2.83 away and is kept, while sharper corners are
            // clamped.
            double maxLength = Math.Abs(coefficient * cutCornersLength);
			if (commonPt.Distance(crossPt) > maxLength)
			{
				Vector2D cornerShapeVector = new Vector2D(commonPt, crossPt);
				cornerShapeVector.Normalize();
				crossPt = new Point2D(commonPt + cornerShapeVector * maxLength);
			}
            GeneralPath path = new GeneralPath();

			// The patch runs from newPt1 through the miter point and newPt2 to the corner and
			// back, a quadrilateral that covers the notch between the two strips.
			path.MoveTo(newPt1.X, newPt1.Y);
			path.LineTo(crossPt.X, crossPt.Y);
			path.LineTo(newPt2.X, newPt2.Y);
			path.LineTo(commonPt.X, commonPt.Y);
			path.LineTo(newPt1.X, newPt1.Y);
			path.ClosePath();

            return path;
        }

        internal static List<GeneralPath> SeparateShape(Shape shape, double flatness = 1.0)
        {
            // Splits the flattened shape into one GeneralPath per subpath. A MoveTo flushes any
            // pending non-empty path and a Close finishes the current one. A trailing subpath with
            // no Close is not added, because the list only grows on those two events; segment
            // kinds other than MoveTo, LineTo and Close are ignored.
            PathIterator iter = shape.GetPathIterator(null, flatness);
            GeneralPath path = new GeneralPath();
            List<GeneralPath> list = new List<GeneralPath>();
            double[] coords = new double[6];
            while (!iter.IsDone())
            {
                switch (iter.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                        if (path.GetNumTypes() > 0)
                        {
                            list.Add(path);
                        }
                        path = new GeneralPath();
                        path.MoveTo(coords[0], coords[1]);
                        break;
                    case PathIteratorSeg.LineTo:
                        path.LineTo(coords[0], coords[1]);
                        break;
                    case PathIteratorSeg.Close:
                        path.ClosePath();
                        list.Add(path);
                        path = new GeneralPath();
                        break;
                }
                iter.Next();
            }
            return list;
        }

        private static bool IsShapeBelongToShape(Shape shape1, Shape shape2)
        {
            // True when every vertex of shape1, flattened at BaseTool3D.DefaultFlatness, lies
            // inside shape2 taken as an Area. Edges between the vertices are not tested, and Close
            // is skipped because it carries no coordinates.
            Area area = new Area(shape2);
            PathIterator iter = shape1.GetPathIterator(null, BaseTool3D.DefaultFlatness);
            double[] coords = new double[6];
            while (!iter.IsDone())
            {
                if (iter.CurrentSegment(coords) != PathIteratorSeg.Close)
                {
                    if (!area.Contains(coords[0], coords[1]))
                    {
                        return false;
                    }
                }
                iter.Next();
            }
            return true;
        }

        /// <summary>
        /// Sorts the shapes by order.
        /// </summary>
        /// <param name="shapes">The shapes.</param>
        /// <returns>ArrayList with sorted shapes</returns>
        public static ArrayList SortShapesByOrder(List<GeneralPath> shapes)
        {
            // Groups contours by nesting depth. levels[0] is the input list itself, which is
            // modified, and each contour found inside another contour of the same level is moved
            // one level down. For an outer square, a hole in it and an island in the hole, the
            // result is [[square], [hole], [island]].
            int level = 0;
            ArrayList levels = new ArrayList { shapes };
            // The loop also reaches levels that were added during earlier passes, so any depth of
            // nesting is sorted in one call.
            while (level != levels.Count)
            {
                List<GeneralPath> currentLevel = levels[level] as List<GeneralPath>;
                if (currentLevel == null)
                {
                    return levels;
                }
                bool moved = true;
                // After each move the scan starts over, because removing an element shifts the
                // indexes; a level is finished only when a full pass moves nothing.
                while (moved)
                {
                    moved = false;
                    for (int outer = 0; outer < currentLevel.Count && !moved; outer++)
                    {
                        for (int inner = 0; inner < currentLevel.Count; inner++)
                        {
                            if ((outer != inner) && ShapeTools.IsShapeBelongToShape(currentLevel[inner], currentLevel[outer]))
                            {
                                // The next level is created on first use; levels only ever holds
                                // List<GeneralPath>, so the as-casts find a list.
                                if (levels.Count < (level + 2))
                                {
                                    levels.Add(new List<GeneralPath>());
                                }
                                List<GeneralPath> nextLevel = levels[level + 1] as List<GeneralPath>;
                                if (nextLevel != null)
                                {
                                    nextLevel.Add(currentLevel[inner]);
                                }
                                currentLevel.RemoveAt(inner);
                                moved = true;
                                break;
                            }
                        }
                    }
                }
                level++;
            }
            return levels;
        }

        private static Shape OutlineByTwoPoints(Point2D pt1, Point2D pt2, double outlineKoef)
        {
            // Returns the rectangle of width 2 × |outlineKoef| centred on the segment, made from
            // the segment offset to both sides along its unit normal. For (0,0)-(10,0) and koef 1
            // it is the 10 by 2 strip from y = -1 to y = 1.
            Line2D line1 = ConvertToNormalizedLines(pt1, pt2, outlineKoef);
            Line2D line2 = ConvertToNormalizedLines(pt1, pt2, -outlineKoef);
            GeneralPath path = new GeneralPath();
            path.MoveTo(line1.X1, line1.Y1);
            path.LineTo(line1.X2, line1.Y2);
            path.LineTo(line2.X2, line2.Y2);
            path.LineTo(line2.X1, line2.Y1);
            path.LineTo(line1.X1, line1.Y1);
            path.ClosePath();
            return path;
        }

        internal static Ring ShapeToRing(Shape shape)
        {
            // Collects the vertices of the shape flattened at BaseTool3D.DefaultFlatness and
            // returns at the first Close. Points of a later MoveTo reached before any Close are
            // appended to the same ring.
            PathIterator iter = shape.GetPathIterator(null, BaseTool3D.DefaultFlatness);
            Ring ring = new Ring();
            double[] coords = new double[6];
            while (!iter.IsDone())
            {
                switch (iter.CurrentSegment(coords))
                {
                    case PathIteratorSeg.MoveTo:
                        ring.Add(new Point2D(coords[0], coords[1]));
                        break;
                    case PathIteratorSeg.LineTo:
                        ring.Add(new Point2D(coords[0], coords[1]));
                        break;
                    case PathIteratorSeg.Close:
                        return ring;
                }
                iter.Next();
            }
            return ring;
        }

        internal static Line2D ConvertToNormalizedLines(Point2D pt1, Point2D pt2, double koef)
        {
            // Shifts the segment by koef along the unit normal of pt1 to pt2; a negative koef
            // moves it to the other side, and the length stays the same.
            Vector2D normal = new Vector2D(pt1, pt2);
            normal = normal.Normal();
            normal.Normalize();
            Point2D expandedPt1 = new Point2D(pt1 + normal * koef);
            Point2D expandedPt2 = new Point2D(pt2 + normal * koef);
            return new Line2D(expandedPt1, expandedPt2);
        }
        
        internal static bool IsFixingCornerNeeded(Point2D pt1, Point2D pt2, Point2D commonPoint, Point2D scaledCrossPoint, double scaleCoefficient, out bool isNeedToAddPoint)
        {
            // Compares the corner-to-midpoint direction (midpoint of pt1 and pt2) with the
            // corner-to-cross-point direction. A negative dot product means the cross point lies
            // on the far side of the corner, and the result is true with isNeedToAddPoint true.
            isNeedToAddPoint = true;
            Point2D midPoint = new Point2D((pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2);
            Vector2D vector1 = new Vector2D(commonPoint, midPoint);
            Vector2D vector2 = new Vector2D(commonPoint, scaledCrossPoint);
            if (vector1.X * vector2.X + vector1.Y * vector2.Y < 0)
            {
                return true;
            }
            // Otherwise the result is false, and the point is added only if it is no farther than
            // the midpoint distance plus |scaleCoefficient|. With the midpoint 5 away and a
            // coefficient of 2, a cross point 6 away is added and one 8 away is not.
            double nomalizedLength = vector1.Length() + Math.Abs(scaleCoefficient);
            isNeedToAddPoint = vector2.Length() <= nomalizedLength;
            return false;
        }

        /// <summary>
        /// Scales the shape by outlining each of its contours with the specified coefficient.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="flatness">Flatness parameter.</param>
        /// <param name="coefficient">The scale coefficient (negative value shrinks the shape).</param>
        /// <returns>The scaled area</returns>
        public static Area ScaleShape_(Shape shape, double flatness, double coefficient)
        {
            // Offsets every contour of the shape by coefficient and recombines the results with
            // nesting respected. Each contour gets an outline area built from strips along all its
            // edges plus corner patches, and this outline is added to or subtracted from the
            // contour's own area. For a 10 by 10 square and coefficient -1, the strips remove a
            // band of width 1 inside each edge, leaving the square from (1,1) to (9,9).
            Area result = new Area();
            // Contours are split at BaseTool3D.DefaultFlatness and sorted by depth; even levels
            // act as solids and odd levels as holes.
            ArrayList levels = SortShapesByOrder(SeparateShape(shape, BaseTool3D.DefaultFlatness));
            for (int level = 0; level < levels.Count; level++)
            {
                foreach (GeneralPath path in (List<GeneralPath>)levels[level])
                {
                    Ring ring = ShapeToRing(path);
                    RingTools.RemoveRepeatingPoints(ring, true);
                    Area outline = new Area();
                    Shape part;
                    // One strip per edge, plus the closing edge from the last point back to the
                    // first.
                    for (int i = 0; i < ring.Points.Count - 1; i++)
                    {
                        part = OutlineByTwoPoints(ring.Points[i], ring.Points[i + 1], coefficient);
                        outline.Add(new Area(part));
                    }
                    part = OutlineByTwoPoints(ring.Points[ring.Points.Count - 1], ring.Points[0], coefficient);
                    outline.Add(new Area(part));
                    // Corner patches for each inner vertex, then the two wrap-around corners at
                    // the last and first points; rings of two points or fewer get no patches.
                    for (int i = 0; i < ring.Points.Count - 2; i++)
                    {
                        part = GetCornerFixingShape(ring.Points[i], ring.Points[i + 1], ring.Points[i + 2], coefficient);
                        outline.Add(new Area(part));
                    }
                    if (ring.Points.Count > 2)
                    {
                        part = GetCornerFixingShape(ring.Points[ring.Points.Count - 2], ring.Points[ring.Points.Count - 1], ring.Points[0], coefficient);
                        outline.Add(new Area(part));
                        part = GetCornerFixingShape(ring.Points[ring.Points.Count - 1], ring.Points[0], ring.Points[1], coefficient);
                        outline.Add(new Area(part));
                    }
                    Area pathArea = new Area(path);
                    // Shrinking removes the band from solids and adds it to holes, while growing
                    // does the reverse, so a hole gets smaller when its solid gets bigger.
                    if (coefficient < 0)
                    {
                        if (level % 2 == 0)
                        {
                            pathArea.Subtract(outline);
                        }
                        else
                        {
                            pathArea.Add(outline);
                        }
                    }
                    else if (level % 2 == 0)
                    {
                        pathArea.Add(outline);
                    }
                    else
                    {
                        pathArea.Subtract(outline);
                    }
                    // Levels are processed in order, so holes are cut out after their enclosing
                    // solids have been added, and islands inside holes are added back afterwards.
                    if (level % 2 == 0)
                    {
                        result.Add(pathArea);
                    }
                    else
                    {
                        result.Subtract(pathArea);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a closed outline shifted from the non closed path by the scale coefficient.
        /// </summary>
        /// <param name="path">The non closed path.</param>
        /// <param name="scaleCoefficient">The scale coefficient.</param>
        /// <returns>The closed general path</returns>
        public static GeneralPath ScaleNonClosedPath(GeneralPath path, double scaleCoefficient)
        {
            // Builds a closed polygon from the path's straight edges offset by scaleCoefficient.
            // The polygon runs through the shifted first start point, the crossings of each pair
            // of consecutive offset edges (miter joins), and the shifted last end point. The lines
            // are taken unflattened, so curves contribute no edges.
            Point2DCollection points = new Point2DCollection();
            Line2DCollection lines = CreateLinesFromShape(path, null, double.NaN);
            // When there is more than one line, the last one is removed before offsetting.
            if (lines.Count > 1)
            {
                lines.RemoveAt(lines.Count - 1);
            }
            Vector2D startNormal = new Vector2D(lines[0].GetP1(), lines[0].GetP2());
            startNormal = startNormal.Normal();
            startNormal.Normalize();
            Point2D startPoint = lines[0].GetP1() + startNormal * scaleCoefficient;
            points.Add(startPoint);
            for (int i = 0; i < lines.Count - 1; i++)
            {
                Line2D line = lines[i];
                Line2D nextLine = lines[i + 1];
                Vector2D lineVector = new Vector2D(line.GetP1(), line.GetP2());
                // The next line is used in reverse, and the normal of that reversed vector is
                // negated, so its offset falls on the same side as the current line's offset.
                Vector2D nextLineVector = new Vector2D(nextLine.GetP2(), nextLine.GetP1());
                Vector2D lineNormal = lineVector.Normal();
                lineNormal.Normalize();
                Segment2D segment = new Segment2D(line.GetP1() + lineNormal * scaleCoefficient, lineVector);
                Vector2D nextLineNormal = -nextLineVector.Normal();
                nextLineNormal.Normalize();
                Segment2D nextSegment = new Segment2D(nextLine.GetP1() + nextLineNormal * scaleCoefficient, nextLineVector);
                // AbsoluteCross intersects the current offset edge with the next one taken as a
                // straight line; when it finds no crossing, no join point is added for this
                // corner.
                Point2D crossPoint = segment.AbsoluteCross((StreightLine2D)nextSegment);
                if (!Point2D.IsNaN(crossPoint))
                {
                    points.Add(crossPoint);
                }
            }
            Vector2D endNormal = new Vector2D(lines[lines.Count - 1].GetP1(), lines[lines.Count - 1].GetP2());
            endNormal = endNormal.Normal();
            endNormal.Normalize();
            Point2D endPoint = lines[lines.Count - 1].GetP2() + endNormal * scaleCoefficient;
            points.Add(endPoint);
            // The offset points are joined in order and closed back to the first one.
            GeneralPath result = new GeneralPath();
            result.MoveTo(points[0]);
            for (int i = 1; i < points.Count; i++)
            {
                result.LineTo(points[i]);
            }
            result.ClosePath();
            return result;
        }

        /// <summary>
        /// Replaces cubic curves with arcs where possible and combines adjoining arcs.
        /// </summary>
        /// <param name="shapes">The shapes.</param>
        /// <returns>The new list of shapes</returns>
        public static List<Shape> ApproximateCubicCurvesWithArcs(List<Shape> shapes)
        {
            // Pieces that are not cubics pass through unchanged. A cubic accepted by
            // IsCubicCurveCanBeApproximatedWithArc is replaced by an arc built by
            // Arc2D.ConstructArcBy2Points from its end points and a third point. The whole list
            // then goes through CombineArcs.
            List<Shape> result = new List<Shape>();
            foreach (Shape shape in shapes)
            {
                CubicCurve2D cubic = shape as CubicCurve2D;
                if (cubic == null)
                {
                    result.Add(shape);
                }
                else if (IsCubicCurveCanBeApproximatedWithArc(cubic))
                {
                    Vector2D tangent = cubic.GetCtrlP1() - cubic.GetP1();
                    // The third point is P1 moved backwards along the first tangent, which is the
                    // reflection of the first control point through P1.
                    Point2D thirdPoint = cubic.GetP1() - tangent;
                    Arc2D arc = Arc2D.ConstructArcBy2Points(cubic.GetP1(), cubic.GetP2(), thirdPoint, false);
                    Shape arcShape = arc;
                    // If no arc could be built, the cubic itself is kept.
                    result.Add(arcShape ?? shape);
                }
                else
                {
                    // A cubic that fails the arc test is kept in the output as it is.
                    result.Add(shape);
                }
            }
            return CombineArcs(result);
        }

        private static bool IsCubicCurveCanBeApproximatedWithArc(CubicCurve2D cubic)
        {
            // Accepts cubics shaped like a circular arc. Both control points must lie on the same
            // side of the chord, and the tangent lines must cross. The crossing's projection onto
            // the chord must also lie within 1 unit of the chord's midpoint (squared distance at
            // most 1). For P1 (0,0) and P2 (10,0), a crossing at (5,4) projects onto the midpoint
            // (5,0) and passes, while one at (7,4) projects 2 units away and fails.
            Point2D p1 = cubic.GetP1();
            Point2D p2 = cubic.GetP2();
            Point2D ctrlP1 = cubic.GetCtrlP1();
            Point2D ctrlP2 = cubic.GetCtrlP2();
            int ccw1 = Line2D.RelativeCCW(p1, p2, ctrlP1);
            int ccw2 = Line2D.RelativeCCW(p1, p2, ctrlP2);
            if (ccw1 != ccw2)
            {
                return false;
            }
            Line2D tangent1 = new Line2D(p1, ctrlP1);
            Line2D tangent2 = new Line2D(p2, ctrlP2);
            Point2D crossPoint = tangent1.CalculateCrossPoint(tangent2);
            if (crossPoint.IsNaN())
            {
                return false;
            }
            StreightLine2D chord = new StreightLine2D(p1, p2);
            Point2D projection = chord.Project(crossPoint);
            if (projection.IsNaN())
            {
                return false;
            }
            Point2D chordCenter = new Line2D(p1, p2).GetCenterPoint();
            if (projection.DistanceSqr(chordCenter) > 1)
            {
                return false;
            }
            return true;
        }

        private static List<Shape> CombineArcs(IList<Shape> shapes)
        {
            // Merges each run of consecutive adjoining arcs into one arc and copies other shapes
            // through. When the list starts with an arc run, adjoining arcs at the end of the list
            // are folded into that first run and removed from shapes. An outline whose arc spans
            // the end and start of the list therefore comes back as one arc. The input list is
            // modified.
            List<Shape> result = new List<Shape>();
            bool isFirst = true;
            for (int count = shapes.Count, i = 0; i < count; i++)
            {
                Arc2D arc = shapes[i] as Arc2D;
                // Shapes that are not arcs, and a final element reached on its own, are copied as
                // they are.
                if (arc == null || i == count - 1)
                {
                    result.Add(shapes[i]);
                    isFirst = false;
                }
                else
                {
                    Arc2D combinedArc = (Arc2D)arc.Copy();
                    for (int j = i + 1; j < shapes.Count; j++)
                    {
                        Arc2D nextArc = shapes[j] as Arc2D;
                        if (nextArc == null || !CanAdjoinArcs(combinedArc, nextArc))
                        {
                            // Only the first run may take in trailing arcs, and only while they
                            // sit after the run's own index. Each trailing arc goes first in
                            // CombineTwoArcs, so the merged arc starts at that arc's start angle.
                            if (isFirst && i < count - 1)
                            {
                                Arc2D lastArc = shapes[count - 1] as Arc2D;
                                while (lastArc != null)
                                {
                                    if (CanAdjoinArcs(lastArc, combinedArc))
                                    {
                                        combinedArc = CombineTwoArcs(lastArc, combinedArc);
                                        shapes.RemoveAt(count - 1);
                                        count--;
                                        // Taking in trailing arcs stops before the run's own index
                                        // is reached.
                                        lastArc = i < count - 1 ? shapes[count - 1] as Arc2D : null;
                                    }
                                    else
                                    {
                                        lastArc = null;
                                    }
                                }
                            }
                            result.Add(combinedArc);
                            combinedArc = null;
                            break;
                        }
                        // i moves forward with j, so the outer loop skips the arcs already merged.
                        combinedArc = CombineTwoArcs(combinedArc, nextArc);
                        i++;
                    }
                    // Once the first element has been handled, wrap-around merging is off for the
                    // rest of the list.
                    isFirst = false;
                    // combinedArc is still set only when the run reached the end of the list
                    // without breaking, and it is added here.
                    if (combinedArc != null)
                    {
                        result.Add(combinedArc);
                    }
                }
            }
            return result;
        }

        private static Arc2D CombineTwoArcs(Arc2D arc, Arc2D nextArc)
        {
            // Keeps the first arc's bounds and start angle and sums the extents into an open arc:
            // a start of 0° with extents 45 and 30 gives start 0 and extent 75. The result matches
            // the two pieces only for arcs on the same circle that follow one another, which
            // CanAdjoinArcs checks beforehand.
            return new Arc2D((RectangularShape)arc.GetBounds(), arc.Start, arc.Extent + nextArc.Extent, Arc2DType.Open);
        }

        private static bool CanAdjoinArcs(Arc2D arc, Arc2D nextArc)
        {
            Point2D center = arc.Center;
            Point2D nextCenter = nextArc.Center;
            // Arcs may join when their centres are within about 3.16 of each other (squared
            // distance 10) and any end of one lies within 1 unit of any end of the other. Radii
            // are not compared, and touching in either orientation counts.
            if (center.DistanceSqr(nextCenter) > 10)
            {
                return false;
            }
            Point2D start = arc.GetStartPointAbsolute();
            Point2D end = arc.GetEndPointAbsolute();
            Point2D nextStart = nextArc.GetStartPointAbsolute();
            Point2D nextEnd = nextArc.GetEndPointAbsolute();
            return start.DistanceSqr(nextStart) < 1 || start.DistanceSqr(nextEnd) < 1 ||
                   end.DistanceSqr(nextStart) < 1 || end.DistanceSqr(nextEnd) < 1;
        }

        /// <summary>
        /// Finds the points where the shape intersects itself.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <returns>The self intersection points</returns>
        public static Point2DCollection FindShapeSelfIntersections(Shape shape)
        {
            Point2DCollection result = new Point2DCollection();
            // Flattens the shape with flatness 1 and tests every pair of lines once, in O(n²)
            // time. Lines shorter than 0.00001 are skipped. Pairs whose end points come within 1
            // unit of each other are skipped too, which excludes neighbouring edges that meet at
            // their shared vertex. A crossing found by several pairs is reported once per pair.
            Line2DCollection lines = CreateLinesFromShape(shape, null, 1d);
            for (int i = 0; i < lines.Count - 1; i++)
            {
                Line2D line = lines[i];
                if (Math.Abs(line.Length) < 0.00001)
                {
                    continue;
                }
                for (int j = i + 1; j < lines.Count; j++)
                {
                    Line2D otherLine = lines[j];
                    Point2D lineP1 = line.GetP1();
                    Point2D lineP2 = line.GetP2();
                    Point2D otherP1 = otherLine.GetP1();
                    Point2D otherP2 = otherLine.GetP2();
                    if (lineP1.DistanceSqr(otherP1) < 1 || lineP1.DistanceSqr(otherP2) < 1 ||
                        lineP2.DistanceSqr(otherP1) < 1 || lineP2.DistanceSqr(otherP2) < 1)
                    {
                        continue;
                    }
                    if (!line.IntersectsLine(otherLine))
                    {
                        continue;
                    }
                    Point2D crossPoint = line.CalculateCrossPoint(otherLine);
                    if (!crossPoint.IsNaN())
                    {
                        result.Add(crossPoint);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the squared distance from the area outline to the point.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <param name="point">The point.</param>
        /// <param name="linearCoeff">Flatness parameter.</param>
        /// <returns>The squared distance</returns>
        public static double GetAreaPtDistSq(Area area, Point2D point, double linearCoeff)
        {
            // Squared distance from the point to the nearest line of the area's outline, flattened
            // with linearCoeff. A NaN distance from any line makes the method return 0 at once,
            // and an outline with no lines returns double.MaxValue.
            Line2DCollection lines = CreateLinesFromShape(area, null, linearCoeff);
            double minDistance = double.MaxValue;
            foreach (Line2D line in lines)
            {
                double distance = line.PtSegDistSq(point);
                if (double.IsNaN(distance))
                {
                    return 0;
                }
                if (distance < minDistance)
                {
                    minDistance = distance;
                }
            }
            return minDistance;
        }

        /// <summary>
        /// Gets the intersection points of the shape with the line.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="line">The line.</param>
        /// <returns>The intersection points</returns>
        public static Point2DCollection GetIntersectionPoints(Shape shape, Line2D line)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            // The shape is flattened with flatness 1, and every edge reported by IntersectsLine is
            // turned into a crossing point, with NaN points dropped. A line passing through a
            // vertex shared by two edges can yield that point twice.
            Line2DCollection lines = CreateLinesFromShape(shape, null, 1d);
            Point2DCollection result = new Point2DCollection();
            result.AddRange(lines.Where(shapeLine => shapeLine.IntersectsLine(line))
                                 .Select(shapeLine => shapeLine.CalculateCrossPoint(line))
                                 .Where(crossPoint => !crossPoint.IsNaN()));
            return result;
        }

        /// <summary>
        /// Scales and moves the shape so that it fills the bounds.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <param name="bounds">The bounds.</param>
        /// <returns>The fitted area</returns>
        public static Area FitShapeToBounds(Shape shape, Rectangle2D bounds)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            if (bounds == null)
            {
                throw new ArgumentNullException("bounds");
            }
            if (bounds.IsEmpty())
            {
                throw new ArgumentException("wrong bounds specified", "bounds");
            }
            // The scale factors come from the original bounds and are applied after
            // Area.Normalize; the area is then moved to the minimum corner of the target bounds.
            // For a 20 by 10 shape and 40 by 40 bounds the factors are 2 and 4.
            Rectangle2D shapeBounds = shape.GetBounds();
            Area result = new Area(shape);
            result.Normalize();
            result.Scale(bounds.Width / shapeBounds.Width, bounds.Height / shapeBounds.Height);
            result.Translate(bounds.MinX, bounds.MinY);
            return result;
        }

        /// <summary>
        /// Extends the line up to the borders of the rectangle.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="fitBounds">The rectangle.</param>
        /// <returns>The extended line</returns>
        public static Line2D ExtendLineToFitRectangle(Line2D line, Rectangle2D fitBounds)
        {
            Line2D extendedLine = (Line2D)line.Copy();
            // The copy is lengthened by the rectangle's diagonal, 50 for a 30 by 40 rectangle, so
            // that it can span the rectangle; IntersectWithLine then returns the two border
            // points.
            extendedLine.Enlarge(Math.Sqrt(fitBounds.Width * fitBounds.Width + fitBounds.Height * fitBounds.Height));
            Point2D p1, p2;
            fitBounds.IntersectWithLine(extendedLine, out p1, out p2);
            return new Line2D(p1, p2);
        }

        /// <summary>
        /// Determines whether the angle (in degrees) is a multiple of 90 degrees.
        /// </summary>
        /// <param name="angle">The angle.</param>
        /// <returns><c>true</c> if the angle is straight; otherwise, <c>false</c>.</returns>
        public static bool IsStraigthAngle(double angle)
        {
            // Takes degrees and accepts absolute values within 0.05 of 0, 90, 180, 270 or 360. So
            // -89.97 and 270.04 pass, while 45 and 450 do not.
            double absAngle = Math.Abs(angle);
            double eps = 0.05;
            return (absAngle - eps < 0 && absAngle + eps > 0) ||
                   (absAngle - eps < 90 && absAngle + eps > 90) ||
                   (absAngle - eps < 180 && absAngle + eps > 180) ||
                   (absAngle - eps < 270 && absAngle + eps > 270) ||
                   (absAngle - eps < 360 && absAngle + eps > 360);
        }

        public static bool IsNumberCloseTo(double value1, double value2, double eps)
        {
            // Values whose Math.Sign differs never match, and zero has its own sign; otherwise the
            // magnitudes must differ by less than eps. So 2.0 and 2.05 with eps 0.1 match, while 0
            // and 0.001 never do.
            if (Math.Sign(value1) != Math.Sign(value2))
            {
                return false;
            }
            return Math.Abs(Math.Abs(value1) - Math.Abs(value2)) < eps;
        }

        public static bool AreLinesParallel(Line2D line1, Line2D line2)
        {
            // GetAngle is compared with 0 and π, so it is in radians. Lines pointing the same or
            // opposite way within 0.00001 count as parallel, whatever their positions.
            double angle = Math.Abs(line1.GetVector(false).GetAngle(line2.GetVector(false)));
            double eps = 0.00001;
            return (angle + eps > 0 && angle - eps < 0) || (angle + eps > Math.PI && angle - eps < Math.PI);
        }

        public static bool AreLinesOrthogonal(Line2D line1, Line2D line2)
        {
            // Perpendicular means an absolute angle within 0.00001 of π/2 or 3π/2.
            double angle = Math.Abs(line1.GetVector(false).GetAngle(line2.GetVector(false)));
            double eps = 0.00001;
            return (angle + eps > Math.PI / 2 && angle - eps < Math.PI / 2) ||
                   (angle + eps > 3 * Math.PI / 2 && angle - eps < 3 * Math.PI / 2);
        }

        public static double GetDistanceBetweenParallelLines(Line2D line1, Line2D line2)
        {
            // Drops a perpendicular from line1's first point and measures to where it meets line2.
            // This equals the gap between the lines only when they are parallel, and NaN is
            // returned when no crossing is found.
            Point2D crossPoint = line1.GetPerpendicularLineAtPoint(line1.GetP1()).CalculateCrossPoint(line2);
            if (crossPoint.IsNaN())
            {
                return double.NaN;
            }
            return (crossPoint - line1.GetP1()).Length();
        }

        public static double GetDistanceBetweenLinesWithBoundPoints(Line2D line1, Line2D line2)
        {
            double lengthSqr1 = line1.LengthSqr;
            double lengthSqr2 = line2.LengthSqr;
            // On equal lengths line2 is taken as the longer line.
            Line2D longLine = lengthSqr1 > lengthSqr2 ? line1 : line2;
            Line2D shortLine = ReferenceEquals(longLine, line1) ? line2 : line1;
            Point2D projection1 = longLine.GetProjection(shortLine.GetP1());
            Point2D projection2 = longLine.GetProjection(shortLine.GetP2());
            // If a projection of the shorter line's end points falls on the longer line within
            // 0.00001, the lines overlap along their direction. The distance from the short line's
            // first point to its projection is then returned; otherwise the smaller segment
            // distance from line2's end points to line1 is used.
            if (longLine.IsPointBelongToLine(projection1, 0.00001) || longLine.IsPointBelongToLine(projection2, 0.00001))
            {
                return projection1.Distance(shortLine.GetP1());
            }
            return Math.Min(line1.PtSegDist(line2.GetP1()), line1.PtSegDist(line2.GetP2()));
        }

        /// <summary>
        /// Search the end point of the nearest line which is closest to the point.
        /// </summary>
        /// <param name="lines">The lines collection.</param>
        /// <param name="point">The point.</param>
        /// <returns>The nearest corner point</returns>
        public static Point2D SearchNearestCornerPoint(Line2DCollection lines, Point2D point)
        {
            // Picks the nearest line with SearchNearestLine and returns whichever of its end
            // points is closer to the point; on a tie the second end point is returned.
            Line2D nearestLine = SearchNearestLine(lines, point);
            double distance1 = nearestLine.GetP1().DistanceSqr(point);
            double distance2 = nearestLine.GetP2().DistanceSqr(point);
            return distance1 < distance2 ? nearestLine.GetP1() : nearestLine.GetP2();
        }

        public static void CalculateIntersectionPointsArcWithLine(StreightLine2D line, Arc2D arc, out Point2D p1, out Point2D p2)
        {
            // Intersects the line, taken as infinite, with the full circle of the arc; the arc's
            // angular range is not checked. Both outputs stay NaN when there is no intersection,
            // and a tangent line gives the same point twice.
            double m = line.P2.X - line.P1.X;
            double l = line.P2.Y - line.P1.Y;
            double r = Math.Abs(arc.Radius);
            p1 = Point2D.NaN;
            p2 = Point2D.NaN;
            // Nearly vertical lines, with an x change under 0.001, are solved directly for y. The
            // 0.001 slack and the Math.Abs under the square root let a line that just grazes the
            // circle count as tangent instead of producing NaN.
            if (Math.Abs(m) < 0.001)
            {
                double x = line.P1.X;
                double xcdiff = Math.Abs(x - arc.CenterX);
                if (r - xcdiff < -0.001)
                {
                    return;
                }
                double ydiff = Math.Sqrt(Math.Abs(r*r - xcdiff*xcdiff));
                p1 = new Point2D(x, ydiff + arc.CenterY);
                p2 = new Point2D(x, -ydiff + arc.CenterY);
                return;

            }
            // Nearly horizontal lines are solved for x in the same way.
            if (Math.Abs(l) < 0.001)
            {
                double y = line.P1.Y;
                double ycdiff = Math.Abs(y - arc.CenterY);
                if (r - ycdiff < -0.001)
                {
                    return;
                }
                double xdiff = Math.Sqrt(Math.Abs(r*r - ycdiff*ycdiff));
                p1 = new Point2D(xdiff + arc.CenterX, y);
                p2 = new Point2D(-xdiff + arc.CenterX, y);
                return;
            }
            // A line farther from the centre than the radius misses the circle.
            if (line.Distance(arc.Center) > r)
            {
                return;
            }
            // Substituting y - centreY = k2·x + b into the circle equation gives a·x² + bi·x + c =
            // 0. For centre (0,0), radius 5 and the line through (0,1) and (1,2): k2 = 1, b = 1, a
            // = 2, bi = 2, c = -24, d = 196, so x is 3 or -4 and the points are (3,4) and (-4,-3).
            double k2 = l/m;
            double b = line.P1.Y - arc.CenterY - k2*line.P1.X;
            double a = 1 + k2*k2;
            double bi = 2*k2*b - 2*arc.CenterX;
            double c = arc.CenterX*arc.CenterX + b*b - r*r;
            double d = bi*bi - 4*a*c;
            if (d < 0)
            {
                return;
            }
            double d2 = Math.Sqrt(d);
            double x1 = (-bi + d2)/(2*a);
            double x2 = (-bi - d2)/(2*a);
            double y1 = (x1 - line.P1.X)*k2 + line.P1.Y;
            double y2 = (x2 - line.P1.X)*k2 + line.P1.Y;
            p1 = new Point2D(x1, y1);
            p2 = new Point2D(x2, y2);
        }

        public static void CalculateIntersectionPointsArc2D(Arc2D arc1, Arc2D arc2, out Point2D p1, out Point2D p2)
        {
            // Intersects the full circles of both arcs and ignores their angles. Subtracting one
            // circle equation from the other gives the straight line through the crossings, which
            // is then solved together with the first circle. Circles that do not meet make
            // Math.Sqrt return NaN, so the points come back with NaN coordinates.
            double x1 = arc1.CenterX;
            double y1 = arc1.CenterY;
            double r1 = arc1.Radius;
            double x2 = arc2.CenterX;
            double y2 = arc2.CenterY;
            double r2 = arc2.Radius;
            double l = x2 - x1;
            double m = y2 - y1;
            // When the centres are at the same height, both crossings share one x. For centres
            // (0,0) and (8,0) with radius 5, x = (25 - 25 + 64 - 0) / 16 = 4 and the offset is
            // sqrt(25 - 16) = 3, giving (4,-3) and (4,3).
            if (Math.Abs(m) < 1e-6)
            {
                double x = (r1*r1 - r2*r2 + x2*x2 - x1*x1)/2/(x2 - x1);
                double dy = x - x1;
                double y = Math.Sqrt(r1*r1 - dy*dy);
                p1 = new Point2D(x, y1 - y);
                p2 = new Point2D(x , y1 + y);
                return;
            }
            // When the centres lie on one vertical, both crossings share one y, found the same
            // way.
            if (Math.Abs(l) < 1e-6)
            {
                double y = (r1*r1 - r2*r2 - y1*y1 + y2*y2)/2/(y2 - y1);
                double dx = y - y1;
                double x = Math.Sqrt(r1*r1 - dx*dx);
                p1 = new Point2D(x1 - x, y);
                p2 = new Point2D(x1 + x, y);
                return;
            }
            // In the general case the common chord is y = p·x + k with p = -l/m; q = k - y1
            // expresses it relative to the first centre before the quadratic in x is solved.
            double k = (r1*r1 - r2*r2 - x1*x1 + x2*x2 - y1*y1 + y2*y2)/2/m;
            double p = -l/m;
            double q = k - y1;
            double a = 1 + p*p;
            double b = -2*x1 + 2*p*q;
            double c = x1*x1 + q*q - r1*r1;
            double d = Math.Sqrt(b*b - 4*a*c);
            double xa = (-b + d)/2/a;
            double xb = (-b - d)/2/a;
            double ya = p*xa + k;
            double yb = p*xb + k;
            p1 = new Point2D(xa, ya);
            p2 = new Point2D(xb, yb);
        }
    }
}
