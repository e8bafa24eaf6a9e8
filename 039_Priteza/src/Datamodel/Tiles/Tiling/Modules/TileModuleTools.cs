/*
 * Works out repeat vectors for tile modules, which are groups of tile elements, and fills a region
 * with TileRegion pieces. SolveModule looks for two translation vectors among the module's own
 * corner points. It checks each pair by building a 3×3 patch of copies, then falls back to
 * bounding-box or element sizes, and finally to a one-direction stripe via SolveStripeModule.
 * TileRegionWithModule walks rows along Vector2 and steps along Vector1 both ways, passing each
 * placement to AddModuleRegions; TileRegionWithStripeModule does the same for stripe modules.
 * Several helpers call Normalize on the module before reading its shape, so they change the module
 * they inspect.
 */
namespace Priteza.Datamodel.Tiles.Tiling.Modules
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Datamodel.Architect;
    using Datamodel.Regions;
    using Geom2D;
    using Geom2D.Shapes;
    using Geom2D.Shapes.Tools;


    public static class TileModuleTools
    {
        /// <summary>
        /// Shared by every GetElementAngle call and seeded from the clock, so random orientations
        /// differ from run to run.
        /// </summary>
        private static readonly Random m_random = new Random((int) DateTime.Now.Ticks);

        /// <summary>
        /// Returns true when the module outline, joints included, overlaps its copy shifted by
        /// Vector1 or its copy shifted by Vector2, or when those two copies overlap each other.
        /// GetModuleAreas leaves the copy for a NaN vector untranslated. With only one vector set,
        /// that copy lies on the module itself, and any outline of positive area then reports an
        /// overlap.
        /// </summary>
        public static bool IsModuleVectorsRiseIntersections(TileModule module)
        {
            if (module == null)
            {
                throw new ArgumentNullException("module");
            }
            if (module.Elements.Count == 0)
            {
                return false;
            }
            // With both vectors missing there is nothing to compare against, so no overlap is
            // reported.
            if (module.Vector1.IsNaN() && module.Vector2.IsNaN())
            {
                return false;
            }

            Area moduleArea;
            Area vector1Area;
            Area vector2Area;
            GetModuleAreas(module, true, out moduleArea, out vector1Area, out vector2Area);
            var intersection = vector1Area.Clone();
            intersection.Intersect(moduleArea);
            if (intersection.CalculateArea() > 0)
            {
                return true;
            }
            var intersection2 = vector2Area.Clone();
            intersection2.Intersect(moduleArea);
            if (intersection2.CalculateArea() > 0)
            {
                return true;
            }
            // vector1Area is not needed afterwards, so it is intersected in place instead of
            // cloned.
            vector1Area.Intersect(vector2Area);
            return vector1Area.CalculateArea() > 0;
        }

        /// <summary>
        /// Builds the module area plus two copies shifted by Vector1 and Vector2. The area is the
        /// outline with joints when includeJoints is true and the plain shape otherwise. A NaN
        /// vector leaves its copy in place, and with no elements all three outputs stay null.
        /// </summary>
        public static void GetModuleAreas(TileModule module, bool includeJoints, out Area moduleArea, out Area vector1Area, out Area vector2Area)
        {
            moduleArea = null;
            vector1Area = null;
            vector2Area = null;
            if (module.Elements.Count == 0)
            {
                return;
            }
            // Normalize changes the module itself; the areas below and the caller both see the
            // normalized module.
            module.Normalize(false);
            moduleArea = includeJoints ? module.GetOutline() : module.GetShape();
            vector1Area = moduleArea.Clone();
            if (!module.Vector1.IsNaN())
            {
                vector1Area.Transform(AffineTransform.GetTranslateInstance(module.Vector1.X, module.Vector1.Y));
            }
            vector2Area = moduleArea.Clone();
            if (!module.Vector2.IsNaN())
            {
                vector2Area.Transform(AffineTransform.GetTranslateInstance(module.Vector2.X, module.Vector2.Y));
            }
        }

        /// <summary>
        /// Finds the closest pair of boundary points between a target set (multPoints) and the
        /// remaining points, checking every pair by squared distance. For ModifyVector.First the
        /// target is vector1Area and the candidates are the module plus vector2Area. For Second the
        /// target is vector2Area and the candidates are the module plus vector1Area. For any other
        /// value both branches run, so the candidates include both copies and vector1Area ends up
        /// as the target.
        /// </summary>
        public static void FindGlueingPoints(ModifyVector modifyVector, Area moduleArea, Area vector1Area, Area vector2Area, out Point2D nearestModulePt, out Point2D nearestMultPt)
        {
            var modulePts = ShapeTools.CreatePointsFromShape(moduleArea, true);
            var vector1Pts = ShapeTools.CreatePointsFromShape(vector1Area, true);
            var vector2Pts = ShapeTools.CreatePointsFromShape(vector2Area, true);
            var modifyPoints = new Point2DCollection();
            modifyPoints.AddRange(modulePts);
            Point2DCollection multPoints = null;
            if (modifyVector != ModifyVector.First)
            {
                modifyPoints.AddRange(vector1Pts);
                multPoints = vector2Pts;
            }
            if (modifyVector != ModifyVector.Second)
            {
                modifyPoints.AddRange(vector2Pts);
                multPoints = vector1Pts;
            }
            if (multPoints == null)
            {
                throw new InvalidOperationException("No points to glue to.");
            }
            nearestModulePt = Point2D.NaN;
            nearestMultPt = Point2D.NaN;
            // Strict less-than keeps the first pair found when several share the minimum distance.
            var minDist = double.MaxValue;
            foreach (Point2D p1 in multPoints)
            {
                foreach (Point2D p2 in modifyPoints)
                {
                    var d = p1.DistanceSqr(p2);
                    if (d < minDist)
                    {
                        minDist = d;
                        nearestModulePt = p2;
                        nearestMultPt = p1;
                    }
                }
            }
            // Any finite distance beats double.MaxValue, so the points stay NaN only if one of the
            // point lists was empty.
            if (nearestModulePt.IsNaN() || nearestMultPt.IsNaN())
            {
                throw new InvalidOperationException("Glueing points not found.");
            }
        }

        /// <summary>
        /// Fills the region for a stripe module, which repeats along one direction: Vector1 if set,
        /// otherwise Vector2; with neither, nothing happens. Rows run along that direction and are
        /// stacked perpendicular to it. Stacking goes forward from the starting point, then
        /// backward from one row behind it, so the starting row is not laid twice.
        /// </summary>
        public static void TileRegionWithStripeModule(TileModule module, TiledRegion region, Area regionArea)
        {
            var v1 = module.Vector1;
            var v2 = module.Vector2;
            Vector2D mainVector;
            if (!v1.IsNaN())
            {
                mainVector = v1;
            }
            else if (!v2.IsNaN())
            {
                mainVector = v2;
            }
            else
            {
                return;
            }
            // Only the direction is kept here; the step inside a row comes from each element's
            // size in TileStripeRow.
            mainVector.Normalize();
            var moduleArea = module.GetShape();
            var moduleBounds = moduleArea.GetBounds();
            var tileBounds = regionArea.GetBounds().Clone();
            var tileOriginalBounds = tileBounds.Clone();
            // Stepping uses bounds stretched to include the origin, where tiling starts; the
            // unstretched copy decides which tiles are actually kept.
            FixTiledRegionBounds(tileBounds);
            var size = module.Elements[0].TransformedSize;
            // Puts the origin at the centre of the first element's transformed size, e.g. a 30×20
            // element starts at (-15, -10).
            var startingPoint = new Point2D(-size.Width / 2, -size.Height / 2);
            // The perpendicular step is along Y only when the stripe runs exactly along +X, and
            // along X otherwise. It is scaled by the module's height or width to match, so a 40×20
            // module running along +X steps by (0, 20).
            var shiftV2 = mainVector == Vector2D.OrtX ? Vector2D.OrtY : Vector2D.OrtX;
            double shiftLen = shiftV2 == Vector2D.OrtX ? moduleBounds.Width : moduleBounds.Height;
            shiftV2 *= shiftLen;
            TileStripeColumn(module, mainVector, moduleArea, moduleBounds, region, shiftV2, startingPoint, tileBounds, tileOriginalBounds);
            startingPoint -= shiftV2;
            TileStripeColumn(module, mainVector, moduleArea, moduleBounds, region, -shiftV2, startingPoint, tileBounds, tileOriginalBounds);
        }

        /// <summary>
        /// Lays one row at each starting point, then advances by shiftV2 until the module bounds
        /// placed at that point no longer meet the stretched tile bounds. The row at the first
        /// point outside is still attempted before the check ends the loop. TileStripeRow drops any
        /// tile that misses the check bounds.
        /// </summary>
        private static void TileStripeColumn(TileModule module, Vector2D mainVector, Area moduleArea, Rectangle2D moduleBounds, TiledRegion region, Vector2D shiftV2, Point2D startingPoint, Rectangle2D tileBounds, Rectangle2D tileOriginalBounds)
        {
            do
            {
                TileStripeRow(module, mainVector, moduleArea, region, startingPoint, tileBounds, tileOriginalBounds);
                var moduleCopy = moduleBounds.Clone();
                moduleCopy.Translate(startingPoint.X, startingPoint.Y);
                if (!moduleCopy.Intersects(tileBounds))
                {
                    break;
                }
                startingPoint += shiftV2;
            }
            while (true);
        }

        /// <summary>
        /// For each element, steps a copy of its rectangle along the main direction by its own
        /// width (along +X) or height (otherwise). It goes forward from the row start, then
        /// backward from one step before it, each time until the copy leaves tileBounds. Only
        /// copies that meet checkBounds become TileRegions. Their area is shrunk by half the joint
        /// so that neighbouring tiles leave a joint gap.
        /// </summary>
        private static void TileStripeRow(TileModule module, Vector2D mainVector, Area moduleArea, TiledRegion region, Point2D startingPoint, Rectangle2D tileBounds, Rectangle2D checkBounds)
        {
            foreach (ModuleElement element in module.Elements)
            {
                var shapeCopy = (Rectangle2D)element.GetShape().Copy();
                var box = moduleArea.GetBounds().Min;
                // This shift moves the module so its bounding-box minimum lands on the starting
                // point; every element copy in the row uses the same shift.
                var shift = startingPoint - box;
                var nextShift = mainVector;
                if (!nextShift.IsNaN())
                {
                    nextShift *= nextShift == Vector2D.OrtX ? shapeCopy.Width : shapeCopy.Height;
                }
                shapeCopy.Translate(shift);
                bool repeat;
                do
                {
                    if (shapeCopy.Intersects(checkBounds))
                    {
                        var center = shapeCopy.Center;
                        var region1 = new TileRegion(element.Tile, center);
                        // The position offset is the truncated product of sin(center.X) and
                        // center.Y, so it varies between tiles. A tile centred at (0, 50) gets 0,
                        // which gives a position of ((int)shift.X, (int)shift.Y).
                        var tilePosition = (int)(Math.Sin(center.X) * center.Y);

                        region1.SetTilePosition((int)(shift.X + tilePosition), (int)(shift.Y + tilePosition));
                        // The rectangle is shrunk only for the stored area and enlarged back right
                        // after, so the stepping keeps the full element size.
                        shapeCopy.Enlarge(-element.JointSize / 2.0);
                        region1.SetArea(new Area(shapeCopy));
                        region.TileRegions.Add(region1);
                        shapeCopy.Enlarge(element.JointSize / 2.0);
                    }
                    shapeCopy.Translate(nextShift);
                    // Because this is a do-while, the current copy is always tested once even when
                    // the row starts outside. Stepping stops at the first copy that lies outside
                    // tileBounds.
                    repeat = shapeCopy.Intersects(tileBounds);
                }
                while (repeat);

                shapeCopy = (Rectangle2D)element.GetShape().Copy();
                shapeCopy.Translate(shift);
                // The backward pass starts one step behind the row start so the starting copy is
                // not added twice.
                shapeCopy.Translate(-nextShift);
                do
                {
                    if (shapeCopy.Intersects(checkBounds))
                    {
                        var center = shapeCopy.Center;
                        var region2 = new TileRegion(element.Tile, shapeCopy.Center);
                        var tilePosition = (int)(Math.Sin(center.X) * center.Y);

                        region2.SetTilePosition((int)(shift.X + tilePosition), (int)(shift.Y + tilePosition));
                        shapeCopy.Enlarge(-element.JointSize / 2.0);
                        region2.SetArea(new Area(shapeCopy));
                        region.TileRegions.Add(region2);
                        shapeCopy.Enlarge(element.JointSize / 2.0);
                    }
                    shapeCopy.Translate(-nextShift);
                    repeat = shapeCopy.Intersects(tileBounds);
                }
                while (repeat);
            }
        }

        /// <summary>
        /// Stretches the rectangle in place so it contains the origin on both axes. For example, X
        /// = 5 with Width = 10 becomes X = 0 with Width = 15. X = -20 with Width = 10 (MaxX = -10)
        /// becomes Width = 20, so MaxX reaches 0. Bounds that already straddle the origin are
        /// unchanged.
        /// </summary>
        private static void FixTiledRegionBounds(Rectangle2D tileBounds)
        {
            if (tileBounds.MinX > 0)
            {
                tileBounds.Width += tileBounds.MinX;
                tileBounds.X -= tileBounds.MinX;
            }
            if (tileBounds.MinY > 0)
            {
                tileBounds.Height += tileBounds.MinY;
                tileBounds.Y -= tileBounds.MinY;
            }
            if (tileBounds.MaxX < 0)
            {
                tileBounds.Width -= tileBounds.MaxX;
            }
            if (tileBounds.MaxY < 0)
            {
                tileBounds.Height -= tileBounds.MaxY;
            }
        }

        /// <summary>
        /// Fills the region with copies of a two-vector module. Rows are stepped along Vector2,
        /// upward from the start and then downward from one row below it. Within each row
        /// TileDirection steps along Vector1 both ways. Each walk stops once it is farther from the
        /// start than the farthest edge crossing plus the module's diagonal, so copies that only
        /// partly reach the region are still tried.
        /// </summary>
        public static void TileRegionWithModule(TileModule module, TiledRegion region, Area regionArea, Surface surface)
        {
            if (module.Elements.Count == 0)
            {
                return;
            }
            module.InvalidateShape();
            module.InvalidateElements();
            module.Normalize(false);

            var moduleArea = module.GetShape();
            var moduleBounds = moduleArea.GetBounds();


            var regionBounds = regionArea.GetBounds();
            // A null surface counts as reversed. On a reversed surface the bounds are read from
            // Y-mirrored copies, and AddModuleRegions mirrors each tile the same way.
            var reversedSurface = surface == null || region.IsReversedSurface(surface);
            if (reversedSurface)
            {
                var scaleTransform = AffineTransform.GetScaleInstance(1, -1);
                moduleBounds = moduleArea.CreateTransformedArea(scaleTransform).GetBounds();
                regionBounds = regionArea.CreateTransformedArea(scaleTransform).GetBounds();
            }

            var size = module.Elements[0].GetShape().GetBounds();
            var sizeF = new SizeF((float)size.Width, (float)size.Height);

            // The start is offset by half the first element's bounding size from the module's
            // bounds minimum. An element of 30×20 with a module minimum of (0, 0) gives (-15,
            // -10).
            var tilingStartPoint = new Point2D(-sizeF.Width / 2 + moduleBounds.MinX, -sizeF.Height / 2 + moduleBounds.MinY);

            var mainVector = module.Vector1;
            var vector2 = module.Vector2;
            var startPoint = tilingStartPoint;
            if (mainVector.IsNaN() || vector2.IsNaN())
            {
                return;
            }

            var minSize = Math.Min(sizeF.Width, sizeF.Height);
            // The cast requires the region's TilingSchema to be a ModuleSchema.
            if (!((ModuleSchema)region.TilingSchema).IsManual)
            {
                // A vector shorter than the smaller element side by more than 0.5 stops tiling.
                // With a 20×30 element, length 19 stops it (19.5 < 20), while length 19.6 does
                // not.
                if (mainVector.Length() + 0.5 < minSize || vector2.Length() + 0.5 < minSize)
                {
                    return;
                }
            }

            // Vectors within 0.1 rad of parallel or opposite cannot span a plane, so nothing is
            // tiled.
            var angleBetweenV1AndV2 = Math.Abs(mainVector.GetAngle(vector2));
            var isStripe = angleBetweenV1AndV2 > Math.PI - 0.1 && angleBetweenV1AndV2 < Math.PI + 0.1;
            if (angleBetweenV1AndV2 > -0.1 && angleBetweenV1AndV2 < 0.1 || isStripe)
            {
                return;
            }

            var brokeRepeat = false;
            var startPointUp = startPoint;
            // The row limit is the distance along Vector2 to the farthest crossing with lines
            // through the region's corners, plus the module's diagonal.
            var edgePoint2Up = CalculateEdgePoint(regionBounds, vector2, mainVector, startPointUp);
            var vectorModuleD = Math.Sqrt(moduleBounds.Width * moduleBounds.Width + moduleBounds.Height * moduleBounds.Height);
            var maxDistanceToRepeatUp = startPointUp.Distance(edgePoint2Up) + vectorModuleD;
            while (!brokeRepeat)
            {
                // Tiles forward along Vector1 from the row start itself, then along -Vector1 with
                // tileFirst false. The backward walk's first placement is therefore one step away,
                // and the start is not placed twice.
                TileDirection(module, region, regionBounds, mainVector, vector2, startPoint, moduleBounds, true, reversedSurface);
                TileDirection(module, region, regionBounds, -mainVector, vector2, startPoint, moduleBounds, false, reversedSurface);

                startPoint = startPoint + vector2;
                // A zero Vector2 would never move the start, so only one row is laid.
                if (vector2.IsZero())
                {
                    break;
                }
                brokeRepeat = startPointUp.Distance(startPoint) > maxDistanceToRepeatUp;
            }

            brokeRepeat = false;
            // Downward rows begin one Vector2 below the start, since the upward loop already tiled
            // the start row; the distance limit is still measured from the original start.
            startPoint = tilingStartPoint - vector2;
            var edgePoint2Down = CalculateEdgePoint(regionBounds, -vector2, mainVector, startPointUp);
            var maxDistanceToRepeatDown = startPointUp.Distance(edgePoint2Down) + vectorModuleD;
            while (!brokeRepeat)
            {
                TileDirection(module, region, regionBounds, mainVector, vector2, startPoint, moduleBounds, true, reversedSurface);
                TileDirection(module, region, regionBounds, -mainVector, vector2, startPoint, moduleBounds, false, reversedSurface);

                startPoint = startPoint - vector2;
                if (vector2.IsZero())
                {
                    break;
                }
                brokeRepeat = startPointUp.Distance(startPoint) > maxDistanceToRepeatDown;
            }
        }

        /// <summary>
        /// Places module copies along one line. The first copy goes at startPoint when tileFirst is
        /// true, and further copies at each step of mainVector. The walk stops once the step point
        /// is farther from the original start than the farthest edge crossing plus the module
        /// diagonal. The point that first passes the limit is still placed, and AddModuleRegions
        /// skips copies that miss the bounds.
        /// </summary>
        private static void TileDirection(TileModule module, TiledRegion region, Rectangle2D tileBounds, Vector2D mainVector, Vector2D vector2, Point2D startPoint, Rectangle2D moduleSize, bool tileFirst, bool reversedSurface)
        {
            // A zero-length step would never pass the distance limit, so it is rejected up front.
            if (Math.Abs(mainVector.LengthSqr()) < 0.00001)
            {
                return;
            }

            var boundsMin = startPoint;
            var edgePoint1 = CalculateEdgePoint(tileBounds, mainVector, vector2, startPoint);

            var moduleD = Math.Sqrt(moduleSize.Width * moduleSize.Width + moduleSize.Height * moduleSize.Height);
            var maxDistanceToRepeat = startPoint.Distance(edgePoint1) + moduleD;

            bool broke;
            do
            {
                if (!tileFirst)
                {
                    startPoint = startPoint + mainVector;
                }
                tileFirst = false;
                AddModuleRegions(module, region, tileBounds, startPoint, reversedSurface);

                broke = boundsMin.Distance(startPoint) > maxDistanceToRepeat;
            }
            while (!broke);
        }

        /// <summary>
        /// Takes the line through startPoint along mainVector and crosses it with lines along
        /// vector2 through each bounding corner. It returns the crossing farthest from startPoint,
        /// which tells how far a walk along mainVector must go to pass every corner. If every
        /// crossing is NaN, NaN is returned.
        /// </summary>
        private static Point2D CalculateEdgePoint(Rectangle2D bounds, Vector2D mainVector, Vector2D vector2, Point2D startPoint)
        {
            var boundsPoints = new Point2DCollection();
            boundsPoints.Add(new Point2D(bounds.MinX, bounds.MinY));
            boundsPoints.Add(new Point2D(bounds.MinX, bounds.MaxY));
            boundsPoints.Add(new Point2D(bounds.MaxX, bounds.MinY));
            boundsPoints.Add(new Point2D(bounds.MaxX, bounds.MaxY));

            // Squared distances are never negative, so the first non-NaN crossing always replaces
            // this starting value.
            var maxDist = double.MinValue;

            var crossingLine = new Line2D(startPoint, startPoint + mainVector);
            Point2D maxCross = Point2D.NaN;
            foreach (var point in boundsPoints)
            {
                var crossCheckLine = new Line2D(point, point + vector2);
                var cross = crossingLine.CalculateCrossPoint(crossCheckLine);
                if (!cross.IsNaN())
                {
                    var crossDist = cross.DistanceSqr(startPoint);
                    if (crossDist > maxDist)
                    {
                        maxDist = crossDist;
                        maxCross = cross;
                    }
                }
            }

            return maxCross;
        }

        /// <summary>
        /// Places one module copy with its bounding-box minimum at boundsMin and adds a TileRegion
        /// for each element that has a tile. If the moved module shape misses tileBounds, nothing
        /// is added. Regions are gathered in a list and added to the container together at the end.
        /// </summary>
        private static void AddModuleRegions(TileModule module, TiledRegion container, Rectangle2D tileBounds, Point2D boundsMin, bool reversedSurface)
        {
            var moduleArea = module.GetShape().Clone();

            var moduleBounds = moduleArea.GetBounds().Min;
            var shift = boundsMin - moduleBounds;
            moduleArea.Transform(AffineTransform.GetTranslateInstance(shift));
            if (!moduleArea.Intersects(tileBounds))
            {
                return;
            }

            var regions = new List<TileRegion>();
            foreach (var element in module.Elements)
            {
                var tile = element.Tile;
                if (tile == null)
                {
                    continue;
                }

                Area elementArea = null;
                {
                    //RectangularElement
                    var rectangleElement = element as RectangularElement;
                    if (rectangleElement != null)
                    {
                        var rectangle = (Rectangle2D) element.GetShape().Copy();
                        // Rectangular elements are shrunk by half the joint before moving, leaving
                        // joint gaps between tiles; shaped elements are only moved.
                        rectangle.Enlarge(-element.JointSize / 2.0);
                        rectangle.Translate(shift);
                        elementArea = new Area(rectangle);
                    }
                }
                {
                    //Shaped element
                    var shapedElement = element as ShapedElement;
                    if (shapedElement != null)
                    {
                        elementArea = new Area(shapedElement.GetShape());
                        elementArea.Transform(AffineTransform.GetTranslateInstance(shift));
                    }
                }
                if (elementArea == null)
                {
                    elementArea = new Area(element.GetShape());
                }

                if (reversedSurface)
                {
                    // Mirroring Y matches the mirrored bounds chosen in TileRegionWithModule.
                    elementArea.Transform(AffineTransform.GetScaleInstance(1, -1));
                }

                var tileAngle = GetElementAngle(element);
                // On a normal surface the angle is reflected to π minus the angle, so an element
                // at π/6 gets 5π/6. On a reversed surface the angle is used unchanged.
                tileAngle = reversedSurface ? tileAngle : Math.PI - tileAngle;
                var pos = element.GetCenterPoint() + shift;
                if (reversedSurface)
                {
                    pos = new Point2D(pos.X, -pos.Y);
                }

                var region = new TileRegion(tile, pos, tileAngle);
                // Uses the same sine-based offset as TileStripeRow, taken here from the possibly
                // mirrored position.
                var tilePosition = (int) (Math.Sin(pos.X)*pos.Y);
                region.SetTilePosition((int) (shift.X + tilePosition), (int) (shift.Y + tilePosition));
                region.SetArea(elementArea);
                regions.Add(region);
            }
            container.TileRegions.AddRange(regions);
        }

        /// <summary>
        /// Converts the element's angle from degrees to radians and applies its orientation. Random
        /// orientation draws a value from 1 to 9, and 7 to 9 keep the angle. For square tiles
        /// (width equals height within 0.00001), 1–2 add 90°, 3–5 subtract 90° and 6 adds 180°.
        /// Non-square tiles rotate 180° on any value from 1 to 6. Any other orientation returns 0.
        /// </summary>
        private static double GetElementAngle(ModuleElement element)
        {
            var elementAngle = element.Angle*Math.PI/180.0;
            switch (element.Orientation)
            {
                case TilesOrientation.Default:
                {
                    return elementAngle;
                }
                case TilesOrientation.Random:
                {
                    var random = m_random.Next(1, 10);
                    var shouldRotate = random <= 6;
                    if (!shouldRotate)
                    {
                        return elementAngle;
                    }
                    var isSquare = Math.Abs(element.Tile.Width - element.Tile.Height) < 0.00001;
                    if (isSquare)
                    {
                        if (random < 3)
                        {
                            return elementAngle + Math.PI/2.0;
                        }
                        if (random < 6)
                        {
                            return elementAngle - Math.PI/2.0;
                        }
                        if (random < 9)
                        {
                            return elementAngle + Math.PI;
                        }
                        return elementAngle;
                    }
                    // Every path reaching this point has shouldRotate true, so non-square tiles
                    // always turn by π here.
                    if (shouldRotate)
                    {
                        return elementAngle + Math.PI;
                    }
                    return elementAngle;
                }
            }
            return 0;
        }

        /// <summary>
        /// Tries to treat the module as a stripe, where each element must repeat one element size
        /// along X, along Y, or both. If an element repeats along both axes, its vectors are
        /// returned at once as a full solution and the module is not flagged as a stripe. Otherwise
        /// every element's single direction, normalized, must be identical. The module is then
        /// flagged IsStripe, vector1 holds that unit direction and vector2 is NaN.
        /// </summary>
        public static bool SolveStripeModule(TileModule module, out Vector2D vector1, out Vector2D vector2)
        {
            var resultVector = Vector2D.NaN;
            foreach (var element in module.Elements)
            {
                if (!CanElementBeTiled(module, element, out vector1, out vector2))
                {
                    return false;
                }
                if (!vector1.IsNaN() && !vector2.IsNaN())
                {
                    return true;
                }
                var curVector = Vector2D.NaN;
                if (!vector1.IsNaN())
                {
                    curVector = vector1;
                }
                else if (!vector2.IsNaN())
                {
                    curVector = vector2;
                }
                if (curVector.IsNaN())
                {
                    return false;
                }
                // Normalizing lets elements of different sizes agree: a 30-wide element's (30, 0)
                // and a 20-wide element's (20, 0) both become (1, 0), and directions are then
                // compared exactly.
                curVector.Normalize();
                if (resultVector.IsNaN())
                {
                    resultVector = curVector;
                }
                else if (curVector != resultVector)
                {
                    return false;
                }
            }
            vector1 = resultVector;
            vector2 = Vector2D.NaN;
            // IsStripe is set even when no element was checked; the result is then false because
            // resultVector stays NaN.
            module.IsStripe = true;
            return !resultVector.IsNaN();
        }

        /// <summary>
        /// The element shape must be a Rectangle2D. An axis counts as repeatable only when the
        /// element-sized neighbours on both sides are free of the module shape. The returned vector
        /// is the element's width along X or height along Y, and NaN for an axis that fails.
        /// </summary>
        private static bool CanElementBeTiled(TileModule module, ModuleElement element, out Vector2D vector1, out Vector2D vector2)
        {
            var elementBounds = element.GetShape() as Rectangle2D;
            vector1 = Vector2D.NaN;
            vector2 = Vector2D.NaN;
            if (elementBounds == null)
            {
                return false;
            }

            var vec1File = CheckElementDirection(module, element, Vector2D.OrtX, elementBounds.Width);
            var vec1Back = CheckElementDirection(module, element, -Vector2D.OrtX, elementBounds.Width);
            var vec2Up = CheckElementDirection(module, element, Vector2D.OrtY, elementBounds.Height);
            var vec2Down = CheckElementDirection(module, element, -Vector2D.OrtY, elementBounds.Height);

            vector1 = vec1File && vec1Back ? Vector2D.OrtX * elementBounds.Width : Vector2D.NaN;
            vector2 = vec2Up && vec2Down ? Vector2D.OrtY * elementBounds.Height : Vector2D.NaN;

            return (vec1File && vec1Back) || (vec2Up && vec2Down);
        }

        /// <summary>
        /// Moves a copy of the element one size along direction and reports whether it stays clear
        /// of the module shape. Overlaps up to 1 square unit are tolerated, so shapes that merely
        /// touch count as clear. The body returns on overlap and otherwise leaves the loop, so only
        /// the first neighbouring position is tested.
        /// </summary>
        private static bool CheckElementDirection(TileModule module, ModuleElement element, Vector2D direction, double size)
        {
            var moduleArea = module.GetShape();
            var rectangle = (Rectangle2D) element.GetShape().Copy();
            bool intersects;
            do
            {
                rectangle.Translate(direction*size);
                var intersection = moduleArea.Clone();
                intersection.Intersect(new Area(rectangle));
                intersects = intersection.CalculateArea() > 1;
                if (intersects)
                {
                    return false;
                }
            }
            while (intersects);

            return true;
        }

        /// <summary>
        /// Searches for translation vectors that let the module tile the plane. Each candidate is
        /// the difference between a corner of the accumulated area and a corner of the module. A
        /// candidate is accepted when the shifted accumulated area does not overlap the unshifted
        /// one and the module plus that copy form one ring. Accepted copies are merged into the
        /// accumulated area, so later candidates must fit the growing patch. If CheckVectors
        /// rejects the result, the stripe solution is tried.
        /// </summary>
        public static bool SolveModule(TileModule module, out Vector2D vector1, out Vector2D vector2)
        {
            module.SetJoint(module.JointSize);
            module.IsStripe = false;

            var vectors = new Vector2DCollection();
            var moduleArea = module.GetShape();
            vector1 = Vector2D.NaN;
            vector2 = Vector2D.NaN;

            // A module whose shape splits into more than one piece cannot be solved.
            if (moduleArea.GetSplitCopy().Length > 1)
            {
                return false;
            }

            var moduleBounds = moduleArea.GetBounds();
            // Module corners are taken with relative orientation 1 and the accumulated area's
            // corners with -1, so each candidate vector moves one kind of corner onto the other.
            var moduleOrigin = GetCornerPoints(ShapeTools.CreateLinesFromShape(moduleArea, null, 1.0), 1);

            var translatedArea = moduleArea.Clone();
            var checkAreasPasses = -1;
            // checkAreasPasses takes the values 0 and then 1, so at most two passes run. The count
            // is checked only between passes, so one pass may collect more than two vectors;
            // CheckVectors then uses the first two.
            while (vectors.Count < 2 && (checkAreasPasses = checkAreasPasses + 1) < 2)
            {
                // The corner list is built once per pass, so corners of copies merged during a
                // pass are only considered in the next one.
                foreach (Point2D pt1 in GetCornerPoints(translatedArea, -1))
                {
                    foreach (Point2D pt2 in moduleOrigin)
                    {
                        // Equal points would give a zero vector.
                        if (pt1 == pt2)
                        {
                            continue;
                        }
                        var checkedVector = pt1 - pt2;
                        var checkedLine = translatedArea.CreateTransformedArea(AffineTransform.GetTranslateInstance(checkedVector));
                        var additionalArea = moduleArea.Clone();
                        additionalArea.Add(checkedLine);
                        var additionalRings = Area.GetRingsNumber(additionalArea);

                        var intersection = checkedLine.Clone();
                        intersection.Intersect(translatedArea);
                        if (intersection.CalculateArea() <= 0 && additionalRings==1)
                        {
                            // Directions already kept, within the 0.01 tolerance passed here, are
                            // skipped so the two vectors differ.
                            if (vectors.ContainsDirection(checkedVector.X, checkedVector.Y, 0.01))
                            {
                                continue;
                            }
                            if (vectors.AddUniqueDirection(checkedVector) != -1)
                            {
                                translatedArea.Add(moduleArea.CreateTransformedArea(AffineTransform.GetTranslateInstance(checkedVector)));
                                translatedArea = AreaTools.CleanShape(translatedArea);
                            }
                        }
                    }
                }
            }
            return CheckVectors(module, vectors, moduleBounds, moduleArea, out vector1, out vector2) || SolveStripeModule(module, out vector1, out vector2);
        }

        /// <summary>
        /// Completes and validates the candidate pair. With no vectors the module's bounding width
        /// and height are used, so a 60×30 module gets (60, 0) and (0, 30). A single vertical
        /// vector gets (width, 0) added and a single horizontal one gets (0, height); a single
        /// slanted vector stays alone and fails. A pair that fails CheckVectorsAreas is retried
        /// with the first element's transformed size in place of the module width, then in place of
        /// the module height. On failure both outputs are NaN.
        /// </summary>
        private static bool CheckVectors(TileModule module,
            IList<Vector2D> vectors, RectangularShape moduleBounds,
            Area moduleArea, out Vector2D vector1, out Vector2D vector2)
        {
            var vectorsOk = false;
            if (vectors.Count == 0)
            {
                vectors.Add(new Vector2D(moduleBounds.Width, 0.0));
                vectors.Add(new Vector2D(0.0, moduleBounds.Height));
            }
            else if (vectors.Count == 1)
            {
                var firstVector = vectors[0];
                if (Math.Abs(firstVector.X) < 0.00001)
                {
                    vectors.Add(new Vector2D(moduleBounds.Width, 0.0));
                }
                else if (Math.Abs(firstVector.Y) < 0.00001)
                {
                    vectors.Add(new Vector2D(0.0, moduleBounds.Height));
                }
            }
            var twoVectorsAvailable = vectors.Count >= 2;
            if (twoVectorsAvailable)
            {
                vectorsOk = CheckVectorsAreas(moduleArea, vectors[0], vectors[1]);
            }
            if (twoVectorsAvailable && !vectorsOk && module.Elements.Count > 0)
            {
                var elementSize = module.Elements[0].TransformedSize;
                vectors.Clear();
                vectors.Add(new Vector2D(elementSize.Width, 0.0));
                vectors.Add(new Vector2D(0.0, moduleBounds.Height));
                vectorsOk = CheckVectorsAreas(moduleArea, vectors[0], vectors[1]);
                if (!vectorsOk)
                {
                    vectors.Clear();
                    vectors.Add(new Vector2D(moduleBounds.Width, 0.0));
                    vectors.Add(new Vector2D(0.0, elementSize.Height));
                    vectorsOk = CheckVectorsAreas(moduleArea, vectors[0], vectors[1]);
                }
            }
            vector1 = vectorsOk ? vectors[0] : Vector2D.NaN;
            vector2 = vectorsOk ? vectors[1] : Vector2D.NaN;
            return vectorsOk;
        }

        /// <summary>
        /// Accepts the pair only if neither single shifted copy overlaps the module and the union
        /// of the nine copies at i·vector1 + j·vector2, for i and j from 0 to 2, has exactly one
        /// ring. A gap or hole between copies would add a ring and reject the pair.
        /// </summary>
        private static bool CheckVectorsAreas(Area moduleArea, Vector2D vector1, Vector2D vector2)
        {
            if (Vector2D.IsNaN(vector1) || Vector2D.IsNaN(vector2))
            {
                return false;
            }
            var area = moduleArea.Clone();
            var vector1Area = moduleArea.CreateTransformedArea(AffineTransform.GetTranslateInstance(vector1));
            var vector2Area = moduleArea.CreateTransformedArea(AffineTransform.GetTranslateInstance(vector2));
            var intersection = vector1Area.Clone();
            intersection.Intersect(moduleArea);
            if (intersection.CalculateArea() > 0)
            {//both v1 and v2 shouldn't intersect with module
                return false;
            }
            var intersection2 = vector2Area.Clone();
            intersection2.Intersect(moduleArea);
            if (intersection2.CalculateArea() > 0)
            {//both v1 and v2 shouldn't intersect with module
                return false;
            }

            // One area is walked through the remaining positions in turn: v1+v2, 2v1+v2, 2v1,
            // 2v1+2v2, v1+2v2 and 2v2, each added after its move.
            area.Add(vector1Area);
            area.Add(vector2Area);
            vector1Area.Transform(AffineTransform.GetTranslateInstance(vector2));
            area.Add(vector1Area);
            vector1Area.Transform(AffineTransform.GetTranslateInstance(vector1));
            area.Add(vector1Area);
            vector1Area.Transform(AffineTransform.GetTranslateInstance(-vector2));
            area.Add(vector1Area);
            vector1Area.Transform(AffineTransform.GetTranslateInstance(2 * vector2));
            area.Add(vector1Area);
            vector1Area.Transform(AffineTransform.GetTranslateInstance(-vector1));
            area.Add(vector1Area);
            vector1Area.Transform(AffineTransform.GetTranslateInstance(-vector1));
            area.Add(vector1Area);

            area = AreaTools.CleanShape(area);

            return Area.GetRingsNumber(area) == 1;
        }

        /// <summary>
        /// Turns the shape into its edge lines with ShapeTools.CreateLinesFromShape and filters
        /// those edges' start points.
        /// </summary>
        private static Point2DCollection GetCornerPoints(Shape shape, int relativeCCW, bool getAll = false)
        {
            return GetCornerPoints(ShapeTools.CreateLinesFromShape(shape, null, 1.0), relativeCCW, getAll);
        }

        /// <summary>
        /// For each edge, takes the previous edge's start (via GetPrev), this edge's start and its
        /// end. The start point is kept when Line2D.RelativeCCW of these three equals relativeCCW,
        /// so vertices are selected by the turn direction there. With getAll, every edge start is
        /// returned unfiltered.
        /// </summary>
        private static Point2DCollection GetCornerPoints(Line2DCollection lines, int relativeCCW, bool getAll = false)
        {
            var retVal = new Point2DCollection();
            for (var i = 0; i < lines.Count; i++)
            {
                var line1 = lines[i];
                var p1 =line1.GetP1();
                if (getAll)
                {
                    retVal.Add(p1);
                    continue;
                }
                var p2 = line1.GetP2();
                var p0 = lines.GetPrev(i).GetP1();
                if (Line2D.RelativeCCW(p0.X, p0.Y, p1.X, p1.Y, p2.X, p2.Y) == relativeCCW)
                {
                    retVal.Add(p1);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Intersects the line through startMinPoint along vector with each of the four rectangle
        /// edges and keeps the crossings that lie on an edge. With two or more, if startMinPoint is
        /// not on the segment between the first two, the nearer of those two is replaced by
        /// startMinPoint. Fewer than two crossings return null.
        /// </summary>
        public static Line2D DetermineCrossingLine(Rectangle2D cBounds, Point2D startMinPoint, Vector2D vector)
        {
            var leftLine = new Line2D(cBounds.X, cBounds.Y, cBounds.X, cBounds.Y + cBounds.Height);
            var rightLine = new Line2D(cBounds.X + cBounds.Width, cBounds.Y, cBounds.X + cBounds.Width, cBounds.Y + cBounds.Height);
            var upLine = new Line2D(cBounds.X, cBounds.Y, cBounds.X + cBounds.Width, cBounds.Y);
            var downLine = new Line2D(cBounds.X, cBounds.Y + cBounds.Height, cBounds.X + cBounds.Width, cBounds.Y + cBounds.Height);

            var crossingLine = new Line2D(startMinPoint, startMinPoint + vector);
            var leftP = RingTools.CalculateCrossPoint(leftLine, crossingLine);
            var rightP = RingTools.CalculateCrossPoint(rightLine, crossingLine);
            var upP = RingTools.CalculateCrossPoint(upLine, crossingLine);
            var downP = RingTools.CalculateCrossPoint(downLine, crossingLine);

            bool leftDef = leftLine.IsPointBelongToLine(leftP);
            bool rightDef = rightLine.IsPointBelongToLine(rightP);
            bool upDef = upLine.IsPointBelongToLine(upP);
            bool downDef = downLine.IsPointBelongToLine(downP);

            var defPoints = new Point2DCollection();
            if (leftDef)
            {
                defPoints.Add(leftP);
            }
            if (rightDef)
            {
                defPoints.Add(rightP);
            }
            if (upDef)
            {
                defPoints.Add(upP);
            }
            if (downDef)
            {
                defPoints.Add(downP);
            }

            if (defPoints.Count >= 2)
            {
                if (!new Line2D(defPoints[0], defPoints[1]).IsPointBelongToLine(startMinPoint))
                {
                    var d1 = defPoints[0].DistanceSqr(startMinPoint);
                    var d2 = defPoints[1].DistanceSqr(startMinPoint);
                    if (d1 < d2)
                    {
                        defPoints[0] = startMinPoint;
                    }
                    else
                    {
                        defPoints[1] = startMinPoint;
                    }
                }
            }
            if (defPoints.Count < 2)
            {
                return null;
            }

            return new Line2D(defPoints[0], defPoints[1]);
        }
	
        /// <summary>
        /// Adjusts the element's initial size against multiples of 10. If exactly one side is a
        /// multiple of 10, the size is returned unchanged; if both are, each side loses
        /// moduleJoint. Otherwise both sides get the same amount added, taken from the width's
        /// remainder r: 5 − r when r &lt; 5 and 10 − r otherwise; then moduleJoint is subtracted.
        /// With 302×197 and joint 2, r = 2, so 3 is added, giving 303×198.
        /// </summary>
        public static SizeF GetTileRectifiedSize(ModuleElement element, float moduleJoint)
        {
            var originalSize = new SizeF(element.InitDBSize.Width, element.InitDBSize.Height);
            var remainderWidth = originalSize.Width % 10f;
            var remainderHeight = originalSize.Height % 10f;
            // The width's remainder is used unless it is within 0.00001 of zero, in which case the
            // height's remainder is used.
            var remainder = Math.Abs(remainderWidth) > 0.00001 ? remainderWidth : remainderHeight;
            if (((remainderWidth == 0) && (remainderHeight != 0)) || ((remainderWidth != 0) && (remainderHeight == 0)))
            {
                return new SizeF(originalSize.Width, originalSize.Height);
            }
            //It will round to 10s
            float extraJointWidth;
            if (remainder == 0)
            {
                extraJointWidth = element.Tile.JointSize;
            }
            else if (remainder < 5f)
            {
                extraJointWidth = 5f - remainder;
            }
            else
            {
                extraJointWidth = 10f - remainder;
            }
            if (remainderWidth == 0 || remainderHeight == 0)
            {
                return new SizeF(originalSize.Width - moduleJoint, originalSize.Height - moduleJoint);
            }
            return new SizeF(originalSize.Width + extraJointWidth - moduleJoint, originalSize.Height + extraJointWidth - moduleJoint);
        }
    }
}
