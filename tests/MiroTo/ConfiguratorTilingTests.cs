/*
 * Opens a small level in a fresh temporary folder and builds a wall board and a floor board from
 * two tiles of the tile database. It checks that ConfiguratorCurrentSelectionManager.TileWall puts
 * a wall board region on every wall face of the current room, and that TileFloor puts a floor
 * board region on its floor. The command stacks are cleared before and after, and the user's edge
 * setting is restored. This leaves other tests of the framework collection with the same state.
 */
using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.MiroTo.Configurator;
using Program.Tests.PritezaWrapper3D;
using Program.Tests.TilingFunctionality;
using Xunit;

namespace Program.Tests.MiroTo
{
	/// <summary>
	/// The configurator's wall and floor board choice, applied as the configurator applies it, tiles the current
	/// room at once.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ConfiguratorTilingTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "ConfiguratorTilingTests_" + Guid.NewGuid().ToString("N"));

		public ConfiguratorTilingTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			// An IOException on cleanup is swallowed, so a file still held open does not fail the
			// test.
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		[Fact]
		public void ChosenWallAndFloorBoards_TileTheRoomsWallsAndFloor()
		{
			// The level is started on the per-test folder made in the constructor.
			SmallLevel.Start(folder);
			Command.Processor.ClearStacks();
			// The edge profiles' database is not on this machine: no edges are made along the tiles.
			bool edges = Get.PritezaSettings.CurrentUserSettings.AutocreateEdges;
			Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = false;
			try
			{
				using (var db = new TileDatabase())
				{
					Level level = SmallLevel.Build(out _, out _);
					Room room = level.Rooms[0];
					// The configurator tiles the current room, so the built room is made current
					// first.
					level.Rooms.Current = room;
					var wallBoard = new WallTileBoard { Orientation = WallBoardOrientation.Wall };
					// The fill runs from the floor up to the room's own height, so it covers each
					// wall completely.
					wallBoard.FillSection = new TilingSection(Get.JointSelector.CreateJointSettings(), new SimpleSchema(db[701]), WBSectionType.Fill)
					{
						HeightType = WBSectionHeightType.FromFloorToAbsoluteHeight,
						AbsoluteHeight = room.Height
					};
					var floorBoard = new FloorTileBoard
					{
						FillSection = new FloorTileBoardSection { TilingSchema = new SimpleSchema(db[702]), JointSettings = Get.JointSelector.CreateJointSettings(), Enabled = true }
					};

					// TileWall is handed the floor board as well as the wall board.
					ConfiguratorCurrentSelectionManager.TileWall(wallBoard, floorBoard);
					SmallLevel.Update();
					// The asserts follow SmallLevel.Update, so they read each face's region after
					// the level's update.
					Assert.All(room.WallFaces.Cast<WallFace>(), face => Assert.IsType<WallTileBoardRegion>(((FilledRegion)face.Surface.MainRegion).FillRegion));

					ConfiguratorCurrentSelectionManager.TileFloor(floorBoard);
					SmallLevel.Update();
					Assert.IsType<FloorTileBoardRegion>(((FilledRegion)room.Floor.Surface.MainRegion).FillRegion);
				}
			}
			finally
			{
				// Restored in finally, so a failed assert does not leave edges switched off for
				// later tests.
				Get.PritezaSettings.CurrentUserSettings.AutocreateEdges = edges;
				Command.Processor.ClearStacks();
				SmallLevel.Stop();
			}
		}
	}
}
