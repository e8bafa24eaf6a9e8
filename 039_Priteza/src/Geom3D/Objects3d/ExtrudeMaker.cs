/*
 * Turns a 2D area lying on a base plane into a triangulated wall that runs between two cut planes.
 * Each outline point is lifted onto the base plane, and a ray along the base-plane normal is
 * intersected with the start and end cut planes, giving a pair of vertices. Consecutive pairs
 * become two triangles each, and each outline normal is stored twice to match its vertex pair. The
 * three public Extrude methods share this pipeline and differ only in vertex placement. The tile
 * and textured-region variants tilt the start-side ray for points lying outside a reference area,
 * so the wall leans towards a neighbouring surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Geom2D.Shapes;


namespace Priteza.Geom3D.Objects3d
{
    /// <summary>
    /// Holds the two cut planes that bound the wall. The base plane, BuildCutPlane,
    /// CalculatePointsAndNormals and DefaultFlatness come from BaseTool3D.
    /// </summary>
    public class ExtrudeMaker : BaseTool3D
    {
        /// <summary>
        /// Every ray is cut by this plane to give the first vertex of a pair; the tilted rays are
        /// intersected only with this plane.
        /// </summary>
        Plane m_startCutPlane;
        /// <summary>
        /// Gives the second vertex of each pair, which is also the fixed point from which tilted
        /// rays start.
        /// </summary>
        Plane m_endCutPlane;

        /// <summary>
        /// Turns both numeric values into planes through BuildCutPlane on the base plane, then
        /// defers to the plane-based constructor.
        /// </summary>
        public ExtrudeMaker(Plane basePlane, double startCutPlane, double endCutPlane) : this(basePlane, BuildCutPlane(basePlane, startCutPlane), BuildCutPlane(basePlane, endCutPlane))
        {
        }

        /// <summary>
        /// Defaults to the extreme doubles, so the boundary test in CalculateIndexes drops segments
        /// only after MinY or MaxY has been set.
        /// </summary>
        double m_minY = double.MinValue; 
        double m_maxY = double.MaxValue; 


        public ExtrudeMaker(Plane basePlane, Plane startCutplane, Plane endCutPlane) : base(basePlane)
        {
            m_startCutPlane = startCutplane;
            m_endCutPlane = endCutPlane;

        }

        
        /// <summary>
        /// Places every vertex straight along the base-plane normal, with no tilting.
        /// </summary>
        private IndexedFaceSet CalculatePoints(List<Point2DCollection> listPoints)
        {
            IndexedFaceSet ifs = new IndexedFaceSet(false);
            foreach (Point2DCollection pts in listPoints)
            {
                foreach (Point2D pt in pts)
                {
                    // A NaN point contributes no vertex pair.
                    if (!pt.IsNaN())
                    {
                        GetRayIntersections(pt, out Point3D intersection1, out Point3D intersection2);

                        // Start vertex first, end vertex second, so for the k-th stored point they
                        // sit at 2k and 2k+1; AddNormals and CalculateIndexes rely on this
                        // pairing.
                        ifs.Coords.Add(new Point3DF(intersection1));
                        ifs.Coords.Add(new Point3DF(intersection2));
                    }
                }
            }

            return ifs;
        }

        /// <summary>
        /// Like CalculatePoints, but a point lying more than 0.01 outside tiledRegionArea has its
        /// start vertex re-aimed towards the neighbour surface of a 45-degree edge that touches the
        /// base plane.
        /// </summary>
        private IndexedFaceSet CalculateTilePoints(List<Point2DCollection> listPoints, List<EdgeOverlap> edges, Geom2D.Shapes.Area tiledRegionArea)
        {
            IndexedFaceSet ifs = new IndexedFaceSet(false);
            List<Tuple<Segment2D, PlaneSurface>> lines = new List<Tuple<Segment2D, PlaneSurface>>();
            Plane globalLinePlane = null;
            PlaneSurface globalLinePlaneSurf = null;
            Matrix4D linesConstr = null;
            // Builds the list of 2D guide segments, each paired with the surface on the far side
            // of its edge.
            for (int i = 0; i < edges.Count; i++)
            {
                if (edges[i].Type == EdgeOverlapType.Angle45)
                {
                        PlaneSurface plane = null;
                        // The side whose plane equals BasePlane is the local side; the opposite
                        // surface supplies the normal used for tilting.
                        if (edges[i].Edge.Left.Plane.Equals(BasePlane))
                        {
                            if (globalLinePlane == null)
                            {
                                // Only the first matching surface defines the 2D frame into which
                                // all edge endpoints are projected.
                                globalLinePlane = edges[i].Edge.Left.GlobalPlane;
                                globalLinePlaneSurf = edges[i].Edge.Left;
                            }
                            // Set when the two surfaces belong to different constructions; a later
                            // such edge overwrites the matrix.
                            if (edges[i].Edge.Left.Construction != edges[i].Edge.Right.Construction)
                            {
                                linesConstr = edges[i].Edge.Left.Construction.GlobalMatrix;
                            }
                            plane = edges[i].Edge.Right;
                        }
                        else if (edges[i].Edge.Right.Plane.Equals(BasePlane))
                        {
                            if (globalLinePlane == null)
                            {
                                globalLinePlane = edges[i].Edge.Right.GlobalPlane;
                                globalLinePlaneSurf = edges[i].Edge.Right;
                            }
                            if (edges[i].Edge.Left.Construction != edges[i].Edge.Right.Construction)
                            {
                                linesConstr = edges[i].Edge.Right.Construction.GlobalMatrix;
                            }
                            plane = edges[i].Edge.Left;
                        }

                        if (plane != null)
                        {
                            Point2D start = globalLinePlane.Project(edges[i].Edge.Start.Location);
                            Point2D end = globalLinePlane.Project(edges[i].Edge.End.Location);
                            // Edges whose endpoints project to NaN are left out of the guide list.
                            if (!start.IsNaN() && !end.IsNaN())
                            {
                                lines.Add(new Tuple<Segment2D, PlaneSurface>(new Segment2D(start, end), plane));
                            }
                        }
                }
            }

            // Distance between the cut planes' base points; it limits how far from a guide segment
            // a point may be and still use it.
            double diag = StartCutPlane.BasePoint.Distance(EndCutPlane.BasePoint);
            foreach (Point2DCollection pts in listPoints)
            {
                for (int i = 0; i < pts.Count; i++)
                {
                    Point2D pt = pts[i];
                    if (!pt.IsNaN())
                    {
                        // The default straight ray is computed first and kept unless a tilt
                        // replaces intersection1.
                        bool exceeded = !tiledRegionArea.Contains(pt) ;
                        GetRayIntersections(pt, out Point3D intersection1, out Point3D intersection2);
                        // Points inside the region, or within 0.01 of it, keep the straight vertex
                        // pair.
                        if (exceeded && lines.Count > 0 && tiledRegionArea.GetDistanceFromPoint(pt) > 0.01)
                        {
                            List<Tuple<Segment2D, PlaneSurface>> invalidLines = new List<Tuple<Segment2D, PlaneSurface>>();
                            for (int j = 0; j < lines.Count; j++)
                            {
                                Vector2D lineVector = lines[j].Item1.Vector;
                                Point2D projPoint = lines[j].Item1.Project(pt);
                                // Guide segments farther than diag + 0.1 are ignored entirely and
                                // never enter invalidLines.
                                if (projPoint.Distance(pt) < diag + 0.1)
                                {
                                    // t1 below 0 means the projection lies before P1, and t2 above
                                    // 0 means it lies past P2, assuming Vector runs from P1 to P2.
                                    // So the projection falls within the segment only when t1 >= 0
                                    // and t2 <= 0.
                                    double t1 = new Vector2D(lines[j].Item1.P1, projPoint) * lineVector;
                                    double t2 = new Vector2D(lines[j].Item1.P2, projPoint) * lineVector;

                                    // With a single guide segment its end positions are not
                                    // checked, so it always tilts nearby points.
                                    if (lines.Count > 1)
                                    {
                                        if (t1 < 0 || t2 > 0)
                                        {
                                            invalidLines.Add(lines[j]);
                                            continue;
                                        }
                                    }
                                    Vector3D normal = lines[j].Item2.Plane.Normal;
                                    // The local Plane normal is used unless the surface belongs to
                                    // another construction than the base-plane side. In that case
                                    // its global normal is mapped back through the inverse
                                    // construction matrix.
                                    if (linesConstr != null && lines[j].Item2.Construction != globalLinePlaneSurf.Construction)
                                    {
                                        normal = linesConstr.Inverse.Transform(lines[j].Item2.GlobalPlane.Normal);
                                    }

                                    // For a base normal (0,0,1) and a neighbour normal (1,0,0),
                                    // the ray direction is (1,0,1), which is 45 degrees from each.
                                    Vector3D newRayVector = BasePlane.Normal + normal;

                                    // The ray starts at the end vertex, so only the start vertex
                                    // moves and the far edge stays where it is.
                                    StreightLine3D.Intersect(StartCutPlane, new StreightLine3D(intersection2, newRayVector), out intersection1);

                                    // The first in-range segment wins; segments rejected before it
                                    // are discarded.
                                    invalidLines.Clear();
                                    break;
                                }
                            }

                            // Reached when each nearby segment's projection fell outside its ends,
                            // as near a corner. All of their normals are summed with the base
                            // normal to give one combined tilt.
                            if (invalidLines.Count > 0)
                            {
                                Vector3D newRayVector = BasePlane.Normal;
                                foreach (var l in invalidLines)
                                {
                                    var normal = l.Item2.Plane.Normal;
                                    if (linesConstr != null && l.Item2.Construction != globalLinePlaneSurf.Construction)
                                    {
                                        normal = linesConstr.Inverse.Transform(l.Item2.GlobalPlane.Normal);
                                    }

                                    newRayVector += normal;
                                }

                                StreightLine3D.Intersect(StartCutPlane, new StreightLine3D(intersection2, newRayVector), out intersection1);
                            }

                        }
                        ifs.Coords.Add(new Point3DF(intersection1));
                        ifs.Coords.Add(new Point3DF(intersection2));
                    }
                }
            }

            return ifs;
        }

        /// <summary>
        /// Same scheme as CalculateTilePoints, but the guide segments arrive already in 2D and each
        /// carries a weight. The ray is scaled so that the base normal counts by diag and each
        /// neighbour normal counts by its weight.
        /// </summary>
        private IndexedFaceSet CalculateTexturedRegionPoints(PlaneSurface surface, Geom2D.Shapes.Area area, List<Point2DCollection> listPoints, Geom2D.Shapes.Area fullArea, List<(Segment2D,PlaneSurface,double, Segment2D)> globalLines)
        {
            IndexedFaceSet ifs = new IndexedFaceSet(false);
            List<Tuple<Segment2D, PlaneSurface, double>> lines = new List<Tuple<Segment2D, PlaneSurface, double>>();
            var globalLinePlane = surface.GlobalPlane;
            var globalLinePlaneSurf = surface;
            Matrix4D linesConstr = null;
            for (int i = 0; i < globalLines.Count; i++)
            {
                PlaneSurface plane = null;
                // The matrix comes from the given surface, and it is set if any guide segment
                // belongs to a different construction.
                if (surface.Construction != globalLines[i].Item2.Construction)
                {
                    linesConstr = surface.Construction.GlobalMatrix;
                }
                plane = globalLines[i].Item2;

                if (plane != null)
                {
                    Point2D start = globalLines[i].Item1.P1;
                    Point2D end = globalLines[i].Item1.P2;
                    if (!start.IsNaN() && !end.IsNaN())
                    {
                        lines.Add(new Tuple<Segment2D, PlaneSurface, double>(new Segment2D(start, end), plane, globalLines[i].Item3));
                    }
                }
            }

            double diag = StartCutPlane.BasePoint.Distance(EndCutPlane.BasePoint);
            // The reach for guide segments is fixed at 50 units plus 0.1 here, not tied to diag.
            double maxExceedLength = 50;
            foreach (Point2DCollection pts in listPoints)
            {
                for (int i = 0; i < pts.Count; i++)
                {
                    Point2D pt = pts[i];
                    if (!pt.IsNaN())
                    {
                        bool exceeded = !fullArea.Contains(pt);
                        GetRayIntersections(pt, out Point3D intersection1, out Point3D intersection2);
                        if (exceeded && lines.Count > 0 && fullArea.GetDistanceFromPoint(pt) > 0.01)
                        {
                            List<Tuple<Segment2D, PlaneSurface, double>> invalidLines = new List<Tuple<Segment2D, PlaneSurface, double>>();
                            for (int j = 0; j < lines.Count; j++)
                            {
                                Vector2D lineVector = lines[j].Item1.Vector;
                                Point2D projPoint = lines[j].Item1.Project(pt);
                                if (projPoint.Distance(pt) < maxExceedLength + 0.1)
                                {
                                    double t1 = new Vector2D(lines[j].Item1.P1, projPoint) * lineVector;
                                    double t2 = new Vector2D(lines[j].Item1.P2, projPoint) * lineVector;

                                    if (lines.Count > 1)
                                    {
                                        if (t1 < 0 || t2 > 0)
                                        {
                                            invalidLines.Add(lines[j]);
                                            continue;
                                        }
                                    }
                                    Vector3D normal = lines[j].Item2.Plane.Normal;
                                    if (linesConstr != null && lines[j].Item2.Construction != globalLinePlaneSurf.Construction)
                                    {
                                        normal = linesConstr.Inverse.Transform(lines[j].Item2.GlobalPlane.Normal);
                                    }

                                    // With diag 10 and weight 5, a base normal (0,0,1) and a
                                    // neighbour normal (1,0,0) give (5,0,10). The wall leans half
                                    // as far as the unweighted 45-degree case.
                                    Vector3D newRayVector = BasePlane.Normal * diag + normal * lines[j].Item3;

                                    StreightLine3D.Intersect(StartCutPlane, new StreightLine3D(intersection2, newRayVector), out intersection1);

                                    invalidLines.Clear();
                                    break;
                                }
                            }

                            if (invalidLines.Count > 0)
                            {
                                // Corner case, as in the tile version, using weighted neighbour
                                // normals.
                                Vector3D newRayVector = BasePlane.Normal * diag;
                                foreach (var l in invalidLines)
                                {
                                    var normal = l.Item2.Plane.Normal;
                                    if (linesConstr != null && l.Item2.Construction != globalLinePlaneSurf.Construction)
                                    {
                                        normal = linesConstr.Inverse.Transform(l.Item2.GlobalPlane.Normal);
                                    }

                                    newRayVector += normal * l.Item3;
                                }

                                StreightLine3D.Intersect(StartCutPlane, new StreightLine3D(intersection2, newRayVector), out intersection1);
                            }

                        }
                        ifs.Coords.Add(new Point3DF(intersection1));
                        ifs.Coords.Add(new Point3DF(intersection2));
                    }
                }
            }

            return ifs;
        }

        /// <summary>
        /// Each 2D outline normal is lifted into the base plane's 3D frame and added twice, once
        /// for each vertex of its pair.
        /// </summary>
        private void AddNormals(Vector2DCollection normals, IndexedFaceSet ifs)
        {
            foreach (Vector2D vec in normals)
            {
                Vector3D vec3d = BasePlane.TransformTo3D(vec);
                ifs.Normals.Add(new Vector3DF(vec3d));
                ifs.Normals.Add(new Vector3DF(vec3d));
            }
        }

        /// <summary>
        /// Joins neighbouring vertex pairs of each polyline into quads, each split into two
        /// triangles. Indexes are stored as ushort.
        /// </summary>
        private void CalculateIndexes(List<Point2DCollection> listPoints, IndexedFaceSet ifs)
        {
            int indexOffset = 0;
            foreach (Point2DCollection pts in listPoints)
            {
                int total = pts.Count;
                // Starting at 1 means each polyline with n points yields at most n-1 quads; a
                // single-point polyline yields none.
                for (int i = 1; i < total; i++)
                {
                    Point2D pt1 = pts[i - 1];
                    Point2D pt2 = pts[i];
                    // Repeated points would give zero-width quads.
                    if (pt1 == pt2)
                        continue;

                    // A segment that is constant in X and lies exactly on MinY or MaxY gets no
                    // faces.
                    if (pt1.X == pt2.X && (pt2.X == MinY || pt2.X == MaxY))
                        continue;

                    // For i = 1 and offset 0, the indexes are start 0 and end 1 for the previous
                    // point, then start 2 and end 3 for the current one. This gives triangles
                    // (0,1,2) and (1,3,2).
                    ushort pt1_1 = (ushort)(i * 2 - 2 + indexOffset);
                    ushort pt2_1 = (ushort)(i * 2 + 0 + indexOffset);
                    ushort pt1_2 = (ushort)(i * 2 - 1 + indexOffset);
                    ushort pt2_2 = (ushort)(i * 2 + 1 + indexOffset);

                    // A reversed base plane swaps the winding to (1,0,2) and (3,1,2), which flips
                    // the face orientation.
                    if (BasePlane.Reversed)
                    {
                        ifs.Indexes.Add(pt1_2);
                        ifs.Indexes.Add(pt1_1);
                        ifs.Indexes.Add(pt2_1);
                        ifs.Indexes.Add(pt2_2);
                        ifs.Indexes.Add(pt1_2);
                        ifs.Indexes.Add(pt2_1);
                    }
                    else
                    {
                        ifs.Indexes.Add(pt1_1);
                        ifs.Indexes.Add(pt1_2);
                        ifs.Indexes.Add(pt2_1);
                        ifs.Indexes.Add(pt1_2);
                        ifs.Indexes.Add(pt2_2);
                        ifs.Indexes.Add(pt2_1);
                    }
                }
                // Each polyline occupies two index slots per point, counted by position in the
                // collection.
                indexOffset += total * 2;
            }
        }

        /// <summary>
        /// Empty bounds give an empty face set. Otherwise the outline is flattened, vertices are
        /// placed with tilting against edges, and then normals and indexes are added in that order.
        /// </summary>
        public IndexedFaceSet ExtrudeTileArea(Geom2D.Shapes.Area area, List<EdgeOverlap> edges, Geom2D.Shapes.Area tiledRegionArea)
        {
            IndexedFaceSet ifs = new IndexedFaceSet(false);

            if (area.GetBounds().IsEmpty())
                return ifs;

            Vector2DCollection normals = new Vector2DCollection();
            List<Point2DCollection> listPoints = CalculatePointsAndNormals(area, normals, DefaultFlatness);
            // The returned set replaces the empty one, so normals and indexes must be added after
            // this call.
            ifs = CalculateTilePoints(listPoints, edges, tiledRegionArea);
            AddNormals(normals, ifs);
            CalculateIndexes(listPoints, ifs);

            return ifs;

        }

        /// <summary>
        /// Same pipeline as ExtrudeTileArea, but it tilts against weighted guide segments, and
        /// fullArea decides which points count as outside.
        /// </summary>
        public IndexedFaceSet ExtrudeTexturedRegionArea(PlaneSurface surface, Geom2D.Shapes.Area area, Geom2D.Shapes.Area fullArea, List<(Segment2D, PlaneSurface, double, Segment2D)> globalLines)
        {
            IndexedFaceSet ifs = new IndexedFaceSet(false);

            if (area.GetBounds().IsEmpty())
                return ifs;

            Vector2DCollection normals = new Vector2DCollection();
            List<Point2DCollection> listPoints = CalculatePointsAndNormals(area, normals, DefaultFlatness);
            ifs = CalculateTexturedRegionPoints(surface, area, listPoints, fullArea, globalLines);
            AddNormals(normals, ifs);
            CalculateIndexes(listPoints, ifs);

            return ifs;

        }


        /// <summary>
        /// Plain straight extrusion of the outline between the two cut planes, with empty bounds
        /// giving an empty face set.
        /// </summary>
        public IndexedFaceSet Extrude(Geom2D.Shapes.Area area)
        {
            IndexedFaceSet ifs = new IndexedFaceSet(false);

            if (area.GetBounds().IsEmpty())
                return ifs;

            Vector2DCollection normals = new Vector2DCollection();
            List<Point2DCollection> listPoints = CalculatePointsAndNormals(area, normals, DefaultFlatness);
            ifs = CalculatePoints(listPoints);
            AddNormals(normals, ifs);
            CalculateIndexes(listPoints, ifs);

            return ifs;

        }

        /// <summary>
        /// The ray passes through pt placed on the base plane and runs along its normal.
        /// intersection1 is its hit with the start plane and intersection2 its hit with the end
        /// plane.
        /// </summary>
        private void GetRayIntersections(Point2D pt, out Point3D intersection1, out Point3D intersection2)
        {
            StreightLine3D line3D = new StreightLine3D(BasePlane.TransformTo3D(pt), BasePlane.Normal);

            StreightLine3D.Intersect(StartCutPlane, line3D, out intersection1);
            StreightLine3D.Intersect(EndCutPlane, line3D, out intersection2);
        }

        public Plane StartCutPlane
        {
            get { return m_startCutPlane; }
        }
        public Plane EndCutPlane
        {
            get { return m_endCutPlane; }

        }
        /// <summary>
        /// Compared against point X coordinates in CalculateIndexes, not Y.
        /// </summary>
        public double MinY
        {
            get
            {
                return m_minY;
            }
            set
            {
                m_minY = value;
            }
        }
        public double MaxY
        {
            get
            {
                return m_maxY;
            }
            set
            {
                m_maxY = value;
            }
        }
    }
}
