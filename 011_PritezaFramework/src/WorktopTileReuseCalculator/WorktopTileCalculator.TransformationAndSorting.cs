/*
 * Lays out a worktop region, and the regions joined to its two edges that run along Z, on tile
 * space, and provides the sort helpers for the reuse lists. ProcessTileRegionTransformation finds
 * up to two neighbouring regions, plus one more beyond each, through TransformHelperCalculator. If
 * the worktop does not fit to the right of the existing offcuts, it builds a fresh layout and
 * stores it in TileReuseDataToSort. Otherwise it stacks the pieces beside those offcuts in the
 * given tileReuseData. Each placed piece gets a translation pre-concatenated onto its own
 * Transform and is registered with AddOffcut; pieces that do not fit vertically go to
 * SetKitchenRegion instead.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
    public partial class WorktopTileCalculator
    {
        /// <summary>
        /// Set to 5 and not read anywhere in this part of the class.
        /// </summary>
        private Double densityQuotient = 5;

        /// <summary>
        /// Lists of reuse data grouped under a uint key; this part only declares the map and never
        /// fills it.
        /// </summary>
        private Dictionary<uint, List<TileReuseDataHorizontal>> TileReuseDataVertical =
            new Dictionary<uint, List<TileReuseDataHorizontal>>();

        private Dictionary<uint, List<TileReuseDataHorizontal>> TileReuseDataVertical90 =
            new Dictionary<uint, List<TileReuseDataHorizontal>>();

        public Dictionary<uint, List<TileReuseDataHorizontal>> TileReuseDataCustom =
            new Dictionary<uint, List<TileReuseDataHorizontal>>();

        public Dictionary<uint, List<TileReuseDataHorizontal>> BullnoseItems =
            new Dictionary<uint, List<TileReuseDataHorizontal>>();

        /// <summary>
        /// Gap kept between neighbouring pieces and between a piece and an existing offcut. It is
        /// also added to a piece's size whenever the code checks whether that piece still fits in
        /// the remaining height or width.
        /// </summary>
        public static double MARGIN = 3;

        private static double MAX_SIZE = 5;
        private static double OFFSET = 0.001;
        /// <summary>
        /// Created eagerly when the class is first used, so every static access shares this single
        /// object.
        /// </summary>
        private static WorktopTileCalculator _instance = new WorktopTileCalculator();
        private static int processCounter = 0;
        private static double DEFAULT_TILE_WIDTH = 150;
        private static double DEFAULT_TILE_HEIGHT = 150;



        /// <summary>
        /// Explicit numeric values, so the integers stay stable if the enum is stored or compared
        /// as a number.
        /// </summary>
        public enum TileReuseTypes
        {
            TileImage = 0,
            LessTiles = 1,
            LessTiles90 = 2,
            Custom = 3
        }




        /// <summary>
        /// Places worktopRegion and its connected regions either beside offcutBounds on the tile in
        /// tileReuseData, or on a fresh tile layout when it does not fit there. maxOffcutWidth
        /// limits the worktop's width plus MARGIN unless it is NaN, and yStart is added to
        /// offcutBounds.Y as the starting height. The method changes the Transform of every region
        /// it places, so running it twice on the same regions adds a second translation.
        /// </summary>
        private void ProcessTileRegionTransformation(BaseWorktopRegion worktopRegion,
            TileReuseDataHorizontal tileReuseData, Rectangle2D offcutBounds, double maxOffcutWidth, double yStart = 0
            )
        {
            if (worktopRegion == null)
                return;
            StreightLine3D verticalLineOne = null;
            StreightLine3D verticalLineTwo = null;
            StreightLine3D verticalLineOneAbove = null;
            StreightLine3D verticalLineTwoAbove = null;
            // A line counts as vertical when its unit vector's product with OrtZ is within 0.01 of
            // +1 (verticalLineTwo) or −1 (verticalLineOne). If several lines match, the last one
            // wins, and either variable stays null when no line matches.
            foreach (var l in worktopRegion.Lines3D)
            {
                var vec = l.Vector;
                vec.Normalize();
                var d = vec * Vector3D.OrtZ;

                if (Math.Abs(d - 1) < 0.01)
                    verticalLineTwo = l;

                if (Math.Abs(d + 1) < 0.01)
                    verticalLineOne = l;
            }

            // Looks for the region joined at a right angle along each vertical edge, skipping
            // regions already in UsedTiledRegions. Item1 is the region and Item4 the shared line;
            // Item3 is later subtracted from an edge position to get a horizontal offset.
            var res1 = TransformHelperCalculator.GetConnectedWorktopRegion(verticalLineOne, worktopRegion.Surface,
                Math.PI / 2, UsedTiledRegions);
            var firstRegion = res1.Item1;
            var res2 = TransformHelperCalculator.GetConnectedWorktopRegion(verticalLineTwo, worktopRegion.Surface,
                Math.PI / 2, UsedTiledRegions);
            var secondRegion = res2.Item1;
            // The default tuples hold a null Item1, which every later check relies on to mean that
            // no region was found beyond the neighbour.
            var aboveRegionTwo = new ValueTuple<BaseWorktopRegion, double, double, StreightLine3D>();
            var aboveRegionOne = new ValueTuple<BaseWorktopRegion, double, double, StreightLine3D>();
            if (res2.Item1 != null)
            {
                // Takes the neighbour's edge parallel to the shared one, meaning the far side of
                // that region, to look one region further along the chain.
                verticalLineTwoAbove = FindParallelLine(res2.Item1.Lines3D, res2.Item4);
                if (verticalLineTwoAbove != null)
                {
                    aboveRegionTwo = TransformHelperCalculator.GetConnectedWorktopRegion(verticalLineTwoAbove,
                        res2.Item1.Surface, Math.PI / 2, this.UsedTiledRegions);
                }
            }

            if (res1.Item1 != null)
            {
                verticalLineOneAbove = FindParallelLine(res1.Item1.Lines3D, res1.Item4);
                if (verticalLineOneAbove != null)
                {
                    aboveRegionOne = TransformHelperCalculator.GetConnectedWorktopRegion(verticalLineOneAbove,
                        res1.Item1.Surface, Math.PI / 2, this.UsedTiledRegions);
                }
            }


            // The tile's width acts as the limit on the offcut's horizontal extent. offcutPos is
            // where the worktop's right edge would land if it were placed after the existing
            // offcuts with one MARGIN gap.
            var maxOffcutHeight = tileReuseData.TileWidth;
            var tileHeight = tileReuseData.TileHeight;
            var tile = tileReuseData.TileRegion.Tile;
            double offcutPos = offcutBounds.MaxX + worktopRegion.Bounds.Width + MARGIN;

            // A fresh layout is used when the worktop would run past the tile width, or when its
            // width plus MARGIN exceeds a given maxOffcutWidth. For example, with TileWidth 150,
            // offcutBounds.MaxX 100 and a worktop width of 60, offcutPos is 163, so this branch is
            // taken.
            if (!((maxOffcutHeight - offcutPos) >= 0 &&
                (double.IsNaN(maxOffcutWidth) || ((worktopRegion.Bounds.Width + MARGIN) <= maxOffcutWidth))))
            {
                // verschoben worktop bounds
                var area = (Area)worktopRegion.Shape.Copy();
                // currentYMin holds the height used so far, starting with the worktop's own
                // height. Each candidate is accepted only if the tile height minus the used
                // height, a MARGIN and the candidate's height stays positive. Example: tileHeight
                // 150, worktop 40, first region 30 gives 150−40−3−30 = 77, so it fits; currentYMin
                // becomes 73 and translateTop becomes 33.
                var translateTop = 0.0;
                var currentYMin = area.GetBounds().Height;

                bool isPossibleFirstRegion = firstRegion != null &&
                                             tileHeight - currentYMin - MARGIN - firstRegion.Bounds.Height > 0;
                // The first region and the one beyond it are placed below the worktop, so their
                // heights plus margins also go into translateTop to lift the worktop above them.
                if (isPossibleFirstRegion)
                {
                    double translate = firstRegion.Bounds.Height + MARGIN;
                    currentYMin += translate;
                    translateTop += translate;
                }

                bool isPossibleSecondRegion = secondRegion != null &&
                                              tileHeight - currentYMin - MARGIN - secondRegion.Bounds.Height > 0;
                // The second side is stacked above the worktop, so it uses up height without
                // moving the worktop.
                if (isPossibleSecondRegion)
                {
                    double translate = secondRegion.Bounds.Height + MARGIN;
                    currentYMin += translate;
                }

                bool isPossibleAboveRegionOne = aboveRegionOne.Item1 != null &&
                                                tileHeight - currentYMin - MARGIN -
                                                aboveRegionOne.Item1.Bounds.Height > 0;
                if (isPossibleAboveRegionOne)
                {
                    double translate = aboveRegionOne.Item1.Bounds.Height + MARGIN;
                    currentYMin += translate;
                    translateTop += translate;
                }

                bool isPossibleAboveRegionTwo = aboveRegionTwo.Item1 != null &&
                                                tileHeight - currentYMin - MARGIN -
                                                aboveRegionTwo.Item1.Bounds.Height > 0;
                if (isPossibleAboveRegionTwo)
                {
                    double translate = aboveRegionTwo.Item1.Bounds.Height + MARGIN;
                    currentYMin += translate;
                }

                // The translation goes both onto the copied area and onto the region's own
                // Transform, so the stored transform matches where the shape now sits.
                if (translateTop > 0)
                {
                    var translate = AffineTransform.GetTranslateInstance(0, translateTop);
                    area = translate.CreateTransformedArea(area);
                    worktopRegion.Transform.PreConcatenate(translate);
                }


                // The new tile region starts from an identity transform and takes the already
                // translated area, so its bounds equal the worktop's placed position.
                var tileRegion = new TileRegion(tile, new AffineTransform());
                tileRegion.SetArea(area);
                tileRegion.TiledRegion = worktopRegion.TiledRegion;
                var boundsNew = area.GetBounds();
                var tileOutCut = new TileReuseDataHorizontal(tileRegion, boundsNew, true, true);
                // Cleared so that the new layout holds only the offcuts added below, not anything
                // the constructor may have filled in.
                tileOutCut.PossibleOffcuts.Clear();
                tileOutCut.Transform = worktopRegion.Transform;
                tileOutCut.OriginTransform = worktopRegion.OriginTransform;
                double maxY = boundsNew.MaxY;
                // The whole area of the layout's tile shape is passed to every AddOffcut call for
                // this layout.
                double maxTileReuseArea = new Area(tileOutCut.TileShape).CalculateArea();
                if (isPossibleSecondRegion)
                {
                    // The X offset is the higher Z end of verticalLineTwo minus the neighbour's
                    // Item3, clamped at 0, so a piece is never pushed to negative X. The second
                    // region then sits one MARGIN above the worktop's top edge.
                    var xLocation = Math.Max(verticalLineTwo.P1.Z, verticalLineTwo.P2.Z);
                    var trans = AffineTransform.GetTranslateInstance(
                        Math.Max(0, xLocation - res2.Item3),
                        tileOutCut.ShapeBounds.MaxY + MARGIN);
                    var newArea = trans.CreateTransformedArea(res2.Item1.Shape);
                    res2.Item1.Transform.PreConcatenate(trans);
                    AddOffcut(tile, res2.Item1, newArea, tileOutCut, maxTileReuseArea);
                    maxY = newArea.GetBounds().MaxY;
                    // The region beyond the second neighbour stacks one MARGIN above the second
                    // region's top. If it was found but did not fit, it goes to SetKitchenRegion
                    // instead.
                    if (isPossibleAboveRegionTwo)
                    {
                        var newRegion = aboveRegionTwo.Item1;
                        var translate = AffineTransform.GetTranslateInstance(
                            Math.Max(0, xLocation - aboveRegionTwo.Item3),
                            maxY + MARGIN);
                        var newAreaAbove = translate.CreateTransformedArea(newRegion.Shape);
                        newRegion.Transform.PreConcatenate(translate);
                        AddOffcut(tile, newRegion, newAreaAbove, tileOutCut, maxTileReuseArea);
                    }
                    else if (aboveRegionTwo.Item1 != null)
                    {
                        SetKitchenRegion(tile, aboveRegionTwo.Item1);
                    }
                }
                else if (secondRegion != null)
                {
                    SetKitchenRegion(tile, secondRegion);
                    if (aboveRegionTwo.Item1 != null)
                    {
                        SetKitchenRegion(tile, aboveRegionTwo.Item1);
                    }
                }


                if (isPossibleFirstRegion)
                {
                    // Below the lifted worktop, the region beyond the first neighbour sits at the
                    // bottom at Y 0. The first neighbour is raised by that region's height plus
                    // MARGIN so it sits between that region and the worktop.
                    double translateHeight = 0;
                    if (isPossibleAboveRegionOne)
                    {
                        translateHeight = aboveRegionOne.Item1.Bounds.Height + MARGIN;
                        var xLocation = Math.Max(verticalLineTwo.P1.Z, verticalLineTwo.P2.Z);
                        var translateValue = Math.Max(0, xLocation - aboveRegionOne.Item3);
                        var newArea = aboveRegionOne.Item1.Shape;
                        if (translateValue > 0)
                        {
                            var translate = AffineTransform.GetTranslateInstance(
                                translateValue,
                                0);
                            newArea = translate.CreateTransformedArea(newArea);
                            aboveRegionOne.Item1.Transform.PreConcatenate(translate);
                        }


                        AddOffcut(tile, aboveRegionOne.Item1, newArea, tileOutCut, maxTileReuseArea);
                    }
                    else if (aboveRegionOne.Item1 != null)
                    {
                        SetKitchenRegion(tile, aboveRegionOne.Item1);
                    }


                    // The translation is always applied here, even when both offsets are 0; the X
                    // offset is measured from verticalLineTwo's higher Z end.
                    var xLocation2 = Math.Max(verticalLineTwo.P1.Z, verticalLineTwo.P2.Z);
                    var translateValue2 = Math.Max(0, xLocation2 - res1.Item3);
                    var newArea2 = res1.Item1.Shape;
                    {
                        var translate = AffineTransform.GetTranslateInstance(
                            translateValue2,
                            translateHeight);
                        newArea2 = translate.CreateTransformedArea(res1.Item1.Shape);
                        res1.Item1.Transform.PreConcatenate(translate);
                    }
                    AddOffcut(tile, res1.Item1, newArea2, tileOutCut, maxTileReuseArea);
                }
                else if (firstRegion != null)
                {
                    SetKitchenRegion(tile, firstRegion);
                    if (aboveRegionOne.Item1 != null)
                    {
                        SetKitchenRegion(tile, aboveRegionOne.Item1);
                    }
                }


                // Creates the list for this tile ID on first use, so several fresh layouts for the
                // same tile collect under one key.
                if (!TileReuseDataToSort.ContainsKey(tile.TileID))
                    TileReuseDataToSort.Add(tile.TileID, new List<TileReuseDataHorizontal>());


                TileReuseDataToSort[tile.TileID].Add(tileOutCut);
            }
            else
            {
                // Here the worktop goes to the right of the existing offcuts, starting at offset
                // in Y. maxHeightRegion is the height left above it, and it shrinks as each
                // neighbour is accepted.
                double totalTranslateY = 0;
                double offset = offcutBounds.Y + yStart;
                double remainingArea = new Area(tileReuseData.TileShape).CalculateArea();
                double yLocation = offset;
                // Example: tileHeight 150, offset 10, worktop 40 gives 100. A second region of 20
                // fits (100−3−20 = 77 > 0) and leaves 77.
                var maxHeightRegion = tileHeight - (offset + worktopRegion.Bounds.Height);
                bool isPossibleRegionTwo = secondRegion != null &&
                                           maxHeightRegion - MARGIN - secondRegion.Bounds.Height > 0;
                if (isPossibleRegionTwo)
                {
                    maxHeightRegion -= secondRegion.Bounds.Height + MARGIN;
                }


                // The first region goes below the worktop, so yLocation moves down by its height
                // plus MARGIN. Continuing the example, a first region of 30 gives yLocation 10−33
                // = −23.
                bool isPossibleRegionOne = firstRegion != null &&
                                           offset + maxHeightRegion - MARGIN - firstRegion.Bounds.Height > 0;
                if (isPossibleRegionOne)
                {
                    var translate = firstRegion.Bounds.Height + MARGIN;
                    yLocation -= translate;
                    // A negative yLocation means the stack would leave the tile at the bottom. The
                    // overshoot is moved into totalTranslateY, and the room above shrinks by the
                    // same amount. In the example totalTranslateY becomes 23, maxHeightRegion
                    // becomes 54 and yLocation becomes 0.
                    if (yLocation < 0)
                    {
                        maxHeightRegion += yLocation;
                        totalTranslateY = -yLocation;
                        yLocation = 0;
                    }
                }

                //down

                bool isPossibleRegionAboveTwo = aboveRegionTwo.Item1 != null &&
                                                maxHeightRegion - MARGIN - aboveRegionTwo.Item1.Bounds.Height > 0;
                if (isPossibleRegionAboveTwo)
                {
                    maxHeightRegion -= aboveRegionTwo.Item1.Bounds.Height + MARGIN;
                }

                // The region beyond the first neighbour goes further below. Any new overshoot adds
                // to totalTranslateY, so the earlier lift is kept.
                bool isPossibleRegionAboveOne = aboveRegionOne.Item1 != null &&
                                                yLocation + maxHeightRegion - MARGIN -
                                                aboveRegionOne.Item1.Bounds.Height > 0;
                if (isPossibleRegionAboveOne)
                {
                    var translate = aboveRegionOne.Item1.Bounds.Height + MARGIN;
                    yLocation -= translate;
                    if (yLocation < 0)
                    {
                        maxHeightRegion += (yLocation);
                        totalTranslateY += -yLocation;
                        yLocation = 0;
                    }
                }

                // The worktop is placed one MARGIN right of the offcuts and at offset plus the
                // total lift, which is 33 in the example.
                var transform =
                    AffineTransform.GetTranslateInstance(offcutBounds.MaxX + MARGIN, offset + totalTranslateY);

                var area = transform.CreateTransformedArea(worktopRegion.Shape);

                worktopRegion.Transform.PreConcatenate(transform);

                // When the stack had to be lifted, the same Y shift is passed to ShiftReuseData
                // for this tileReuseData before the worktop is registered.
                if (totalTranslateY > 0)
                {
                    ShiftReuseData(tileReuseData, 0, totalTranslateY);
                }


                // remainingArea is the whole area of the tile shape, worked out once before any
                // piece is added and passed unchanged to each AddOffcut call here.
                AddOffcut(tile, worktopRegion, area, tileReuseData, remainingArea);

                var bounds = area.GetBounds();

                // place lower region
                if (isPossibleRegionTwo)
                {
                    // The second neighbour sits one MARGIN above the worktop, shifted right by the
                    // edge position minus Item3, clamped at 0.
                    var endLocationWorkTopRegion = Math.Max(verticalLineTwo.P1.Z, verticalLineTwo.P2.Z);
                    var trans = AffineTransform.GetTranslateInstance(offcutBounds.MaxX + MARGIN +
                                                                     Math.Max(0,
                                                                         endLocationWorkTopRegion -
                                                                         res2.Item3),
                        bounds.MaxY + MARGIN);
                    var areaSecondRegion = trans.CreateTransformedArea(secondRegion.Shape);
                    secondRegion.Transform.PreConcatenate(trans);
                    AddOffcut(tile, secondRegion, areaSecondRegion, tileReuseData, remainingArea);
                    //to get the combined bounds of both pieces
                    bounds.Height += areaSecondRegion.GetBounds().Height + MARGIN;
                    if (isPossibleRegionAboveTwo)
                    {
                        var secondRegionTwo = aboveRegionTwo.Item1;
                        var transTwo = AffineTransform.GetTranslateInstance(offcutBounds.MaxX + MARGIN +
                                                                            Math.Max(0,
                                                                                endLocationWorkTopRegion -
                                                                                aboveRegionTwo.Item3),
                            bounds.MaxY + MARGIN);
                        var areaSecondRegionTwo = transTwo.CreateTransformedArea(secondRegionTwo.Shape);
                        secondRegionTwo.Transform.PreConcatenate(transTwo);
                        AddOffcut(tile, secondRegionTwo, areaSecondRegionTwo, tileReuseData,
                            remainingArea);
                        //to get the combined bounds of both pieces
                        bounds.Height += areaSecondRegionTwo.GetBounds().Height + MARGIN;
                    }
                    else if (aboveRegionTwo.Item1 != null)
                    {
                        //remove this if too space in tile
                        SetKitchenRegion(tile, aboveRegionTwo.Item1);
                    }
                }
                else if (secondRegion != null)
                {
                    SetKitchenRegion(tile, secondRegion);
                    if (aboveRegionTwo.Item1 != null)
                    {
                        SetKitchenRegion(tile, aboveRegionTwo.Item1);
                    }
                }


                // put this on top
                if (isPossibleRegionOne)
                {
                    // The first neighbour is placed so its top edge sits one MARGIN below the
                    // worktop's bottom edge. In the example that is 33−3−30 = 0.
                    var endLocationWorkTopRegion = Math.Max(verticalLineTwo.P1.Z, verticalLineTwo.P2.Z);
                    var trans = AffineTransform.GetTranslateInstance(offcutBounds.MaxX + MARGIN +
                                                                     Math.Max(0,
                                                                         endLocationWorkTopRegion - res1.Item3),
                        offset + totalTranslateY - MARGIN - firstRegion.Bounds.Height);
                    var areaFirstRegion = trans.CreateTransformedArea(firstRegion.Shape);
                    firstRegion.Transform.PreConcatenate(trans);
                    AddOffcut(tile, firstRegion, areaFirstRegion, tileReuseData, remainingArea);

                    // The region beyond the first neighbour goes one MARGIN below the first
                    // region's placed MinY. If it was found but did not fit, it goes to
                    // SetKitchenRegion.
                    if (isPossibleRegionAboveOne)
                    {
                        var trans2 = AffineTransform.GetTranslateInstance(offcutBounds.MaxX + MARGIN +
                                                                          Math.Max(0,
                                                                              endLocationWorkTopRegion -
                                                                              aboveRegionOne.Item3),
                            areaFirstRegion.GetBounds().MinY - MARGIN - aboveRegionOne.Item1.Bounds.Height);
                        var areaAboveFirstRegion = trans2.CreateTransformedArea(aboveRegionOne.Item1.Shape);
                        aboveRegionOne.Item1.Transform.PreConcatenate(trans2);


                        AddOffcut(tile, aboveRegionOne.Item1, areaAboveFirstRegion, tileReuseData,
                            remainingArea);
                    }
                    else if (aboveRegionOne.Item1 != null)
                    {
                        SetKitchenRegion(tile, aboveRegionOne.Item1);
                    }
                }
                else if (aboveRegionOne.Item1 != null)
                {
                    SetKitchenRegion(tile, aboveRegionOne.Item1);
                }
            }
        }

        /// <summary>
        /// Reversing after the sort flips whatever order TileReuseHeightComparer gives, so its
        /// ascending order ends up descending. List.Sort is not stable, so equal items can end in
        /// any order.
        /// </summary>
        private void SortByHeight(List<TileReuseDataHorizontal> list)
        {
            list.Sort(new TileReuseHeightComparer<TileReuseDataHorizontal>());
            list.Reverse();
        }

        /// <summary>
        /// The same reverse-after-sort pattern, using TileReuseWidthComparer.
        /// </summary>
        private void SortByWidth(List<TileReuseDataHorizontal> list)
        {
            list.Sort(new TileReuseWidthComparer<TileReuseDataHorizontal>());
            list.Reverse();
        }


        /// <summary>
        /// Sorts the list by unit bounds width, narrowest first, in place.
        /// </summary>
        private void SortUnitBoundsAscending(List<TileReuseDataHorizontal> list)
        {
            // List.Sort is not stable, so entries of equal width can swap places.
            list.Sort((a, b) => a.UnitBounds.Width.CompareTo(b.UnitBounds.Width));
        }

        /// <summary>
        /// Sorts the list by unit bounds height, tallest first, in place.
        /// </summary>
        private void SortUnitBoundsDescending(List<TileReuseDataHorizontal> list)
        {
            list.Sort((a, b) => b.UnitBounds.Height.CompareTo(a.UnitBounds.Height));
        }

        private void SortPossibleOffcuts(TileReuseDataHorizontal tileReuseDataHorizontal)
        {
            // Orders a tile's possible offcuts by the Y of their bounds, lowest first, in place.
            tileReuseDataHorizontal.PossibleOffcuts.Sort((a, b) => a.Bounds.Y.CompareTo(b.Bounds.Y));
        }
    }
}
