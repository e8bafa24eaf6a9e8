/*
 * Collects snap points and snap lines for tiled regions and stores them per TiledRegion in Points
 * and Lines. The source is a region, a single tiled region, or the regions shown in a view, each
 * placed with its view matrix. SnapLines moves object lines so that an endpoint lands on a tile
 * point, falls back to SnapGeneralContour over all tile lines, and records the touched tile lines
 * in a TileSnapEntity. Transform snaps a single point: it first picks a tiled region around the
 * point, then prefers the nearest tile point and otherwise projects onto the nearest tile line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.UI.Tools.Snaping
{
    public partial class Tile : SnappingObject
	{
		/// <summary>
		/// Constructor.
		/// </summary>
        /// <param name="regionsInView">Regions in view.</param>
		public Tile(ICollection<RegionInView> regionsInView)
		{
            // Only this constructor stores RegionsInView, which FindTiledRegion and
            // Transform(Point2D, double, out SnapEntity) iterate.
            if (regionsInView == null)
                throw new ArgumentNullException("regionsInView");

            this.RegionsInView= regionsInView;
			Initialize(regionsInView);
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="region">Tiled region.</param>
		public Tile(TiledRegion region)
		{
            Initialize(region);
		}

        /// <summary>
        /// Accepts a TiledRegion or a FilledRegion; the regions are added without a transform.
        /// </summary>
        public Tile(Region region)
        {
            Initialize(region);
        }

        /// <summary>
        /// Gets is snap to tile center allowed
        /// </summary>
        protected bool IsSnapToTileCenterAllowed { get { return PritezaSnapping.IsSnapModeSupported(ToolSnapModes.ToTileCenter); } }

        /// <summary>
        /// Gets regions in view.
        /// </summary>
        protected ICollection<RegionInView> RegionsInView { get; private set; }

        /// <summary>
        /// Gets points of tiles.
        /// </summary>
        public Dictionary<TiledRegion, Point2DCollection> Points { get; private set; }

		/// <summary>
		/// Gets tile`s lines.
		/// </summary>
		public Dictionary<TiledRegion, Line2DCollection> Lines { get; private set; }

		/// <summary>
		/// Get lines to snap the object.
		/// </summary>
		/// <param name="lines">The object lines that will be snapped.</param>
        /// <param name="snapDistance">Distance to snap.</param>
        /// <param name="wasSnapAlreadyPerformed">Flag specifies whether snapperformed already.</param>
        /// <param name="snapEntity">Snap entity.</param>
		/// <returns> Gets shift vector.</returns>
		public override Vector3D SnapLines(Line2DCollection lines, double snapDistance, bool wasSnapAlreadyPerformed, out SnapEntity snapEntity)
        {
            // Returns NaN with a null entity when no lines are held, for example after Dispose or
            // when built from an empty view list.
            snapEntity = null;
            if (this.Lines == null)
                return Vector3D.NaN;

            List<Tuple<Line2D, Line2D>> editedLines;

            // The flattened list of every region's tile lines is used only by the fallback.
            Line2DCollection allLines = new Line2DCollection();
            foreach (Line2DCollection linesCandidates in Lines.Values)
                allLines.AddRange(linesCandidates);

            Vector3D shift = SnapLinesToLines(lines, snapDistance, out editedLines);
            // Falls back when endpoint snapping finds nothing (NaN) or a shift shorter than about
            // 0.0032, the square root of 1e-05; a NaN length makes the comparison false, hence the
            // separate NaN test.
            if (shift.LengthSqr() < 1e-05 || Vector3D.IsNaN(shift))
                shift = SnapGeneralContour(allLines, lines, snapDistance, out editedLines);

            // In pairs from SnapLinesToLines the first item is a copy of the object line, so
            // moving it by the shift lets the entity describe the line after the move.
            if (editedLines.Count > 0)
            {
                AffineTransform transform = AffineTransform.GetTranslateInstance(shift.X, shift.Y);
                foreach (var t in editedLines)
                    t.Item1.ApplyTransformation(transform);

                snapEntity = new TileSnapEntity(editedLines);
            }

            return shift;
        }

        private Vector3D SnapLinesToLines(IEnumerable<Line2D> lines, double snapDistance, out List<Tuple<Line2D, Line2D>> editedLines)
        {
            // The list is always created, and stays empty when no snap is found.
            editedLines = new List<Tuple<Line2D, Line2D>>();

            if (this.Points == null || this.Points.Count == 0)
                return Vector3D.NaN;

            Line2D selectedObjectLine = null;

            Point2D p1 = Point2D.NaN;
            Point2D tilePoint = Point2D.NaN;
            double minDist = Double.MaxValue;
            // Checks every object line against every tile point of every region, keeping the pair
            // whose object endpoint lies closest to a tile point.
            foreach (Line2D linePart in lines)
            foreach (Point2DCollection points in Points.Values)
            foreach (Point2D p2 in points)
            {
                // The distance to the infinite line is tested first, then the distance to the
                // segment itself; both must stay within snapDistance.
                if (linePart.PtLineDist(p2) > snapDistance)
                    continue;

                double segmentDistance = linePart.PtSegDist(p2);
                if (Double.IsNaN(segmentDistance) || segmentDistance > snapDistance)
                    continue;

                Point2D lineP1 = linePart.GetP1();
                Point2D lineP2 = linePart.GetP2();

                double newDist = lineP1.Distance(p2);
                double newDist2 = lineP2.Distance(p2);
                // An endpoint counts only when strictly closer than snapDistance and than the best
                // so far; e.g. with snapDistance 5, an endpoint at (0, 0) ignores tile point (3,
                // 4) at distance 5 but takes (3, 3) at about 4.24, giving shift (3, 3, 0).
                if (newDist < minDist && newDist < snapDistance)
                {
                    p1 = lineP1;
                    tilePoint = p2;
                    selectedObjectLine = linePart;
                    minDist = newDist;
                }

                if (newDist2 < minDist && newDist2 < snapDistance)
                {
                    p1 = lineP2;
                    tilePoint = p2;
                    selectedObjectLine = linePart;
                    minDist = newDist2;
                }
            }

            if (!p1.IsNaN() && !tilePoint.IsNaN())
            {
                // Every tile line passing through the chosen tile point is paired with its own
                // copy of the selected object line.
                var movedTileLines = GetTileLinesOnPoint(tilePoint);
                editedLines.AddRange(movedTileLines.Select((l) => new Tuple<Line2D, Line2D>((Line2D)selectedObjectLine.Copy(), l)));

                // The shift moves the chosen endpoint exactly onto the tile point, with zero Z.
                return new Vector3D(tilePoint - p1, 0);
            }

            return Vector3D.NaN;
        }

	    private IEnumerable<Line2D> GetTileLinesOnPoint(Point2D tilePoint)
	    {
            // Selects tile lines from all regions whose segment lies within squared distance 1e-05
            // of the point, that is about 0.0032.
            Line2DCollection collection = new Line2DCollection();
            collection.AddRange(
                Lines.Values.SelectMany(a => a, (a, b) => new { allLines = a, line = b })
                    .Where(a => a.line.PtSegDistSq(tilePoint) < 1e-05)
                    .Select(a => a.line));

            return collection;
        }

        public override void Dispose()
        {
            base.Dispose();
            this.RegionsInView = null;
            // With the collections gone, SnapLines returns NaN and GetIntersectionPoints an empty
            // collection.
            Points = null;
            Lines = null;
        }

        /// <summary>
        /// Maps the working-plane point into each region's own coordinates with the inverse view
        /// matrix, then returns the first visible tiled region in the hierarchy whose area contains
        /// it, or null.
        /// </summary>
        private TiledRegion FindTiledRegion(Point2D workingPlanePoint)
        {
            foreach (RegionInView regionInView in RegionsInView)
            {
                Point2D devicePoint = regionInView.Matrix.Inverse.Transform(workingPlanePoint);
                if (regionInView.Region.Area.Contains(devicePoint))
                {
                    foreach (Region region in regionInView.Region.RegionsInHiererhy)
                    {
                        if (region is TiledRegion && !region.IsHidden && region.Area.Contains(devicePoint))
                        {
                            return (TiledRegion)region;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Transforms the specified point
        /// </summary>
        /// <param name="p">Point to be transformed.</param>
        /// <param name="scale">Scale.</param>
        /// <param name="snapEntity">Snap entity.</param>
        /// <returns>Returns the transformed point.</returns>
		public override Point2D Transform(Point2D p, double scale, out SnapEntity snapEntity)
		{
            snapEntity = null;
		    // A point inside a tiled region uses that region; otherwise the proximity search below
		    // runs only when the point lies outside every region's full area.
		    TiledRegion region = FindTiledRegion(p);
		    if (region == null)
		    {
                RegionInView containerRegion = null;
                foreach (RegionInView regionInView in RegionsInView)
		        {
		            Point2D inverse = regionInView.Matrix.Inverse.Transform(p);
                    if (regionInView.Region.FullArea.Contains(inverse))
		            {
		                containerRegion = regionInView;
		                break;
		            }
		        }

		        // When some region's full area holds the point but no tiled region does, region
		        // stays null and NaN is returned.
		        if (containerRegion == null)
		        {
		            foreach (RegionInView regionInView in RegionsInView)
		            {
		                Point2D inverse = regionInView.Matrix.Inverse.Transform(p);
		                // Here scale works as a proximity limit: regions farther than scale from
		                // the point are skipped, and the first tiled region closer than scale is
		                // taken.
		                if (ShapeTools.GetDistanceFromPoint(regionInView.Region.FullArea, inverse) > scale)
		                {
		                    continue;
		                }

		                foreach (Region subRegion in regionInView.Region.RegionsInHiererhy)
		                {
		                    TiledRegion tiledRegion = subRegion as TiledRegion;
		                    if (tiledRegion == null)
		                    {
		                        continue;
		                    }

		                    if (ShapeTools.GetDistanceFromPoint(tiledRegion.Area, inverse) < scale)
		                    {
		                        region = tiledRegion;
		                        break;
		                    }
		                }

		                if (region != null)
		                {
		                    break;
		                }
		            }
		        }
		    }
		    
            if (region == null)
            {
                return Point2D.NaN;
            }

			// Within the chosen region, scale is passed on as the snap distance.
			return Transform(p, scale, region, out snapEntity);
		}


		/// <summary>
		/// Specifies support of  SnapMode.
		/// </summary>
		public override ToolSnapModes SupportedSnapModes
		{
			get { return ToolSnapModes.ToTile | ToolSnapModes.ToTileCenter; }
		}


		/// <summary>
		/// Get the points of intersection
		/// </summary>
		/// <param name="snapPoint">Snapping point.</param>
		/// <param name="line">Line.</param>
		/// <param name="snapDistance">Distance to snap.</param>
		/// <returns> points of intersection</returns>
		public override Point2DCollection GetIntersectionPoints(Point2D snapPoint, Line2D line, double snapDistance)
		{
            Point2DCollection points = new Point2DCollection();
            if (this.Lines == null)
                return points;

            foreach (Line2DCollection tileLines in Lines.Values)
            foreach (Line2D tileLine in tileLines)
                {
                    // Tile lines whose infinite extension lies farther than snapDistance from
                    // snapPoint are skipped; the remaining lines that intersect the given line add
                    // their cross point unless it is NaN.
                    if (tileLine.PtLineDist(snapPoint) > snapDistance)
                        continue;

                    if (tileLine.IntersectsLine(line))
                    {
                        Point2D crossPoint = tileLine.CalculateCrossPoint(line);
                        if (!crossPoint.IsNaN())
                        {
                            points.Add(crossPoint);
                        }
                    }
                }
		    return points;
		}

		/// <summary>
		/// Snaps the point to the nearest tile point or tile line of the given region.
		/// </summary>
		/// <param name="p">Point to be transformed.</param>
        /// <param name="snapDistance">Distance to snap.</param>
		/// <param name="backTiledRegion">Required tiled region.</param>
        /// <param name="snapEntity">Snap entity.</param>
		/// <returns>Returns the transformed point.</returns>
		public Point2D Transform(Point2D p, double snapDistance, TiledRegion backTiledRegion, out SnapEntity snapEntity)
		{
            snapEntity = null;
			Point2D transformedPoint = p;
			Point2D point = Point2D.NaN;
			double minDist = Double.MaxValue;
            // Returns the point unchanged, not NaN, when the region has no entry in Points.
            if (Points == null || !Points.ContainsKey(backTiledRegion))
                return p;

			foreach (Point2D p2 in this.Points[backTiledRegion])
			{
				// Squared distances are compared and the root is taken only for the snap test;
				// with no points, minDist stays Double.MaxValue and the test fails.
				double distSqr = transformedPoint.DistanceSqr(p2);
				if (distSqr < minDist)
				{
					point = p2;
					minDist = distSqr;
				}
			}

			// E.g. with snapDistance 2, a nearest tile point at squared distance 9, that is 3
			// away, is rejected and the nearest tile line is tried instead.
			if (!double.IsNaN(minDist) && Math.Sqrt(minDist) < snapDistance)
				return point;

			if (!Lines.ContainsKey(backTiledRegion))
				return Point2D.NaN;

			minDist = Double.MaxValue;
			Line2D transformedLine = null;
            foreach (Line2D lineCollection in this.Lines[backTiledRegion])
			{
				double dist = lineCollection.PtSegDistSq(transformedPoint);

				if (dist < minDist)
				{
					transformedLine = lineCollection;
					minDist = dist;
				}
			}

            // A tile line within snapDistance yields the projection of the point onto its segment;
            // otherwise NaN means no snap.
            if (transformedLine != null && Math.Sqrt(minDist) < snapDistance)
            {
                Segment2D segment = new Segment2D(transformedLine.GetP1(), transformedLine.GetP2());
                return segment.Project(transformedPoint);
            }

			return Point2D.NaN;
		}


        /// <summary>
        /// Handles a TiledRegion directly and a FilledRegion through the tiled regions in its
        /// hierarchy, both with an identity transform; any other region leaves both dictionaries
        /// empty.
        /// </summary>
        private void Initialize(Region region)
        {
            Points = new Dictionary<TiledRegion, Point2DCollection>();
            Lines = new Dictionary<TiledRegion, Line2DCollection>();

            if (region is TiledRegion)
                AddTiledRegion((TiledRegion)region, new AffineTransform());

            if (region is FilledRegion)
            {
                foreach (TiledRegion tiledRegion in ((FilledRegion)region).RegionsInHiererhy.OfType<TiledRegion>())
                    AddTiledRegion(tiledRegion, new AffineTransform());
            }
        }

        private void Initialize(TiledRegion region)
        {
            Points = new Dictionary<TiledRegion, Point2DCollection>();
            Lines = new Dictionary<TiledRegion, Line2DCollection>();

            AddTiledRegion(region, new AffineTransform());
        }

        private void Initialize(ICollection<RegionInView> regionsInView)
        {
            // An empty collection leaves Points and Lines null, which SnapLines, SnapLinesToLines
            // and GetIntersectionPoints treat as nothing to snap to.
            if (regionsInView.Count == 0)
                return;

            Points = new Dictionary<TiledRegion, Point2DCollection>();
            Lines = new Dictionary<TiledRegion, Line2DCollection>();

            foreach (RegionInView regionInView in regionsInView)
            {
                // Each tiled region is added with its view's matrix, the same matrix whose inverse
                // FindTiledRegion uses to map points back into the region.
                AffineTransform matrix = regionInView.Matrix;
                foreach (TiledRegion tiledRegion in regionInView.Region.RegionsInHiererhy.OfType<TiledRegion>())
                {
                    AddTiledRegion(tiledRegion, matrix);
                }
            }
        }


        /// <summary>
        /// Adds snap points and lines of the tiled region.
        /// </summary>
        /// <param name="region">Tiled region.</param>
        /// <param name="transform">Transform of the region.</param>
        private void AddTiledRegion(TiledRegion region, AffineTransform transform)
        {
            // Hidden regions, regions without tile regions and schemas without tiles contribute
            // nothing and get no dictionary entry.
            if (region.IsHidden)
                return;

            if (region.TileRegions.Count == 0)
                return;

            if (region.TilingSchema.Tiles.Count == 0)
                return;

            // Tile centers are included as snap points only when the ToTileCenter mode is on at
            // the time the snap objects are built.
            TiledRegionSnapObjects tiledRegionPoints
               = TileTools.GetTiledRegionSnapObjects(region, transform, IsSnapToTileCenterAllowed, true, false, false);

            // The same tiled region may appear twice, for example in two views of the same
            // region; its points and lines are then added to the existing entry.
            if (Points.ContainsKey(region))
            {
                foreach (Point2D point in tiledRegionPoints.Points)
                    Points[region].Add(point);
                Lines[region].AddRange(tiledRegionPoints.Lines);
                return;
            }

            Points.Add(region, tiledRegionPoints.Points);
            Lines.Add(region, tiledRegionPoints.Lines);
        }
    }
}
