/*
 * Pushes the values of a modified tile into every tile instance, in all rooms and levels, whose
 * TileID matches the original tile. Each affected tiled region gets its materials and tiles
 * invalidated. Each changed surface is flagged once, along with the room edges and corner edges
 * that touch it. The command returns a new instance that writes a clone of the original values
 * back, which acts as its undo.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public class ChangeTilePropertiesCommand : Command
    {
        public ChangeTilePropertiesCommand(Tile originalTile, Tile modifiedTile)
          : base(DralaVan.CommandsStrings.CHANGE_TILE_PROPERTIES)
        {
            this.OriginalTile = originalTile;
            // The clone is taken at construction, before any tile is changed, so the undo command
            // can restore the earlier values.
            this.CloneOriginalTile = originalTile.Clone();
            this.ModifiedTile = modifiedTile;
        }

        private Tile OriginalTile { get; set; }

        private Tile CloneOriginalTile { get; set; }

        private Tile ModifiedTile { get; set; }

        protected override Command DoCommand()
        {
            Building currentBuilding = Priteza.Framework.Get.Document.CurrentBuilding;
            List<Surface> surfaceList = new List<Surface>();
            foreach (Level level in (List<Level>)currentBuilding.Levels)
            {
                foreach (Room room in (List<Room>)level.Rooms)
                {
                    foreach (Surface allSurface in room.AllSurfaces)
                    {
                        foreach (Region region in ((ContainerRegion)allSurface.MainRegion).RegionsInHiererhy)
                        {
                            if (region is TiledRegion)
                            {
                                TiledRegion tiledRegion = region as TiledRegion;
                                foreach (TileRegion tileRegion in (List<TileRegion>)tiledRegion.TileRegions)
                                {
                                    // Matching is by TileID, not by reference, so every instance
                                    // of the tile in the building is updated.
                                    if (tileRegion.Tile.TileID == this.OriginalTile.TileID)
                                    {
                                        tileRegion.Tile.SetTileValue(this.ModifiedTile);
                                        // Materials are invalidated before the tiles so the
                                        // rebuilt tiles pick up the new tile values.
                                        tiledRegion.TilingSchema.InvalidateMaterials();
                                        tiledRegion.InvalidateTiles();
                                        // A surface with several matching tiles is recorded only
                                        // once, so it is invalidated once below.
                                        if (!surfaceList.Contains(allSurface))
                                            surfaceList.Add(allSurface);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            foreach (Surface surface in surfaceList)
            {
                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(surface, ChangeAspect.All);
                // Only surfaces that belong to a room and sit on a construction face get their
                // edges refreshed. Others are just invalidated.
                if (surface.Room != null && surface.Face?.Construction != null)
                {
                    List<Edge> edgeList = new List<Edge>();
                    List<CornerEdge> cornerEdgeList = new List<CornerEdge>();
                    foreach (Edge edge in (List<Edge>)surface.Room.EdgeManager.Edges)
                    {
                        // Picks the edges whose associated surfaces include this surface.
                        // cornerEdgeList makes sure a corner shared by two edges is invalidated
                        // only once per surface.
                        if (edge.GetAssociatedSurfaces().Contains(surface) && !edgeList.Contains(edge))
                        {
                            edgeList.Add(edge);
                            if (edge.Start != null && !cornerEdgeList.Contains(edge.Start))
                            {
                                cornerEdgeList.Add(edge.Start);
                                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(edge.Start, ChangeAspect.All);
                            }
                            if (edge.End != null && !cornerEdgeList.Contains(edge.End))
                            {
                                cornerEdgeList.Add(edge.End);
                                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(edge.End, ChangeAspect.All);
                            }
                            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(edge, ChangeAspect.All);
                        }
                    }
                }
            }
            // The inverse uses the same TileID and the pre-change clone as its modified tile, so
            // running it restores the earlier values.
            return new ChangeTilePropertiesCommand(this.OriginalTile, this.CloneOriginalTile);
        }
    }
}
