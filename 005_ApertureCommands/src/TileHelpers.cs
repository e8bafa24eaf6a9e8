/*
 * Static helpers over tiled regions. They find the tiles of a tile region, swap every decoration
 * in the current room to the first decorative wall tile, and collect the distinct tiles used
 * anywhere in the current building's rooms.
 */
using System.Collections;
using System.Collections.Generic;
namespace ApertureCommands {
	using Priteza.Framework.ModuleCommunications;
	using Priteza.Datamodel.Tiles;
	using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Tiling.Decoration;
    using static Priteza.Framework.Get;

    public sealed class TileHelpers
	{
		/// <summary>
		/// The private constructor keeps the class from being instantiated; all members are static.
		/// </summary>
		private TileHelpers() { }

		public static ICollection FindRegionTiles(TiledRegion region, TileRegion tileRegion) {
			// The work is delegated wholly to RemoveDecorationsCommand.RemoveDecorations, and its
			// result is returned as is.
			return RemoveDecorationsCommand.RemoveDecorations(region, tileRegion);
		}

		public static void ApplyDecorationTile() {
			if ((Priteza.Framework.Get.CurRoom == null))
				return;
			// Only the first decorative wall tile of the current wall tile set is used; nothing
			// changes when there is none.
			TileCollection tiles = TileSelector.CurrentWallTileSet.GetTiles(TileTypes.DecorativeTile, Destinations.Wall).Tiles;
			if ((tiles == null) || (tiles.Count == 0))
				return;
			foreach (Surface surface in Priteza.Framework.Get.CurRoom.AllSurfaces) {
				foreach (Region region in surface.MainRegion.RegionsInHiererhy) {
					TiledRegion tiledRegion = region as TiledRegion;
					if (tiledRegion == null)
						continue;
					// Regions with an empty decoration map are skipped, so they are neither
					// reapplied nor redrawn.
					if (tiledRegion.DecorationMap.Count <= 0)
						continue;
					foreach (DecorationTile item in tiledRegion.DecorationMap) {
						// Every decoration entry gets the same tile; afterwards the map is
						// reapplied to the region and the surface is redrawn.
						item.DecoTile = tiles[0];
					}
					tiledRegion.DecorationMap.Apply(tiledRegion);
					ChangeManager.Invalidate(tiledRegion.Surface, ChangeAspect.Visual);
				}
			}
		}

		public static List<Tile> CollectAllTiles() {
			var tiles = new List<Tile>();
			if (Priteza.Framework.Get.Document == null || Priteza.Framework.Get.Document.CurrentBuilding == null)
				return tiles;
			foreach (Level level in Priteza.Framework.Get.Document.CurrentBuilding.Levels) {
				foreach (Room room in level.Rooms) {
					foreach (Surface surface in room.AllSurfaces) {
						foreach (Region region in surface.MainRegion.RegionsInHiererhy) {
							TiledRegion tiledRegion = region as TiledRegion;
							if (tiledRegion == null)
								continue;
							foreach (TileRegion item in tiledRegion.TileRegions) {
								// Contains keeps the list free of duplicates, in first-seen order,
								// at the cost of a linear search per tile.
								if (!tiles.Contains(item.Tile))
									tiles.Add(item.Tile);
							}
						}
					}
				}
			}
			return tiles;
		}
	}
}
