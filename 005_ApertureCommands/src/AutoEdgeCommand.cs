using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
	/// <summary>
	/// Steps the tiling and joint commands run on the shower groups and corner murals of the
	/// current room.
	/// </summary>
	internal static class AutoEdgeCommand
	{
		/// <summary>
		/// The shower drain groups of the current room; only the selected ones when
		/// <paramref name="selectedOnly"/>.
		/// </summary>
		public static List<ShowerDrainGroup> GetGroups(bool selectedOnly)
		{
			List<ShowerDrainGroup> result = new List<ShowerDrainGroup>();
			Room room = Get.CurRoom;
			if (room == null)
			{
				return result;
			}
			IEnumerable<GroupObject> groups = selectedOnly ? (IEnumerable<GroupObject>)room.GroupObjects.Selected : room.GroupObjects;
			foreach (GroupObject group in groups)
			{
				if (group is ShowerDrainGroup showerDrainGroup)
				{
					result.Add(showerDrainGroup);
				}
			}
			return result;
		}

		/// <summary>
		/// Gives every tiled region on the faces of the group's murals the grout; the undo steps
		/// go into <paramref name="commands"/>.
		/// </summary>
		public static void TileGroup(CumulativeCommand commands, ShowerDrainGroup group, Grout grout)
		{
			if (group == null || grout == null)
			{
				return;
			}
			foreach (Mural mural in group.Murals)
			{
				foreach (ConstructionFace face in mural.AllFaces)
				{
					MainRegion mainRegion = face.Surface?.MainRegion;
					if (mainRegion == null)
					{
						continue;
					}
					foreach (Region region in mainRegion.RegionsInHiererhy)
					{
						if (region is TiledRegion tiledRegion)
						{
							commands.Insert(new SetGroutCommand("!", tiledRegion, grout).ExecuteSingle());
						}
					}
				}
			}
		}

		/// <summary>
		/// The command that places the automatic edges of the current room: between the
		/// corners of its constructions, narrow places left out. Not run yet; the caller runs it
		/// with undo.
		/// </summary>
		public static Command UpdateEdges()
		{
			if (Get.CurRoom == null)
			{
				return null;
			}
			return new EdgeDestinations(EdgeDestinations.EdgeDestination.All, null, true);
		}

		/// <summary>
		/// Whether the surface is the top or the bottom of a corner mural, whose tiling is
		/// placed from the mural's own corner points.
		/// </summary>
		public static bool IsCornerMuralCap(Surface surface)
		{
			return surface?.Construction is CornerMural cornerMural && (surface.Face == cornerMural.TopFace || surface.Face == cornerMural.BottomFace);
		}

		/// <summary>
		/// Lays the changed tile, made the selected one, in place of the original in every region
		/// of the current room, with undo.
		/// </summary>
		public static void Replace(Priteza.Datamodel.Tiles.Tile originalTile, Priteza.Datamodel.Tiles.Tile modifiedTile)
		{
			Get.TileSelector.CurrentTile = modifiedTile;
			new ReplaceTileCommand(DralaVan.CommandsStrings.REPLACE_THE_TILE, originalTile).Invoke(true);
		}

		/// <summary>
		/// Opens the editing of what fills the current region: the parquet or tile browser on its
		/// main tile, or the texture tool bar for a textured region.
		/// </summary>
		public static void EditCurrentRegionFill()
		{
			Region region = RegionCommands.CurrentRegion;
			if (region is TiledRegion tiledRegion && tiledRegion.TilingSchema?.MainTile != null)
			{
				Priteza.Datamodel.Tiles.Tile tile = tiledRegion.TilingSchema.MainTile;
				if (tile is Priteza.Datamodel.Tiles.Parquet)
				{
					Get.OperationManager.Execute("void TilingFunctionality::SetSelectedParquet(Tile)", new object[] { tile });
					Get.OperationManager.Execute("DialogResult TilingFunctionality::ShowParquetBrowser(Control)", null);
					return;
				}
				Get.OperationManager.Execute("void TilingFunctionality::SetSelectedTile(Tile)", new object[] { tile });
				Get.OperationManager.Execute("void TilingFunctionality::ShowTilesBrowser(TBViewModes,bool,bool)", new object[] { Priteza.Framework.DB.Tile.TBViewModes.Tiles, true, false });
				Get.OperationManager.Execute("void RegionEditor::NeedShowSelectedTile(void)", null);
			}
			else if (region is TexturedRegion texturedRegion && region.GetMainRegion() is MainRegion mainRegion)
			{
				Get.OperationManager.Execute("void RegionEditor::ShowTexturedRegionToolBar(TexturedRegion, RegionInView, bool)", texturedRegion, new Priteza.Framework.UI.Auxiliary.RegionInView(mainRegion), false);
			}
		}

		/// <summary>
		/// Starts the tool that lays the selected tile one at a click, as a dropped tile does.
		/// </summary>
		public static void StartSingleTileTool(Priteza.Datamodel.Tiles.Tile tile)
		{
			if (tile == null)
			{
				return;
			}
			Get.UIManager.SetCurrentToolType(Priteza.Framework.UI.Tools.ToolTypes.SingleTile);
		}
	}
}
