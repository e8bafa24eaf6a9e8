/*
 * Works out, for each tile item number, how the offcuts left by tiling worktops and backsplashes
 * can be reused, under four strategies: TileImage, LessTiles, LessTiles90 and Custom. Calculate
 * resets every result dictionary, collects the worktop faces and surfaces, and lays out the
 * backsplash tiles. It then adds offcut candidates and sorts them, and builds each strategy's
 * list, numbering the items through the shared processCounter. TileReuseData returns one list per
 * tile, chosen through SelectedTileReuseTypes, while GetTileReuseData returns all four. Both index
 * dictionaries that Calculate fills, so Calculate must run first; ClearData nulls that state
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using System.Xml.Linq;
using Priteza.Geom2D.Shapes;
using BacksplashLayout;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
    public partial class WorktopTileCalculator
    {
        private Dictionary<TransformHelper.StretchType, Vector2D> directionVectors;
        public static WorktopTileCalculator Instance { get { return _instance; } }
        /// <summary>
        /// For each construction face, maps each worktop region to its backsplash regions, each
        /// paired with a segment; Calculate walks it to lay out backsplash tiles one worktop region
        /// at a time.
        /// </summary>
        private Dictionary<ConstructionFace, Dictionary<WorktopRegion, List<(BacksplashRegion, Segment2D)>>> BacksplashData { get; set; }
        /// <summary>
        /// Returns null while Tiles or SelectedTileReuseTypes is null, as after ClearData.
        /// Otherwise it builds a new dictionary on each read, taking one list per tile key. The
        /// lists themselves are not copied, so the caller gets the stored list objects.
        /// </summary>
        public Dictionary<uint, List<TileReuseDataHorizontal>> TileReuseData
        {
            get
            {
                // Each indexer below throws KeyNotFoundException if the tile key is missing from
                // SelectedTileReuseTypes or from the chosen dictionary; the last loops of
                // Calculate give every key in Tiles a selection.
                if (Tiles == null || SelectedTileReuseTypes == null)
                {
                    return null;
                }
                Dictionary<uint, List<TileReuseDataHorizontal>> tileReuseData = new Dictionary<uint, List<TileReuseDataHorizontal>>();
                foreach (KeyValuePair<uint, Tile> kvp in Tiles)
                {
                    if (SelectedTileReuseTypes[kvp.Key] == TileReuseTypes.LessTiles)
                    {
                        tileReuseData.Add(kvp.Key, this.TileReuseDataVertical[kvp.Key]);
                    }
                    else if (SelectedTileReuseTypes[kvp.Key] == TileReuseTypes.LessTiles90)
                    {
                        tileReuseData.Add(kvp.Key, this.TileReuseDataVertical90[kvp.Key]);
                    }
                    else if (SelectedTileReuseTypes[kvp.Key] == TileReuseTypes.Custom)
                    {
                        tileReuseData.Add(kvp.Key, this.TileReuseDataCustom[kvp.Key]);
                    }
                    else
                    {
                        // Any selection other than LessTiles, LessTiles90 or Custom falls through
                        // to the TileImage list.
                        tileReuseData.Add(kvp.Key, this.TileReuseDataTileImage[kvp.Key]);
                    }
                }
                return tileReuseData;
            }
        }
        /// <summary>
        /// Only changes tiles that already have a selection, and unknown numbers are ignored, so
        /// the tile must have been added by Calculate first. SelectedTileReuseTypes must be
        /// non-null.
        /// </summary>
        public void SetTileReuseType(uint tile, TileReuseTypes type)
        {
            if (SelectedTileReuseTypes.ContainsKey(tile))
            {
                SelectedTileReuseTypes[tile] = type;
            }
        }
        /// <summary>
        /// Keys the result by Tile object rather than item number. Every key in Tiles must have an
        /// entry in all four strategy dictionaries or an indexer throws, and two item numbers
        /// sharing one Tile instance make Add throw ArgumentException.
        /// </summary>
        public Dictionary<Tile, Dictionary<TileReuseTypes, List<TileReuseDataHorizontal>>> GetTileReuseData()
        {
            Dictionary<Tile, Dictionary<TileReuseTypes, List<TileReuseDataHorizontal>>> tileReuseData = new Dictionary<Tile, Dictionary<TileReuseTypes, List<TileReuseDataHorizontal>>>();
            foreach (KeyValuePair<uint, Tile> kvp in Tiles)
            {
                Dictionary<TileReuseTypes, List<TileReuseDataHorizontal>> dic = new Dictionary<TileReuseTypes, List<TileReuseDataHorizontal>>();
                dic.Add(TileReuseTypes.TileImage, TileReuseDataTileImage[kvp.Key]);
                dic.Add(TileReuseTypes.LessTiles, this.TileReuseDataVertical[kvp.Key]);
                dic.Add(TileReuseTypes.LessTiles90, this.TileReuseDataVertical90[kvp.Key]);
                dic.Add(TileReuseTypes.Custom, this.TileReuseDataCustom[kvp.Key]);
                tileReuseData.Add(kvp.Value, dic);
            }
            return tileReuseData;
        }
        public Dictionary<uint, List<TileReuseDataHorizontal>> TileReuseDataTileImage { get; set; }
        /// <summary>
        /// Items whose lists get extra edge offcuts in Calculate and are later appended, sorted,
        /// after the matching TileImage list.
        /// </summary>
        public Dictionary<uint, List<TileReuseDataHorizontal>> TileReuseDataToSort { get; set; }
        public Dictionary<uint, Tile> Tiles { get; set; }
        /// <summary>
        /// Survives Calculate, unlike the other results, so a strategy chosen for a tile is kept
        /// across recalculations as long as the tile is still present.
        /// </summary>
        public Dictionary<uint, TileReuseTypes> SelectedTileReuseTypes { get; set; }
        /// <summary>
        /// Holds a fresh list only while Calculate runs; it is set to null at the end of the run.
        /// </summary>
        public List<TiledRegion> UsedTiledRegions { get; set; }
        private List<BacksplashRegion> Worktops { get; set; }
        private List<ConstructionFace> PossibleBacksplashFaces { get; set; }
        /// <summary>
        /// Keyed by tile item number like the other dictionaries; its lists are sorted by width and
        /// appended after the TileImage list of the same tile.
        /// </summary>
        private Dictionary<uint, List<TileReuseDataHorizontal>> KitchenRegions { get; set; }
        private Dictionary<Surface, TiledRegion> CountertopRegions { get; set; }
        /// <summary>
        /// Also nulls SelectedTileReuseTypes, so any chosen strategies are lost; the next Calculate
        /// starts with an empty selection and gives every tile TileImage.
        /// </summary>
        public void ClearData()
        {
            processCounter = 0;
            this.TileReuseDataTileImage = null;
            this.TileReuseDataToSort = null;
            this.BacksplashData = null;
            this.Tiles = null;
            this.SelectedTileReuseTypes = null;
            this.UsedTiledRegions = null;
            this.Worktops = null;
            this.KitchenRegions = null;
            this.PossibleBacksplashFaces = null;
            this.TileReuseDataVertical = null;
            this.TileReuseDataVertical90 = null;
            this.TileReuseDataCustom = null;
            this.BullnoseItems = null;
        }
        public void Calculate()
        {
            // Copies this class's MARGIN into the static MARGIN on TileReuseData, so code there
            // uses the same gap for the whole run.
            Priteza.Datamodel.Tiles.Tiling.TileOffcuts.TileReuseData.MARGIN = MARGIN;

            this.densityQuotient = 5; // minimum offcut dimension to save
            processCounter = 0;
            // DEFAULT_TILE_HEIGHT is reset from DEFAULT_TILE_WIDTH on every run, so each calculation starts from the same value.
            DEFAULT_TILE_HEIGHT = DEFAULT_TILE_WIDTH;
            this.TileReuseDataTileImage = new Dictionary<uint, List<TileReuseDataHorizontal>>();
            this.TileReuseDataToSort = new Dictionary<uint, List<TileReuseDataHorizontal>>();
            this.BacksplashData = new Dictionary<ConstructionFace, Dictionary<WorktopRegion, List<(BacksplashRegion, Segment2D)>>>();
            this.TileReuseDataVertical = new Dictionary<uint, List<TileReuseDataHorizontal>>();
            this.TileReuseDataVertical90 = new Dictionary<uint, List<TileReuseDataHorizontal>>();
            this.TileReuseDataCustom = new Dictionary<uint, List<TileReuseDataHorizontal>>();
            this.BullnoseItems = new Dictionary<uint, List<TileReuseDataHorizontal>>();
            this.Tiles = new Dictionary<uint, Tile>();
            // Only created when missing, so earlier selections carry over; entries for tiles that
            // no longer exist are removed at the end.
            if (this.SelectedTileReuseTypes == null)
            {
                this.SelectedTileReuseTypes = new Dictionary<uint, TileReuseTypes>();
            }
            this.UsedTiledRegions = new List<TiledRegion>();
            this.Worktops = new List<BacksplashRegion>();
            List<PlaneSurface> list = new List<PlaneSurface>();
            this.KitchenRegions = new Dictionary<uint, List<TileReuseDataHorizontal>>();
            this.PossibleBacksplashFaces = this.GetWorktopRoomFaces();
            this.CollectWorktopSurfaces(list);
            // BacksplashData was created empty just above, so any entry walked here was added
            // during the two calls before this loop.
            foreach (KeyValuePair<ConstructionFace, Dictionary<WorktopRegion, List<(BacksplashRegion, Segment2D)>>> kvp in this.BacksplashData)
            {
                foreach (KeyValuePair<WorktopRegion, List<(BacksplashRegion, Segment2D)>> kvp2 in kvp.Value)
                {
                    this.LayOutBacksplashTiles(kvp2.Key, kvp2.Value);
                }
            }
            foreach (BacksplashRegion y in this.Worktops)
            {
                this.CalculatePossibleOffcuts(y);
            }
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp3 in this.TileReuseDataToSort)
            {
                foreach (TileReuseDataHorizontal tileReuseDataHorizontal in kvp3.Value)
                {
                    // The unit bounds give the used part of the tile in tile-local coordinates,
                    // with origin at the tile corner. The free strips lie beyond MaxY and MaxX,
                    // one MARGIN away from them.
                    Rectangle2D unitBounds = tileReuseDataHorizontal.GetUnitBounds();

                    // Example: with TileHeight 300, MaxY 200 and MARGIN 2, remainingHeight is 98.
                    // That is more than 5, so a strip at y 202, 300 wide and 98 high, is added.
                    double remainingHeight = tileReuseDataHorizontal.TileHeight - unitBounds.MaxY - MARGIN;
                    if (remainingHeight > this.densityQuotient)
                    {
                        tileReuseDataHorizontal.PossibleOffcuts.Add(new RectangleTileOffcut(new Rectangle2D(0, unitBounds.MaxY + MARGIN, tileReuseDataHorizontal.TileWidth, remainingHeight), TileOffcutLocationTypes.Other));
                    }
                    // This strip spans the full tile height and the top strip spans the full
                    // width, so when both are added they overlap in the corner beyond MaxX and
                    // MaxY.
                    double remainingWidth = tileReuseDataHorizontal.TileWidth - unitBounds.MaxX - MARGIN;
                    if (remainingWidth > this.densityQuotient)
                    {
                        tileReuseDataHorizontal.PossibleOffcuts.Add(new RectangleTileOffcut(new Rectangle2D(unitBounds.MaxX + MARGIN, 0, remainingWidth, tileReuseDataHorizontal.TileHeight), TileOffcutLocationTypes.Other));
                    }
                }
            }
            // Offcut candidates are added before SortTileImageGroupsByWidth and the SortByWidth passes run, so those steps see
            // the new PossibleOffcuts.
            this.SortTileImageGroupsByWidth();
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp4 in this.TileReuseDataToSort)
            {
                this.SortByWidth(kvp4.Value);
            }
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp5 in this.KitchenRegions)
            {
                this.SortByWidth(kvp5.Value);
            }
            // From here densityQuotient is reused as an area threshold. CalculateCustomReuseData keeps only
            // tile regions of at least densityQuotient * densityQuotient, so 10000 requires 100,000,000 square units of
            // area.
            this.densityQuotient = 10000;
            // Must run before CalculateTileImageReuseData. That method appends the
            // TileReuseDataToSort and KitchenRegions lists onto the TileImage lists, and
            // CalculateLessTiles passes each of the three dictionaries to AddReuseMatrix
            // separately. After the merge, those items would go through AddReuseMatrix twice.
            this.CalculateLessTiles();
            this.CalculateTileImageReuseData();
            // Restarting at zero numbers the Custom items from 1. The numbers run on across all
            // tile keys and do not restart per tile.
            processCounter = 0;
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp6 in this.TileReuseDataCustom)
            {
                this.FitItemsIntoOffcuts(kvp6.Value);
                foreach (TileReuseDataHorizontal tileReuseDataHorizontal2 in kvp6.Value)
                {
                    tileReuseDataHorizontal2.SetID_(++processCounter);
                }
            }
            // A tile with no chosen strategy defaults to TileImage, so TileReuseData finds a
            // selection for every tile.
            foreach (KeyValuePair<uint, Tile> kvp7 in Tiles)
            {
                if (!SelectedTileReuseTypes.ContainsKey(kvp7.Key))
                {
                    SelectedTileReuseTypes.Add(kvp7.Key, TileReuseTypes.TileImage);
                }
            }
            // Keys are collected first because removing from SelectedTileReuseTypes while
            // enumerating it would throw InvalidOperationException.
            List<uint> toRemove = new List<uint>();
            foreach (KeyValuePair<uint, TileReuseTypes> kvp8 in SelectedTileReuseTypes)
            {
                if (!Tiles.ContainsKey(kvp8.Key))
                {
                    toRemove.Add(kvp8.Key);
                }
            }
            foreach (uint key in toRemove)
            {
                SelectedTileReuseTypes.Remove(key);
            }
            this.UsedTiledRegions = null;
        }
        /// <summary>
        /// Builds one Custom list for each key in TileReuseDataVertical, using only main items. Add
        /// throws if a key already exists, so this runs once per fresh TileReuseDataCustom. Items
        /// without a TiledRegion yield a single region only when their surface is an
        /// AdvancedCounterTopMural. Each other TiledRegion contributes all of its tile regions that
        /// pass the area threshold.
        /// </summary>
        private void CalculateCustomReuseData()
        {
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp in this.TileReuseDataVertical)
            {
                List<TiledRegion> tiledRegions = new List<TiledRegion>();
                this.TileReuseDataCustom.Add(kvp.Key, new List<TileReuseDataHorizontal>());
                foreach (TileReuseDataHorizontal tileReuseDataHorizontal in kvp.Value)
                {
                    if (tileReuseDataHorizontal.IsMainItem)
                    {
                        if (tileReuseDataHorizontal.TileRegion.TiledRegion == null)
                        {
                            TexturedRegion mainRegion = tileReuseDataHorizontal.TexturedRegion;
                            TileRegion newRegion = new TileRegion(tileReuseDataHorizontal.TileRegion.Tile, new AffineTransform());
                            // Without a TiledRegion and on any other construction, the item adds
                            // nothing to the Custom list.
                            if (mainRegion.Surface.Construction is AdvancedCounterTopMural)
                            {
                                double tileWidth = tileReuseDataHorizontal.TileRegion.Tile.Width;
                                double tileHeight = tileReuseDataHorizontal.TileRegion.Tile.Height;
                                // A quarter turn (90 or 270) swaps tile width and height, as the
                                // mural's map size does; 0 and 180 keep them.
                                if (System.Math.Abs(System.Math.Abs((mainRegion.Surface.Construction as AdvancedCounterTopMural).TextureTileAngle % 180) - 90) < 0.1)
                                {
                                    tileWidth = tileReuseDataHorizontal.TileRegion.Tile.Height;
                                    tileHeight = tileReuseDataHorizontal.TileRegion.Tile.Width;
                                }
                                // Only the size of these bounds is used; the rectangle's position
                                // comes from the mural's map translation.
                                Rectangle2D bounds = mainRegion.Area.GetBounds();
                                // The shift is written back into the mural itself, so this
                                // calculation changes the construction. For example, a translation
                                // of 120 with a tile width of 300 becomes -180, which places the
                                // rectangle below at x 180.
                                if ((mainRegion.Surface.Construction as AdvancedCounterTopMural).MapTranslationX > 0)
                                {
                                    (mainRegion.Surface.Construction as AdvancedCounterTopMural).MapTranslationX = (mainRegion.Surface.Construction as AdvancedCounterTopMural).MapTranslationX - tileWidth;
                                }
                                if ((mainRegion.Surface.Construction as AdvancedCounterTopMural).MapTranslationY > 0)
                                {
                                    (mainRegion.Surface.Construction as AdvancedCounterTopMural).MapTranslationY = (mainRegion.Surface.Construction as AdvancedCounterTopMural).MapTranslationY - tileHeight;
                                }
                                Area area = new Area(new Rectangle2D(-(mainRegion.Surface.Construction as AdvancedCounterTopMural).MapTranslationX, -(mainRegion.Surface.Construction as AdvancedCounterTopMural).MapTranslationY, bounds.Width, bounds.Height));
                                // Angles within one degree of zero are left unrotated. For a
                                // larger angle, the region and a single tile rectangle are both
                                // rotated. The region is then moved by the rotated tile's minimum
                                // corner, so that corner sits at the origin.
                                if (System.Math.Abs((mainRegion.Surface.Construction as AdvancedCounterTopMural).TextureTileAngle) > 1)
                                {
                                    AffineTransform instance = AffineTransform.GetRotateInstance((mainRegion.Surface.Construction as AdvancedCounterTopMural).TextureTileAngle * System.Math.PI / 180.0);
                                    area = instance.CreateTransformedArea(area);
                                    Rectangle2D bounds2 = instance.CreateTransformedArea(new Area(new Rectangle2D(tileWidth, tileHeight))).GetBounds();
                                    area = area.CreateTransformedArea(AffineTransform.GetTranslateInstance(-bounds2.X, -bounds2.Y));
                                }
                                newRegion.SetArea(area);
                                // The item's bounds are those of the area after any rotation and
                                // shift.
                                TileReuseDataHorizontal item = new TileReuseDataHorizontal(newRegion, area.GetBounds(), true, false);
                                item.TexturedRegion = mainRegion;
                                this.TileReuseDataCustom[kvp.Key].Add(item);
                            }
                        }
                        else if (!tiledRegions.Contains(tileReuseDataHorizontal.TileRegion.TiledRegion))
                        {
                            tiledRegions.Add(tileReuseDataHorizontal.TileRegion.TiledRegion);
                            // ToArray takes a copy, so the loop walks a fixed snapshot of the
                            // regions.
                            TileRegion[] array = ((List<TileRegion>)tileReuseDataHorizontal.TileRegion.TiledRegion.TileRegions).ToArray();
                            for (int i = 0; i < array.Length; i++)
                            {
                                TileRegion cloneRegion = array[i];
                                // Regions with no area, or with an area below densityQuotient squared, are
                                // skipped.
                                if (cloneRegion.Area != null && cloneRegion.Area.CalculateArea() >= this.densityQuotient * this.densityQuotient)
                                {
                                    Rectangle2D rectangle2D = GetTileRegionArea(cloneRegion, 1.0).GetBounds();
                                    TileReuseDataHorizontal tileReuseDataHorizontal2 = new TileReuseDataHorizontal(cloneRegion, rectangle2D, true, false);
                                    this.TileReuseDataCustom[kvp.Key].Add(tileReuseDataHorizontal2);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Passes each of the TileImage, TileReuseDataToSort and KitchenRegions lists to
        /// AddReuseMatrix. Every key in those three dictionaries needs an entry in Tiles, or the
        /// Tiles indexer throws.
        /// </summary>
        public void CalculateLessTiles()
        {
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp in this.TileReuseDataTileImage)
            {
                Tile tile = Tiles[kvp.Key];
                this.AddReuseMatrix(tile, kvp.Value);
            }
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp in this.TileReuseDataToSort)
            {
                Tile tile = Tiles[kvp.Key];
                this.AddReuseMatrix(tile, kvp.Value);
            }
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp in this.KitchenRegions)
            {
                Tile tile = Tiles[kvp.Key];
                this.AddReuseMatrix(tile, kvp.Value);
            }
            // Runs after the AddReuseMatrix passes and before the TileReuseDataVertical lists are
            // sorted and numbered, so it reads those lists in their unsorted order.
            this.CalculateCustomReuseData();
            // Both orientations get the same sort-and-place pass and differ only in the flag
            // passed to TileOffcuts_Moved2. The LessTiles numbers continue from the current
            // processCounter, while the LessTiles90 numbers restart at 1 after the reset below.
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp in this.TileReuseDataVertical)
            {
                this.SortByHeight(kvp.Value);
                this.TileOffcuts_Moved2(kvp.Value, false);
                foreach (TileReuseDataHorizontal tileReuseDataHorizontal in kvp.Value)
                {
                    tileReuseDataHorizontal.SetID_(++processCounter);
                }
            }
            processCounter = 0;
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp in this.TileReuseDataVertical90)
            {
                this.SortByHeight(kvp.Value);
                this.TileOffcuts_Moved2(kvp.Value, true);
                foreach (TileReuseDataHorizontal tileReuseDataHorizontal2 in kvp.Value)
                {
                    tileReuseDataHorizontal2.SetID_(++processCounter);
                }
            }
        }
        /// <summary>
        /// For each tile, reuses offcuts inside the tile's own TileImage list, then sorts that list
        /// by width. The tile's TileReuseDataToSort and KitchenRegions items are sorted and
        /// appended after it. TileOffcuts_Moved2 then runs over the combined list, and the items
        /// are numbered from 1 across all tiles.
        /// </summary>
        private void CalculateTileImageReuseData()
        {
            processCounter = 0;
            foreach (KeyValuePair<uint, List<TileReuseDataHorizontal>> kvp in this.TileReuseDataTileImage)
            {
                uint tileItemNumber = kvp.Key;
                // Runs before the append, so only the tile's own TileImage items take part in
                // ReuseOffcutsInRegion.
                this.ReuseOffcutsInRegion(tileItemNumber, kvp.Value);
                this.SortByWidth(kvp.Value);
                List<TileReuseDataHorizontal> toSortItems = null;
                if (this.TileReuseDataToSort.ContainsKey(tileItemNumber))
                {
                    toSortItems = this.TileReuseDataToSort[tileItemNumber];
                }
                if (toSortItems != null)
                {
                    this.SortByWidth(toSortItems);
                    // AddRange adds the same item objects, so they remain in TileReuseDataToSort
                    // too, and changes made through either list show in both.
                    kvp.Value.AddRange(toSortItems);
                }
                List<TileReuseDataHorizontal> kitchenItems = null;
                if (this.KitchenRegions.ContainsKey(tileItemNumber))
                {
                    kitchenItems = this.KitchenRegions[tileItemNumber];
                }
                if (kitchenItems != null)
                {
                    this.SortByWidth(kitchenItems);
                    // Kitchen items land after the to-sort items, so each combined list holds the
                    // image items, then the to-sort items, then the kitchen items, each group
                    // sorted by width.
                    kvp.Value.AddRange(kitchenItems);
                }
                this.TileOffcuts_Moved2(kvp.Value, false);
                foreach (TileReuseDataHorizontal tileReuseDataHorizontal in kvp.Value)
                {
                    tileReuseDataHorizontal.SetID_(++processCounter);
                }
            }
        }
    }
}
