/*
 * Builds triangle meshes for extruded and capped 2D profiles, and derives helper geometry: outline
 * points with one normal per point, crease lines between angled faces, and lines laid onto
 * surfaces made of consecutive flat parts. The extrusion methods split an area into disjoint
 * pieces with AreaSplitter and pass each piece to ExtrudeMaker. They pass the whole area to
 * CapMaker, then merge everything into one IndexedFaceSet. Curve sampling uses a per-instance
 * Flatness that falls back to the static DefaultFlatness, and the cut-based ExtrudeWithCaps sets
 * that shared default to 0.1 around its maker calls. The curved-surface methods walk the surface's
 * parts in order, with a running X offset that gives each part its own strip. Every vertex match
 * goes through ArePointsClosest with one per-axis tolerance of 5.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using GalmeRel;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Architect;

namespace Priteza.Geom3D.Objects3d
{
    /// <summary>
    /// Holds a base plane and a flatness setting for derived types, while most members are static
    /// helpers that work only on their arguments.
    /// </summary>
    public class BaseTool3D
    {
        /// <summary>
        /// NaN marks the instance flatness as unset, so Flatness falls back to DefaultFlatness. Any
        /// other value overrides the default.
        /// </summary>
        private double m_flatness = double.NaN;

        /// <summary>
        /// Protected, so only derived types create instances.
        /// </summary>
        protected BaseTool3D(Plane basePlane)
        {
            BasePlane = basePlane;
        }

        public Plane BasePlane { get; private set; }

        /// <summary>
        /// Appends one quad as two triangles that share the a2–a3 diagonal, so the order around its
        /// border is a1, a2, a4, a3. Coords.Add returns the index of the first new vertex, and the
        /// other three land at i+1 to i+3. When normals are kept, each corner gets its own copy of
        /// the single face normal, which keeps Normals index-aligned with Coords. Indexes are
        /// stored as ushort, so i+3 must stay below 65536.
        /// </summary>
        public static void AddFace(Point3D a1, Point3D a2, Point3D a3, Point3D a4, Vector3D normal, bool reversed, IndexedFaceSet result)
        {
            int i = result.Coords.Add(new Point3DF(a1));
            result.Coords.Add(new Point3DF(a2));
            result.Coords.Add(new Point3DF(a3));
            result.Coords.Add(new Point3DF(a4));
            if (result.Normals != null)
            {
                Vector3DF n = new Vector3DF(normal);
                result.Normals.Add(n);
                result.Normals.Add(n);
                result.Normals.Add(n);
                result.Normals.Add(n);
            }
            // reversed picks the winding: (i, i+1, i+2) and (i+1, i+3, i+2) here, against (i, i+2,
            // i+1) and (i+1, i+2, i+3) below. These are mirror windings of the same two triangles.
            if (reversed)
            {
                result.Indexes.Add((ushort)i);
                result.Indexes.Add((ushort)(i + 1));
                result.Indexes.Add((ushort)(i + 2));
                result.Indexes.Add((ushort)(i + 1));
                result.Indexes.Add((ushort)(i + 3));
                result.Indexes.Add((ushort)(i + 2));
            }
            else
            {
                result.Indexes.Add((ushort)i);
                result.Indexes.Add((ushort)(i + 2));
                result.Indexes.Add((ushort)(i + 1));
                result.Indexes.Add((ushort)(i + 1));
                result.Indexes.Add((ushort)(i + 2));
                result.Indexes.Add((ushort)(i + 3));
            }
        }

        /// <summary>
        /// Shifts a clone of basePlane along its own normal by h. For example, normal (0,0,1), base
        /// point (0,0,0) and h=5 give base point (0,0,5). A negative h moves against the normal.
        /// </summary>
        public static Plane BuildCutPlane(Plane basePlane, double h)
        {
            Plane plane2 = basePlane.Clone();
            plane2.BasePoint += plane2.Normal * h;
            return plane2;
        }

        /// <summary>
        /// Same offset as the two-argument overload, followed by Reverse on the clone when
        /// inverseResult is true.
        /// </summary>
        public static Plane BuildCutPlane(Plane basePlane, double h, bool inverseResult)
        {
            Plane plane = basePlane.Clone();
            plane.BasePoint += plane.Normal * h;
            if (inverseResult)
            {
                plane.Reverse();
            }
            return plane;
        }

        /// <summary>
        /// Builds one cap of area at the given height above plane. starting is passed straight to
        /// CapMaker.Cap, and the extrusion methods below pass true for the start cap and false for
        /// the end cap.
        /// </summary>
        public static IndexedFaceSet Cap(Plane plane, Area area, double height, bool starting)
        {
            CapMaker maker = new CapMaker(plane, height);
            return maker.Cap(area, starting);
        }

        /// <summary>
        /// Builds side walls only, since both cap flags are false.
        /// </summary>
        public static IndexedFaceSet Extrude(Plane plane, Area area, double startHeight, double endHeight)
        {
            return ExtrudeWithCaps(plane, area, startHeight, endHeight, false, false);
        }

        /// <summary>
        /// Instance form that offsets from BasePlane.
        /// </summary>
        public Plane BuildCutPlane(double h)
        {
            return BuildCutPlane(BasePlane, h);
        }

        /// <summary>
        /// Extrudes along the normal of a plane at the origin spanned by OrtX and OrtY, from 0 to
        /// height, with both caps.
        /// </summary>
        public static IndexedFaceSet ExtrudeWithCaps(Area area, double height)
        {
            return ExtrudeWithCaps(new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY), area, 0d, height, true, true);
        }

        /// <summary>
        /// Extrudes profile with ends set by the outline of cuts instead of by two fixed planes.
        /// The cut outline is sliced into horizontal bands at every distinct corner Y. Inside a
        /// band, each piece of the outline is read as a trapezium, and its left and right edges
        /// give the start and end cut planes for the matching strip of the profile. Each pair of
        /// profile piece and band piece yields side walls plus two caps.
        /// </summary>
        public static IndexedFaceSet ExtrudeWithCaps(Plane plane, Area profile, Area cuts)
        {
            IndexedFaceSet set;
            double[] coords = new double[2];
            List<double> yValues = new List<double>();
            double minValue = double.MaxValue;
            double maxValue = double.MinValue;
            GeneralPath path = new GeneralPath();
            // Flattening with 1 as the flatness turns any curves in cuts into line segments, so
            // the loop below reads polyline corners.
            path.Append(cuts.GetPathIterator(null, 1), false);
            Area area = new Area(path);

            PathIterator pathIterator = area.GetPathIterator(null);
            // Collects the distinct corner Y values and the overall X extent of the cut outline.
            // Close segments are skipped.
            while (!pathIterator.IsDone())
            {
                if (pathIterator.CurrentSegment(coords) != PathIteratorSeg.Close)
                {
                    double y = coords[1];
                    if (!yValues.Contains(y))
                    {
                        yValues.Add(y);
                    }
                    double x = coords[0];
                    if (x < minValue)
                    {
                        minValue = x;
                    }
                    if (x > maxValue)
                    {
                        maxValue = x;
                    }
                }
                pathIterator.Next();
            }
            // Sorting and then filtering leaves ascending band edges at least 0.01 apart, so no
            // band below has near-zero height.
            yValues.Sort();
            FilterValues(yValues);


            set = new IndexedFaceSet(false);
            Rectangle2D bounds = profile.GetBounds();
            // Band i runs from yValues[i-1] to yValues[i]. With fewer than two values the loop
            // doesn't run and an empty set is returned.
            for (int i = 1; i < yValues.Count; i++)
            {
                double top = yValues[i];
                double bottom = yValues[i - 1];
                // A rectangle over the full X extent of the cuts, clipped to the cut outline,
                // keeps only the part of the outline inside this band.
                Area plgCutted = new Area(minValue, bottom, maxValue - minValue, top - bottom);
                plgCutted.Intersect(area);

                // The band's bottom-to-top range is applied along the profile's X axis, with the
                // full profile height along Y. For example, band 10..20 keeps the profile where 10
                // ≤ x ≤ 20.
                Area plgProfileCutted = new Area(bottom, bounds.MinY, top - bottom, bounds.Height);
                plgProfileCutted.Intersect(profile);
                // Either clipped area may fall into several disjoint pieces, and every profile
                // piece is paired with every band piece.
                Area[] profilePieces = AreaSplitter.Process(plgProfileCutted);
                Area[] bandPieces = AreaSplitter.Process(plgCutted);
                foreach (Area profilePiece in profilePieces)
                {
                    foreach (Area bandPiece in bandPieces)
                    {
                        // A null result skips the pair.
                        Trapezium trapezium = Trapezium.FromShape(bandPiece, top, bottom);
                        if (trapezium != null)
                        {
                            // The trapezium's left edge gives the start cut plane and its right
                            // edge the end cut plane.
                            Plane startCutPlane = BuildCutPlane(plane, trapezium.TopLeftPt, trapezium.BottomLeftPt, false);
                            Plane endCutPlane = BuildCutPlane(plane, trapezium.TopRightPt, trapezium.BottomRightPt, false);
                            ExtrudeMaker extrudeMaker = new ExtrudeMaker(plane, startCutPlane, endCutPlane);
                            // DefaultFlatness is static and shared, so it is saved, set to 0.1 for
                            // the extrusion and both caps of this pair, and then put back. Any
                            // other code that reads it during these calls sees 0.1.
                            double flatness = DefaultFlatness;
                            DefaultFlatness = 0.1;
                            set.Add(extrudeMaker.Extrude(profilePiece));
                            CapMaker startCapMaker = new CapMaker(plane, startCutPlane);
                            set.Add(startCapMaker.Cap(profilePiece, true));
                            CapMaker endCapMaker = new CapMaker(plane, endCutPlane);
                            set.Add(endCapMaker.Cap(profilePiece, false));
                            DefaultFlatness = flatness;
                        }
                    }
                }
            }
            return set;
        }

        /// <summary>
        /// Removes from an ascending list each value that is no more than 0.01 above the last value
        /// kept. It compares against kept values, not against neighbours. For example, [0, 0.005,
        /// 0.02, 0.025, 0.04] keeps 0, 0.02 and 0.04, because 0.005 ≤ 0 + 0.01 and 0.025 ≤ 0.02 +
        /// 0.01.
        /// </summary>
        private static void FilterValues(List<double> arr)
        {
            double Flatness = 0.01;

            List<double> forDelete = new List<double>();

            // double.MinValue + 0.01 rounds back to MinValue, so the first element above MinValue
            // is always kept.
            double previous = double.MinValue;
            foreach (double cur in arr)
            {
                if (cur > previous + Flatness)
                {
                    previous = cur;
                }
                else
                {
                    forDelete.Add(cur);
                }
            }

            // Deletion waits until after the scan because changing a List inside foreach throws.
            // Remove drops the first equal value, which is the marked one because the caller
            // passes distinct values.
            foreach (double del in forDelete)
            {
                arr.Remove(del);
            }
        }
        /// <summary>
        /// Maps a 2D trapezium edge into 3D: a point's Y becomes the X coordinate on basePlane, and
        /// its X becomes the distance along basePlane's normal. The new plane starts at top's image
        /// and is built from the unit direction top→bottom together with basePlane.OrtY. For
        /// example, top (2, 10) and bottom (0, 10) give origin = plane point (10, 0) + 2·normal and
        /// direction −normal.
        /// </summary>
        private static Plane BuildCutPlane(Plane basePlane, Point2D top, Point2D bottom, bool flip)
        {
            Point3D originPoint = basePlane.TransformTo3D(new Point2D(top.Y, 0.0)) + (basePlane.Normal * top.X);
            Vector3D zVector = (basePlane.TransformTo3D(new Point2D(bottom.Y, 0.0)) + (basePlane.Normal * bottom.X)) - originPoint;
            zVector.Normalize();
            return new Plane(originPoint, zVector, basePlane.OrtY, flip);
        }

        /// <summary>
        /// Splits area with AreaSplitter and extrudes each piece between startHeight and endHeight
        /// above plane. The caps, when requested, are built from the whole unsplit area.
        /// </summary>
        public static IndexedFaceSet ExtrudeWithCaps(Plane plane, Area area, double startHeight, double endHeight, bool startCap = true, bool endCap = true)
        {
            ExtrudeMaker maker = new ExtrudeMaker(plane, startHeight, endHeight);
            IndexedFaceSet set = new IndexedFaceSet(false);
            Area[] areaArray = AreaSplitter.Process(area);
            foreach (Area area2 in areaArray)
            {
                set.Add(maker.Extrude(area2));
            }
            if (startCap)
            {
                CapMaker maker2 = new CapMaker(plane, startHeight);
                set.Add(maker2.Cap(area, true));
            }
            if (endCap)
            {
                CapMaker maker3 = new CapMaker(plane, endHeight);
                set.Add(maker3.Cap(area, false));
            }
            return set;
        }

        /// <summary>
        /// Same flow as the height-based overload, but the side walls run between two arbitrary cut
        /// planes, so the ends can be slanted. The caps again use the whole profile.
        /// </summary>
        public static IndexedFaceSet ExtrudeWithCaps(Plane profilePlane, Area profile, Plane startCutPlane, Plane endCutPlane, bool startCap, bool endCap)
        {
            ExtrudeMaker maker = new ExtrudeMaker(profilePlane, startCutPlane, endCutPlane);
            IndexedFaceSet set = new IndexedFaceSet(false);
            Area[] areaArray = AreaSplitter.Process(profile);
            foreach (Area area2 in areaArray)
            {
                set.Add(maker.Extrude(area2));
            }
            if (startCap)
            {
                CapMaker maker2 = new CapMaker(profilePlane, startCutPlane);
                set.Add(maker2.Cap(profile, true));
            }
            if (endCap)
            {
                CapMaker maker3 = new CapMaker(profilePlane, endCutPlane);
                set.Add(maker3.Cap(profile, false));
            }
            return set;
        }

        /// <summary>
        /// Returns the instance override when one is set, or else the current DefaultFlatness, so a
        /// later change to the default reaches every instance without its own value. Assigning NaN
        /// clears the override.
        /// </summary>
        public double Flatness
        {
            get
            {
                if (!double.IsNaN(m_flatness))
                {
                    return m_flatness;
                }
                return DefaultFlatness;
            }
            set { m_flatness = value; }
        }

        /// <summary>
        /// Starts at 1. It is shared by all instances, and the cut-based ExtrudeWithCaps changes it
        /// temporarily.
        /// </summary>
        private static double s_defaultFlatness = 1d;

        public static double DefaultFlatness
        {
            get { return s_defaultFlatness; }
            set { s_defaultFlatness = value; }
        }

        /// <summary>
        /// The instance overloads sample with this object's Flatness.
        /// </summary>
        public void CalculateSmoothPoints(Shape shape, Point2DCollection points, Vector2DCollection normals)
        {
            CalculateSmoothPoints(shape, Flatness, points, normals);
        }

        public void CalculatePoints(QuadCurve2D quard, Point2DCollection points, Vector2DCollection normals)
        {
            CalculatePoints(quard, Flatness, points, normals);
        }

        public void CalculatePoints(CubicCurve2D cubic, Point2DCollection points, Vector2DCollection normals)
        {
            CalculatePoints(cubic, Flatness, points, normals);
        }

        /// <summary>
        /// Adds both ends of the line and the same unit normal for each, so points and normals both
        /// grow by two and stay paired by index. The normal is the negated Normal() of the
        /// direction P1→P2, scaled to length 1.
        /// </summary>
        public static void CalculatePoints(Line2D line, Point2DCollection points, Vector2DCollection normals)
        {
            points.Add(line.GetP1());
            points.Add(line.GetP2());
            Vector2D item = -(line.GetP2() - line.GetP1()).Normal();
            item.Normalize();
            normals.Add(item);
            normals.Add(item);
        }

        /// <summary>
        /// Samples the curve by flattening, then replaces the first and last normals it added with
        /// normals of the control polygon's end legs, P1→control and control→P2. Those legs are the
        /// exact end tangents of a quadratic Bézier, while the flattened chords only approximate
        /// them. count marks where this curve's normals begin in the shared collection.
        /// </summary>
        public static void CalculatePoints(QuadCurve2D quard, double flatness, Point2DCollection points, Vector2DCollection normals)
        {
            int count = normals.Count;
            CalculateSmoothPoints(quard, flatness, points, normals);
            Vector2D vectord = -(quard.GetCtrlPt() - quard.GetP1()).Normal();
            vectord.Normalize();
            normals[count] = vectord;
            Vector2D vectord2 = -(quard.GetP2() - quard.GetCtrlPt()).Normal();
            vectord2.Normalize();
            normals[normals.Count - 1] = vectord2;
        }

        /// <summary>
        /// Works like the quadratic overload, except that for a cubic the end tangents are P1→first
        /// control and second control→P2.
        /// </summary>
        public static void CalculatePoints(CubicCurve2D cubic, double flatness, Point2DCollection points, Vector2DCollection normals)
        {
            int count = normals.Count;
            CalculateSmoothPoints(cubic, flatness, points, normals);
            Vector2D vectord = -(cubic.GetCtrlP1() - cubic.GetP1()).Normal();
            vectord.Normalize();
            normals[count] = vectord;
            Vector2D vectord2 = -(cubic.GetP2() - cubic.GetCtrlP2()).Normal();
            vectord2.Normalize();
            normals[normals.Count - 1] = vectord2;
        }


        /// <summary>
        /// Flattens shape and appends the point of each path segment, then gives every new point a
        /// normal. Normals come only from consecutive new points, starting at count+1, so the first
        /// new point never pairs with an older one. N new points give N−1 chord normals, and
        /// repeating the last one makes N. For example, 3 points at count 0 give normals for chords
        /// 0→1 and 1→2, then repeat the 1→2 normal. With a single new point the loop adds nothing,
        /// and the last normal already in the collection is repeated.
        /// </summary>
        public static void CalculateSmoothPoints(Shape shape, double flatness, Point2DCollection points, Vector2DCollection normals)
        {
            double[] coords = new double[2];
            int count = points.Count;
            PathIterator pathIterator = shape.GetPathIterator(null, flatness);
            while (!pathIterator.IsDone())
            {
                pathIterator.CurrentSegment(coords);
                points.Add(coords[0], coords[1]);
                pathIterator.Next();
            }
            for (int i = count + 1; i < points.Count; i++)
            {
                Vector2D item = -(points[i] - points[i - 1]).Normal();
                item.Normalize();
                normals.Add(item);
            }
            normals.Add(normals[normals.Count - 1]);
        }

        /// <summary>
        /// Walks area's raw path and, for each segment, appends outline points with their normals:
        /// a line adds its two ends, and a curve adds flattened points with tangent-corrected end
        /// normals. Because each segment adds its own start and end, a vertex shared by two
        /// segments appears twice, each copy carrying its own segment's normal. Close adds the line
        /// back to the contour's first point, then a NaN point as a separator with no normal. As a
        /// result, points ends up one entry longer than normals for each closed contour.
        /// </summary>
        protected static void CalculatePointsAndNormals(Area area, Point2DCollection points, Vector2DCollection normals, double flatness)
        {
            Line2D line = null;
            QuadCurve2D curved = null;
            CubicCurve2D curved2 = null;
            // empty holds the current pen position, and firstPoint holds the contour's start for
            // Close.
            Point2D empty = Point2D.NaN;
            Point2D firstPoint = Point2D.NaN;
            double[] coords = new double[6];
            PathIterator pathIterator = area.GetPathIterator(null);
            while (!pathIterator.IsDone())
            {
                PathIteratorSeg seg = pathIterator.CurrentSegment(coords);
                switch (seg)
                {
                    case PathIteratorSeg.MoveTo:
                        {
                            firstPoint = new Point2D(coords[0], coords[1]);
                            empty = firstPoint;
                            break;
                        }
                    case PathIteratorSeg.LineTo:
                        {
                            Point2D p = new Point2D(coords[0], coords[1]);
                            // The Line2D, QuadCurve2D and CubicCurve2D objects are created once
                            // and refilled with SetLine or SetCurve for each later segment.
                            if (line == null)
                            {
                                line = new Line2D();
                            }
                            line.SetLine(empty, p);
                            CalculatePoints(line, points, normals);
                            empty = p;
                            break;
                        }
                    case PathIteratorSeg.QuadTo:
                        {
                            Point2D ctrlP = new Point2D(coords[0], coords[1]);
                            Point2D p2 = new Point2D(coords[2], coords[3]);
                            if (curved == null)
                            {
                                curved = new QuadCurve2D();
                            }
                            curved.SetCurve(empty, ctrlP, p2);
                            CalculatePoints(curved, flatness, points, normals);
                            empty = p2;
                            break;
                        }
                    case PathIteratorSeg.CubicTo:
                        {
                            Point2D firstCtrlP = new Point2D(coords[0], coords[1]);
                            Point2D secondCtrlP = new Point2D(coords[2], coords[3]);
                            Point2D p3 = new Point2D(coords[4], coords[5]);
                            if (curved2 == null)
                            {
                                curved2 = new CubicCurve2D();
                            }
                            curved2.SetCurve(empty, firstCtrlP, secondCtrlP, p3);
                            CalculatePoints(curved2, flatness, points, normals);
                            empty = p3;
                            break;
                        }
                    case PathIteratorSeg.Close:
                        {
                            if (line == null)
                            {
                                line = new Line2D();
                            }
                            line.SetLine(empty, firstPoint);
                            CalculatePoints(line, points, normals);
                            points.Add(Point2D.NaN);
                            break;
                        }
                    // Any segment kind other than the four handled above stops the walk with an
                    // exception.
                    default:
                        throw new Exception("Wrong state");
                }
                pathIterator.Next();
            }
        }

        /// <summary>
        /// Same walk as the overload above, except that each contour's points go into their own
        /// collection, which joins the result when its Close arrives. All normals still go into the
        /// one shared normals collection. No NaN separators are written, because the list
        /// boundaries separate contours. A contour that never reaches Close is left out of the
        /// list, although its normals stay in normals.
        /// </summary>
        protected static List<Point2DCollection> CalculatePointsAndNormals(Area area, Vector2DCollection normals, double flatness)
        {
            List<Point2DCollection> lsTmpPoints = new List<Point2DCollection>();
            Line2D line = null;
            QuadCurve2D curved = null;
            CubicCurve2D curved2 = null;
            Point2D empty = Point2D.NaN;
            Point2D firstPoint = Point2D.NaN;
            double[] coords = new double[6];
            PathIterator pathIterator = area.GetPathIterator(null);
            Point2DCollection points = null;
            while (!pathIterator.IsDone())
            {
                PathIteratorSeg seg = pathIterator.CurrentSegment(coords);
                switch (seg)
                {
                    case PathIteratorSeg.MoveTo:
                        {
                            empty = new Point2D(coords[0], coords[1]);
                            firstPoint = empty;
                            points = new Point2DCollection();
                            break;
                        }
                    case PathIteratorSeg.LineTo:
                        {
                            Point2D p = new Point2D(coords[0], coords[1]);
                            if (line == null)
                            {
                                line = new Line2D();
                            }
                            line.SetLine(empty, p);
                            CalculatePoints(line, points, normals);
                            empty = p;
                            break;
                        }
                    case PathIteratorSeg.QuadTo:
                        {
                            Point2D ctrlP = new Point2D(coords[0], coords[1]);
                            Point2D p2 = new Point2D(coords[2], coords[3]);
                            if (curved == null)
                            {
                                curved = new QuadCurve2D();
                            }
                            curved.SetCurve(empty, ctrlP, p2);
                            CalculatePoints(curved, flatness, points, normals);
                            empty = p2;
                            break;
                        }
                    case PathIteratorSeg.CubicTo:
                        {
                            Point2D firstCtrlP = new Point2D(coords[0], coords[1]);
                            Point2D secondCtrlP = new Point2D(coords[2], coords[3]);
                            Point2D p3 = new Point2D(coords[4], coords[5]);
                            if (curved2 == null)
                            {
                                curved2 = new CubicCurve2D();
                            }
                            curved2.SetCurve(empty, firstCtrlP, secondCtrlP, p3);
                            CalculatePoints(curved2, flatness, points, normals);
                            empty = p3;
                            break;
                        }
                    case PathIteratorSeg.Close:
                        {
                            if (line == null)
                            {
                                line = new Line2D();
                            }
                            line.SetLine(empty, firstPoint);
                            CalculatePoints(line, points, normals);
                            lsTmpPoints.Add(points);
                            break;
                        }
                    default:
                        throw new Exception("Wrong state");
                }
                pathIterator.Next();
            }
            return lsTmpPoints;
        }

        /// <summary>
        /// Pushes every vertex outward by amount while keeping coincident vertices together.
        /// Vertices within the per-axis tolerance are grouped under the lowest index that found
        /// them, the leader. A lone vertex moves along its own normal, and each group member moves
        /// along the normalized sum of the group's normals. For example, two copies of a box corner
        /// with normals (1,0,0) and (0,1,0) get (0.707, 0.707, 0), so amount 2 moves both by about
        /// (1.414, 1.414, 0) and they stay joined. The pairwise search is quadratic in the vertex
        /// count.
        /// </summary>
        public static void EnlagreByNormals(TriangleMesh triangleMesh, float amount)
        {
            Int32 count = triangleMesh.Points.Length;
            // flags[i] is −1 for an ungrouped vertex, i for a leader, and the leader's index for a
            // member.
            Int32[] flags = new Int32[count];
            for (Int32 i = 0; i < count; i++)
                flags[i] = -1;

            for (Int32 i = 0; i < count; i++)
            {

                // Only an ungrouped vertex starts a scan. A vertex already flagged skips its own
                // scan, but a later leader's scan can still reassign it to that leader.
                if (flags[i] == -1)
                {
                    for (Int32 j = i + 1; j < count; j++)
                    {
                        if (ArePointsClosest(triangleMesh, i, j))
                        {
                            flags[i] = i;
                            flags[j] = i;
                        }
                    }
                }
            }

            // Leaders move their whole group here. Members are passed over when reached because
            // their flag is neither −1 nor their own index, so each vertex moves exactly once.
            for (Int32 i = 0; i < count; i++)
            {
                if (flags[i] == -1)
                {
                    triangleMesh.Points[i] = triangleMesh.Points[i] + (triangleMesh.Normals[i] * amount);
                }
                else if (flags[i] == i)
                {
                    // The leader's normal goes into the list first, and the k loop below starts at
                    // i so the leader moves too.
                    List<Vector3DF> n = new List<Vector3DF>() { new Vector3DF(triangleMesh.Normals[i].X, triangleMesh.Normals[i].Y, triangleMesh.Normals[i].Z) };

                    for (Int32 j = i + 1; j < count; j++)
                    {
                        if (flags[j] == i)
                            n.Add(new Vector3DF(triangleMesh.Normals[j].X, triangleMesh.Normals[j].Y, triangleMesh.Normals[j].Z));
                    }
                    // Summing and then normalizing weights each member's normal equally and gives
                    // the whole group one shared direction.
                    Vector3DF vector = Vector3DF.Zero;
                    for (int iner = 0; iner < n.Count; iner++)
                        vector += n[iner];
                    vector.Normalize();
                    for (Int32 k = i; k < count; k++)
                    {
                        if (flags[k] == i)
                        {
                            triangleMesh.Points[k] = triangleMesh.Points[k] + ((new Float3(vector.X, vector.Y, vector.Z)) * amount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same grouping and move as the TriangleMesh overload to Coords. Normals[i] is
        /// read for every coordinate index, so Normals must be index-aligned with Coords, as
        /// AddFace keeps them.
        /// </summary>
        public static void EnlagreByNormals(IndexedFaceSet faceSet, float amount)
        {
            if (faceSet == null)
            {
                throw new ArgumentNullException("faceSet");
            }
            if (faceSet.Normals == null)
            {
                throw new ArgumentException("Geometry should has normals", "faceSet");
            }
            Int32 count = faceSet.Coords.Count;
            Int32[] flags = new Int32[count];
            for (Int32 i = 0; i < count; i++)
                flags[i] = -1;

            for (Int32 i = 0; i < count; i++)
            {
                if (flags[i] == -1)
                {
                    for (Int32 j = i + 1; j < count; j++)
                    {
                        if (ArePointsClosest(faceSet, i, j))
                        {
                            flags[i] = i;
                            flags[j] = i;
                        }
                    }
                }
            }

            for (Int32 i = 0; i < count; i++)
            {
                if (flags[i] == -1)
                {
                    faceSet.Coords[i] = faceSet.Coords[i] + (faceSet.Normals[i] * amount);
                }
                else if (flags[i] == i)
                {
                    List<Vector3DF> n = new List<Vector3DF>() { faceSet.Normals[i] };

                    for (Int32 j = i + 1; j < count; j++)
                    {
                        if (flags[j] == i)
                            n.Add(faceSet.Normals[j]);
                    }
                    Vector3DF vector = Vector3DF.Zero;
                    for (int iner = 0; iner < n.Count; iner++)
                        vector += n[iner];
                    vector.Normalize();
                    for (Int32 k = i; k < count; k++)
                    {
                        if (flags[k] == i)
                        {
                            faceSet.Coords[k] = faceSet.Coords[k] + vector * amount;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a line for each pair of triangles that bend by at least threshold and have two
        /// matching vertices, which gives the mesh's crease edges. Indexes are read three at a time
        /// as triangles. Every triangle pair is visited, so the cost is quadratic in the triangle
        /// count.
        /// </summary>
        public static List<StreightLine3D> CalculateEdgeLines(IndexedFaceSet faceSet, Single threshold)
        {
            if (faceSet == null)
            {
                throw new ArgumentNullException("faceSet");
            }
            if (faceSet.Normals == null)
            {
                throw new ArgumentException("Geometry should has normals", "faceSet");
            }
            List<StreightLine3D> res = new List<StreightLine3D>();

            // A triangle's normal is the normalized sum of its three vertex normals. In geometry
            // built by AddFace all three are equal, so this is that face normal.
            Vector3DF[] faceNormals = new Vector3DF[faceSet.Indexes.Count / 3];
            for (Int32 i = 0; i < faceSet.Indexes.Count; i += 3)
            {
                Vector3DF n1 = faceSet.Normals[faceSet.Indexes[i]];
                Vector3DF n2 = faceSet.Normals[faceSet.Indexes[i + 1]];
                Vector3DF n3 = faceSet.Normals[faceSet.Indexes[i + 2]];
                var v = (n1 + n2 + n3);
                v.Normalize();
                faceNormals[i / 3] = v;
            }
            for (Int32 iOuter = 0; iOuter < faceSet.Indexes.Count; iOuter += 3)
            {
                var cosf1 = faceNormals[iOuter / 3];
                for (Int32 iInner = iOuter + 3; iInner < faceSet.Indexes.Count; iInner += 3)
                {
                    var cosf2 = faceNormals[iInner / 3];
                    // cosf1 * cosf2 is treated as the cosine c of the angle between the unit
                    // normals, and (1 − (c+1)/2)·π maps c = 1, 0, −1 to 0, π/2, π as a linear
                    // estimate of the angle in radians. For example, perpendicular faces give π/2
                    // ≈ 1.571 and are kept with a threshold of 0.5, while coplanar faces give 0
                    // and are skipped.
                    if ((1f - (cosf1 * cosf2 + 1f) / 2f) * (float)Math.PI < threshold)
                        continue;

                    Point3DF outerPointFace = Point3DF.Zero;
                    Point3DF innerPointFace = Point3DF.Zero;
                    Boolean isFound = false;
                    Boolean searchInerMatch = false;
                    // Compares each outer vertex with each inner vertex. The first match records
                    // its outer vertex as one end, and the second match records its outer vertex
                    // as the other end and ends both loops. With fewer than two matches nothing is
                    // added.
                    for (Int32 outerIndex = 0; outerIndex < 3; outerIndex++)
                    {
                        Int32 outerPointIndex = faceSet.Indexes[iOuter + outerIndex];
                        for (Int32 innerIndex = 0; innerIndex < 3; innerIndex++)
                        {
                            Int32 innerPointIndex = faceSet.Indexes[iInner + innerIndex];
                            if (ArePointsClosest(faceSet, outerPointIndex, innerPointIndex))
                            {
                                if (!isFound)
                                {
                                    outerPointFace = faceSet.Coords[outerPointIndex];
                                    isFound = true;
                                }
                                else
                                {
                                    innerPointFace = faceSet.Coords[outerPointIndex];
                                    searchInerMatch = true;
                                }
                            }
                            if (searchInerMatch)
                                break;
                        }
                        if (searchInerMatch)
                            break;
                    }
                    if (searchInerMatch)
                        res.Add(new StreightLine3D(new Point3D(outerPointFace), new Point3D(innerPointFace)));
                }
            }
            return res;
        }

        /// <summary>
        /// Per-axis tolerance for both ArePointsClosest overloads: points match when every
        /// coordinate differs by less than 5, which is a box test rather than a distance test. For
        /// example, (0,0,0) and (4,4,4) match although they are about 6.93 apart, while (0,0,0) and
        /// (5,0,0) don't.
        /// </summary>
        const Single CLOSEST_POINT_MAX_DIFF = 5f;

        /// <summary>
        /// The same index always matches, so CalculateEdgeLines counts a vertex index used by both
        /// triangles as shared without comparing coordinates.
        /// </summary>
        private static Boolean ArePointsClosest(IndexedFaceSet geometry, Int32 i, Int32 j)
        {
            if (i != j)
            {
                return Math.Abs(geometry.Coords[i].X - geometry.Coords[j].X) < CLOSEST_POINT_MAX_DIFF &&
                       Math.Abs(geometry.Coords[i].Y - geometry.Coords[j].Y) < CLOSEST_POINT_MAX_DIFF &&
                       Math.Abs(geometry.Coords[i].Z - geometry.Coords[j].Z) < CLOSEST_POINT_MAX_DIFF;
            }
            return true;
        }
        /// <summary>
        /// Same rule for TriangleMesh points, with the same-index case folded into the expression.
        /// </summary>
        private static Boolean ArePointsClosest(TriangleMesh geometry, Int32 i, Int32 j)
        {
            return i == j ||
                   Math.Abs(geometry.Points[i].X - geometry.Points[j].X) < CLOSEST_POINT_MAX_DIFF &&
                   Math.Abs(geometry.Points[i].Y - geometry.Points[j].Y) < CLOSEST_POINT_MAX_DIFF &&
                   Math.Abs(geometry.Points[i].Z - geometry.Points[j].Z) < CLOSEST_POINT_MAX_DIFF;
        }

        /// <summary>
        /// Builds the outline of bounds on a surface unrolled along X: the left and right edges in
        /// full, then the top and bottom edges cut at each part's boundaries, giving one straight
        /// 3D line per part for each of those edges. Each part covers startX to startX + RealLength
        /// in the unrolled coordinates.
        /// </summary>
        public static List<StreightLine3D> GetCurvedSurfaceBorderLines(CurvedSurface curvedSurface, Rectangle2D bounds)
        {
            List<StreightLine3D> res = new List<StreightLine3D>();
            double startX = 0;
            res.Add(new StreightLine3D(curvedSurface.TransformTo3D(new Point2D(bounds.MinX, bounds.MinY)),
                                curvedSurface.TransformTo3D(new Point2D(bounds.MinX, bounds.MaxY))));
            res.Add(new StreightLine3D(curvedSurface.TransformTo3D(new Point2D(bounds.MaxX, bounds.MinY)),
                                curvedSurface.TransformTo3D(new Point2D(bounds.MaxX, bounds.MaxY))));
            // startX advances for every part, including parts outside bounds, so later parts keep
            // their position.
            foreach (CurvedSurfacePart part in curvedSurface.Parts)
            {
                Shape shape = CreateShapeFromCurvedPart(part, startX, bounds);
                Area studArea = new Area(bounds);
                studArea.Intersect(new Area(shape));
                if (studArea.IsEmpty())
                {
                    startX += part.RealLength;
                    continue;
                }
                // The piece inside bounds starts at the greater of the part's start and bounds.X,
                // and spans the width of the overlap. For example, with parts of length 100 and 50
                // and bounds X 80..130, the first part gives 80..100 and the second gives
                // 100..130.
                Rectangle2D bounds2 = studArea.GetBounds();
                double min = startX;
                if (min < bounds.X)
                    min = bounds.X;
                Point2D lt = new Point2D(min, bounds.MaxY);
                Point2D rt = new Point2D(min + bounds2.Width, bounds.MaxY);
                Point2D lb = new Point2D(min, bounds.MinY);
                Point2D rb = new Point2D(min + bounds2.Width, bounds.MinY);
                res.Add(new StreightLine3D(curvedSurface.TransformTo3D(lt), curvedSurface.TransformTo3D(rt)));
                res.Add(new StreightLine3D(curvedSurface.TransformTo3D(lb), curvedSurface.TransformTo3D(rb)));
                startX += part.RealLength;

            }
            return res;
        }

        /// <summary>
        /// Lays a 2D line onto a surface unrolled along X and returns 3D segments, one from the
        /// farthest-hit step per part crossed plus any added by the non-enlarging cases. For each
        /// part whose strip bounds intersect area, the part outline is intersected with the line.
        /// The two farthest hits, kept within the line's rounded endpoints, become the ends of the
        /// segment.
        /// </summary>
        public static List<StreightLine3D> ProjectLineToCurvedSurface(CurvedSurface curvedSurface, Line2D line, Area area, bool enlargeLine = true)
        {

            // Swapping the ends so that P1 has the smaller X makes tangent point toward
            // non-decreasing X, which the clamping below relies on.
            if (line.GetP1().X > line.GetP2().X)
                line = new Line2D(line.GetP2(), line.GetP1());

            Point2D p2d1 = line.GetP1();
            Point2D p2d2 = line.GetP2();
            Vector2D tangent = new Vector2D(p2d1, p2d2);
            tangent.Normalize();
            // Hit X values are rounded before being compared with these rounded endpoints.
            Point2D p2d1Rounded = new Point2D(Math.Round(p2d1.X), Math.Round(p2d1.Y));
            Point2D p2d2Rounded = new Point2D(Math.Round(p2d2.X), Math.Round(p2d2.Y));

            List<StreightLine3D> res = new List<StreightLine3D>();
            double startX = 0;
            Rectangle2D bounds = area.GetBounds();
            foreach (CurvedSurfacePart part in curvedSurface.Parts)
            {
                Shape shape = CreateShapeFromCurvedPart(part, startX, bounds);
                if (!area.Intersects(shape.GetBounds()))
                {
                    startX += part.RealLength;
                    continue;
                }
                Line2D line2D = new Line2D(p2d1, p2d2);
                if (enlargeLine)
                    line2D.Enlarge(shape.GetBounds().Height);
                Point2DCollection points = ShapeTools.GetIntersectionPoints(shape, line2D);
                // Without enlarging, an end of the line can lie inside the part. A single hit is
                // joined to the nearer endpoint, and a line with both ends inside the strip is
                // added whole. The farthest-pair step below still runs in this mode.
                if (!enlargeLine)
                {
                    if (points.Count == 1)
                    {
                        Point2D point2 = FindNearestPoint(points[0], p2d1, p2d2);
                        res.Add(new StreightLine3D(curvedSurface.TransformTo3D(points[0]), curvedSurface.TransformTo3D(point2)));
                    }
                    if (shape.Contains(p2d1) && shape.Contains(p2d2))
                    {
                        res.Add(new StreightLine3D(curvedSurface.TransformTo3D(p2d1), curvedSurface.TransformTo3D(p2d2)));
                    }
                }
                // Only a result of exactly two points adds a segment for this part.
                Point2DCollection mostDistancePoints = points.GetMostDistantPoints();
                if (mostDistancePoints.Count == 2)
                {
                    // A hit before the rounded start moves along tangent by its distance to that
                    // start, and a hit past the rounded end moves back in the same way. For
                    // example, with tangent (1,0), start (10,5) and a hit at (2,5), 2 < 10, so the
                    // hit moves by 8 to (10,5).
                    if (Math.Round(mostDistancePoints[0].X) < p2d1Rounded.X)
                        mostDistancePoints[0] += tangent * mostDistancePoints[0].Distance(p2d1Rounded);
                    if (Math.Round(mostDistancePoints[1].X) > p2d2Rounded.X)
                        mostDistancePoints[1] -= tangent * mostDistancePoints[1].Distance(p2d2Rounded);

                    // When a hit's rounded X equals the nearer rounded endpoint's X, its Y is set
                    // to that endpoint's Y, so the segment end sits on the line's rounded end.
                    Point2D np0 = FindNearestPoint(mostDistancePoints[0], p2d1Rounded, p2d2Rounded);
                    if (Math.Round(mostDistancePoints[0].X) == np0.X)
                    {
                        if (mostDistancePoints[0].Y != np0.Y)
                            mostDistancePoints[0] = new Point2D(mostDistancePoints[0].X, np0.Y);
                    }
                    Point2D np1 = FindNearestPoint(mostDistancePoints[1], p2d1Rounded, p2d2Rounded);
                    if (Math.Round(mostDistancePoints[1].X) == np1.X)
                    {
                        if (mostDistancePoints[1].Y != np1.Y)
                            mostDistancePoints[1] = new Point2D(mostDistancePoints[1].X, np1.Y);
                    }
                    res.Add(new StreightLine3D(curvedSurface.TransformTo3D(mostDistancePoints[0]), curvedSurface.TransformTo3D(mostDistancePoints[1])));
                }
                startX += part.RealLength;
            }
            return res;
        }

        /// <summary>
        /// Returns p1 only when mainPoint is strictly closer to it, so a tie returns p2.
        /// </summary>
        private static Point2D FindNearestPoint(Point2D mainPoint, Point2D p1, Point2D p2)
        {
            double d2 = mainPoint.Distance(p1);
            double d1 = mainPoint.Distance(p2);
            if (d2 < d1)
                return p1;
            return p2;
        }

        /// <summary>
        /// Fills shape on the surface's plane and makes the result double-sided.
        /// </summary>
        public static Geometry3D GetPlaneSurfaceGeometry(PlaneSurface planeSurface, Shape shape)
        {

            IndexedFaceSet res = new IndexedFaceSet(true);
            res.AddShape(shape, planeSurface.Plane, true, 1d);
            res.MakeDoubleside();
            return res;
        }

        /// <summary>
        /// Clips shape to each part's strip and adds the clipped piece on the plane that
        /// CalculatePlane gives for that part at offset startX, so each flat part carries the
        /// region of shape over it. Parts with no overlap still advance startX.
        /// </summary>
        public static Geometry3D GetCurvedSurfaceGeometry(CurvedSurface curvedSurface, Shape shape)
        {
            IndexedFaceSet res = new IndexedFaceSet(true);
            Rectangle2D bounds = shape.GetBounds();
            double startX = 0;
            foreach (CurvedSurfacePart part in curvedSurface.Parts)
            {
                Shape shape2 = CreateShapeFromCurvedPart(part, startX, bounds);
                Area studArea = new Area(shape);
                studArea.Intersect(new Area(shape2));
                if (studArea.IsEmpty())
                {
                    startX += part.RealLength;
                    continue;
                }
                Plane plane = part.CalculatePlane(curvedSurface, startX);
                res.AddShape(studArea, plane, true, 1d);
                startX += part.RealLength;
            }
            res.MakeDoubleside();
            return res;
        }
        /// <summary>
        /// Builds the strip a part covers in unrolled coordinates, from dx to dx + RealLength along
        /// X and across bounds along Y, as a GeneralPath through the rectangle's distinct segment
        /// endpoints. CreateSegmentsFromShape gets 5 as its last argument, and endpoints shared by
        /// consecutive segments are added once, in the order first seen.
        /// </summary>
        private static Shape CreateShapeFromCurvedPart(CurvedSurfacePart part, double dx, Rectangle2D bounds)
        {
            Area a = new Area(dx - 0.0, bounds.Y, part.RealLength + 0.0, bounds.Height);
            Segment2DCollection segs = ShapeTools.CreateSegmentsFromShape(a, null, 5d);
            Point2DCollection points = new Point2DCollection();
            foreach (Segment2D segment in segs)
            {
                if (!points.Contains(segment.P1))
                    points.Add(segment.P1);
                if (!points.Contains(segment.P2))
                    points.Add(segment.P2);
            }

            GeneralPath gp = new GeneralPath(points);
            return gp;
        }

    }
}
