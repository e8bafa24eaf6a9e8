/*
 * Places smaller worktop pieces inside the rectangular offcuts of larger ones, then tries to cut
 * bullnose pieces from the leftover strips. FitItemsIntoOffcuts works on a copy of the tile list.
 * A first pass uses FindMainItem to pair each item with its region's main item and moves later
 * items from that main item's region, or from its offcuts' acceptor regions, into the item's
 * offcuts. A second pass drops the region rule and tries every later item that hosts nothing. Each
 * placement records a FreeTileOffcut on the host, calls CutUsedOffcut and removes the placed item
 * from both the copy and the caller's list, so the caller's list shrinks in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Geom2D.Shapes;
using TileOffcutLocationTypes = Priteza.Datamodel.Tiles.Tiling.TileOffcuts.TileOffcutLocationTypes;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
    /// <summary>
    /// Worktop tile calculator.
    /// </summary>
    public partial class WorktopTileCalculator
    {
        /// <summary>
        /// Use this method to find items that will fit into offcuts of others
        /// </summary>
        /// <param name="tiles">The tiles.</param>
        private void FitItemsIntoOffcuts(List<TileReuseDataHorizontal> tiles)
        {
            // Used only by the bullnose size check at the end, in the same units as the piece
            // bounds.
            double tolerance = 0.1;
            // Scanning a copy lets placed items drop out of the scan with RemoveAt by index, while
            // the caller's list is updated separately with Remove.
            List<TileReuseDataHorizontal> remaining = new List<TileReuseDataHorizontal>();
            remaining.AddRange(tiles);
            int count = remaining.Count;
            // With no other item, nothing can be placed, and the bullnose step is skipped too.
            if (count <= 1)
            {
                return;
            }

            // The last item is never a host: only items after the host are tried as guests, so the
            // host index never shifts when a guest is removed.
            for (int itemIndex = 0; itemIndex < count - 1; itemIndex++)
            {
                TileReuseDataHorizontal item = remaining[itemIndex];
                List<TileOffcut> possibleOffcuts = item.PossibleOffcuts;
                // Items with a textured region but no tiled region are matched by the textured
                // region instead.
                VisibleRegion region = item.TileRegion.TiledRegion;
                if (region == null)
                {
                    region = item.TexturedRegion;
                }

                bool isTileImageType = item.TexturedRegion != null;

                // Every item is looked up under the tile ID of tiles[0]. That entry stays in the
                // list, because only entries after the current host are ever removed.
                TileReuseDataHorizontal mainItem = FindMainItem(tiles[0].TileRegion.Tile.TileID, region);
                if (mainItem != null)
                {
                    // If the item sits in the main item's own region, this block is skipped and
                    // only the main item's offcut acceptor regions below are tried.
                    bool differentRegion = mainItem.TileRegion.TiledRegion != item.TileRegion.TiledRegion;
                    if (isTileImageType)
                    {
                        differentRegion = mainItem.TexturedRegion != item.TexturedRegion;
                    }

                    if (differentRegion)
                    {
                        TiledRegion acceptorRegion = mainItem.TileRegion.TiledRegion;
                        // Since && binds tighter than ||, this reads as a tiled item whose main
                        // item has a tiled region, or a textured item whose main item has a
                        // textured region.
                        if (acceptorRegion != null && !isTileImageType || isTileImageType && mainItem.TexturedRegion != null)
                        {
                            for (int otherIndex = itemIndex + 1; otherIndex < count; otherIndex++)
                            {
                                TileReuseDataHorizontal other = remaining[otherIndex];
                                int offcutCount = possibleOffcuts.Count;
                                // Tiled items take guests only from the main item's tiled region.
                                // Textured items take guests whose textured region equals the main
                                // item's.
                                if (isTileImageType || other.TileRegion.TiledRegion == acceptorRegion)
                                {
                                    if (!isTileImageType || other.TexturedRegion == mainItem.TexturedRegion)
                                    {
                                        for (int offcutIndex = 0; offcutIndex < offcutCount; offcutIndex++)
                                        {
                                            RectangleTileOffcut offcut = possibleOffcuts[offcutIndex] as RectangleTileOffcut;
                                            // The offcut must enclose the guest's shape bounds,
                                            // and touching edges count. An offcut spanning 0–300
                                            // by 0–200 takes a guest spanning 0–300 by 50–150, but
                                            // not one reaching 300.01 in X.
                                            if (!(offcut.Bounds.MinX > other.ShapeBounds.MinX) && !(offcut.Bounds.MinY > other.ShapeBounds.MinY) && !(offcut.Bounds.MaxX < other.ShapeBounds.MaxX) && !(offcut.Bounds.MaxY < other.ShapeBounds.MaxY))
                                            {
                                                // The bounds are copied before the guest's offcut
                                                // data is changed, and this copy is what
                                                // CutUsedOffcut is given as the used space.
                                                Rectangle2D usedBounds = new Rectangle2D(other.ShapeBounds.X, other.ShapeBounds.Y, other.ShapeBounds.Width, other.ShapeBounds.Height);
                                                // A placed guest no longer offers offcuts of its
                                                // own.
                                                other.PossibleOffcuts.Clear();
                                                Area area = new Area(other.TileShape);
                                                FreeTileOffcut freeOffcut = new FreeTileOffcut(area, true);
                                                // The FreeTileOffcut describes the guest's shape
                                                // inside the host: it gets the guest's tile region
                                                // and the host's shape and area.
                                                freeOffcut.SetAcceptorRegion(other.TileRegion, area, item.TileShape, new Area(item.TileShape).CalculateArea());
                                                item.Offcuts.Add(freeOffcut);
                                                CutUsedOffcut(offcut, item, other, usedBounds, MARGIN);
                                                offcutCount = item.PossibleOffcuts.Count;
                                                remaining.RemoveAt(otherIndex);
                                                tiles.Remove(other);
                                                count--;
                                                // Setting otherIndex to count ends the guest loop
                                                // once break leaves the offcut loop, so this block
                                                // places at most one guest per host.
                                                otherIndex = count;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Count is re-read on each pass, so offcuts added to the main item during this
                    // loop are visited as well.
                    for (int mainOffcutIndex = 0; mainOffcutIndex < mainItem.Offcuts.Count; mainOffcutIndex++)
                    {
                        TiledRegion acceptorRegion = mainItem.Offcuts[mainOffcutIndex].AcceptorRegion.TiledRegion;
                        // Offcuts whose acceptor is the item's own tiled region are skipped. Only
                        // other regions served by the main item are searched for guests.
                        if (acceptorRegion != item.TileRegion.TiledRegion)
                        {
                            TexturedRegion texturedRegion = null;
                            // A null acceptor tiled region marks a textured acceptor. Its textured
                            // region then selects the guests, and the offcut is skipped if it has
                            // neither.
                            if (acceptorRegion == null)
                            {
                                texturedRegion = ((FreeTileOffcut)mainItem.Offcuts[mainOffcutIndex]).TexturedRegion;
                                if (texturedRegion == null)
                                {
                                    continue;
                                }
                            }

                            for (int otherIndex = itemIndex + 1; otherIndex < count; otherIndex++)
                            {
                                TileReuseDataHorizontal other = remaining[otherIndex];
                                int offcutCount = possibleOffcuts.Count;
                                if (texturedRegion != null || other.TileRegion.TiledRegion == acceptorRegion)
                                {
                                    // In the textured case, a guest must have a textured region
                                    // equal to the acceptor's. In the tiled case, the tiled-region
                                    // test above is enough.
                                    if (texturedRegion == null || (other.TexturedRegion != null && other.TexturedRegion == texturedRegion))
                                    {
                                        for (int offcutIndex = 0; offcutIndex < offcutCount; offcutIndex++)
                                        {
                                            RectangleTileOffcut offcut = possibleOffcuts[offcutIndex] as RectangleTileOffcut;
                                            if (!(offcut.Bounds.MinX > other.ShapeBounds.MinX) && !(offcut.Bounds.MinY > other.ShapeBounds.MinY) && !(offcut.Bounds.MaxX < other.ShapeBounds.MaxX) && !(offcut.Bounds.MaxY < other.ShapeBounds.MaxY))
                                            {
                                                Rectangle2D usedBounds = new Rectangle2D(other.ShapeBounds.X, other.ShapeBounds.Y, other.ShapeBounds.Width, other.ShapeBounds.Height);
                                                other.PossibleOffcuts.Clear();
                                                Area area = new Area(other.TileShape);
                                                // Unlike the first block, this record also carries
                                                // the guest's textured region. FindMainItem can then
                                                // later match regions through it.
                                                FreeTileOffcut freeOffcut = new FreeTileOffcut(area, true) { TexturedRegion = other.TexturedRegion };
                                                freeOffcut.SetAcceptorRegion(other.TileRegion, area, item.TileShape, new Area(item.TileShape).CalculateArea());
                                                item.Offcuts.Add(freeOffcut);
                                                CutUsedOffcut(offcut, item, other, usedBounds, MARGIN);
                                                offcutCount = item.PossibleOffcuts.Count;
                                                remaining.RemoveAt(otherIndex);
                                                tiles.Remove(other);
                                                count--;
                                                otherIndex = count;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Placements above shrank remaining, so the bound is re-read before the region-free
            // pass.
            count = remaining.Count;

            // This pass ignores regions: any later remaining item may go into any of the host's
            // rectangle offcuts.
            for (int itemIndex = 0; itemIndex < count - 1; itemIndex++)
            {
                TileReuseDataHorizontal item = remaining[itemIndex];
                List<TileOffcut> possibleOffcuts = item.PossibleOffcuts;
                int offcutCount = possibleOffcuts.Count;
                if (possibleOffcuts.Count != 0)
                {
                    for (int offcutIndex = 0; offcutIndex < offcutCount; offcutIndex++)
                    {
                        RectangleTileOffcut offcut = possibleOffcuts[offcutIndex] as RectangleTileOffcut;

                        bool fitted = false;

                        for (int otherIndex = itemIndex + 1; otherIndex < count; otherIndex++)
                        {
                            fitted = false;
                            TileReuseDataHorizontal other = remaining[otherIndex];
                            // Items with no possible offcuts, or that already host offcuts, are
                            // never moved into another item.
                            if (other.PossibleOffcuts.Count == 0 || other.Offcuts.Count > 0)
                            {
                                continue;
                            }

                            Rectangle2D otherBounds = other.ShapeBounds;
                            if (!(offcut.Bounds.MinX > otherBounds.MinX) && !(offcut.Bounds.MinY > otherBounds.MinY) && !(offcut.Bounds.MaxX < otherBounds.MaxX) && !(offcut.Bounds.MaxY < otherBounds.MaxY))
                            {
                                Rectangle2D usedBounds = new Rectangle2D(otherBounds.X, otherBounds.Y, otherBounds.Width, otherBounds.Height);

                                other.PossibleOffcuts.Clear();

                                Area area = new Area(other.TileShape);
                                FreeTileOffcut freeOffcut = new FreeTileOffcut(area, true) { TexturedRegion = other.TexturedRegion };
                                freeOffcut.SetAcceptorRegion(other.TileRegion, area, item.TileShape, new Area(item.TileShape).CalculateArea());
                                item.Offcuts.Add(freeOffcut);
                                // Remove on tiles and RemoveAt on remaining take out the same
                                // guest, because it sits after the host in both lists.
                                CutUsedOffcut(offcut, item, other, usedBounds, MARGIN);
                                tiles.Remove(other);
                                remaining.RemoveAt(otherIndex);
                                count--;
                                fitted = true;
                                break;
                            }
                        }

                        if (fitted)
                        {
                            // After a placement, the offcut scan restarts at index 0 (the loop's
                            // increment turns −1 into 0) over the host's current PossibleOffcuts,
                            // re-read after CutUsedOffcut.
                            offcutIndex = -1;
                            possibleOffcuts = item.PossibleOffcuts;
                            offcutCount = possibleOffcuts.Count;
                        }
                        else
                        {
                            // An offcut that fits no guest stays on the host if it has an acceptor
                            // region and is dropped otherwise. Stepping the index back keeps the
                            // scan at the element that moved into its slot.
                            if (offcut.AcceptorRegion != null)
                            {
                                continue;
                            }

                            item.PossibleOffcuts.RemoveAt(offcutIndex);
                            offcutIndex--;
                            offcutCount = possibleOffcuts.Count;
                        }
                    }
                }
            }

            // this remaining part relates to working with bullnose pieces
            List<TileReuseDataHorizontal> bullnosePieces = BullnoseItems.ContainsKey(tiles[0].TileRegion.Tile.TileID) ? BullnoseItems[tiles[0].TileRegion.Tile.TileID] : null;
            // The bullnose list is the one stored in BullnoseItems, so pieces removed below are
            // also gone from that map. The step runs only if pieces exist and some item is left.
            if (bullnosePieces == null || bullnosePieces.Count <= 0 || remaining.Count <= 0)
            {
                return;
            }

            count = remaining.Count;
            // The first piece's size sets the strip area used for every item.
            double bullnoseWidth = bullnosePieces[0].TileWidth;
            double bullnoseHeight = bullnosePieces[0].TileHeight;

            foreach (TileReuseDataHorizontal item in remaining)
            {
                Rectangle2D unitBounds = item.UnitBounds;
                // The conditional gives zero unless the gap above the unit exceeds twice MARGIN,
                // so a strip is added only then. With a 600×100 bullnose and MaxY at 40, the strip
                // starts at 40 plus MARGIN and is 60 minus MARGIN tall.
                if ((bullnoseHeight - unitBounds.MaxY > 2 * MARGIN ? bullnoseHeight - unitBounds.MaxY : 0) > 0)
                {
                    RectangleTileOffcut newOffcut = new RectangleTileOffcut(new Rectangle2D(0, unitBounds.MaxY + MARGIN, bullnoseWidth, bullnoseHeight - unitBounds.MaxY - MARGIN), TileOffcutLocationTypes.Unknown);
                    item.PossibleOffcuts.Add(newOffcut);
                }
                // The right-hand strip spans the full bullnose height, so it overlaps the top
                // strip in the corner. Each strip is offered on its own.
                if ((bullnoseWidth - unitBounds.MaxX > 2 * MARGIN ? bullnoseWidth - unitBounds.MaxX : 0) > 0)
                {
                    RectangleTileOffcut newOffcut = new RectangleTileOffcut(new Rectangle2D(unitBounds.MaxX + MARGIN, 0, bullnoseWidth - unitBounds.MaxX - MARGIN, bullnoseHeight), TileOffcutLocationTypes.Unknown);
                    item.PossibleOffcuts.Add(newOffcut);
                }

                int offcutCount = item.PossibleOffcuts.Count;
                for (int offcutIndex = 0; offcutIndex < offcutCount; offcutIndex++)
                {
                    RectangleTileOffcut offcut = (RectangleTileOffcut)item.PossibleOffcuts[offcutIndex];
                    Rectangle2D offcutBounds = offcut.Bounds;

                    // pieceIndex is checked against the live count, which shrinks as pieces are
                    // removed.
                    for (int pieceIndex = 0; pieceIndex < bullnosePieces.Count; pieceIndex++)
                    {
                        TileReuseDataHorizontal piece = bullnosePieces[pieceIndex];
                        Rectangle2D pieceBounds = piece.ShapeBounds;
                        // A piece is skipped when the offcut's width is short of both the piece's
                        // width and height (beyond tolerance), or likewise its height, so either
                        // rotation may fit. Example: an 80×30 offcut takes a 30×79.95 piece but
                        // not a 25×81 one. The VerifyDoubleOffcut check must also pass.
                        if (offcutBounds.Width - pieceBounds.Width < -tolerance && offcutBounds.Width - pieceBounds.Height < -tolerance || offcutBounds.Height - pieceBounds.Height < -tolerance && offcutBounds.Height - pieceBounds.Width < -tolerance || !VerifyDoubleOffcut(item, piece, offcut, true, 0d))
                        {
                            continue;
                        }

                        // A fitting piece is taken out of the shared list, and the offcut scan
                        // restarts from the first offcut with its count re-read. Each offcut can
                        // then take another piece as long as one fits.
                        bullnosePieces.Remove(piece);
                        offcutIndex = -1;
                        offcutCount = item.PossibleOffcuts.Count;
                        break;
                    }
                }

                // On this path, every remaining item leaves with an empty PossibleOffcuts list,
                // and the added strips are discarded with it.
                item.PossibleOffcuts.Clear();
            }
        }

        /// <summary>
        /// Gets the tile reuse data for a tile ID and corresponding region.
        /// </summary>
        /// <param name="tileID">The tile identifier.</param>
        /// <param name="region">The region.</param>
        /// <returns>
        /// The tile reuse data corresponding to the parameters
        /// </returns>
        private TileReuseDataHorizontal FindMainItem(uint tileID, VisibleRegion region)
        {
            // Returns the first main item, in list order, whose tiled or textured region is the
            // given one, or whose offcuts have that region as acceptor tiled region or textured
            // region. Otherwise it returns null.
            foreach (TileReuseDataHorizontal tileReuseDataHorizontal in TileReuseDataTileImage[tileID])
            {
                if (!tileReuseDataHorizontal.IsMainItem)
                {
                    continue;
                }

                if (tileReuseDataHorizontal.TileRegion.TiledRegion == region)
                {
                    return tileReuseDataHorizontal;
                }

                if (tileReuseDataHorizontal.TexturedRegion == region)
                {
                    return tileReuseDataHorizontal;
                }

                // Each offcut of a main item is read as a FreeTileOffcut. A main item therefore
                // also answers for regions that receive pieces from its offcuts.
                foreach (FreeTileOffcut freeTileOffcut in tileReuseDataHorizontal.Offcuts)
                {
                    if (freeTileOffcut.AcceptorRegion.TiledRegion == region)
                    {
                        return tileReuseDataHorizontal;
                    }

                    if (freeTileOffcut.TexturedRegion == region)
                    {
                        return tileReuseDataHorizontal;
                    }
                }
            }

            return null;
        }
    }
}
