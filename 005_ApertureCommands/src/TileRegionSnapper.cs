/*
 * Builds a set of rated tiling start points for a tiled region, moves them through the given
 * matrix and then snaps a cursor point to the nearest of them. The constructor picks the rating
 * routine from the tile size and the region outline. It puts the shifted start points in front of
 * the standard ones, drops NaN points, merges close neighbours and converts each point in place.
 * When the chosen routine needs it, a background task later re-rates the same list and raises
 * RatesCalculatedEvent. Transform answers snap queries from the converted points, Dispose cancels
 * the pending task, and the line-snapping overrides return empty results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Regions;
using Priteza.Geom3D;
using System.Drawing;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using System.Threading;
using Priteza.Geom2D.Shapes.Tools;
using System.Threading.Tasks;
using static Priteza.Framework.Get;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Datamodel.Common;
using Region = Priteza.Datamodel.Regions.Region;

namespace ApertureCommands
{
    /// <summary>
    /// Snaps only single points through Transform; the lists it builds can also be read through
    /// GetSnapPoints and GetRatedPoints.
    /// </summary>
    public sealed class TileRegionSnapper : SnappingObject
    {
        /// <summary>
        /// Raised by RateCalculationJob.Run with a null sender once UpdateRatings has finished, so
        /// handlers run on the background task's thread and not on the constructing thread.
        /// </summary>
        public event EventHandler RatesCalculatedEvent;

        /// <summary>
        /// RequiresTiling compares each tile side with this value: a 150 x 300 tile has a width
        /// below 200, so the full rating routine is used.
        /// </summary>
        private const float MIN_SIZE = 200;

        private CancellationTokenSource tokenSource;
        private Task calculatingTask;

        /// <summary>
        /// MergeNeighbours runs before CalculateTransformedPoints, so this distance applies to the
        /// untransformed starting points.
        /// </summary>
        private const int MIN_JOINT = 40;

        /// <summary>
        /// Holds the converted starting points in the same order as ratesGridPoints;
        /// AddIntersectionPoints appends to both lists together.
        /// </summary>
        private Point2DCollection allPoints;
        /// <summary>
        /// RateCalculationJob hands this same list instance to UpdateRatings on the background
        /// task, so readers of GetRatedPoints see its updated rates.
        /// </summary>
        private readonly List<TilingStartPoint> ratesGridPoints;

        /// <summary>
        /// Always returns an empty collection, so this snapper offers no intersection points along
        /// a line.
        /// </summary>
        public override Point2DCollection GetIntersectionPoints(Point2D snapPoint, Line2D line, double snapDistance)
        {
            return new Point2DCollection();
        }

        /// <summary>
        /// Reports no line snap with a NaN vector and a null entity.
        /// </summary>
        public override Vector3D SnapLines(Line2DCollection lines, double snapDistance,
            bool wasSnapAlreadyPerformed, out SnapEntity snapEntity)
        {
            snapEntity = null;
            return Vector3D.NaN;
        }

        public TileRegionSnapper(AffineTransform rivMatrix, TiledRegion tiledRegion)
        {
            if (tiledRegion == null)
            {
                throw new ArgumentNullException("tiledRegion");
            }

            if (rivMatrix == null)
            {
                throw new ArgumentNullException("rivMatrix");
            }

            SizeF size = tiledRegion.TileSize;

            // A true result selects the branch that computes tilesArea, which the background job
            // needs later.
            var useOldAlgorithms = RequiresTiling(size, tiledRegion.Area);

            List<TilingStartPoint> arrayOfRates;
            Area tilesArea = null;

            if (useOldAlgorithms)
            {
                tilesArea = tiledRegion.CalculateTilesArea();
                arrayOfRates = FloorOptimizationAlgorithm.GetImportantRatings(tiledRegion.Surface, tiledRegion, tiledRegion.TilingSchema, tiledRegion.JointSettings, tiledRegion.TileGridAngle, tilesArea);
            }
            else // use simplified rate calculation for tile larger than MIN_SIZE
            {
                // When the setting asks for rates before tiling, ratings come straight from the
                // tiled region, tilesArea stays null and no background job is started.
                if (!PritezaSettings.CurrentUserSettings.CalculateStartingPointRateBeforeTiling)
                {
                    tilesArea = tiledRegion.CalculateTilesArea();
                    arrayOfRates = FloorOptimizationAlgorithm.GenerateArrayOfGridPointsForRegion(tiledRegion.Surface, tiledRegion, tiledRegion.TilingSchema, tiledRegion.JointSettings, tiledRegion.TileGridAngle, tilesArea);
                }
                else
                {
                    arrayOfRates = FloorOptimizationAlgorithm.GetTiledRegionRatings(tiledRegion, true);
                }
            }

            // always calculate shifted points and merge all rates together            
            List<TilingStartPoint> modifiedRates = FloorOptimizationAlgorithm.GetStartingPointRatings((Region)tiledRegion, tiledRegion.TilingSchema, tiledRegion.JointSettings, tiledRegion.TileGridAngle, true);
            if (modifiedRates.Count > 0)
            {
                // Shifted points go to the front of the list, and the following loop then raises
                // the rate of every shifted entry by the number of shifted points.
                arrayOfRates.InsertRange(0, modifiedRates);
                
                // modified rates are added temporarily and therefore should have lower priority than standard ones
                foreach (var arrayOfRate in modifiedRates)
                {
                    // Only shifted entries receive the offset, so standard entries keep their
                    // rates and are preferred.
                    arrayOfRate.Rate += modifiedRates.Count;
                }
            }

            // Removes NaN points first, so they are never merged with other points or converted
            // into snap points.
            RemoveNans(arrayOfRates);
            // Works in region coordinates; after this the list is final apart from the in-place
            // conversion.
            MergeNeighbours(arrayOfRates);

            // Convert overwrites each entry's StartingPoint with its transformed value, so the
            // stored rated list and allPoints hold the same transformed coordinates.
            CalculateTransformedPoints(rivMatrix, arrayOfRates);
            this.ratesGridPoints = arrayOfRates;

            // This condition covers exactly the two branches that computed tilesArea, so the job
            // never receives a null area.
            if (useOldAlgorithms || !PritezaSettings.CurrentUserSettings.CalculateStartingPointRateBeforeTiling)
            {
                CalculateRatesInASeparateThread(rivMatrix, tilesArea, tiledRegion.TilingSchema, tiledRegion.JointSettings, tiledRegion.TileGridAngle);
            }            
        }

        /// <summary>
        /// Packs the arguments into a job and starts it as a task; the token is given only to the
        /// Task constructor, so cancelling before the task begins keeps it from running, and Run
        /// never checks the token.
        /// </summary>
        private void CalculateRatesInASeparateThread(AffineTransform rivMatrix, Area tilesArea, TilingSchema schema, JointSettings settings, double rotationAngle)
        {
            var data = new RateCalculationJob
            {
                transform = rivMatrix,
                owner = this,
                area = tilesArea,
                tilingSchema = schema,
                tileGridAngle = rotationAngle,
                jointSettings = settings
            };

            this.tokenSource = new CancellationTokenSource();
            CancellationToken cancellationToken = this.tokenSource.Token;

            this.calculatingTask = new Task(data.Run, cancellationToken);
            this.calculatingTask.Start();
        }

        /// <summary>
        /// Returns true when either tile side is under MIN_SIZE. For larger tiles it also returns
        /// true when the outline has any curve of order 2 or more. The outline is read only in that
        /// second case, so for a 150 x 150 tile the area is not inspected.
        /// </summary>
        public bool RequiresTiling(SizeF size, Area area)
        {
            bool useOldAlgorithms = size.Width < MIN_SIZE || size.Height < MIN_SIZE;
            if (!useOldAlgorithms)
            {
                var hasCurves = area.curves.Any(curve => curve.GetOrder() >= 2);
                if (hasCurves)
                {
                    return true;
                }
            }

            return useOldAlgorithms;
        }

        /// <summary>
        /// Replaces allPoints with a new collection each time it is called.
        /// </summary>
        void CalculateTransformedPoints(AffineTransform rivMatrix, IEnumerable<TilingStartPoint> ratesList)
        {
            allPoints = Convert(ratesList, rivMatrix);
        }

        /// <summary>
        /// Changes each TilingStartPoint in place and collects the new points, so the result has
        /// the same count and order as the input.
        /// </summary>
        private static Point2DCollection Convert(IEnumerable<TilingStartPoint> ratesList, AffineTransform rivMatrix)
        {
            Point2DCollection collection = new Point2DCollection();
            foreach (var rate in ratesList)
            {
                rate.SetStartingPoint(rivMatrix.Transform(rate.StartingPoint));
                collection.Add(rate.StartingPoint);
            }
            return collection;
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift entries that are still to be checked; a
        /// null list is ignored.
        /// </summary>
        static void RemoveNans(List<TilingStartPoint> ratesList)
        {
            if (ratesList == null)
                return;
            for (int i = ratesList.Count - 1; i >= 0; i--)
            {
                if (ratesList[i].StartingPoint.IsNaN()) ratesList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Compares every pair. Of two entries closer than MIN_JOINT with different rates, the one
        /// with the higher rate is removed. Pairs with equal rates stay even when they coincide.
        /// For example, rate 5 at (0,0) and rate 2 at (30,0) are 30 apart, so entry i (rate 5) is
        /// removed and the rate-2 entry moves into slot i.
        /// </summary>
        static void MergeNeighbours(List<TilingStartPoint> ratesList)
        {
            for (int i = 0; i < ratesList.Count; i++)
            {
                Point2D point1 = ratesList[i].StartingPoint;
                for (int j = i + 1; j < ratesList.Count; j++)
                {
                    Point2D point2 = ratesList[j].StartingPoint;
                    if (ratesList[i].Rate != ratesList[j].Rate && point1.Distance(point2) <= MIN_JOINT)
                    {
                        var rate1 = ratesList[i].Rate;
                        var rate2 = ratesList[j].Rate;
                        ratesList.RemoveAt(rate1 > rate2 ? i : j);
                        // After a removal at the end of the list, slot i may no longer exist, so
                        // the inner loop stops; the outer loop then ends as well.
                        if (i >= ratesList.Count) break;
                        // When entry i was removed, the next entry takes its place and is compared
                        // from the start.
                        if (rate1 > rate2)
                        {
                            point1 = ratesList[i].StartingPoint;
                            // Setting j to i means the loop increment resumes at i + 1, rescanning
                            // the rest of the list against the entry that moved into slot i.
                            j = i;
                            continue;
                        }
                        // Entry j was removed, so this step back makes the entry that moved into
                        // slot j the next one compared; j is at least i + 1 here, so it is always
                        // positive.
                        if (j > 0) j--;
                    }
                }
            }
        }

        /// <summary>
        /// Only floors of a RoomFloor construction produce points. For each matching wall region it
        /// places a tile centre at the wall foot, snaps it to a real tile centre and rates it. For
        /// axis-aligned pairs of walls that share a corner, it also rates their crossing point.
        /// </summary>
        private List<TilingStartPoint> CalculateModifiedRates(TiledRegion region)
        {
            if (!(region.Surface.Construction is RoomFloor))
                return (new List<TilingStartPoint>());

            List<TilingStartPoint> ratesList = new List<TilingStartPoint>();
            
            // Tuple fields: the wall line in floor coordinates, the wall region's projected start
            // point, the projected point where its grid line meets the wall foot, and that
            // region's grid angle.
            List<Tuple<StreightLine2D, Point2D, Point2D, double>> lines = new List<Tuple<StreightLine2D, Point2D, Point2D, double>>();
            SizeF tileSize = region.TileSize;

            double angle = region.TileGridAngle + region.TilingSchema.TileAngle;
            Vector2D vector = Vector2D.OrtX.Rotate(angle);
            // Cloned so that zeroing the outside joint for rating leaves the region's own settings
            // untouched; the placement offset below still reads the original settings.
            JointSettings jointSettings = region.JointSettings.Clone();
            jointSettings.OutsideJointKoef = 0;
            jointSettings.OutsideExtraJoint = 0;

            TilingSchema schema = region.TilingSchema.Clone();
            
            // get all "similar" wall lines
            foreach (WallFace wall in region.Surface.Room.WallFaces)
            { 
                lines.AddRange(GetLinesSimilarToLine(region, wall, vector));
            }
            
            for (int i = 0; i < lines.Count; i++)
            {
                var tuple = lines[i];
                var line = tuple.Item1;
                var selectedPoint = tuple.Item3;
                Vector2D v = new Vector2D(line.P1, line.P2);
                v.Normalize();
                Vector2D normal = -v.Normal();
                Vector2D n = vector;
                Vector2D orto = n.Normal();
                
                // test if we should go outside the region, instead in
                if (!region.Area.Contains(selectedPoint + n))
                {
                    n = -n;
                }
                // do the same with orto vector
                if (!region.Area.Contains(selectedPoint + orto))
                {
                    orto = -orto;
                }

                // OutsideExtraJoint is used unless it is below 0.01, in which case the main joint
                // size times OutsideJointKoef is used; joint 3 with a factor of 0.5 gives 1.5.
                var jointSize = region.JointSettings.OutsideExtraJoint;
                if (Math.Abs(region.JointSettings.OutsideExtraJoint) < 0.01)
                {
                    jointSize = region.TilingSchema.MainTile.JointSize * region.JointSettings.OutsideJointKoef;
                }

                // generate new point - first with initial gap size            
                Point2D newPoint = selectedPoint + normal * jointSize + n * tileSize.Width / 2 + orto * tileSize.Height / 2;
                
                // The corner-offset point becomes the starting point of a trial tiling and is
                // replaced by the centre of the tile found there.
                newPoint = GetClosestTilePoint(region, newPoint);

                ratesList.Add(FloorOptimizationAlgorithm.RateStartingPointInArea(region, region.Area, newPoint, schema, 0, jointSettings, false, true));

                // if processed line is vertical, find intersections with other vertical lines and generate rates in intersection points
                if (Math.Abs(tuple.Item4 % (Math.PI / 2)) <= 0.01)
                {                
                    // test intersections with other vertical lines                
                    for (int j = i + 1; j < lines.Count; j++)
                    {
                        var otherTuple = lines[j];
                        // Wall lines from one wall share one StreightLine2D instance, so reference
                        // equality skips tuples that come from the same wall.
                        if (ReferenceEquals(otherTuple.Item1, tuple.Item1) || Math.Abs(otherTuple.Item4 % (Math.PI / 2)) > 0.01)
                            continue;

                        // lines with a common point ... 
                        if (line.P1 == otherTuple.Item1.P1 || line.P1 == otherTuple.Item1.P2 || line.P2 == otherTuple.Item1.P1 || line.P2 == otherTuple.Item1.P2)
                        {
                            var cross = new StreightLine2D(tuple.Item2, normal).AbsoluteCross(new StreightLine2D(otherTuple.Item2, otherTuple.Item1.Normal));
                            newPoint = GetClosestTilePoint(region, cross);
                            // A NaN crossing is not rated; GetClosestTilePoint can return a NaN
                            // point only when the crossing itself is NaN.
                            if (!Point2D.IsNaN(newPoint))
                            {
                                ratesList.Add(FloorOptimizationAlgorithm.RateStartingPointInArea(region, region.Area, newPoint, schema, 0, jointSettings, false, true));
                            }
                        }
                    }
                }
            }

            return ratesList;
        }

        /// <summary>
        /// Tiles a temporary copy of the region from the given point. It returns the centre of the
        /// complete tile containing that point. If the containing tile is cut, it returns the first
        /// complete tile found so far. A point outside the area gives the first complete tile.
        /// </summary>
        private Point2D GetClosestTilePoint(TiledRegion region, Point2D point)
        {
            TileRegion firstTile = null;

            Area area = region.Area;
            TiledRegion r = new TiledRegion(region.TilingSchema, region.JointSettings);
            r.FullArea = area.Clone();
            r.TileGridAngle = region.TileGridAngle;
            r.SetArea(area.Clone());
            r.StartingPoint = point;

            if (!region.Area.Contains(point))
            {
                // The point has already been used as the trial start; turning it into NaN makes
                // the loop return at the first complete tile.
                point = Point2D.NaN;
            }

            foreach (TileRegion tile in r.TileRegions)
            {
                if (firstTile == null && tile.GetCutPart() == TileCutPart.Complete)
                {
                    firstTile = tile;
                    // if input point is empty, return first "complete" tile center point
                    if (point.IsNaN())
                    {
                        return firstTile.TileCenter;
                    }
                }

                if (tile.GetFullArea().Contains(point))
                {
                    // return complete tile or first interrupted tile center point

                    if (tile.GetCutPart() == TileCutPart.Complete)
                        return tile.TileCenter;

                    if (firstTile != null)
                        return firstTile.TileCenter;
                }
            }

            // Reached when no tile matched; falls back to the first complete tile or, without one,
            // the region's own first tile.
            return firstTile != null ? firstTile.TileCenter : region.TileRegions[0].TileCenter;
        }

        /// <summary>
        /// Maps the wall to floor coordinates and returns one tuple per tiled wall region. A region
        /// qualifies only if it is large enough, lies at the wall foot and has a tile size along
        /// the wall that matches the floor's.
        /// </summary>
        private IEnumerable<Tuple<StreightLine2D, Point2D, Point2D, double>> GetLinesSimilarToLine(TiledRegion region, WallFace wall, Vector2D vector)
        {
            List<Tuple<StreightLine2D, Point2D, Point2D, double>> result = new List<Tuple<StreightLine2D, Point2D, Point2D, double>>();
            XYTransformable transformable1 = new XYTransformable((IConnectable)wall.Parent, (Area)null);
            Point2D p1 = transformable1.Matrix.Transform(wall.StartPoint);
            Point2D p2 = transformable1.Matrix.Transform(wall.EndPoint);

            StreightLine2D line = new StreightLine2D(p1, p2);
            // The floor tile's extent along the wall is W cos and H sin of this angle; at angle 0
            // a 300 x 300 tile gives width 300 and height 0, so only the width test can pass.
            double angle = vector.GetAngle(new Vector2D(p2, p1));

            double width = Math.Abs(region.TileSize.Width * Math.Cos(angle));
            double height = Math.Abs(region.TileSize.Height * Math.Sin(angle));

            // get all "similar" wall lines            
            foreach (Region planeRegion in ((ContainerRegion) wall.Surface.MainRegion).RegionsInHiererhy)
            {
                if (!(planeRegion is TiledRegion)) continue;

                TiledRegion otherTiledRegion = (TiledRegion) planeRegion;
                Rectangle2D bounds = otherTiledRegion.Area.GetBounds();

                // ignore "small" regions
                if (bounds.Width < 10 || bounds.Height < 10 || bounds.MinY > 10) continue;

                Point2D otherStartPoint = otherTiledRegion.StartingPoint;
                Point2D transformedPoint = region.Surface.Project(wall.Surface.TransformTo3D(otherStartPoint));

                SizeF otherTileSize = otherTiledRegion.TileSize;

                double otherTileGridAngle = otherTiledRegion.TileGridAngle + otherTiledRegion.TilingSchema.TileAngle;
                double otherWidth = Math.Abs(otherTileSize.Width * Math.Cos(otherTileGridAngle));
                double otherHeight = Math.Abs(otherTileSize.Height * Math.Sin(otherTileGridAngle));

                // Keeps a region when a nonzero floor extent is within 1 of either wall extent: a
                // floor width of 300 matches a 300 x 600 wall tile at angle 0.
                if (!(width > 0.01 && (Math.Abs(width - otherWidth) < 1 || Math.Abs(width - otherHeight) < 1)) && !(height > 0.01 && (Math.Abs(height - otherWidth) < 1 || Math.Abs(height - otherHeight) < 1))) continue;

                Vector2D otherVector = Vector2D.OrtX.Rotate(otherTileGridAngle);
                Vector2D otherNormal = otherVector.Normal();
                
                // Builds the wall grid line that lies half a tile width from the region's start
                // point.
                StreightLine2D newLine = new StreightLine2D(otherStartPoint + otherVector * otherTileSize.Width / 2, otherNormal);

                // Intersects that line with the wall's y = 0 axis and projects the result onto the
                // floor; a NaN crossing is kept as NaN.
                var crossPoint = newLine.AbsoluteCross(new StreightLine2D(Point2D.Zero, Vector2D.OrtX));
                if (!Point2D.IsNaN(crossPoint))
                {
                    crossPoint = region.Surface.Project(wall.Surface.TransformTo3D(crossPoint));
                }

                result.Add(
                    new Tuple<StreightLine2D, Point2D, Point2D, double>(line, transformedPoint, crossPoint, otherTileGridAngle));
            }

            return result;
        }
        

        /// <summary>
        /// Crosses every ordered pair of lines whose first points differ, which also skips a line
        /// paired with itself. A crossing found for A with B is added again for B with A. Each
        /// crossing point goes into both lists with a zero rate.
        /// </summary>
        public void AddIntersectionPoints(List<Line2D> selectedLines, TiledRegion tiledRegion)
        {
            var newLines = new List<Line2D>(selectedLines);

            foreach (var line1 in selectedLines)
            {
                foreach (var line2 in newLines)
                {
                    // skip lines starting at the same point
                    if (line1.GetP1().Equals(line2.GetP1()))
                    {
                        continue;
                    }

                    var intsectionPoiunt = line1.CalculateCrossPoint(line2);

                    if (!intsectionPoiunt.IsNaN())
                    {
                        this.allPoints.Add(intsectionPoiunt);
                        ratesGridPoints.Add(new TilingStartPoint(tiledRegion, intsectionPoiunt, 0, 0, 0, 0, true));
                    }
                }
            }
        }

        ////////////////Override inherited methods////////////////////////////

        public override Point2D Transform(Point2D p, double snapDistance, out SnapEntity snapEntity)
        {
            // Returns the nearest snap point only when it lies within snapDistance: at distance 8
            // with a snap distance of 10 it is returned, at 12 NaN is returned; snapEntity is
            // always null.
            snapEntity = null;

            if (this.allPoints == null)
            {
                return Point2D.NaN;
            }

            Point2D searchedpoint = ShapeTools.SearchNearestPoint(allPoints, p);

            if (searchedpoint.IsNaN())
            {
                return Point2D.NaN;
            }
            // Written as a negated comparison so a NaN distance also yields NaN.
            if (!(searchedpoint.Distance(p) <= snapDistance))
            {
                return Point2D.NaN;
            }
            else
            {
                return searchedpoint;
            }
        }

        /// <summary>
        /// Reports no standard snap modes; snapping happens only through Transform.
        /// </summary>
        public override ToolSnapModes SupportedSnapModes
        {
            get { return ToolSnapModes.none; }
        }
        /// <summary>
        /// Returns the field itself, so callers see later additions from AddIntersectionPoints.
        /// </summary>
        public Point2DCollection GetSnapPoints()
        {
            return this.allPoints;
        }

        /// <summary>
        /// Returns the list that the background job re-rates, so rates may change after this call.
        /// </summary>
        public List<TilingStartPoint> GetRatedPoints()
        {
            return this.ratesGridPoints;
        }

        public override void Dispose()
        {
            base.Dispose();
            
            // tokenSource stays null when no job was started and is set back to null when the job
            // throws, so Cancel is skipped in those cases.
            if(this.tokenSource != null)
            {
                this.tokenSource.Cancel();
            }
        }

        /// <summary>
        /// Holds the values captured by the constructor; Run re-rates the owner's list in place and
        /// then notifies subscribers.
        /// </summary>
        private sealed class RateCalculationJob
        {
            public AffineTransform transform;
            public TileRegionSnapper owner;
            public Area area;
            public TilingSchema tilingSchema;
            public double tileGridAngle;
            public JointSettings jointSettings;

            internal void Run()
            {
                try
                {
                    // Passes a clone of the tiling schema, so the rating never works on the
                    // region's own schema instance.
                    FloorOptimizationAlgorithm.UpdateRatings(transform, owner.ratesGridPoints, area, tilingSchema.Clone(), tileGridAngle, jointSettings);
                    
                    if (owner.RatesCalculatedEvent != null)
                    {
                        owner.RatesCalculatedEvent(null, EventArgs.Empty);    
                    }
                }
                catch (Exception)
                {
                    // Any exception, including one thrown by an event handler, ends the job;
                    // clearing tokenSource makes Dispose skip Cancel.
                    owner.tokenSource = null;
                }
            }
        }
    }
}
