/*
 * Finds and rates starting points for laying tiles in a region. It first gathers candidate points.
 * For a corner mural cap, these are two points along its diagonal side. Otherwise they are the
 * area's centre with half-tile shifts, points half a tile in from its edges, and a point inside
 * each outline corner; points whose tile would not sit inside the area are dropped. Each remaining
 * point is scored by laying out a throwaway tiled region from it and counting full, little-cut and
 * half-cut tiles plus a cut penalty, and TileOptimizer.Instance then sorts and ranks the scores.
 * As a face filter, FilterFaces moves a room floor's starting point to the first rated point. A
 * separate unrated path aligns points on wall, board and door surfaces to the floor's or
 * neighbouring walls' tile joints, or to a corner mural's diagonal side.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Priteza;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Region = Priteza.Datamodel.Regions.Region;
using Priteza.Framework;

namespace ApertureCommands
{
    public partial class FloorOptimizationAlgorithm : IFaceFilter
    {
        /// <summary>
        /// Static, so one value is shared by every instance of the filter and by every caller.
        /// </summary>
        public static int ProcessingLimit { get => processingLimit; set => processingLimit = value; }

        private static int processingLimit = 10;

        /// <summary>
        /// Returns null for any input, so this filter offers no face selection of its own.
        /// </summary>
        public List<ConstructionFace> SelectFaces(Room room, List<ConstructionFace> faceSort)
        {
            return null;
        }

        /// <summary>
        /// Moves the starting point of the room's floor tiling to the best rated one, unless the
        /// floor tiling is among the regions left out or its board lays the tiles from the walls.
        /// </summary>
        public List<ConstructionFace> FilterFaces(Room room, List<ConstructionFace> faces, List<Region> regions = null)
        {
            // A null room, a room without a floor tiled region, or a tiled region listed in
            // regions all leave the room untouched.
            if (room == null)
            {
                return null;
            }
            TiledRegion tiledRegion = TiledRegionTools.FindRoomTiledRegion(room, false);
            if (tiledRegion == null || (regions != null && regions.Contains(tiledRegion)))
            {
                return null;
            }
            // Overlap is allowed here, so a candidate is not rejected when its starting tile is
            // cut; the list comes back sorted best first, so index 0 is the top-rated point.
            List<TilingStartPoint> ratings = GetTiledRegionRatings(tiledRegion, true);
            if (ratings.Count > 0)
            {
                tiledRegion.StartingPoint = ratings[0].StartingPoint;
                // The layout must be invalidated after moving the starting point, otherwise the
                // tiles already laid would stay at the old position.
                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(tiledRegion, Priteza.Framework.ModuleCommunications.ChangeAspect.TilesLayout);
            }
            // The return value is null whether or not the starting point was moved; the effect is
            // only on the tiled region.
            return null;
        }

        private bool isActive;

        public int Priority => 1;

        /// <summary>
        /// Reports true whatever Enabled is set to; Enabled only reads and writes isActive.
        /// </summary>
        public bool IsActive => true;

        public bool Enabled { get => isActive; set => isActive = value; }

        /// <summary>
        /// Reads and writes pass straight through to the current user's settings, so a change here
        /// persists with those settings and affects every caller.
        /// </summary>
        public static bool OptimizeFloorToShower { get => Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.OptimizeFloorToShower; set => Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.OptimizeFloorToShower = value; }

        public static TiledRegion.StartingPointPosition ShowerStartingPoint { get => Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowerStartingPointPosition; set => Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShowerStartingPointPosition = value; }

        public override string ToString()
        {
            return CommandsStrings.FLOOR_OPTIMIZATION_ALGORITHM;
        }

        /// <summary>
        /// Returns false only when the parent region is a floor tile board region whose board has a
        /// FloorTile section with one of the five wall-based board types. A board-less region, a
        /// region under any other parent, and sections of other types all allow optimization.
        /// </summary>
        private static bool CanOptimize(TiledRegion tiledRegion)
        {
            if (tiledRegion.ParentRegion is FloorTileBoardRegion)
            {
                FloorTileBoardRegion floorBoardRegion = (FloorTileBoardRegion)tiledRegion.ParentRegion;
                if (floorBoardRegion.FloorTileBoard != null)
                {
                    foreach (FloorTileBoardSection floorTileBoardSection in floorBoardRegion.FloorTileBoard.AllSections)
                    {
                        if (floorTileBoardSection.Type == FBSectionType.FloorTile)
                        {
                            FloorBoardTypes boardType = floorTileBoardSection.FloorBoardType;
                            if (boardType == FloorBoardTypes.SquareWalls
                                || boardType == FloorBoardTypes.StraightWall
                                || boardType == FloorBoardTypes.CornerWall
                                || boardType == FloorBoardTypes.LeftWall
                                || boardType == FloorBoardTypes.RightWall)
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Scores the layout already set up in tiledRegion from its StartingPoint. Returns false
        /// only when overlap is not allowed and a tile whose full area holds the starting point is
        /// half or little cut. In that case the counts hold whatever was tallied so far and must be
        /// ignored.
        /// </summary>
        private static bool CountTiles(TiledRegion tiledRegion, out int greenCount, out int redCount, out int yellowCount, out double cutCoeff, bool allowOverlap)
        {
            greenCount = 0;
            redCount = 0;
            yellowCount = 0;
            cutCoeff = 0;

            Point2D startingPoint = tiledRegion.StartingPoint;

            foreach (TileRegion tileRegion in tiledRegion.TileRegions)
            {
                // Every tile whose uncut outline holds the starting point is checked, not just the
                // first one, so a point on a joint between tiles tests all of them.
                if (tileRegion.GetFullArea().Contains(startingPoint))
                {
                    TileCutPart tileCutPart = tileRegion.GetCutPart();
                    if (allowOverlap == false)
                    {
                        if (tileCutPart == TileCutPart.HalfCut || tileCutPart == TileCutPart.LittleCut)
                        {
                            return false;
                        }

                    }
                }
                // Tiles cut away to nothing are not counted at all, so they neither add to a count
                // nor to the coefficient.
                if (tileRegion.Area.IsEmpty())
                {
                    continue;
                }
                // The ratio below compares the cut area with the nominal tile size, so joints are
                // not part of the full area.
                float fullArea = tileRegion.Tile.Width * tileRegion.Tile.Height;
                TileCutPart cutPart = tileRegion.GetCutPart();
                switch (cutPart)
                {
                    case TileCutPart.Full:
                        greenCount++;
                        break;
                    case TileCutPart.LittleCut:
                        redCount++;
                        // The penalty is the squared fraction cut away: a tile keeping a quarter
                        // of its area adds (1 - 0.25)² = 0.5625, while one keeping 90% adds only
                        // 0.01, so small slivers weigh far more.
                        double littleCoef = tileRegion.Area.CalculateArea() / fullArea;
                        cutCoeff += (1 - littleCoef) * (1 - littleCoef); 
                        break;
                    case TileCutPart.HalfCut:
                        yellowCount++;
                        double halfCoef = tileRegion.Area.CalculateArea() / fullArea;
                        cutCoeff += (1 - halfCoef) * (1 - halfCoef);
                        Rectangle2D bounds = tileRegion.Area.GetBounds();
                        // A half-cut tile narrower than 60 units in either direction of its bounds
                        // adds a further 1. For example, a piece keeping half its area adds 0.25 +
                        // 1 = 1.25 when it is 50 units wide.
                        if (bounds.Width < 60 || bounds.Height < 60)
                        {
                            cutCoeff += 1;
                        }
                        break;
                }
            }
            // Rounded to five decimals, so coefficients differing only beyond that compare as
            // equal.
            cutCoeff = Math.Round(cutCoeff, 5);
            return true;
        }

        public static TilingStartPoint RateStartingPointTuple(TiledRegion optimizedRegion, Area newArea, Tuple<Point2D, bool> oldStartingPoint, TilingSchema newTilingSchema, double gridAngle, JointSettings JointSettings, bool isImportant, bool allowOverlap)
        {
            // Only the point of the tuple is rated; its boolean plays no part.
            return RateStartingPointInArea(optimizedRegion, newArea, oldStartingPoint.Item1, newTilingSchema, gridAngle, JointSettings, isImportant, allowOverlap);
        }

        /// <summary>
        /// Returns a sentinel with a NaN point, counts of -1 and a NaN coefficient when the area is
        /// null, the point is outside it, or CountTiles rejects the layout. Callers detect failure
        /// by the NaN point.
        /// </summary>
        public static TilingStartPoint RateStartingPointInArea(TiledRegion optimizedRegion, Area newArea, Point2D oldStartingPoint, TilingSchema newTilingSchema, double gridAngle, JointSettings JointSettings, bool isImportant, bool allowOverlap)
        {
            if (!(newArea != null && newArea.Contains(oldStartingPoint)))
            {
                return new TilingStartPoint(null, Point2D.NaN, -1, -1, -1, double.NaN, false);
            }
            // The area is cloned for both FullArea and SetArea, so the throwaway layout cannot
            // alter newArea. Only optimizedRegion, not this temporary region, is stored in the
            // result.
            TiledRegion tiledRegion = new TiledRegion(newTilingSchema, JointSettings)
            {
                FullArea = newArea.Clone(),
                TileGridAngle = gridAngle,
            };
            tiledRegion.SetArea(newArea.Clone());
            tiledRegion.StartingPoint = oldStartingPoint;
            if (!CountTiles(tiledRegion, out int greenCount, out int redCount, out int yellowCount, out double cutCoeff, allowOverlap))
            {
                return new TilingStartPoint(null, Point2D.NaN, -1, -1, -1, double.NaN, false);
            }
            return new TilingStartPoint(optimizedRegion, oldStartingPoint, greenCount, redCount, yellowCount, cutCoeff, isImportant);
        }

        /// <summary>
        /// Re-rates stored points after the view is transformed. Each point is mapped back through
        /// the inverse transform into displayedArea's frame and rated there with overlap allowed.
        /// The new counts are written into the original entries right away.
        /// </summary>
        public static void UpdateRatings(AffineTransform affTransf, List<TilingStartPoint> oldStartingPointsFallBackUp, Area displayedArea, TilingSchema tilingSchema, double gridAngle, JointSettings jointSettings)
        {
            List<TilingStartPoint> transformdStartingPoints = new List<TilingStartPoint>();

            for (int i = oldStartingPointsFallBackUp.Count - 1; i >= 0; i--)
            {
                var t = oldStartingPointsFallBackUp[i];
                var transRes = RateStartingPointInArea(t.Region, displayedArea, affTransf.Inverse.Transform(t.StartingPoint), tilingSchema, gridAngle, jointSettings, t.IsImportantPoint, true);
                transformdStartingPoints.Add(transRes);

                // Note the argument order here: green, yellow, red, then the coefficient.
                t.SetCounts(transRes.GreenCount, transRes.YellowCount, transRes.RedCount, transRes.CutCoeff);
            }

            // Rates are assigned over the freshly rated copies. Failed ones with NaN points are
            // included, unlike in GetSurfaceRatings.
            transformdStartingPoints.Sort(TileOptimizer.Instance.Comparer);

            TileOptimizer.Instance.AssignRates(transformdStartingPoints);

            // Each original is matched to a rated copy by mapping the copy forward through the
            // transform and comparing it to the original point. A matched copy is removed, so two
            // equal originals take two different copies' rates, and an original with no match
            // keeps its old rate.
            foreach (var t in oldStartingPointsFallBackUp)
            {
                for (int i = 0; i < transformdStartingPoints.Count; i++)
                {
                    TilingStartPoint tProcessed = transformdStartingPoints[i];
                    if (affTransf.Transform(tProcessed.StartingPoint).Equals(t.StartingPoint))
                    {
                        t.Rate = tProcessed.Rate;
                        transformdStartingPoints.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Never returns null: a null room or a room without a floor tiled region gives an empty
        /// list; otherwise rates the floor with overlap allowed.
        /// </summary>
        public static List<TilingStartPoint> GetRoomStartingPointRatings(Room curRoom)
        {
            List<TilingStartPoint> newOptimizedPoints = new List<TilingStartPoint>();
            if (curRoom == null)
            {
                return newOptimizedPoints;
            }
            TiledRegion tiledRegion = TiledRegionTools.FindRoomTiledRegion(curRoom, false);

            if (tiledRegion == null)
            {
                return newOptimizedPoints;
            }
            else
            {
                return GetTiledRegionRatings(tiledRegion, true);
            }
        }

        public static List<TilingStartPoint> GetTiledRegionRatings(TiledRegion tiledRegion, bool allowOverlap)
        {
            // Each guard returns a new empty list, so callers can add to the result. CanOptimize
            // runs first and only looks at the parent board, so it does not need the schema or
            // joints.
            if (CanOptimize(tiledRegion) == false)
            {
                return new List<TilingStartPoint>();
            }
            Area areaToOptimize = tiledRegion.CalculateTilesArea();
            if (areaToOptimize == null)
            {
                return new List<TilingStartPoint>();
            }
            if (tiledRegion.JointSettings == null)
            {
                return new List<TilingStartPoint>();
            }
            if (tiledRegion.TilingSchema == null)
            {
                return new List<TilingStartPoint>();
            }

            return GetAreaRatings(tiledRegion, areaToOptimize, allowOverlap);
        }

        /// <summary>
        /// Rates a plain region using the given schema, joints and grid angle rather than its own.
        /// The results reference no tiled region, and overlap is allowed.
        /// </summary>
        public static List<TilingStartPoint> GetRegionRatings(Region region, TilingSchema tilingSchema, JointSettings jointS, double gridAngle)
        {
            if (region.Surface == null)
            {
                return new List<TilingStartPoint>();
            }
            if (jointS == null)
            {
                return new List<TilingStartPoint>();
            }
            if (tilingSchema == null)
            {
                return new List<TilingStartPoint>();
            }
            // The optimized area is the region's tileable area computed by the schema for this
            // surface and joints, not the raw region area.
            Area areaToOptimize = tilingSchema.CalculateRegionTilesArea(region.Surface, jointS, region.Area, true);
            if (areaToOptimize == null)
            {
                return new List<TilingStartPoint>();
            }

            return GetSurfaceRatings(region.Surface, null, tilingSchema, jointS, gridAngle, areaToOptimize, true);
        }

        /// <summary>
        /// Rates every candidate starting point of the area on the surface and returns them best
        /// first, with their rates assigned; points that cannot be rated are left out.
        /// </summary>
        private static List<TilingStartPoint> GetSurfaceRatings(Surface surface, TiledRegion tiledRegion, TilingSchema tilingSchema, JointSettings jointS, double gridAngle, Area area, bool allowOverlap)
        {
            List<TilingStartPoint> ratings = new List<TilingStartPoint>();
            JointSettings temporaryJointSettings = jointS.Clone();
            temporaryJointSettings.OutsideJointKoef = 0;
            temporaryJointSettings.OutsideExtraJoint = 0;
            SizeF tileSize = tilingSchema.TileSize(temporaryJointSettings);
            foreach (ImportantPoint candidate in GetCandidatePoints(surface, area, tilingSchema, gridAngle, tileSize, allowOverlap))
            {
                TilingStartPoint rated = RateStartingPointInArea(tiledRegion, area, candidate.Point, tilingSchema, gridAngle, jointS, candidate.IsImportant, allowOverlap);
                // Points rejected by RateStartingPointInArea carry a NaN point and are left out,
                // so the result may be empty even when candidates existed.
                if (!rated.StartingPoint.IsNaN())
                {
                    ratings.Add(rated);
                }
            }
            // Sorting must come before AssignRates, since rates are handed out over the sorted
            // order.
            ratings.Sort(TileOptimizer.Instance.Comparer);
            TileOptimizer.Instance.AssignRates(ratings);
            return ratings;
        }

        /// <summary>
        /// The rated starting points of a tiled region on the surface, best first.
        /// </summary>
        public static List<TilingStartPoint> GetStartingPointRatings(Surface surface, TiledRegion tiledRegion, TilingSchema tilingSchema, JointSettings jointS, double gridAngle, Area area, bool allowOverlap)
        {
            return GetSurfaceRatings(surface, tiledRegion, tilingSchema, jointS, gridAngle, area, allowOverlap);
        }

        /// <summary>
        /// Uses the tiled region's own surface, schema, joints and grid angle.
        /// </summary>
        private static List<TilingStartPoint> GetAreaRatings(TiledRegion tiledRegion, Area areaToOptimize, bool allowOverlap)
        {
            return GetSurfaceRatings(tiledRegion.Surface, tiledRegion, tiledRegion.TilingSchema, tiledRegion.JointSettings, tiledRegion.TileGridAngle, areaToOptimize, allowOverlap);
        }

        /// <summary>
        /// Lists only the important candidates, with zero counts and no rating. Candidates are
        /// built with overlap disallowed.
        /// </summary>
        public static List<TilingStartPoint> GetImportantRatings(Surface surface, Region region, TilingSchema tilingSchema, JointSettings jointS, double gridAngle, Area area)
        {
            List<TilingStartPoint> importantPoints = new List<TilingStartPoint>();
            JointSettings temporaryJointSettings = jointS.Clone();
            temporaryJointSettings.OutsideJointKoef = 0;
            temporaryJointSettings.OutsideExtraJoint = 0;
            SizeF tileSize = tilingSchema.TileSize(temporaryJointSettings);

            foreach (ImportantPoint candidate in GetCandidatePoints(surface, area, tilingSchema, gridAngle, tileSize, false))
            {
                if (candidate.IsImportant)
                {
                    importantPoints.Add(new TilingStartPoint(null, candidate.Point, 0, 0, 0, 0, true));
                }
            }

            // When the region is tiled and its current starting point lies in the area, a copy of
            // that point tied to the region is put first. This only happens if the list already
            // holds an entry equal to it. A current point that matches no candidate is not added.
            if (region is TiledRegion tiledRegion && area.Contains(tiledRegion.StartingPoint))
            {
                TilingStartPoint currentPoint = new TilingStartPoint(tiledRegion, tiledRegion.StartingPoint, 0, 0, 0, 0, true);
                if (importantPoints.Contains(currentPoint))
                {
                    importantPoints.Insert(0, currentPoint);
                }
            }
            return importantPoints;
        }

        /// <summary>
        /// Every candidate point of the area, important or not, with zero counts: the unrated
        /// points a snapper offers for large tiles.
        /// </summary>
        public static List<TilingStartPoint> GenerateArrayOfGridPointsForRegion(Surface surface, Region region, TilingSchema tilingSchema, JointSettings jointS, double gridAngle, Area area)
        {
            List<TilingStartPoint> points = new List<TilingStartPoint>();
            JointSettings temporaryJointSettings = jointS.Clone();
            temporaryJointSettings.OutsideJointKoef = 0;
            temporaryJointSettings.OutsideExtraJoint = 0;
            SizeF tileSize = tilingSchema.TileSize(temporaryJointSettings);
            foreach (ImportantPoint candidate in GetCandidatePoints(surface, area, tilingSchema, gridAngle, tileSize, false))
            {
                points.Add(new TilingStartPoint(null, candidate.Point, 0, 0, 0, 0, candidate.IsImportant));
            }
            return points;
        }

        /// <summary>
        /// Corner mural caps get points along their diagonal side; any other surface, including a
        /// null one, gets points from the area's geometry.
        /// </summary>
        public static List<ImportantPoint> GetCandidatePoints(Surface surface, Area area, TilingSchema tilingSchema, double gridAngle, SizeF tileSize, bool allowOverlap)
        {
            if (AutoEdgeCommand.IsCornerMuralCap(surface))
            {
                return GetCornerMuralPoints(surface, area, tilingSchema, gridAngle, tileSize);
            }
            return GetAreaCandidatePoints(area, tilingSchema, gridAngle, tileSize, allowOverlap, surface);
        }

        /// <summary>
        /// Gives two important points for a corner mural cap, or none when the surface is null or
        /// not built on a corner mural. The first point is the left side's start projected onto the
        /// diagonal line. It is pushed off that line along its normal by the area bounds' X plus
        /// half a tile height.
        /// </summary>
        private static List<ImportantPoint> GetCornerMuralPoints(Surface surface, Area area, TilingSchema tilingSchema, double gridAngle, SizeF tileSize)
        {
            List<ImportantPoint> points = new List<ImportantPoint>();
            if (surface == null)
            {
                return points;
            }
            CornerMural cm = surface.Construction as CornerMural;
            if (cm == null)
            {
                return points;
            }

            StreightLine2D diagonalLine = new Segment2D(cm.DiagonalSide.GlobalStartPoint, cm.DiagonalSide.GlobalEndPoint);
            Vector2D vector = diagonalLine.Vector;
            vector.Normalize();
            Vector2D normalVector = vector.Normal();
            double tileWidth = tilingSchema.MainTile.Width;
            double tileHeight = tilingSchema.MainTile.Height;
            Rectangle2D areaBounds = area.GetBounds();
            // This equals tileSize.Width, the tile width with joints: a 300-wide main tile with a
            // 303 jointed size gives 303.
            double tileWidthWithJoint = tileWidth + tileSize.Width - tilingSchema.MainTile.Width;

            Point2D projectPoint = diagonalLine.Project(cm.LeftSide.GlobalStartPoint);
            Point2D point = projectPoint + (areaBounds.X + tileHeight / 2) * normalVector;
            // The point is lifted to the mural's mounting height for its bottom face, or to the
            // mounting height plus the mural height otherwise, and then projected into the
            // surface's 2D frame.
            Point3D point3D = surface.Face == cm.BottomFace
                ? new Point3D(point, cm.GlobalMountingHeight)
                : new Point3D(point, cm.GlobalMountingHeight + cm.Height);
            point = surface.Project(point3D);
            points.Add(new ImportantPoint(point, true, ModeKind.Mural));

            // The second point is the first moved half a jointed tile width along the diagonal,
            // 151.5 for a 303 width. It is added without a mode.
            Vector3D shift = new Vector3D(vector, 0);
            point3D += shift * tileWidthWithJoint / 2;
            point = surface.Project(point3D);
            points.Add(new ImportantPoint(point, true));
            return points;
        }

        /// <summary>
        /// rotatedSize is the bounding size of the tile rotated by tile and grid angle, without
        /// joints; the jointed sizes add the schema's joint excess on top. For a 600×300 tile at
        /// zero angle with a 603×303 jointed size, the shifts are 301.5 and 151.5.
        /// </summary>
        private static List<ImportantPoint> GetAreaCandidatePoints(Area area, TilingSchema tilingSchema, double gridAngle, SizeF tileSize, bool allowOverlap, Surface surface = null)
        {
            SizeF rotatedSize = tilingSchema.GetSizeOfRotatedTileWithoutJoints(tilingSchema.TileAngle + gridAngle);
            double rotatedWidth = rotatedSize.Width;
            double rotatedHeight = rotatedSize.Height;
            double widthWithJoint = rotatedWidth + tileSize.Width - tilingSchema.MainTile.Width;
            double heightWithJoint = rotatedHeight + tileSize.Height - tilingSchema.MainTile.Height;
            Rectangle2D bounds = area.GetBounds();

            List<ImportantPoint> points = new List<ImportantPoint>();
            // The centre point is the only important one of the first four. The other three move
            // half a jointed tile right, up and diagonally, so either a tile centre or a joint
            // cross lands on the area's centre.
            points.Add(new ImportantPoint(bounds.Center, true, ModeKind.Center));
            points.Add(new ImportantPoint(new Point2D(bounds.Center.X + widthWithJoint / 2, bounds.Center.Y), false, ModeKind.Center));
            points.Add(new ImportantPoint(new Point2D(bounds.Center.X, bounds.Center.Y + heightWithJoint / 2), false, ModeKind.Center));
            points.Add(new ImportantPoint(new Point2D(bounds.Center.X + widthWithJoint / 2, bounds.Center.Y + heightWithJoint / 2), false, ModeKind.Center));

            // With the Center sorting criterion, only the four centre-based points are kept, after
            // the invalid ones are removed.
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.TileStartingPointsSortingCriteria == Priteza.Framework.Settings.TileStartingPointsSortingCriterion.Center)
            {
                RemoveInvalidPoints(points, area, tilingSchema, gridAngle);
                return points;
            }

            // Edge points sit half a rotated tile in from the bottom, top, left and right of the
            // bounds. Each comes both on the centre line and on a line shifted half a jointed
            // tile.
            points.Add(new ImportantPoint(new Point2D(bounds.Center.X, bounds.MinY + rotatedHeight / 2), false));
            points.Add(new ImportantPoint(new Point2D(bounds.Center.X + widthWithJoint / 2, bounds.MinY + rotatedHeight / 2), false));
            points.Add(new ImportantPoint(new Point2D(bounds.Center.X, bounds.MaxY - rotatedHeight / 2), false));
            points.Add(new ImportantPoint(new Point2D(bounds.Center.X + widthWithJoint / 2, bounds.MaxY - rotatedHeight / 2), false));
            points.Add(new ImportantPoint(new Point2D(bounds.MinX + rotatedWidth / 2, bounds.Center.Y), false));
            points.Add(new ImportantPoint(new Point2D(bounds.MinX + rotatedWidth / 2, bounds.Center.Y + heightWithJoint / 2), false));
            points.Add(new ImportantPoint(new Point2D(bounds.MaxX - rotatedWidth / 2, bounds.Center.Y), false));
            points.Add(new ImportantPoint(new Point2D(bounds.MaxX - rotatedWidth / 2, bounds.Center.Y + heightWithJoint / 2), false));

            // Each separate piece of the area gives its own outline, so corners of disjoint pieces
            // are all visited.
            Area[] splitAreas = area.GetSplitCopy();
            List<Line2DCollection> outlines = new List<Line2DCollection>();
            foreach (Area splitArea in splitAreas)
            {
                outlines.Add(ShapeTools.CreateLinesFromShape(splitArea, null, double.NaN));
            }
            foreach (Line2DCollection outline in outlines)
            {
                for (int i = 0; i < outline.Count; i++)
                {
                    Line2D line = outline[i];
                    // The last line pairs with the first, closing the outline so its starting
                    // corner is visited too.
                    Line2D nextLine = i < outline.Count - 1 ? outline[i + 1] : outline[0];
                    // Corner points are inserted at the front, so they lead the list, and corners
                    // visited later come earlier.
                    points.InsertRange(0, GetCornerPoints(line, nextLine, rotatedSize, tileSize, tilingSchema.TileAngle + gridAngle, allowOverlap));
                }
            }
            RemoveInvalidPoints(points, area, tilingSchema, gridAngle);
            return points;
        }

        /// <summary>
        /// Removes points outside the area, and points whose tile centred on them loses more than
        /// 15 area units when clipped to the area. Iterating backwards keeps indices valid across
        /// RemoveAt.
        /// </summary>
        private static void RemoveInvalidPoints(List<ImportantPoint> points, Area area, TilingSchema tilingSchema, double gridAngle)
        {
            // The test tile is the main tile without joints, centred on the origin and rotated by
            // tile plus grid angle, then translated onto each point.
            Rectangle2D tileRectangle = new Rectangle2D(-tilingSchema.MainTile.Width / 2f, -tilingSchema.MainTile.Height / 2f, tilingSchema.MainTile.Width, tilingSchema.MainTile.Height);
            AffineTransform rotation = new AffineTransform();
            rotation.Rotate(tilingSchema.TileAngle + gridAngle, 0, 0);
            Area tileArea = rotation.CreateTransformedArea(new Area(tileRectangle));

            for (int i = points.Count - 1; i >= 0; i--)
            {
                if (!area.Contains(points[i].Point))
                {
                    points.RemoveAt(i);
                    continue;
                }
                Point2D point = points[i].Point;
                Area placedTile = (Area)tileArea.Copy();
                placedTile.Translate(point.X, point.Y);
                Area fullTile = (Area)placedTile.Copy();
                placedTile.Intersect(area);
                if (Math.Abs(placedTile.CalculateArea() - fullTile.CalculateArea()) > 15)
                {
                    points.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Returns one important corner point inside the corner where line ends and nextLine
        /// begins. It is offset half a tile along each of the two edges. Callers pass the rotated
        /// size without joints as tileSize and the jointed unrotated size as tileSizeWithJoint.
        /// </summary>
        private static List<ImportantPoint> GetCornerPoints(Line2D line, Line2D nextLine, SizeF tileSize, SizeF tileSizeWithJoint, double angle, bool allowOverlap)
        {
            Point2D corner = line.GetP2();
            Vector2D alongLine = line.GetP1() - line.GetP2();
            Vector2D alongNextLine = nextLine.GetP2() - nextLine.GetP1();
            alongLine.Normalize();
            alongNextLine.Normalize();

            // An edge counts as horizontal when |sin| of its angle to the X axis is below 0.4,
            // roughly within 23.6 degrees.
            double lineAngle = Math.Abs(new Vector2D(1, 0).GetAngle(alongLine));
            bool isHorizontal = Math.Abs(Math.Sin(lineAngle)) < 0.4;
            // Modulo is taken before scaling, so the angle becomes degrees in the range of half a
            // turn.
            angle = angle % Math.PI * 180 / Math.PI;
            // Only for tiles more than 2 degrees off a multiple of 90: if the edge runs within 2
            // degrees of the tile's axis, the jointed unrotated size replaces the rotated bounding
            // size. For an axis-aligned tile, the rotated size already matches.
            if (Math.Abs(angle % 90) > 2)
            {
                lineAngle = lineAngle % Math.PI * 180 / Math.PI;
                if (isHorizontal)
                {
                    if (Math.Abs(angle - lineAngle) < 2)
                    {
                        tileSize = tileSizeWithJoint;
                    }
                }
                else if (Math.Abs(Math.Abs(90 - lineAngle) - angle) < 2)
                {
                    tileSize = tileSizeWithJoint;
                }
            }

            // Both directions are flipped unless RelativeCCW reports 1 for the next line's far
            // end. The offset side then follows the corner's turn, and a straight continuation (0)
            // is flipped too.
            if (Line2D.RelativeCCW(line.X1, line.Y1, line.X2, line.Y2, nextLine.X2, nextLine.Y2) != 1)
            {
                alongLine = -alongLine;
                alongNextLine = -alongNextLine;
            }

            Point2D point = corner;
            // A horizontal edge takes half the width along it and half the height along the next
            // edge; otherwise the two swap. For a 600×300 tile, that is 300 along a horizontal
            // edge and 150 along the next.
            double alongLineOffset = isHorizontal ? tileSize.Width / 2f : tileSize.Height / 2f;
            double alongNextLineOffset = isHorizontal ? tileSize.Height / 2f : tileSize.Width / 2f;
            point += alongLine * alongLineOffset;
            point += alongNextLine * alongNextLineOffset;
            return new List<ImportantPoint>() { new ImportantPoint(point, true, ModeKind.Corner) };
        }

        /// <summary>
        /// Wall, board and door surfaces take points aligned to the floor's tile joints. When there
        /// are none and extra points are requested, they fall back to points aligned to
        /// neighbouring walls' tiles. Corner mural caps get one aligned point; every other surface
        /// gives an empty list.
        /// </summary>
        public static List<TilingStartPoint> GetStartingPointRatings(Region region, TilingSchema tilingSchema, JointSettings jointS, double gridAngle, bool addExtraPointsForOutsideSurface = true)
        {
            List<TilingStartPoint> result = new List<TilingStartPoint>();
            if (region == null || region.Surface == null)
            {
                return result;
            }

            if (region.Surface.Type == SurfaceType.Wall || region.Surface.Type == SurfaceType.Board || region.Surface.Type == SurfaceType.Door)
            {
                var newOptimizedPointsB = GetFloorJointRatings(region, tilingSchema, jointS, gridAngle);
                if (addExtraPointsForOutsideSurface && newOptimizedPointsB.Count == 0)
                {
                    newOptimizedPointsB.AddRange(GetWallJointRatings(region, tilingSchema, jointS, gridAngle));
                }
                return newOptimizedPointsB;
            }
            if (AutoEdgeCommand.IsCornerMuralCap(region.Surface))
            {
                Area areaToOptimize = tilingSchema.CalculateRegionTilesArea(region.Surface, jointS, region.Area, true);
                return GetCornerMuralRatings(region.Surface, areaToOptimize, tilingSchema, jointS, gridAngle);
            }

            return result;
        }

        /// <summary>
        /// Works only when tile plus grid angle is within 0.001 degrees of a multiple of 90;
        /// otherwise returns an empty list.
        /// </summary>
        private static List<TilingStartPoint> GetWallJointRatings(Region region, TilingSchema tilingSchema, JointSettings jointS, double gridAngle)
        {
            List<TilingStartPoint> optimizedWallPoints = new List<TilingStartPoint>();
            double testF = Math.Abs((gridAngle + tilingSchema.TileAngle) * 180 / Math.PI % 90);
            if (testF > 0.001 && (90 - testF) > 0.001)
            {
                return optimizedWallPoints;
            }

            Wall wall = region.Surface.Construction as Wall;
            if (wall == null)
            {
                return new List<TilingStartPoint>();
            }

            WallFace wallFace = wall.BackFace;
            List<Wall> neighborWalls = new List<Wall>();

            // Neighbours are the current room's wall faces whose start equals this back face's
            // end, or whose end equals its start. The comparison is exact point equality.
            foreach (var face in Priteza.Framework.Get.CurRoom.WallFaces)
            {
                Wall neighborWall = face.Construction as Wall;
                if (face.GlobalStartPoint == wallFace.GlobalEndPoint || face.GlobalEndPoint == wallFace.GlobalStartPoint)
                {
                    neighborWalls.Add(neighborWall);
                }
            }

            foreach (Wall neighborWall in neighborWalls)
            {
                WallFace neighborFace = neighborWall.BackFace;
                List<Point2D> centersOfTiledRegion = new List<Point2D>();

                // Takes the starting point of each tiled region on the neighbour's back face that
                // has tiles and a schema with tiles. It goes through 3D, so it can be expressed in
                // this surface's 2D frame.
                foreach (Region currentRegion in neighborFace.Surface.MainRegion.RegionsInHiererhy)
                {
                    TiledRegion tieldRegion = currentRegion as TiledRegion;

                    if (tieldRegion != null && tieldRegion.Surface != null &&
                        tieldRegion.TileRegions.Count != 0 && tieldRegion.TilingSchema.Tiles.Count != 0)
                    {
                        Point2D Origo = tieldRegion.StartingPoint;
                        Point3D point3D = currentRegion.Surface.TransformTo3D(Origo);
                        Point2D point = region.Surface.Project(point3D);
                        centersOfTiledRegion.Add(point);
                    }
                }
                foreach (Point2D center in centersOfTiledRegion)
                {
                    double distanceBetweenWalls;
                    // The 1e-27 bound makes this true only for a grid angle that is an exact
                    // multiple of π. That case uses the tile width; any other angle uses the
                    // height.
                    if (Math.Abs(gridAngle % Math.PI) < 1e-27)
                    {
                        distanceBetweenWalls = tilingSchema.MainTile.Width;
                    }
                    else
                    {
                        distanceBetweenWalls = tilingSchema.MainTile.Height;
                    }
                    // Moves half that tile size plus half the wall joint along X; if that leaves
                    // the region's area, it moves the same amount the other way. For a 300 width
                    // and a 3 joint, that is 151.5.
                    Point2D doBodu = center + Vector2D.OrtX * (distanceBetweenWalls / 2 + jointS.ToWallJoint / 2);
                    if (!region.Area.Contains(doBodu))
                    {
                        doBodu = center - Vector2D.OrtX * (distanceBetweenWalls / 2 + jointS.ToWallJoint / 2);
                    }
                    // Marked important with a red count of 10000 and no rating of its own.
                    optimizedWallPoints.Add(new TilingStartPoint(null, doBodu, 0, 10000, 0, 0, true));
                }
            }
            return optimizedWallPoints;
        }

        /// <summary>
        /// Works only when tile plus grid angle is within 0.001 degrees of a multiple of 90. Every
        /// result is marked important with a red count of 10000 and no rating.
        /// </summary>
        private static List<TilingStartPoint> GetFloorJointRatings(Region region, TilingSchema tilingSchema, JointSettings jointS, double gridAngle)
        {
            List<TilingStartPoint> optimizedFloorPoints = new List<TilingStartPoint>();
            var angle = gridAngle + tilingSchema.TileAngle;
            double testF = Math.Abs((angle) * 180 / Math.PI % 90);
            if (testF > 0.001 && (90 - testF) > 0.001)
            {
                return optimizedFloorPoints;
            }

            RoomFloor floor = Priteza.Framework.Get.CurRoom.Floor;

            Line2D wallLine = new Line2D(region.Surface.Face.GlobalStartPoint, region.Surface.Face.GlobalEndPoint);
            // Without a main tile, the size is zero, so the offsets below come only from the
            // joints.
            SizeF mainTileSizef = tilingSchema.MainTile == null ? (SizeF)Size.Empty : new SizeF(tilingSchema.MainTile.Width, tilingSchema.MainTile.Height);
            Vector2D rotatedX = Vector2D.OrtX.Rotate(angle);

            double overlapDistance = tilingSchema.TileSize(jointS).Width - mainTileSizef.Width;

            // The offset added to each projected cross point. It is half the main tile along the
            // rotated X, minus half its height along the rotated normal, plus the floor joint
            // along the wall's Y, plus half the joint overlap along X.
            Vector2D moveValue = mainTileSizef.Width / 2 * rotatedX - mainTileSizef.Height / 2 * rotatedX.Normal()
                + Vector2D.OrtY * jointS.ToFloorJoint + Vector2D.OrtX * overlapDistance / 2;

            foreach (Region currentRegion in floor.Surface.MainRegion.RegionsInHiererhy)
            {
                if (currentRegion is TiledRegion currentTiledRegion)
                {
                    var currentTiledRegionAngle = currentTiledRegion.TileGridAngle + currentTiledRegion.TilingSchema.TileAngle;
                    var rotatedTiledRegionX = Vector2D.OrtX.Rotate(currentTiledRegionAngle);
                    double tm = rotatedTiledRegionX.GetAngle(region.Surface.Face.GlobalDirection) * 180 / Math.PI;
                    tm = Math.Abs(tm % 90);
                    // Floor tiled regions whose tile axes are neither parallel nor square to the
                    // wall, beyond 0.001 degrees, are skipped.
                    if (tm > 0.001 && (90 - tm) > 0.001)
                    {
                        continue;
                    }
                    SizeF currentTileSize = currentTiledRegion.TileSize;
                    var currentTiledRegionY = rotatedTiledRegionX.Normal();

                    // When the floor tiles' Y axis is not parallel to the wall, a line is drawn
                    // along that axis. It goes through the point half a tile width from the floor
                    // region's starting point and is crossed with the wall's base line.
                    if (Math.Abs(Math.Abs(currentTiledRegionY * wallLine.GetVector(true)) - 1) > 0.00001)
                    {
                        var crossX = new Line2D(currentTiledRegion.StartingPoint + currentTileSize.Width / 2f * rotatedTiledRegionX, currentTiledRegionY)
                            .CalculateCrossPoint(wallLine);

                        if (!crossX.IsNaN())
                        {
                            var pom = new Point3D(crossX, 0);
                            // The cross point is taken at height 0 and projected into the wall
                            // surface's frame before the offset is added. A point that lands
                            // outside the region is normalized by a throwaway tiled region.
                            crossX = region.Surface.Project(pom) + moveValue;
                            if (!(region.Area.Contains(crossX)))
                            {
                                crossX = NormalizePoint(crossX, region, tilingSchema, jointS, gridAngle);
                            }

                            optimizedFloorPoints.Add(new TilingStartPoint(null, crossX, 0, 10000, 0, 0, true));
                        }
                    }
                    // The same is done along the floor tiles' X axis, through the point half a
                    // tile height along Y, when that axis is not parallel to the wall.
                    if (Math.Abs(Math.Abs(rotatedTiledRegionX * wallLine.GetVector(true)) - 1) > 0.00001)
                    {
                        var crossY = new Line2D(currentTiledRegion.StartingPoint + currentTileSize.Height / 2f * currentTiledRegionY, rotatedTiledRegionX)
                            .CalculateCrossPoint(wallLine);

                        if (!crossY.IsNaN())
                        {
                            var pom = new Point3D(crossY, 0);
                            crossY = region.Surface.Project(pom) + moveValue;
                            if (!(region.Area.Contains(crossY)))
                            {
                                crossY = NormalizePoint(crossY, region, tilingSchema, jointS, gridAngle);
                            }
                            optimizedFloorPoints.Add(new TilingStartPoint(null, crossY, 0, 10000, 0, 0, true));
                        }
                    }
                }
            }

            return optimizedFloorPoints;
        }

        /// <summary>
        /// Gives one important, unrated point for a corner mural cap, aligned with the largest
        /// tiled region on the mural's diagonal side. It returns an empty list if that region is
        /// missing or not axis-aligned within 0.001 degrees.
        /// </summary>
        private static List<TilingStartPoint> GetCornerMuralRatings(Surface currentSurface, Area areaToOptimize, TilingSchema tilingSchema, JointSettings jointS, double gridAngle)
        {
            CornerMural cm = currentSurface.Construction as CornerMural;
            if (cm == null)
            {
                return new List<TilingStartPoint>();
            }
            TiledRegion diagonalRegion = LargestTiledRegion(cm.DiagonalSide.Surface);
            if (diagonalRegion == null)
            {
                return new List<TilingStartPoint>();
            }

            double testF = (diagonalRegion.TileGridAngle + diagonalRegion.TilingSchema.TileAngle) * 180 / Math.PI;
            testF = Math.Abs(testF % 90);
            if (testF > 0.001 && (90 - testF) > 0.001)
            {
                return new List<TilingStartPoint>();
            }

            Segment2D diagonalLine = new Segment2D(cm.DiagonalSide.GlobalStartPoint, cm.DiagonalSide.GlobalEndPoint);
            Vector2D vector = diagonalLine.Vector;
            vector.Normalize();
            Vector2D normalVector = vector.Normal();
            double tileSizeHeight = tilingSchema.MainTile.Height;
            var areaBounds = areaToOptimize.GetBounds();

            // The diagonal region's starting point is taken to plan coordinates by dropping the
            // height of its 3D position.
            var point333 = diagonalRegion.Surface.TransformTo3D(diagonalRegion.StartingPoint);
            var diagonalRegionStartingpoint = point333.ToPointXY();

            Point2D point3 = diagonalRegionStartingpoint + (areaBounds.X + tileSizeHeight / 2) * normalVector;

            double height = currentSurface.Face == ((CornerMural)cm).BottomFace ?
                ((CornerMural)cm).GlobalMountingHeight : ((CornerMural)cm).GlobalMountingHeight + ((CornerMural)cm).Height;
            double tileSizeWidth = tilingSchema.TileSize(jointS).Width;
            var projectPoint = diagonalLine.Project(cm.LeftSide.GlobalStartPoint);

            // Measures how far the left side's projection onto the diagonal is from the diagonal
            // region's starting point, in jointed tile widths. For 1000 and 303, that is three
            // widths (909) with 91 left over.
            double distance = projectPoint.Distance(diagonalRegionStartingpoint);
            int iFloor = (int)(distance / tileSizeWidth);
            double kFloor = distance - iFloor * tileSizeWidth;
            Vector2D vectorFloor = Vector2D.Zero;
            // The sign tells whether the diagonal's start and the region's starting point lie on
            // the same side of the projection. The shift then moves the projection by at most half
            // a width, so it sits a whole number of widths from that starting point: 91 < 151.5,
            // so it moves 91 closer, ending 909 away.
            if ((new Vector2D(projectPoint, diagonalLine.P1) * new Vector2D(projectPoint, diagonalRegionStartingpoint)) > 0)
            {
                vectorFloor = (kFloor < tileSizeWidth / 2 ? -kFloor : tileSizeWidth - kFloor) * vector;
            }
            else
            {
                vectorFloor = (kFloor < tileSizeWidth / 2 ? kFloor : -tileSizeWidth + kFloor) * vector;
            }
            // The aligned point is pushed off the diagonal along its normal by the area bounds' X
            // plus half a tile height. It is then lifted to the bottom or top height and projected
            // into the cap surface.
            point3 = projectPoint + vectorFloor + (areaBounds.X + tileSizeHeight / 2) * normalVector;
            var p3d = new Point3D(point3, height);
            point3 = currentSurface.Project(p3d);

            return new List<TilingStartPoint>() { new TilingStartPoint(null, point3, 0, 10000, 0, 0, true) };
        }

        /// <summary>
        /// Returns the tiled region with the largest area on the surface, or null for a null
        /// surface or one with no tiled region. With &gt;=, a later region wins a tie, and a lone
        /// zero-area region is still returned.
        /// </summary>
        private static TiledRegion LargestTiledRegion(Surface currentSurface)
        {
            if (currentSurface == null)
            {
                return null;
            }

            double area = 0;
            TiledRegion resultTileRegion = null;
            foreach (var mural in currentSurface.MainRegion.RegionsInHiererhy)
            {
                if (mural is TiledRegion tiledRegion && tiledRegion.Area != null)
                {
                    var regionArea = tiledRegion.Area.CalculateArea();
                    if (regionArea >= area)
                    {
                        area = regionArea;
                        resultTileRegion = tiledRegion;
                    }
                }
            }
            return resultTileRegion;
        }

        /// <summary>
        /// Builds a throwaway tiled region over the region's tileable area, with the outside joint
        /// values zeroed, and places the point there. It returns whatever starting point
        /// NormalizeStartingPoint leaves; the given region is not changed.
        /// </summary>
        private static Point2D NormalizePoint(Point2D currentPoint, Region currentRegion, TilingSchema tilingSchemaCopy, JointSettings jointSCopy, double gridAngle)
        {
            Area areaToOptimize = tilingSchemaCopy.CalculateRegionTilesArea(currentRegion.Surface, jointSCopy, currentRegion.Area, true);

            JointSettings temporaryJointSettings = jointSCopy.Clone();
            temporaryJointSettings.OutsideJointKoef = 0;
            temporaryJointSettings.OutsideExtraJoint = 0;

            TiledRegion newTiledRegion = new TiledRegion(tilingSchemaCopy, temporaryJointSettings)
            {
                FullArea = areaToOptimize.Clone(),
                TileGridAngle = gridAngle
            };
            newTiledRegion.SetArea(areaToOptimize.Clone());
            newTiledRegion.StartingPoint = currentPoint;

            newTiledRegion.NormalizeStartingPoint();
            return newTiledRegion.StartingPoint;
        }

        /// <summary>
        /// Does nothing; Enabled and the user settings keep their values.
        /// </summary>
        public void Reset()
        {
        }
    }

}
