/*
 * Turns the triangle meshes of an Object3D into 2D section segments. The Extract methods walk each
 * geometry's index list three at a time and copy chosen triangles into a new IndexedFaceSet, or
 * return null when none qualify. IntersectFaces projects each triangle onto XY in top view or XZ
 * otherwise, crosses its edges with a cut line, and turns exactly two distinct crossings into a
 * SectionSegment. It then normalizes, sorts and reverses the list.
 */
using System;
using System.Collections;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
	public partial class SectionCutter
	{
	    private SectionCutter()
	    {
	    }
	    /// <summary>
	    /// Keeps flat triangles in the top third of the height. The bar is MaxZ minus a third of
	    /// the height minus tolerance: for MinZ 0, MaxZ 90 and tolerance 1 it is 59, so a flat
	    /// triangle at Z 60 stays and one at Z 50 goes.
	    /// </summary>
	    public static IndexedFaceSet ExtractTopFaces(Object3D obj, double tolerance)
	    {
	        IndexedFaceSet faces = new IndexedFaceSet();
	        int index = 0;
	        var bounds = obj.CalculateBoundingBox();
	        double minLevel = bounds.MaxZ - (bounds.MaxZ - bounds.MinZ)/3 - tolerance;
	        foreach (Geometry3D geometry in obj.GetGeometries())
	        {
	            // Indexes is read as a flat triangle list; a count that is not a multiple of three
	            // runs i + 1 or i + 2 past its end.
	            for (int i = 0; i < geometry.Indexes.Count; i += 3)
	            {
	                Priteza.Geom3D.Point3DF p1 = geometry.Coords[geometry.Indexes[i]];
	                Priteza.Geom3D.Point3DF p2 = geometry.Coords[geometry.Indexes[i + 1]];
	                Priteza.Geom3D.Point3DF p3 = geometry.Coords[geometry.Indexes[i + 2]];
	                // p1 and p3 are compared only through p2, so they may differ by just under
	                // twice the tolerance; only p1 is tested against minLevel.
	                if (Math.Abs(p1.Z - p2.Z) < tolerance
	                    && Math.Abs(p2.Z - p3.Z) < tolerance
	                    && Math.Abs(p2.Z - p3.Z) < tolerance &&
	                    (p1.Z >= minLevel))
	                {
	                    // Each kept triangle gets three fresh coordinates, so index always equals
	                    // Coords.Count before these adds.
	                    faces.Coords.Add(p1);
	                    faces.Coords.Add(p2);
	                    faces.Coords.Add(p3);
	                    faces.Indexes.AddTriangle(index, index + 1, index + 2, false);
	                    index += 3;
	                }
	            }
	        }
	        // Callers get null, not an empty set, when no triangle passed.
	        if (faces.Coords.Count > 0)
	        {
	            return faces;
	        }
	        return null;
	    }

	    /// <summary>
	    /// Keeps any triangle with at least one vertex strictly within tolerance of the lowest Z,
	    /// however high its other vertices are. With MinZ 0 and tolerance 0.5, a vertex at Z 0.3
	    /// keeps its triangle, but one at exactly 0.5 does not.
	    /// </summary>
	    public static IndexedFaceSet ExtractFacesNearMinZ(Object3D obj, double tolerance)
	    {
	        IndexedFaceSet faces = new IndexedFaceSet();
	        int index = 0;
	        var bounds = obj.CalculateBoundingBox();
	        double minLevel = bounds.MinZ;
	        foreach (Geometry3D geometry in obj.GetGeometries())
	        {
	            for (int i = 0; i < geometry.Indexes.Count; i += 3)
	            {
	                Priteza.Geom3D.Point3DF p1 = geometry.Coords[geometry.Indexes[i]];
	                Priteza.Geom3D.Point3DF p2 = geometry.Coords[geometry.Indexes[i + 1]];
	                Priteza.Geom3D.Point3DF p3 = geometry.Coords[geometry.Indexes[i + 2]];
	                if ((p1.Z > (minLevel - tolerance) && p1.Z < (minLevel + tolerance)) ||
	                    (p2.Z > (minLevel - tolerance) && p2.Z < (minLevel + tolerance)) ||
	                    (p3.Z > (minLevel - tolerance) && p3.Z < (minLevel + tolerance)))
	                {
	                    faces.Coords.Add(p1);
	                    faces.Coords.Add(p2);
	                    faces.Coords.Add(p3);
	                    faces.Indexes.AddTriangle(index, index + 1, index + 2, false);
	                    index += 3;
	                }
	            }
	        }
	        if (faces.Coords.Count > 0)
	        {
	            return faces;
	        }
	        return null;
	    }

	    /// <summary>
	    /// Same selection as ExtractFacesNearMinZ, measured on Y from the box's MinY.
	    /// </summary>
	    public static IndexedFaceSet ExtractFacesNearMinY(Object3D obj, double tolerance)
	    {
	        IndexedFaceSet faces = new IndexedFaceSet();
	        int index = 0;
	        var bounds = obj.CalculateBoundingBox();
	        double minLevel = bounds.MinY;
	        foreach (Geometry3D geometry in obj.GetGeometries())
	        {
	            for (int i = 0; i < geometry.Indexes.Count; i += 3)
	            {
	                Priteza.Geom3D.Point3DF p1 = geometry.Coords[geometry.Indexes[i]];
	                Priteza.Geom3D.Point3DF p2 = geometry.Coords[geometry.Indexes[i + 1]];
	                Priteza.Geom3D.Point3DF p3 = geometry.Coords[geometry.Indexes[i + 2]];
	                if ((p1.Y > (minLevel - tolerance) && p1.Y < (minLevel + tolerance)) ||
	                    (p2.Y > (minLevel - tolerance) && p2.Y < (minLevel + tolerance)) ||
	                    (p3.Y > (minLevel - tolerance) && p3.Y < (minLevel + tolerance)))
	                {
	                    faces.Coords.Add(p1);
	                    faces.Coords.Add(p2);
	                    faces.Coords.Add(p3);
	                    faces.Indexes.AddTriangle(index, index + 1, index + 2, false);
	                    index += 3;
	                }
	            }
	        }
	        if (faces.Coords.Count > 0)
	        {
	            return faces;
	        }
	        return null;
	    }

	    public static System.Collections.ArrayList IntersectFaces(Priteza.Geom3D.Objects3d.IndexedFaceSet faceSet, Priteza.Geom2D.Segment2D cutLine, double offset, ToggleState state)
		{
            System.Collections.ArrayList sections = new System.Collections.ArrayList();
			double precision = 0.001;
			for (int i = 0; i < faceSet.Indexes.Count; i += 3)
			{
			    double level;
			    Priteza.Geom2D.Point2D p1, p2, p3;
			    // Top view projects onto XY and takes the first vertex's Z as the level. Other
			    // states project onto XZ and take that vertex's Y, so a sloped triangle gets the
			    // value of that one vertex.
			    if (state == ToggleState.TopView)
			    {
			        level = faceSet.Coords[faceSet.Indexes[i]].Z;
			        p1 = new Priteza.Geom2D.Point2D(faceSet.Coords[faceSet.Indexes[i]].X, faceSet.Coords[faceSet.Indexes[i]].Y);
			        p2 = new Priteza.Geom2D.Point2D(faceSet.Coords[faceSet.Indexes[i + 1]].X, faceSet.Coords[faceSet.Indexes[i + 1]].Y);
			        p3 = new Priteza.Geom2D.Point2D(faceSet.Coords[faceSet.Indexes[i + 2]].X, faceSet.Coords[faceSet.Indexes[i + 2]].Y);
			    }
			    else
			    {
			        level = faceSet.Coords[faceSet.Indexes[i]].Y;
			        p1 = new Priteza.Geom2D.Point2D(faceSet.Coords[faceSet.Indexes[i]].X, faceSet.Coords[faceSet.Indexes[i]].Z);
			        p2 = new Priteza.Geom2D.Point2D(faceSet.Coords[faceSet.Indexes[i + 1]].X, faceSet.Coords[faceSet.Indexes[i + 1]].Z);
			        p3 = new Priteza.Geom2D.Point2D(faceSet.Coords[faceSet.Indexes[i + 2]].X, faceSet.Coords[faceSet.Indexes[i + 2]].Z);
			    }
			    System.Collections.ArrayList edges = new System.Collections.ArrayList();
				edges.Add(new Priteza.Geom2D.Segment2D(p1, p2));
				edges.Add(new Priteza.Geom2D.Segment2D(p2, p3));
				edges.Add(new Priteza.Geom2D.Segment2D(p3, p1));
				Priteza.Geom2D.Point2DCollection crossings = new Priteza.Geom2D.Point2DCollection();
				Priteza.Geom2D.Point2D crossing = new Priteza.Geom2D.Point2D(0, 0);
                foreach (Priteza.Geom2D.Segment2D edge in edges)
                {
                    if (cutLine.CrossedWith(edge, ref crossing, true, precision))
                    {
                        crossings.Add(crossing);
                    }
                }
                // A cut through a vertex can be reported by both edges meeting there, so
                // near-equal crossings are merged before counting.
                RemoveDuplicatePoints(crossings);
				// ReduceToEndPoints keeps the two extreme crossings or returns none.
				if (crossings.Count > 2)
				{
					crossings = ReduceToEndPoints(crossings);
				}
				// Zero or one crossing, as when the cut only touches a corner, adds no segment.
				if (crossings.Count == 2)
				{
				    sections.Add(new SectionSegment(crossings[0],crossings[1], level));
                }
            }
			NormalizeSections(sections);

			// Sorting and then reversing leaves the list in descending order under
			// SectionOrderComparer.
			System.Collections.IComparer comparer = new SectionOrderComparer();
            sections.Sort(comparer);
			sections.Reverse();
            return sections;
		}
        /// <summary>
        /// Points that are equal or within 0.01 on both axes count as duplicates, and the earlier
        /// point of each close pair is kept. Later points are gathered and removed after the scan
        /// so the double loop's indexes never shift. Example: (1, 2), (1.005, 2.004), (3, 4) gives
        /// dx 0.005 and dy 0.004 for the first pair, leaving (1, 2) and (3, 4).
        /// </summary>
        private static void RemoveDuplicatePoints(Priteza.Geom2D.Point2DCollection points)
        {
            Priteza.Geom2D.Point2DCollection duplicates = new Priteza.Geom2D.Point2DCollection();
            double tolerance = 0.01;
            for(int i = 0; i < points.Count; i++)
            {
                for (int j = i + 1; j < points.Count; j++)
                {
                    double dx = Math.Abs(points[i].X - points[j].X);
                    double dy = Math.Abs(points[i].Y - points[j].Y);
                    if (points[i] == points[j] || (dx <= tolerance && dy <= tolerance))
                    {
                        duplicates.Add(points[j]);
                    }
                }
            }
            for (int k = 0; k < duplicates.Count; k++)
            {
                points.Remove(duplicates[k]);
            }
        }


        /// <summary>
        /// Needs at least two points, and the first two pick the axis. Same X within 0.01 with
        /// different Y sorts by Y, different X with same Y sorts by X, and the lowest and highest
        /// points are returned. A diagonal or near-coincident first pair gives an empty collection.
        /// Example: (2, 0), (2, 5), (2, 3) has dx 0 and dy 5, so it returns (2, 0) and (2, 5).
        /// </summary>
        private static Priteza.Geom2D.Point2DCollection ReduceToEndPoints(Priteza.Geom2D.Point2DCollection points)
	    {
            double dx = Math.Abs(points[0].X - points[1].X);
            double dy = Math.Abs(points[0].Y - points[1].Y);
            double tolerance = 0.01;
            ArrayList sorted = new ArrayList(points);
            if (dx <= tolerance &&dy > tolerance)
            {
                System.Collections.IComparer yComparer = new PointYComparer();
                sorted.Sort(yComparer);
                Priteza.Geom2D.Point2DCollection endPointsY = new Priteza.Geom2D.Point2DCollection();
				endPointsY.Add((Priteza.Geom2D.Point2D)sorted[0]);
				endPointsY.Add((Priteza.Geom2D.Point2D)sorted[sorted.Count - 1]);
				return endPointsY;
			}
			else if (dx > tolerance && dy <= tolerance)
			{
                System.Collections.IComparer xComparer = new PointXComparer();
                sorted.Sort(xComparer);
                Priteza.Geom2D.Point2DCollection endPointsX = new Priteza.Geom2D.Point2DCollection();
				endPointsX.Add((Priteza.Geom2D.Point2D)sorted[0]);
				endPointsX.Add((Priteza.Geom2D.Point2D)sorted[sorted.Count - 1]);
				return endPointsX;
			}
			return new Priteza.Geom2D.Point2DCollection();
		}

	    /// <summary>
	    /// Top view cuts the faces near the lowest Z with CutHorizontal, and other states cut the
	    /// faces near the lowest Y with CutVertical. Either extractor may yield null.
	    /// </summary>
	    public static System.Collections.ArrayList SectionObject(Priteza.Geom3D.Objects3d.Object3D obj, double tolerance, ToggleState state)
	    {
	        if (state == ToggleState.TopView)
	        {
	            return CutHorizontal(ExtractFacesNearMinZ(obj, tolerance), tolerance);
	        }

	        return CutVertical(ExtractFacesNearMinY(obj, tolerance), tolerance);
	    }

	    /// <summary>
	    /// Adds one point per input point. Each has X halfway between a point and the next, with Y
	    /// and Z taken from the next point, and the last point is copied. Example: (0, 1, 2), (4,
	    /// 5, 6) give (2, 5, 6), (4, 5, 6). Every element must be a Point3D or the cast throws.
	    /// </summary>
	    private static void AddMidPoints(System.Collections.ArrayList points, System.Collections.ArrayList result)
	    {
	        for (int i = 0; i < points.Count; i++)
	        {
	            Priteza.Geom3D.Point3D current = (Priteza.Geom3D.Point3D) points[i];
	            if (points.Count > i + 1)
	            {
	                Priteza.Geom3D.Point3D next = (Priteza.Geom3D.Point3D) points[i + 1];

	                result.Add(new Priteza.Geom3D.Point3D(next.X + (current.X - next.X)/2, next.Y, next.Z));
	            }
	            else
	            {
	                result.Add(new Priteza.Geom3D.Point3D(current));
	            }
	        }
	    }

	    /// <summary>
	    /// An element that is not a SectionSegment makes the cast throw InvalidCastException.
	    /// </summary>
	    public static void PrepareSections(System.Collections.ArrayList sections)
	    {
	        foreach (object section in sections)
	        {
	            ((SectionSegment) section).Prepare();
	        }
	    }
	    /// <summary>
	    /// IntersectFaces runs this before sorting, so the comparer sees normalized segments.
	    /// </summary>
	    private static void NormalizeSections(System.Collections.ArrayList sections)
	    {
	        foreach (object section in sections)
	        {
	            ((SectionSegment) section).Normalize();
	        }
	    }
	}
}
