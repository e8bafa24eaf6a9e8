/*
 * Replaces a surface's fill with a wall tile board. Existing board regions, straight borders and
 * unnamed textured regions are deleted first. Then the board's tiling rules that belong to this
 * surface are applied. Each split part of the surface area gets a board region with fresh grout,
 * edge sections and aligned tiles. When the surface belongs to the current room, room elements on
 * it are relocated for the tile thickness. All steps are collected into one cumulative undo
 * command.
 */
namespace ApertureCommands {
    using System;
    using System.Collections.Generic;
    using DralaVan;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Tiling.Boards;
    using Priteza.Datamodel.Regions.Borders;
    using Priteza.Datamodel.Materials;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Tiling;
    using Priteza.Framework.Command;
    using Priteza.Framework.ModuleCommunications;
    using Priteza.Datamodel.Tiles.Tiling.Rules;
    using Priteza.Geom2D.Shapes;
    using Priteza.Datamodel.Tiles.Tiling;
    using Priteza.Datamodel.Tiles;
    using Priteza.Geom3D;
    using static Priteza.Framework.Get;

    public class WallBoardTilingCommand : Command
	{
		public WallBoardTilingCommand(Surface surface, WallTileBoard wallTileBoard)
			: base(CommandsStrings.TILE_THE_SURFACE_WITH_THE_WALL_BOARD) {
			Surface = surface;
			WallTileBoard = wallTileBoard;
		}

		protected Surface Surface {
			get; private set;
		}

		protected WallTileBoard WallTileBoard {
			get; private set;
		}

		protected override Command DoCommand() {
			return TileSurface(Surface, WallTileBoard);
		}

		/// <summary>
		/// Lets other commands in this assembly, such as WallTileBoardRoomCommand, run the tiling
		/// and get its undo back.
		/// </summary>
		internal Command ExecuteTiling() {
			return DoCommand();
		}

