/*
 * Works out how the worktop pieces of one region and its neighbouring regions fit on a tile slab,
 * and which leftover rectangles of each slab remain usable as offcuts. CalculatePossibleOffcuts
 * resolves the region's tile and finds the neighbours along the two grain lines. It checks which
 * neighbours fit on the same slab height and builds a calculation line spanning the worktop. It
 * then generates the pieces, places neighbours and side regions against them, and finally adds the
 * leftover strips. Neighbours that do not fit on the slab become separate horizontal entries
 * through CreateHorizontalOffcutData, queued per tile id in TileReuseDataToSort. State shared
 * across calls is held in the Tiles cache, DEFAULT_TILE_HEIGHT, TileReuseDataToSort and
 * KitchenRegions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Datamodel.Architect;
using Priteza.Framework.DB.Tile;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Get = Priteza.Framework.Get;
using BacksplashLayout;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
    public partial class WorktopTileCalculator
    {
        #region Methods

        /// <summary>
        /// Sorts the regions by the smallest squared distance from their bounding edge to p0, then
        /// reverses the list so it ends up farthest-first: a region whose edge is 300 from p0 comes
        /// before one at 50. The list is sorted in place and nothing is returned.
        /// </summary>
        private void GetWorktopRoomFaces(Point2D p0, List<(BacksplashRegion Region, Segment2D GrainLine)> withSidegrainDatas)
        {
            withSidegrainDatas.Sort((t1, t2) => (t1.Region.BoundingEdge.MinSquareDistance(p0, false)).CompareTo(t2.Region.BoundingEdge.MinSquareDistance(p0, false)));
            withSidegrainDatas.Reverse();
        }

        private void SortPoints(List<Point2D> points, Point2D start, Vector2D dir)
        {
            // Sorting by distance to a point placed far behind start (10000 steps of dir back)
            // orders the points by their position along dir, as long as they lie near the line
            // through start. With dir (1,0) and start (0,0), s2 is at x -10000, so points at x 5
            // and x -3 sort as -3, then 5.
            Point2D s2 = start - 10000d * dir;
            points.Sort((p1, p2) => p1.DistanceSqr(s2).CompareTo(p2.DistanceSqr(s2)));
        }
        /// <summary>
        /// Drives the whole calculation for one worktop region: resolve the tile, find both grain
        /// neighbours, decide which fit on the slab, lay out the pieces, attach neighbour and side
        /// regions, then add leftover strips as offcuts. It returns early with nothing recorded
        /// when no tile can be resolved.
        /// </summary>
        private void CalculatePossibleOffcuts(BacksplashRegion workTopCon)
        {
            // DEFAULT_TILE_HEIGHT is reset on every call so that a profile depth from a previous
            // region does not carry over. It is raised again below only when the region's
            // construction is an AdvancedCounterTopMural.
            DEFAULT_TILE_HEIGHT = DEFAULT_TILE_WIDTH;
            var gLines = workTopCon.AreaTypes;
            var lines3D = workTopCon.Lines3D;
            Tile mainTile = workTopCon.GetTile();
            AdvancedCounterTopMural counterTopMural = null;
            if (mainTile == null)
            {
                var tileID = workTopCon.TileId;
                counterTopMural = (workTopCon.Surface as Priteza.Datamodel.Architect.Surface)?.Construction as AdvancedCounterTopMural;
                // Tile id 0 means no tile is assigned. The mural's texture tile is used only when
                // the region has a textured region; otherwise there is nothing to calculate.
                if (tileID == 0)
                {
                    if (workTopCon.TexturedRegion != null && counterTopMural != null && counterTopMural.TextureTileID != null)
                    {
                        tileID = counterTopMural.TextureTileID.Value;
                    }
                    else
                    {
                        return;
                    }
                }
                if (counterTopMural != null)
                {
                    // if there is profile we must add 1mm for calculations
                    DEFAULT_TILE_HEIGHT = counterTopMural.BottomProfileDepth > 0 ? counterTopMural.BottomProfileDepth + 1 : DEFAULT_TILE_WIDTH;
                }
                // The local Tiles cache is consulted before the database, and a tile fetched from
                // the database is added to the cache just below.
                if (Tiles.ContainsKey(tileID))
                    mainTile = Tiles[tileID];
                else
                    mainTile = TileDBManager.Instance.GetTileByID(tileID);
            }
            if (mainTile != null && !Tiles.ContainsKey(mainTile.TileID))
            {
                Tiles.Add(mainTile.TileID, mainTile);
            }

            // The entry with stretch type _90 supplies line0Grain and the ZERO entry supplies
            // line90Grain. A missing entry gives index -1 and leaves that grain line null.
            var lineAtZero = IndexOfStretchType(gLines, TransformHelper.StretchType._90);
            var line90 = IndexOfStretchType(gLines, TransformHelper.StretchType.ZERO);
            Line2D goodSide = null;
            Line2D badSide = null;
            var line0Grain = lineAtZero >= 0 ? lines3D[lineAtZero] : null;
            var line90Grain = line90 >= 0 ? lines3D[line90] : null;
            // Without a tile yet, a thickness of 15 is assumed for finding neighbour regions. It
            // is replaced by the real thickness once a tile is found through a neighbour.
            double tileThickness = mainTile?.Thickness ?? 15;
            var workTopReg0 = line0Grain != null ? FindWorktopRegion(line0Grain, TransformHelper.StretchType.ZERO, tileThickness, out goodSide, Math.Min(200, (line0Grain.P1.Distance(line0Grain.P2)))) : null;
            var workTopReg90 = line90Grain != null ? FindWorktopRegion(line90Grain, TransformHelper.StretchType._90, tileThickness, out badSide, Math.Min(200, (line90Grain.P1.Distance(line90Grain.P2)))) : null;

            // When the worktop itself has no tile, the texture tile may still be found on a
            // neighbour's tiling schema. Grain 0 is tried before grain 90, and only a tile whose
            // id equals the mural's TextureTileID is taken.
            if (mainTile == null)
            {
                if (counterTopMural != null)
                {
                    if (workTopReg0 != null && workTopReg0.TiledRegion?.TilingSchema?.MainTile != null && workTopReg0.TiledRegion.TilingSchema.MainTile.TileID == counterTopMural.TextureTileID)
                    {
                        mainTile = workTopReg0.TiledRegion.TilingSchema.MainTile;
                    }
                    if (mainTile == null && workTopReg90 != null)
                    {
                        if (workTopReg90.TiledRegion?.TilingSchema?.MainTile != null && workTopReg90.TiledRegion.TilingSchema.MainTile.TileID == counterTopMural.TextureTileID)
                        {
                            mainTile = workTopReg90.TiledRegion.TilingSchema.MainTile;
                        }
                    }
                    if (mainTile == null)
                    {
                        return;
                    }
                    else
                    {
                        tileThickness = mainTile.Thickness;
                        if (!Tiles.ContainsKey(mainTile.TileID))
                        {
                            Tiles.Add(mainTile.TileID, mainTile);
                        }
                    }

                }
            }

            if (mainTile == null)
            {
                return;
            }
            // The slab is treated as lying landscape: tHeight is the shorter side and tWidth the
            // longer. A 1200 x 600 tile and a 600 x 1200 tile both give tHeight 600 and tWidth
            // 1200.
            double tHeight = Math.Min(mainTile.Height, mainTile.Width);
            double tWidth = Math.Max(mainTile.Height, mainTile.Width);

            var tileReg = new TileRegion(mainTile, new Priteza.Geom2D.Shapes.AffineTransform());

            var area = workTopCon.Shape;

            // check distance of regions
            double space90A = 0;
            bool space90 = false;
            if (workTopReg90 != null)
            {
                // A neighbour not thicker than the tile is dropped along with its side line, so it
                // takes no part in the layout. A thicker one is laid above the worktop only if
                // both heights plus MARGIN fit in tHeight. With tHeight 600, a 40 high neighbour
                // and a 500 deep worktop, it fits when MARGIN is at most 60, and space90A becomes
                // 40 + MARGIN.
                if (workTopReg90.Bounds.Height > mainTile.Thickness)
                {
                    if ((workTopReg90.Bounds.Height + MARGIN + workTopCon.Bounds.Height) <= tHeight)
                    {
                        space90A += workTopReg90.Bounds.Height + MARGIN;
                        space90 = true;
                    }
                }
                else
                {
                    workTopReg90 = null;
                    badSide = null;
                }
            }
            // check distance of regions
            double space0A = 0;
            bool spaceA = false;
            if (workTopReg0 != null)
            {
                if (workTopReg0.Bounds.Height > mainTile.Thickness)
                {
                    // The grain 0 neighbour goes below the worktop, so this check stacks the grain
                    // 90 strip already reserved in space90A, the worktop and this region against
                    // tHeight.
                    if ((space90A + workTopCon.Bounds.Height + MARGIN + workTopReg0.Bounds.Height) <= tHeight)
                    {
                        spaceA = true;
                    }
                }
                else
                {
                    workTopReg0 = null;
                    goodSide = null;
                }
            }

            // check if the orientation of direction does not match the orientation of the boundingEdge of the Region
            Point2DCollection allPoints = new Point2DCollection();
            var sortPoint = Point2D.NaN;
            // The calculation line starts from the grain 0 line and is stretched to span the
            // projections of every boundary line's endpoints, and of the grain 90 line. After
            // sorting along the line's direction, the first and last points are its ends.
            if (line0Grain != null)
            {
                Segment2D gLine = new Segment2D(line0Grain.P1.ToPointXY(), line0Grain.P2.ToPointXY());
                allPoints.Add(gLine.P1);
                allPoints.Add(gLine.P2);
                foreach (var l in lines3D)
                {
                    allPoints.Add(gLine.Project(l.P1.ToPointXY()));
                    allPoints.Add(gLine.Project(l.P2.ToPointXY()));
                }
                if (line90Grain != null)
                {
                    allPoints.Add(gLine.Project(line90Grain.P1.ToPointXY()));
                    allPoints.Add(gLine.Project(line90Grain.P2.ToPointXY()));
                }
                sortPoint = allPoints[0];
                SortPoints(allPoints, sortPoint, gLine.Vector);
            }
            else
            {
                // Without a grain 0 line, the grain 90 line is used the same way, with its P2 as
                // the sorting start.
                if (line90Grain != null)
                {
                    allPoints.Add(line90Grain.P2.ToPointXY());
                    allPoints.Add(line90Grain.P1.ToPointXY());
                    sortPoint = allPoints[0];
                    Segment2D gLine = new Segment2D(line90Grain.P1.ToPointXY(), line90Grain.P2.ToPointXY());
                    foreach (var l in lines3D)
                    {
                        allPoints.Add(gLine.Project(l.P1.ToPointXY()));
                        allPoints.Add(gLine.Project(l.P2.ToPointXY()));
                    }
                    SortPoints(allPoints, sortPoint, gLine.Vector);
                }
            }
            // calculationLine runs from the first to the last sorted point, so it covers the whole
            // extent of the worktop along the grain direction.
            Segment2D calculationLine = new Segment2D(allPoints[0], allPoints[allPoints.Count - 1]);

            // space0A is measured only when the grain 0 neighbour fits and there is no grain 90
            // neighbour. It is the gap by which the neighbour's side line starts before the
            // calculation line, counted only when both run the same way and the start points
            // differ by more than 5. A result under 5 becomes 0, while a side line starting 30
            // before calculationLine.P1 gives 30.
            if (spaceA && workTopReg0 != null && workTopReg90 == null)
            {
                var cLine = new Segment2D(goodSide.GetP1(), goodSide.GetP2());
                Point2D newP1 = calculationLine.Project(cLine.P1);
                Point2D newP2 = calculationLine.Project(cLine.P2);
                var vect2 = calculationLine.Vector;
                if (!newP1.Equals(calculationLine.P1, 5) && new Vector2D(newP1, newP2) * vect2 > 0 && new Vector2D(newP1, calculationLine.P1) * vect2 > 0)
                {
                    space0A = newP1.Distance(calculationLine.P1);
                    if (space0A < 5)
                    {
                        space0A = 0;
                    }
                }
            }

            // Line used to Calculate the Offcuts - always orientated that the 0-Grain used as baseline for the other possible regions (0 and/or 90)
            var tileReuseData = GenerateTileRegions(mainTile, calculationLine, workTopCon, calculationLine, space90A, space0A);
            // Every generated piece shares the worktop's textured region.
            if (workTopCon.TexturedRegion != null)
            {
               foreach (var tileData in tileReuseData)
               {
                    tileData.TexturedRegion = workTopCon.TexturedRegion;
               }             
            }
            // wtProjLine90 is the lower edge of the first piece on the slab. With no pieces, it
            // falls back to the reserved grain 90 strip plus the bottom of the worktop shape. The
            // grain 0 neighbour is placed MARGIN below it.
            var wtProjLine90 = (tileReuseData.Count > 0) ? tileReuseData[0].GetUnitBounds().MaxY : space90A + area.GetBounds().MaxY;

            // A fitting grain 90 neighbour is placed at offset 0, in the strip reserved above the
            // worktop. One that does not fit is queued under the tile id as a separate horizontal
            // entry with its offcuts cleared.
            if (space90 && workTopReg90 != null)
            {
                var cLine = new Segment2D(badSide.GetP1(), badSide.GetP2());
                GenerateMainVerticalArea(mainTile, 0, calculationLine, tileReuseData, workTopReg90, cLine);
            }
            else if (workTopReg90 != null)
            {
                var horizontalData = CreateHorizontalOffcutData(mainTile, workTopReg90, true);
                SetOffcutData(mainTile.TileID, horizontalData);
            }
            // Sidegrainregion 0
            if (spaceA)
            {
                var cLine = new Segment2D(goodSide.GetP1(), goodSide.GetP2());
                // The side line is shifted forward along the calculation line by space0A, so that
                // the neighbour lines up with where the worktop's pieces start.
                if (space0A > 0)
                {
                    Vector2D dir = calculationLine.GetNormalizedVector();
                    cLine.P1 = cLine.P1 + space0A * dir;
                    cLine.P2 = cLine.P2 + space0A * dir;
                }
                GenerateMainVerticalArea(mainTile, wtProjLine90 + MARGIN, calculationLine, tileReuseData, workTopReg0, cLine);
            }
            else
            {
                if (workTopReg0 != null)
                {
                    var horizontalData = CreateHorizontalOffcutData(mainTile, workTopReg0, true);
                    SetOffcutData(mainTile.TileID, horizontalData);
                }
            }
            // leftSide is true only when neither side region was set before this call. It is
            // computed once, so a LeftSide found in the XYZ branch does not block the RightSide
            // search in the YYY branch.
            var leftSide = workTopCon.LeftSide == null && workTopCon.RightSide == null;
            var switchedLineIndex = IndexOfStretchType(gLines, TransformHelper.StretchType.XYZ);
            if (switchedLineIndex >= 0)
            {
                var switchedLine = lines3D[switchedLineIndex];
                Line2D xyLine = null;
                // An existing side region supplies its connecting line. This is the first
                // horizontal line (ends within 0.1 in Z) whose height is within tile thickness +
                // 10 of the switched line, reversed if needed to run the same way as the switched
                // line.
                if (workTopCon.LeftSide != null)
                {
                    double z = switchedLine.P1.Z;
                    foreach (var l in workTopCon.LeftSide.Lines3D)
                    {
                        if (Math.Abs(l.P1.Z - l.P2.Z) > 0.1)
                            continue;
                        if (Math.Abs(l.P1.Z - z) <= mainTile.Thickness + 10)
                        {
                            var LP1 = l.P1.ToPointXY();
                            var LP2 = l.P2.ToPointXY();
                            var xylL = new Line2D(LP1, LP2);
                            var vect = xylL.GetVector(false);
                            if (vect * new Vector2D(switchedLine.P1.ToPointXY(), switchedLine.P2.ToPointXY()) < 0)
                            {
                                xylL = new Line2D(LP2, LP1);
                            }
                            xyLine = xylL;
                            break;
                        }
                    }
                }
                else if (leftSide)
                {
                    // Otherwise the side region is searched from the switched line with depth 0
                    // and stored on the worktop, so later calls see it as already set.
                    workTopCon.LeftSide = FindWorktopRegion(switchedLine, TransformHelper.StretchType.YYY, mainTile.Thickness, out xyLine, 0);
                }

                if (workTopCon.LeftSide != null)
                {
                    // The left side is positioned against the first piece, using the larger of the
                    // right edges of its unit bounds and its area bounds.
                    Rectangle2D firstBounds = tileReuseData[0].UnitBounds;
                    Rectangle2D boundsA = tileReuseData[0].TileRegion.Area.GetBounds();
                    var maxDist = Math.Max(boundsA.MaxX, firstBounds.MaxX);

                    double d1 = 0;
                    // d1 is the offset of the side line from the grain 90 line. The side line's
                    // ends are projected onto the switched line, and the nearer distance to the
                    // grain 90 segment is taken, with anything under 3 counted as 0. Distances 2
                    // and 45 give d1 0; distances 12 and 45 give 12.
                    if (line90Grain != null)
                    {
                        Segment2D zero = new Segment2D(switchedLine.P1.ToPointXY(), switchedLine.P2.ToPointXY());
                        var p1 = zero.Project(xyLine.GetP1());
                        var p2 = zero.Project(xyLine.GetP2());
                        Segment2D grain90 = new Segment2D(line90Grain.P1.ToPointXY(), line90Grain.P2.ToPointXY());
                        var dp1 = grain90.Distance(p1);
                        var dp2 = grain90.Distance(p2);
                        var d = dp1 < dp2 ? dp1 : dp2;
                        d1 = d < 3 ? 0 : d;
                    }
                    PositionRegion(workTopCon.LeftSide, tileReuseData[0], boundsA, maxDist, double.NaN, double.NaN, d1);
                }
            }
            // The YYY line mirrors the XYZ handling for the right side. Here the region search
            // uses the XYZ stretch type, and the result is positioned against the last piece
            // instead of the first.
            var lineStart = IndexOfStretchType(gLines, TransformHelper.StretchType.YYY);
            if (lineStart >= 0)
            {
                var switchedLine = lines3D[lineStart];
                Line2D yyyLine = null;
                if (workTopCon.RightSide != null)
                {
                    double z = switchedLine.P1.Z;
                    foreach (var l in workTopCon.RightSide.Lines3D)
                    {
                        if (Math.Abs(l.P1.Z - l.P2.Z) > 0.1)
                            continue;
                        if (Math.Abs(l.P1.Z - z) <= mainTile.Thickness + 10)
                        {
                            var LP1 = l.P1.ToPointXY();
                            var LP2 = l.P2.ToPointXY();
                            var xylL = new Line2D(LP1, LP2);
                            var vect = xylL.GetVector(false);
                            if (vect * new Vector2D(switchedLine.P1.ToPointXY(), switchedLine.P2.ToPointXY()) < 0)
                            {
                                xylL = new Line2D(LP2, LP1);
                            }
                            yyyLine = xylL;
                            break;
                        }
                    }
                }
                else if (leftSide)
                {
                    workTopCon.RightSide = FindWorktopRegion(switchedLine, TransformHelper.StretchType.XYZ, mainTile.Thickness, out yyyLine, 0);
                }
                if (workTopCon.RightSide != null)
                {
                    double d1 = 0;
                    if (line90Grain != null)
                    {
                        Segment2D zero = new Segment2D(switchedLine.P1.ToPointXY(), switchedLine.P2.ToPointXY());
                        var p1 = zero.Project(yyyLine.GetP1());
                        var p2 = zero.Project(yyyLine.GetP2());
                        Segment2D grain90 = new Segment2D(line90Grain.P1.ToPointXY(), line90Grain.P2.ToPointXY());
                        var dp1 = grain90.Distance(p1);
                        var dp2 = grain90.Distance(p2);
                        var d = dp1 < dp2 ? dp1 : dp2;
                        d1 = d < 3 ? 0 : d;
                    }
                    Rectangle2D lastBounds = tileReuseData[tileReuseData.Count - 1].TileRegion.Area.GetBounds();
                    ProcessTileRegionTransformation(workTopCon.RightSide, tileReuseData[tileReuseData.Count - 1], lastBounds, double.NaN, d1);
                }
            }
            foreach (var arr in tileReuseData)
            {
                Rectangle2D bounds = arr.GetUnitBounds();
                // Remaining strip below the pieces, across the slab's full width. It becomes an
                // offcut only if it is wider than densityQuotient.
                double spaceX0 = tHeight - bounds.MaxY - MARGIN;
                if (spaceX0 > densityQuotient)
                {
                    arr.PossibleOffcuts.Add(new RectangleTileOffcut(new Rectangle2D(0, bounds.MaxY + MARGIN, tWidth, spaceX0), TileOffcutLocationTypes.Bottom));
                }

                // The strip right of the pieces spans the slab's full height and is also tagged
                // Bottom. With tWidth 1200 and pieces ending at x 900, it is 300 - MARGIN wide,
                // and it is kept when that exceeds densityQuotient.
                double spaceY0 = tWidth - bounds.MaxX - MARGIN;
                if (spaceY0 > densityQuotient)
                {
                    arr.PossibleOffcuts.Add(new RectangleTileOffcut(new Rectangle2D(bounds.MaxX + MARGIN, 0, spaceY0, tHeight), TileOffcutLocationTypes.Bottom));
                }

            }


        }

        /// <summary>
        /// Queues a horizontal entry under its tile id in TileReuseDataToSort, creating the list
        /// for the first entry of that id. Later entries for the same id are appended in call
        /// order.
        /// </summary>
        private void SetOffcutData(uint id, TileReuseDataHorizontal tileReuseData)
        {
            if (TileReuseDataToSort.ContainsKey(id))
            {
                TileReuseDataToSort[id].Add(tileReuseData);
            }
            else
            {
                TileReuseDataToSort.Add(id, new List<TileReuseDataHorizontal>() { tileReuseData });
            }
        }

        /// <summary>
        /// Records a neighbour region in KitchenRegions under its tile id, keeping whatever offcuts
        /// the TileReuseDataHorizontal constructor produced.
        /// </summary>
        private void SetKitchenRegion(Tile tile, BaseWorktopRegion workTopReg)
        {
            uint tileID = tile.TileID;
            var horizontalData = CreateHorizontalOffcutData(tile, workTopReg, false);
            if (KitchenRegions.ContainsKey(tileID))
            {
                KitchenRegions[tileID].Add(horizontalData);
            }
            else
            {
                KitchenRegions.Add(tileID, new List<TileReuseDataHorizontal>() { horizontalData });
            }
        }

        /// <summary>
        /// Builds a reuse entry for a whole neighbour region. A fresh TileRegion with an identity
        /// transform receives the region's shape and tiled region, and the entry copies the
        /// region's transforms and uses its bounds as unit bounds. clearOffcut empties any offcuts
        /// the constructor added.
        /// </summary>
        private TileReuseDataHorizontal CreateHorizontalOffcutData(Tile tile, BaseWorktopRegion workTopReg, bool clearOffcut)
        {
            var tileReg = new TileRegion(tile, new Priteza.Geom2D.Shapes.AffineTransform());
            TileReuseDataHorizontal tileReuseData = new TileReuseDataHorizontal(tileReg, workTopReg.Bounds, true, true);
            if (clearOffcut)
            {
                tileReuseData.PossibleOffcuts.Clear();
            }
            tileReg.SetArea(workTopReg.Shape);
            tileReg.TiledRegion = workTopReg.TiledRegion;
            tileReuseData.Transform = workTopReg.Transform;
            tileReuseData.OriginTransform = workTopReg.OriginTransform;
            tileReuseData.UnitBounds = workTopReg.Bounds;
            return tileReuseData;
        }

        /// <summary>
        /// Gets all Faces that are worktop relevant
        /// </summary>
        private List<ConstructionFace> GetWorktopRoomFaces()
        {
            List<ConstructionFace> faces = new List<ConstructionFace>();
            foreach (var f in Get.CurRoom.WallFaces)
            {
                faces.Add(f);
            }
            foreach (var mural in Get.CurRoom.Murals)
            {
                // Only floor-standing tall murals count: those mounted above 10 or shorter than
                // 2000 are skipped. A 2100 high cabinet at height 0 is kept, while a wall unit
                // mounted at 1400 is not. Of the remaining murals, only StandardMural faces are
                // added.
                if (mural.GlobalMountingHeight > 10 || mural.Height < 2000)
                    continue;

                if (mural is StandardMural sm)
                {
                    foreach (ConstructionFace face in sm.Faces)
                    {
                        faces.Add(face);
                    }
                }
            }

            return faces;
        }

        #endregion
    }
}
