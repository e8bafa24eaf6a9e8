/*
 * Lays out worktop and backsplash tile regions and records the leftover rectangles of each tile as
 * offcuts that can be reused. RegisterSurfaceWorktops turns each region of a master surface into a
 * BacksplashRegion aligned to one chosen side, attaches the backsplashes and side neighbours found
 * for it, and files it into BacksplashData or Worktops. LayOutBacksplashTiles takes one worktop
 * region with its attached regions, moves those that do not fit into the tile's short side into
 * Worktops, stacks the rest above it in tile reuse data and adds the unused strips as possible
 * offcuts. PooledOffcut places one reuse data's shape and offcuts inside a rectangle of another
 * tile. The shared field DEFAULT_TILE_HEIGHT is overwritten for every region and every attached
 * line, so it holds the value set for the last one handled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using GalmeRel;
using GalmeRel;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using BacksplashLayout;



namespace Priteza.Framework.WorktopTileReuseCalculator
{
    public partial class WorktopTileCalculator
    {
        /// <summary>
        /// Places ciReuseData's tile shape, and each offcut already on it, into rect's position on
        /// wrk's tile, and adds them all to wrk.Offcuts. One transform, at, is built and applied to
        /// the shape, to every offcut and to each of their Transform objects, so they keep their
        /// positions relative to each other. Each placed piece gets wrk's tile shape and its area
        /// as the acceptor. ciReuseData.PossibleOffcuts is cleared first.
        /// </summary>
        private void PooledOffcut(TileReuseDataHorizontal wrk, RectangleTileOffcut rect, TileReuseDataHorizontal ciReuseData,
            bool toConstructFaceSpace = false)
        {
            ciReuseData.PossibleOffcuts.Clear();
            TileRegion ciTileRegion = ciReuseData.TileRegion;
            AffineTransform rot = null;
            if (toConstructFaceSpace)
            {
                // Rotating by -90 degrees maps (x, y) to (y, -x), and the translation by the shape
                // width then gives (y, Width - x), so the rotated shape stays at non-negative y.
                // For example, with Width 300 the corner (300, 0) goes to (0, 0) and (0, 0) goes
                // to (0, 300).
                rot = AffineTransform.GetRotateInstance(-System.Math.PI / 2.0);
                rot.PreConcatenate(AffineTransform.GetTranslateInstance(0, ciReuseData.ShapeBounds.Width));
            }
            AffineTransform at = AffineTransform.GetTranslateInstance(rect.Bounds.X, rect.Bounds.Y);
            if (rot != null)
            {
                // Preconcatenating applies at after the rotation and lift, so the shape is first
                // turned into face space and only then moved to the rectangle's origin.
                rot.PreConcatenate(at);
                at = rot;
            }
            Area ciTextureArea = new Area(at.CreateTransformedShape(ciReuseData.TileShape));
            ciTileRegion.SetArea(ciTextureArea);
            FreeTileOffcut ciFTOTileImage = new FreeTileOffcut(ciTextureArea, ciReuseData.IsMainItem)
            {
                Transform = ciReuseData.Transform,
                OriginTransform = ciReuseData.OriginTransform,
                TexturedRegion = ciReuseData.TexturedRegion
            };
            ciFTOTileImage.Transform.PreConcatenate(at);
            ciFTOTileImage.SetAcceptorRegion(ciTileRegion, ciTextureArea, wrk.TileShape,
                new Area(wrk.TileShape).CalculateArea());

            if (toConstructFaceSpace)
            {
                // In face space the shape has already been turned by the transform, so the offcut
                // carries no further tile angle.
                ciFTOTileImage.TileAngle = 0;
            }

            wrk.Offcuts.Add(ciFTOTileImage);
            // Each existing offcut goes through the same transform and gets its own acceptor
            // region reset to the moved area, so earlier placements follow the shape into wrk's
            // tile.
            foreach (FreeTileOffcut ciFTO in ciReuseData.Offcuts)
            {
                TileRegion sibling = ciFTO.AcceptorRegion;
                Area envelopeArea = new Area(at.CreateTransformedShape(ciFTO.Shape));
                sibling.SetArea(envelopeArea);
                FreeTileOffcut envelop = new FreeTileOffcut(envelopeArea, ciFTO.IsMain)
                {
                    Transform = ciFTO.Transform,
                    OriginTransform = ciFTO.OriginTransform
                };
                envelop.Transform.PreConcatenate(at);
                envelop.SetAcceptorRegion(sibling, envelopeArea, wrk.TileShape,
                    new Area(wrk.TileShape).CalculateArea());
                wrk.Offcuts.Add(envelop);
            }
        }

        /// <summary>
        /// Returns the first possible offcut, in list order, that is at least MARGIN wide and high
        /// and starts within 0.1 of the tile origin in both X and Y. Returns null when no entry
        /// meets all four conditions.
        /// </summary>
        private RectangleTileOffcut FindOffcutAtTileOrigin(TileReuseDataHorizontal wrk)
        {
            foreach (RectangleTileOffcut ro in wrk.PossibleOffcuts)
            {
                if (ro.Bounds.Width >= MARGIN && ro.Bounds.Height >= MARGIN && ro.Bounds.X < 0.1 &&
                    ro.Bounds.Y < 0.1)
                {
                    return ro;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs SortByWidth once for each tile image group.
        /// </summary>
        private void SortTileImageGroupsByWidth()
        {
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp in TileReuseDataTileImage)
            {
                SortByWidth(kvp.Value);
            }
        }

        /// <summary>
        /// Builds one BacksplashRegion per usable region of a master surface. Each region is
        /// aligned to the longest side carrying a backsplash, or to the longest side of all when
        /// there is none. Regions without a backsplash go straight to Worktops. The others get
        /// their backsplashes and left and right neighbours and are registered in BacksplashData
        /// under each backsplash's face and worktop region.
        /// </summary>
        private void RegisterSurfaceWorktops(PlaneSurface ciSurface)
        {
            if (!ciSurface.MainRegion.IsMaster)
                return;

            foreach (Region r in ((ContainerRegion)(ciSurface.MainRegion)).RegionsInHiererhy)
            {
                AdvancedCounterTopMural ciMural = ciSurface.Construction as AdvancedCounterTopMural;
                Tile ciTile = null;
                double dTileThickness = 0;
                Region ciTileRectRegion = null;
                if (ciMural == null)
                {
                    // Without a mural the default DEFAULT_TILE_WIDTH is used; with one, a positive bottom profile
                    // depth plus 1 takes its place.
                    DEFAULT_TILE_HEIGHT = DEFAULT_TILE_WIDTH;
                    TiledRegion ciTRType = r as TiledRegion;
                    // Regions with no area, or with an area below 10, are skipped. Only regions on
                    // surfaces without a mural are added to UsedTiledRegions.
                    if (ciTRType == null || ciTRType.Area == null ||
                        ciTRType.Area.CalculateArea() < 10)
                        continue;
                    UsedTiledRegions.Add(ciTRType);
                    ciTile = ciTRType.TilingSchema.MainTile;
                    dTileThickness = ciTile.Thickness;
                    ciTileRectRegion = ciTRType;

                }
                else
                {
                    TexturedRegion ciTRType = r as TexturedRegion;
                    if (ciTRType == null || ciTRType.Area == null ||
                        ciTRType.Area.CalculateArea() < 10)
                        continue;
                    // With a mural, the tile comes from the tile database by the mural's texture
                    // tile ID. When there is no ID or no tile is found, a thickness of 15.0 is
                    // used.
                    ciTile = ciMural.TextureTileID.HasValue
                        ? DB.Tile.TileDBManager.Instance.GetTileByID(ciMural.TextureTileID.Value)
                        : null;
                    if (ciTile != null)
                        dTileThickness = ciTile.Thickness;
                    else
                        dTileThickness = 15.0;
                    ciTileRectRegion = ciTRType;
                    DEFAULT_TILE_HEIGHT = ciMural.BottomProfileDepth > 0 ? ciMural.BottomProfileDepth + 1 : DEFAULT_TILE_WIDTH;
                }

                // The side index in ciRegionLines is the key used by ciBacksplashContainer and the
                // index into ciRegionCornersLine3D, so all three must follow the same order.
                Line2DCollection ciRegionLines = TransformHelperCalculator.CreateOrderedLines(ciTileRectRegion.Area, ciSurface.Reversed);
                List<StreightLine3D> ciRegionCornersLine3D = TransformHelperCalculator.ConvertLinesTo3D(ciRegionLines, ciSurface);
                Dictionary<int, List<(WorktopRegion, Segment2D)>> ciBacksplashContainer =
                    GetBacksplashSegments(ciTile, ciRegionCornersLine3D);
                // detektira se dal postoji barem jedan backsplash na redosljedu stranica pravokutnika ciTileRectRegion
                // valja na pocetku petlje uzeti u obzir samo jedan backsplash 
                // onaj koji je najdulji i prema tome orijentirati pravokutnik ciTileRectRegion
                // prema linijama pulta uz najdulji backsplash
                int liMaxBacksplashNumOfSurfaceSide = -1;
                // Squared lengths are compared, which gives the same order as true lengths without
                // a square root. Because the test is a strict greater-than, on a tie the side seen
                // first in the dictionary's order is kept.
                double ldBSMaxLength = 0;
                foreach (KeyValuePair<int, List<(WorktopRegion, Segment2D)>> ciBacksplashLines in
                         ciBacksplashContainer)
                {
                    if (ciBacksplashLines.Value.Count == 0)
                        continue;
                    int liIdxBSTmp = ciBacksplashLines.Key;
                    double ldSqrLineLength = ciRegionLines[liIdxBSTmp].LengthSqr;
                    if (ldSqrLineLength > ldBSMaxLength)
                    {
                        ldBSMaxLength = ldSqrLineLength;
                        liMaxBacksplashNumOfSurfaceSide = liIdxBSTmp;
                    }
                }

                // No side has a backsplash. The loop runs from the last side to the first with a
                // strict comparison, so on a tie the highest index wins. For example, squared
                // lengths 4, 9, 9 and 1 choose side 2.
                if (liMaxBacksplashNumOfSurfaceSide == -1)
                {
                    ldBSMaxLength = 0;
                    for (int j = ciRegionLines.Count - 1; j >= 0; j--)
                    {
                        double ldSqrLineLength = ciRegionLines[j].LengthSqr;
                        if (ldSqrLineLength > ldBSMaxLength)
                        {
                            ldBSMaxLength = ldSqrLineLength;
                            liMaxBacksplashNumOfSurfaceSide = j;
                        }
                    }

                    List<TransformHelper.StretchType> ciAreaTypes = GetStretchTypes(liMaxBacksplashNumOfSurfaceSide, ciRegionCornersLine3D,
                        ciRegionLines, ciSurface.Reversed);
                    AffineTransform ciEntryTransform =
                        TransformHelperCalculator.CreateLineAlignedTransform( ciRegionLines[liMaxBacksplashNumOfSurfaceSide],
                            ciTileRectRegion.Area, ciTileRectRegion.Surface.Reversed);
                    // The region's area is carried into the aligned space of the chosen side.
                    // Stretch types, the transform and the original transform are stored for the
                    // later layout.
                    Area ciArea = ciTileRectRegion.Area.CreateTransformedArea(ciEntryTransform);
                    BacksplashRegion ciWorktop = new BacksplashRegion(ciTileRectRegion, ciArea, ciRegionCornersLine3D, ciRegionLines);
                    ciWorktop.Transform = ciEntryTransform;
                    ciWorktop.OriginTransform = new AffineTransform(ciEntryTransform);
                    ciWorktop.AreaTypes = ciAreaTypes;
                    Worktops.Add(ciWorktop);
                    // A region with no backsplash is only added to Worktops and never enters
                    // BacksplashData.
                    continue;
                }

                List<TransformHelper.StretchType> ciAreaTypes2 = GetStretchTypes(liMaxBacksplashNumOfSurfaceSide, ciRegionCornersLine3D,
                    ciRegionLines, ciSurface.Reversed);
                AffineTransform ciEntryTransform2 =
                    TransformHelperCalculator.CreateLineAlignedTransform(ciRegionLines[liMaxBacksplashNumOfSurfaceSide],
                        ciTileRectRegion.Area, ciTileRectRegion.Surface.Reversed);
                Area ciArea2 = ciTileRectRegion.Area.CreateTransformedArea(ciEntryTransform2);
                BacksplashRegion ciWorktop2 = new BacksplashRegion(ciTileRectRegion, ciArea2, ciRegionCornersLine3D, ciRegionLines);
                ciWorktop2.Transform = ciEntryTransform2;
                ciWorktop2.OriginTransform = new AffineTransform(ciEntryTransform2);
                ciWorktop2.AreaTypes = ciAreaTypes2;
                // Every backsplash on the chosen side is attached, not only the first one.
                foreach ((WorktopRegion, Segment2D) bs in ciBacksplashContainer[liMaxBacksplashNumOfSurfaceSide])
                {
                    ciWorktop2.Backsplashes.Add(bs);
                }
                // da li postoji sporedni backsplash
                // pretpostavka je da to moze biti samo na lijevoj ili desnoj strani
                int iLeft = IndexOfStretchType(ciAreaTypes2, TransformHelper.StretchType.RightBacksplash);
                if (iLeft >= 0)
                {
                    StreightLine3D ciLeftLine3D = ciRegionCornersLine3D[iLeft];
                    // ako postoji slobodan prostor uz backsplash 
                    // koji je definiran u pripadajucem (WorktopRegion, Segment2D)
                    if (ciBacksplashContainer[iLeft].Count > 0)
                    {   
                        ciWorktop2.LeftBacksplash = ciBacksplashContainer[iLeft][0];
                    }
                    else
                    {
                        Line2D lColumnLeft = null;
                        ciWorktop2.LeftSide=
                            FindWorktopRegion(ciLeftLine3D, TransformHelper.StretchType.LeftBacksplash, dTileThickness, out  lColumnLeft );
                    }
                }
                // ista procedura i za desni rub
                int iRight = IndexOfStretchType(ciAreaTypes2, TransformHelper.StretchType.LeftBacksplash);
                // Mirror of the left case: the side marked LeftBacksplash fills the right slots.
                if (iRight >= 0)
                {
                    StreightLine3D ciRightLine3D = ciRegionCornersLine3D[iRight];
                    if (ciBacksplashContainer[iRight].Count > 0)
                    {
                        ciWorktop2.RightBacksplash = ciBacksplashContainer[iRight][0];
                    }
                    else
                    {
                        Line2D lColumnRight = null;
                        ciWorktop2.RightSide =
                            FindWorktopRegion(ciRightLine3D, TransformHelper.StretchType.RightBacksplash, dTileThickness, out lColumnRight);
                    }
                }

                // Each attached backsplash records this region with its segment under the
                // backsplash's face and worktop region. These are the (BacksplashRegion,
                // Segment2D) lists that LayOutBacksplashTiles processes.
                foreach ((WorktopRegion, Segment2D) ciBSTuple in ciWorktop2.Backsplashes)
                {
                    BacksplashData[ciBSTuple.Item1.Face][ciBSTuple.Item1].Add(
                        new ValueTuple<BacksplashRegion, Segment2D>(ciWorktop2, ciBSTuple.Item2));
                }
            }
        }

        /// <summary>
        /// Tiles one backsplash worktop region together with the regions listed against it, and
        /// leaves reusable strips on each tile reuse data. Attached regions that are too tall for
        /// the tile's short side, or that are dropped to match tile counts, are moved into Worktops
        /// and left out of this layout.
        /// </summary>
        private void LayOutBacksplashTiles(WorktopRegion ciBackSplash, List<ValueTuple<BacksplashRegion, Segment2D>> ciBackSplashLines)
        {
            // With no attached lines, nothing is laid out and nothing is recorded.
            if (ciBackSplashLines.Count == 0)
                return;
            Tile ciMT = ciBackSplash.TiledRegion.TilingSchema.MainTile;
            double ldMinTileSidesLength = System.Math.Min(ciMT.Height, ciMT.Width);
            double ldMaxTileSidesLength = System.Math.Max(ciMT.Height, ciMT.Width);
            // Each main tile is registered in Tiles once, by its ID.
            if (!Tiles.ContainsKey(ciMT.TileID))
                Tiles.Add(ciMT.TileID, ciMT);
            Segment2D segmentOnFloor = ciBackSplash.GlobalFaceLine;
            GetWorktopRoomFaces(segmentOnFloor.P1, ciBackSplashLines);
            // The loop runs backwards so that RemoveAt does not shift the entries still to be
            // checked. For example, a short tile side of 300, a backsplash height of 100, a line
            // height of 200 and MARGIN 5 give 305 > 300.1, so that line is moved to the front of
            // Worktops.
            for (int i = ciBackSplashLines.Count - 1; i >= 0; i--)
            {
                if (ciBackSplashLines[i].Item1.Bounds.Height + ciBackSplash.Bounds.Height + MARGIN >
                    ldMinTileSidesLength + 0.1)
                {
                    Worktops.Insert(0, ciBackSplashLines[i].Item1);
                    ciBackSplashLines.RemoveAt(i);
                }
            }

            // When every line has been removed, tiles are generated only along the backsplash's
            // own floor segment, and the offcut strips are recorded before returning.
            if (ciBackSplashLines.Count == 0)
            {
                List<TileReuseDataHorizontal> wrkReuseDatas = GenerateTileRegions(ciMT, ciBackSplash.SegmentOnFloor, ciBackSplash,
                    ciBackSplash.SegmentOnFloor);
                foreach (TileReuseDataHorizontal wdh in wrkReuseDatas)
                {
                    Rectangle2D wrkRect = wdh.GetUnitBounds();
                    // Records the strip above the used part across the full long side, and the
                    // strip right of it across the full short side. For example, a 300x600 tile
                    // used up to MaxY 120 with MARGIN 5 leaves a 600 x 175 strip at y = 125.
                    // Strips no larger than densityQuotient are dropped.
                    double ldRectHeight = ldMinTileSidesLength - wrkRect.MaxY - MARGIN;
                    if (ldRectHeight > densityQuotient)
                    {
                        wdh.PossibleOffcuts.Add(new RectangleTileOffcut(
                            new Rectangle2D(0, wrkRect.MaxY + MARGIN,
                                ldMaxTileSidesLength, ldRectHeight),
                            TileOffcutLocationTypes.ToBeCutHorizontal));
                    }

                    double ldRectWidth = ldMaxTileSidesLength - wrkRect.MaxX - MARGIN;
                    if (ldRectWidth > densityQuotient)
                    {
                        wdh.PossibleOffcuts.Add(new RectangleTileOffcut(
                            new Rectangle2D(wrkRect.MaxX + MARGIN, 0,
                                ldRectWidth, ldMinTileSidesLength),
                            TileOffcutLocationTypes.ToBeCutHorizontal));
                    }
                }
                return;
            }

            // The wall segment spans from the first remaining line's start to the last one's end.
            // It can only differ from the floor segment while lines remain.
            Segment2D segmentOnBSColumn = ciBackSplash.SegmentOnFloor;
            Segment2D segmentOnWallColumn = ciBackSplashLines.Count > 0
                ? new Segment2D(ciBackSplashLines[0].Item2.P1, ciBackSplashLines[ciBackSplashLines.Count - 1].Item2.P2)
                : segmentOnBSColumn;

            // These are the minimum tile counts along each segment, measured with the long tile
            // side. For example, 1250 / 600 rounds up to 3 and 1900 / 600 rounds up to 4, which
            // leads to trimming.
            int liSURFACEMinTiles = (int)System.Math.Ceiling(segmentOnBSColumn.Length / ldMaxTileSidesLength);
            int liWorktopMinTiles = (int)System.Math.Ceiling(segmentOnWallColumn.Length / ldMaxTileSidesLength);
            // When the wall needs more tiles than the floor segment, one end line is dropped into
            // Worktops: the first line when the gap at the start points is larger, otherwise the
            // last. This happens only while more than one line remains, and the wall segment is
            // shortened to the new end.
            if (liSURFACEMinTiles < liWorktopMinTiles)
            {
                double ldSurfaceColumnMinSideLength = segmentOnBSColumn.P1.Distance(segmentOnWallColumn.P1);
                double ldSurfaceColumnMaxSideLength = segmentOnBSColumn.P2.Distance(segmentOnWallColumn.P2);
                if (ldSurfaceColumnMinSideLength > ldSurfaceColumnMaxSideLength && ciBackSplashLines.Count > 1)
                {
                    Worktops.Add(ciBackSplashLines[0].Item1);
                    ciBackSplashLines.RemoveAt(0);
                    segmentOnWallColumn = new Segment2D(ciBackSplashLines[0].Item2.P1, segmentOnWallColumn.P2);
                }
                else if (ciBackSplashLines.Count > 1)
                {
                    Worktops.Add(ciBackSplashLines[ciBackSplashLines.Count - 1].Item1);
                    ciBackSplashLines.RemoveAt(ciBackSplashLines.Count - 1);
                    segmentOnWallColumn =
                        new Segment2D(segmentOnWallColumn.P1, ciBackSplashLines[ciBackSplashLines.Count - 1].Item2.P2);
                }
            }

            // The row starts at whichever of the floor segment start or the first line's start is
            // nearer to the global face line's start. On a tie the floor segment start is used.
            Point2D pa = ciBackSplash.SegmentOnFloor.P1;
            Point2D pb = ciBackSplashLines[0].Item2.P1;
            double dMin = pa.Distance(segmentOnFloor.P1);
            Point2D pStartRow = pb.Distance(segmentOnFloor.P1) < dMin ? pb : pa;

            // The row ends at whichever end point is nearer to the global face line's end. On a
            // tie the wall segment's end is used.
            Point2D ciSurfaceFaceLinePoint2 = segmentOnBSColumn.P2.Distance(segmentOnFloor.P2) <
                                              segmentOnWallColumn.P2.Distance(segmentOnFloor.P2)
                ? segmentOnBSColumn.P2
                : segmentOnWallColumn.P2;
            Segment2D segment2D = new Segment2D(pStartRow, ciSurfaceFaceLinePoint2);
            List<TileReuseDataHorizontal> ciReuseDatas = GenerateTileRegions(ciMT, segment2D, ciBackSplash, segmentOnBSColumn);

            for (int i = 0; i < ciBackSplashLines.Count; i++)
            {
                DEFAULT_TILE_HEIGHT = DEFAULT_TILE_WIDTH;

                // The gaps to the previous and next lines are NaN at the ends of the list and when
                // there is only one line.
                double ldDistanceLeft = i == 0 || ciBackSplashLines.Count == 1
                    ? 
                    double.NaN
                    : ciBackSplashLines[i - 1].Item2.P2.Distance(ciBackSplashLines[i].Item2.P1);
                double ldDistanceRight = i == ciBackSplashLines.Count - 1 || ciBackSplashLines.Count == 1
                    ? 
                    double.NaN
                    : ciBackSplashLines[i].Item2.P2.Distance(ciBackSplashLines[i + 1].Item2.P1);

                BacksplashRegion ciWrk = ciBackSplashLines[i].Item1;

                // The tile height is reset for each line, and a positive bottom profile depth on
                // the line's mural replaces it with depth + 1.
                AdvancedCounterTopMural ciAdvanced = ciWrk.Surface.Construction as AdvancedCounterTopMural;
                if (ciAdvanced != null)
                {
                    DEFAULT_TILE_HEIGHT = ciAdvanced.BottomProfileDepth > 0 ? ciAdvanced.BottomProfileDepth + 1 : DEFAULT_TILE_WIDTH;
                }

                Rectangle2D surfaceBounds = ciWrk.Bounds;
                double ldTotalHeight = ciBackSplash.Bounds.Height + MARGIN;
                (FreeTileOffcut ciRemainingLeftDown, int iRIdxLeft, FreeTileOffcut ciRemainingRightDown, int iRIdxRight) =
                    GenerateMainVerticalArea(ciMT, ldTotalHeight, segment2D, ciReuseDatas, ciBackSplashLines[i].Item1,
                        ciBackSplashLines[i].Item2);
                ldTotalHeight += ciWrk.Bounds.Height + MARGIN;

                List<TransformHelper.StretchType> areaTypes = ciWrk.AreaTypes;
                List<StreightLine3D> wrkLines3D = ciWrk.Lines3D;
                // The region beside the column side is searched for along at most 200 units of
                // that side's 3D line.
                int iColumn = IndexOfStretchType(areaTypes, TransformHelper.StretchType.ColumnSide);
                Line2D wallFaceLineColumn = null;
                StreightLine3D lineOnColumn = iColumn >= 0 ? wrkLines3D[iColumn] : null;
                BaseWorktopRegion bsColumn = FindWorktopRegion(lineOnColumn, TransformHelper.StretchType.WallSide,
                    ciMT.Thickness, out wallFaceLineColumn,
                    System.Math.Min(200, lineOnColumn.P1.Distance(lineOnColumn.P2)));

                // A column region counts only if it is taller than the tile thickness. It is
                // stacked into the same tiles when the short side can still hold it. Otherwise it
                // goes to SetKitchenRegion.
                if (bsColumn != null && bsColumn.Bounds.Height > ciMT.Thickness)
                {
                    if (ldMinTileSidesLength >= ldTotalHeight + bsColumn.Bounds.Height)
                    {
                        GenerateMainVerticalArea(ciMT, ldTotalHeight, segment2D, ciReuseDatas, bsColumn,
                            new Segment2D(wallFaceLineColumn.GetP1(), wallFaceLineColumn.GetP2()));
                        ldTotalHeight += bsColumn.Bounds.Height + MARGIN;
                    }
                    else
                    {
                        SetKitchenRegion(ciMT, bsColumn);
                    }
                }

                // Positioning the left neighbour returns a shift. The right remaining rectangle is
                // moved by that shift before the right neighbour is placed, so both sides stay
                // consistent.
                Vector2D ciFullTransformation = Vector2D.Zero;
                if (ciBackSplashLines[i].Item1.LeftSide != null)
                {
                    Rectangle2D ciLeftRemainingRect = ciRemainingLeftDown.Bounds;
                    double ldMaxSurfaceWidthLeft =
                        System.Math.Max(ciLeftRemainingRect.MaxX, surfaceBounds.MaxX);
                    ciFullTransformation = PositionRegion(ciBackSplashLines[i].Item1.LeftSide,
                        ciReuseDatas[iRIdxLeft], ciLeftRemainingRect, ldMaxSurfaceWidthLeft,
                        ldDistanceLeft, ldDistanceRight, 0);
                }

                if (ciBackSplashLines[i].Item1.RightSide != null)
                {
                    Rectangle2D ciRightRemainingRect = ciRemainingRightDown.Bounds;
                    ciRightRemainingRect.X += ciFullTransformation.X;
                    ciRightRemainingRect.Y += ciFullTransformation.Y;
                    ProcessTileRegionTransformation(ciBackSplashLines[i].Item1.RightSide, ciReuseDatas[iRIdxRight],
                        ciRightRemainingRect,
                        ldDistanceRight, 0);
                }
            }

            // As in the early return, each reuse data gets a strip above its used part across the
            // full long side and a strip to its right across the full short side, when either is
            // larger than densityQuotient.
            foreach (TileReuseDataHorizontal wdh in ciReuseDatas)
            {
                Rectangle2D wrkRect = wdh.GetUnitBounds();
                double ldRectHeight = ldMinTileSidesLength - wrkRect.MaxY - MARGIN;
                if (ldRectHeight > densityQuotient)
                {
                    wdh.PossibleOffcuts.Add(new RectangleTileOffcut(
                        new Rectangle2D(0, wrkRect.MaxY + MARGIN,
                            ldMaxTileSidesLength, ldRectHeight),
                        TileOffcutLocationTypes.ToBeCutHorizontal));
                }

                double ldRectWidth = ldMaxTileSidesLength - wrkRect.MaxX - MARGIN;
                if (ldRectWidth > densityQuotient)
                {
                    wdh.PossibleOffcuts.Add(new RectangleTileOffcut(
                        new Rectangle2D(wrkRect.MaxX + MARGIN, 0,
                            ldRectWidth, ldMinTileSidesLength),
                        TileOffcutLocationTypes.ToBeCutHorizontal));
                }
            }
            return;
        }
    }
}
