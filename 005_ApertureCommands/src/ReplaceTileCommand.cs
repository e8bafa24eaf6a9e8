/*
 * Replaces every use of one tile with another in the tiling of a room's regions. This covers the
 * main tile, the schema's tile list, module elements and decoration tiles. Countertop murals on
 * the ceiling path are handled by a separate operation. When the sizes differ, the region is
 * re-tiled. When the sizes match, the tiles are swapped in place, and the positions that changed
 * are recorded as one index list. That list goes into an inverse ReplaceTileCommand that targets
 * the same region and only those positions, so undo and redo touch exactly what the first run
 * changed.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiles.Tiling.Modules;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{

    internal class ReplaceTileCommand : RoomBoardCommand
    {
        private Tile OriginalTile;
        private Tile ModifiedTile;
        private TiledRegion Region;
        /// <summary>
        /// Positions to replace on replay: indices into TilingSchema.Tiles, with decorations
        /// numbered after them. Null means replace every match.
        /// </summary>
        private List<int> MainTileIndex;
        /// <summary>
        /// The default value means all tiled regions are processed. Ceiling limits the command to
        /// ceiling-allocated regions and countertop textures.
        /// </summary>
        private RegionAllocationTypes regionType;
        public ReplaceTileCommand(
          string description,
          Tile originalTile,
          RegionAllocationTypes region = default(RegionAllocationTypes))
          : base(description)
        {
            this.OriginalTile = originalTile;
            this.regionType = region;
        }

        /// <summary>
        /// Constructor used for the inverse command: it pins the replacement to one region and one
        /// set of positions.
        /// </summary>
        public ReplaceTileCommand(
          Tile originalTile,
          Tile modifiedTile,
          TiledRegion region,
          List<int> MainTileIndex)
          : this("Replace Tile", originalTile, default(RegionAllocationTypes))
        {
            this.OriginalTile = originalTile;
            this.ModifiedTile = modifiedTile;
            this.Region = region;
            this.MainTileIndex = MainTileIndex;
        }

        public override Command BuildRoomCommand(Room room)
        {
            // Without an explicit replacement, the selector's current tile is used. That tile is
            // stored, so reruns reuse it.
            if (this.ModifiedTile == null)
                this.ModifiedTile = Get.TileSelector.CurrentTile;
            if (this.ModifiedTile == null)
                return Command.DoNothing;
            // Nothing is done when there is no original tile or when both tiles share a TileID.
            if (this.OriginalTile == null || this.OriginalTile.TileID == this.ModifiedTile.TileID)
                return Command.DoNothing;
            // Inverse and replayed commands skip the room scan and act on their stored region
            // only.
            if (this.Region != null)
                return this.ReplaceRegionTile(this.Region, this.MainTileIndex);
            CumulativeCommand cumulativeCommand = new CumulativeCommand(this.Description);
            foreach (Surface allSurface in room.AllSurfaces)
            {
                foreach (Region region in ((ContainerRegion)allSurface.MainRegion).RegionsInHiererhy)
                {
                    TiledRegion r2 = region as TiledRegion;
                    if (r2 == null)
                    {
                        // Non-tiled textured regions count only in Ceiling mode, on an
                        // AdvancedCounterTopMural whose TextureTileID matches. The surface normal
                        // must be within 0.01 of +Z, that is, facing up.
                        if (this.regionType == RegionAllocationTypes.Ceiling && allSurface.Construction is AdvancedCounterTopMural && region is TexturedRegion)
                        {
                            AdvancedCounterTopMural construction = (AdvancedCounterTopMural)allSurface.Construction;
                            uint? textureTileId = construction.TextureTileID;
                            uint tileId = this.OriginalTile.TileID;
                            if (textureTileId == tileId && allSurface.GetNormalAtLocal(Priteza.Geom2D.Point2D.Zero).Equals(Priteza.Geom3D.Vector3D.OrtZ, 0.01))
                            {
                                // The countertop is retextured through a named operation run by
                                // the OperationManager, not through this command's own region
                                // logic.
                                Get.OperationManager.Execute("void RoomEditor::PlaceTileToCountertop(AdvancedCounterTopMural, Tile)", new object[]
                                {
                                    construction,
                                    this.ModifiedTile
                                });
                                ChangeManager.Invalidate(construction, ChangeAspect.Texture);
                            }
                        }
                    }
                    else if (this.regionType != RegionAllocationTypes.Ceiling || r2.AllocationType == this.regionType)
                    {
                        Command command = this.ReplaceRegionTile(r2, null);
                        // Regions that changed nothing are not added, so the cumulative command
                        // holds only real replacements.
                        if (command != null && command != Command.DoNothing)
                            cumulativeCommand.Add(command);
                    }
                }
            }
            return cumulativeCommand;
        }

        private Command ReplaceRegionTile(TiledRegion r, List<int> MainTileIndex = null)
        {
            if (r.TilingSchema == null)
                return Command.DoNothing;
            List<int> source = new List<int>();
            ModuleSchema tilingSchema1 = r.TilingSchema as ModuleSchema;
            // The region qualifies if the original tile is its main tile or appears anywhere in
            // its schema's Tiles.
            bool flag = r.TilingSchema.MainTile.TileID == this.OriginalTile.TileID;
            if (!flag)
            {
                foreach (Tile tile in r.TilingSchema.Tiles)
                {
                    if (tile.TileID == this.OriginalTile.TileID)
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (!flag)
                return Command.DoNothing;
            // A size change of more than 0.001 in either dimension cannot be swapped in place.
            // Module schemas are then left unchanged, and any other schema is re-tiled.
            if (Math.Abs(this.OriginalTile.Width - this.ModifiedTile.Width) > 0.001 || Math.Abs(this.OriginalTile.Height - this.ModifiedTile.Height) > 0.001)
            {
                if (tilingSchema1 != null)
                    return Command.DoNothing;
                // The region is re-tiled from a clone whose Tiles list is emptied and whose main
                // tile is the new tile, through a TileRegionCommand with undo.
                TilingSchema tilingSchema2 = r.TilingSchema.Clone();
                tilingSchema2.Tiles.Clear();
                tilingSchema2.MainTile = this.ModifiedTile;
                return new TileRegionCommand(DralaVan.CommandsStrings.TILE_THE_REGION, (Region)r, tilingSchema2).InvokeWithUndo(true);
            }
            // Position of the main tile within Tiles, or -1 when it is not listed.
            int index = this.FindMainTileIndex(r.TilingSchema);
            // On a first run (null list), any match is replaced. On replay, the match is replaced
            // only when the main tile's recorded position is in the list.
            if (r.TilingSchema.MainTile.TileID == this.OriginalTile.TileID && (MainTileIndex == null || MainTileIndex.Contains(index)))
            {
                if (tilingSchema1 != null)
                {
                    tilingSchema1.ChangeMainTile(this.ModifiedTile);
                    tilingSchema1.SolveModule();
                }
                r.TilingSchema.MainTile = this.ModifiedTile;
                if (MainTileIndex == null)
                    source.Add(index);
            }
            if (tilingSchema1 != null)
            {
                // Module elements are swapped whenever their TileID matches, without checking the
                // index list, and the module is then solved again.
                foreach (ModuleElement element in tilingSchema1.TileModule.Elements)
                {
                    if (element.TileID == this.OriginalTile.TileID)
                        element.Tile = this.ModifiedTile;
                }
                tilingSchema1.SolveModule();
            }
            int count = r.TilingSchema.Tiles.Count;
            for (int index1 = 0; index1 < count; ++index1)
            {
                // Every list entry that matches is replaced, but only at recorded positions when
                // replaying.
                if (r.TilingSchema.Tiles[index1].TileID == this.OriginalTile.TileID && (MainTileIndex == null || MainTileIndex.Contains(index1)))
                {
                    r.TilingSchema.Tiles[index1] = this.ModifiedTile;
                    // The main tile's position was recorded above, so it is skipped here to avoid
                    // adding it twice.
                    if (MainTileIndex == null && index1 != index)
                        source.Add(index1);
                }
            }
            if (r.DecorationMap.Count > 0)
            {
                // Decoration positions are offset by the Tiles count so both can share one list.
                // With 4 tiles, decoration 1 is recorded as 5.
                for (int index1 = 0; index1 < r.DecorationMap.Count; ++index1)
                {
                    Tile decoTile = r.DecorationMap[index1]?.DecoTile;
                    if (decoTile != null && decoTile.TileID == this.OriginalTile.TileID && (MainTileIndex == null || MainTileIndex.Contains(index1 + count)))
                    {
                        r.DecorationMap[index1].DecoTile = this.ModifiedTile;
                        if (MainTileIndex == null)
                            source.Add(index1 + count);
                    }
                }
            }
            // Materials, tiles and the surface texture are refreshed only after all swaps are
            // done.
            r.TilingSchema.InvalidateMaterials();
            r.InvalidateTiles();
            ChangeManager.Invalidate(r.Surface, ChangeAspect.Texture);
            // The inverse swaps the tiles back, using the recorded positions from a first run or
            // the list that was passed in on a replay.
            return new ReplaceTileCommand(this.ModifiedTile, this.OriginalTile, r, MainTileIndex ?? source);
        }

        /// <summary>
        /// Returns the first index in Tiles whose TileID equals the main tile's, or -1 if there is
        /// none.
        /// </summary>
        private int FindMainTileIndex(TilingSchema schema)
        {
            for (int index = 0; index < schema.Tiles.Count; ++index)
            {
                if (schema.Tiles[index].TileID == schema.MainTile.TileID)
                    return index;
            }
            return -1;
        }
    }
}