		protected Command TileSurface(Surface surface, WallTileBoard wallTileBoard) {
			if (wallTileBoard == null)
				return Command.DoNothing;

			Room room = surface.Room ?? CurRoom;
			CumulativeCommand undoCommand = new CumulativeCommand(Description);

			SurfaceRegionCommandBase cmd = new SurfaceRegionCommandBase(surface, this);
			undoCommand.Insert(cmd);

			// On any surface that is not a PlaneSurface, edge sections are removed from the board
			// that was passed in, not from a copy.
			if (!(surface is PlaneSurface)) {
				foreach (WallTileBoardSection item in wallTileBoard.GetAllSections()) {
					if (item is EdgeSection) {
						wallTileBoard.RemoveSection(item);
					}
				}
			}
			WallBoardTilingCommand.InsertSurfaceSections(surface, undoCommand);

			foreach (TilingRule tr in wallTileBoard.Rules)
			{
				// Sanitary rules whose object cannot be assigned in the room are skipped, and
				// rules that belong to other surfaces are ignored.
				if ((tr is SanitaryRule) && (false == SanitaryTilingRules.TryAssignSanitaryObject(room, tr)))
					continue;
				if (tr.Surface == surface)
				{
					TilingRuleCommand ssc = new TilingRuleCommand(surface, tr);
					undoCommand.Insert(ssc.InvokeWithUndo(true));
				}
			}

			// When the current fill has an empty area, the main region's full area is used
			// instead.
			Area allProcessedSurfaceArea = surface.MainRegion.FillRegion.Area;
			if (allProcessedSurfaceArea.IsEmpty())
				allProcessedSurfaceArea = surface.MainRegion.FullArea;

			// With auto-detected joint colour, each tiling section's grout is chosen from its main
			// tile; sections without joint settings are skipped.
			if (PritezaSettings.CurrentUserSettings.AutoDetectJointColor) {
				foreach (WallTileBoardSection section in wallTileBoard.AllSections) {
					if (!(section is TilingSection tilingSection))
						continue;
					if (tilingSection.JointSettings == null)
						continue;
					tilingSection.JointSettings.Grout = JointSelector.GetGrout(tilingSection.TilingSchema.MainTile);
				}
			}

			// Each part of the split area gets its own region. Every assignment replaces the
			// surface's fill, so with several parts the last region built remains the fill.
			List<Area> listAreaParts = new List<Area>(allProcessedSurfaceArea.GetSplitCopy());

			bool isFloor = (surface.Type == SurfaceType.Floor);

			foreach (Area areaPart in listAreaParts) {
				JointSettings js = JointSelector.CreateJointSettings();
				js.Grout = isFloor ? JointSelector.CurrentFloorJointColor.Clone() : JointSelector.CurrentWallJointColor.Clone();

				// Each region gets its own clone of the board; FullArea falls back to the part
				// itself when the surface's full area is null.
				WallTileBoardRegion newRegion = new WallTileBoardRegion(js) {
					WallTileBoard = wallTileBoard.Clone(),
					FullArea = surface.MainRegion.FullArea ?? areaPart
				};
				newRegion.SetArea(areaPart);

				((FilledRegion)surface.MainRegion).FillRegion = newRegion;
				WallRegionTileCommand.AddEdgeSections(undoCommand, newRegion, surface as PlaneSurface);
				TilingAligner.AlignRegionTiles(newRegion);
			}

			List<Tuple<RoomObject, Point3D>> elements = new List<Tuple<RoomObject, Point3D>>();
			// Elements are relocated only when the fill ended up as a WallTileBoardRegion on a
			// surface of the current room.
			WallTileBoardRegion fillRegion = ((FilledRegion)surface.MainRegion).FillRegion as WallTileBoardRegion;
			if (fillRegion != null)
			{
				if (surface?.Room == CurRoom)
				{
					TileCollection usedTiles = wallTileBoard.GetUsedTiles();
					if (usedTiles.Count > 0)
					{
						// The area counted is the board region's inner tiled fill plus its tiled
						// cosmetic regions, and the thickness used is that of the first used tile.
						Area area = ((FilledRegion)fillRegion).FillRegion is TiledRegion ? (Area)((FilledRegion)fillRegion).FillRegion.Area.Copy() : new Area();
						foreach (Region child in ((ContainerRegion)fillRegion).CosmeticRegions)
						{
							if (child is TiledRegion)
								area.Add(child.Area);
						}
						elements = TileRegionCommand.RelocateObjectsOnSurface(surface, area, usedTiles[0].Thickness, 0f);
					}

					foreach (Tuple<RoomObject, Point3D> element in elements)
						undoCommand.Insert(new SetElementLocationCommand("!", (RoomElement)element.Item1, element.Item2));
				}
			}

			ChangeManager.Invalidate(surface, ChangeAspect.Visual);
			return undoCommand;
		}

		/// <summary>
		/// Walks every region in the hierarchy that has a surface and deletes board regions,
		/// straight borders, and textured regions whose material is missing or has a blank name.
		/// Each deletion is preceded by a selection command, and both go into the undo.
		/// </summary>
		internal static void InsertSurfaceSections(Surface surface, CumulativeCommand undoCommand) {
			foreach (Region region in surface.MainRegion.RegionsInHiererhy) {
				if (region.Surface == null) continue;
				WallTileBoardRegion rB = region as WallTileBoardRegion;
				if (rB != null) {
					undoCommand.Insert(new SelectRegionCommand(rB).GetSelectCommand());
					undoCommand.Insert(new DeleteRegionCommand2(rB, false, false).Execute());
				}
				StraightBorder border = region as StraightBorder;
				if (border != null) {
					undoCommand.Insert(new SelectRegionCommand(border) { CanSelectBorders = true }.GetSelectCommand());
					undoCommand.Insert(new DeleteBorderCommand(string.Empty, true).Perform());
				}
				else {
					TexturedRegion tr = region as TexturedRegion;
					if (tr != null) {
						if (((Priteza.Datamodel.Materials.Material)(tr.Material)) == null || (string.IsNullOrWhiteSpace(((Priteza.Datamodel.Materials.Material)(tr.Material)).Name))) {
							undoCommand.Insert(new SelectRegionCommand(tr).GetSelectCommand());
							undoCommand.Insert(new DeleteRegionCommand2(tr, false, false).Execute());
						}
					}
				}
			}
		}
	}
}
