/*
 * Checks undo and redo through Command.Processor for three wall edits: quick rooms, a level
 * rotation, and a wall thickness set by the wall editor. The quick-room test starts from a new
 * main document, and the other two start from the small level. Every test runs in its own temp
 * folder, with the command stacks cleared before and after.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Apertures;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
	/// <summary>Walls made by quick rooms (wall-create commands) and a wall thickness set on the wall tab page, undone and redone.</summary>
	[Collection(FrameworkCollection.Name)]
	public class WallUndoRedoTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "WallUndoRedo_" + Guid.NewGuid().ToString("N"));

		public WallUndoRedoTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		/// <summary>
		/// CreateQuickRoom is a private static method reached by reflection. The outer array holds
		/// its one argument, which is itself an object array containing the room name.
		/// </summary>
		private static void CreateQuickRoom(string name) => typeof(LevelEditorModule).GetMethod("CreateQuickRoom", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new object[] { name } });

		[Fact]
		public void TwoQuickRoomsUndone_RedoneWithTheirWalls()
		{
			// A fresh main document starts with no walls, which the empty check after the two
			// undos relies on.
			Get.DocumentManager.NewMainDocument();
			Level level = Get.CurLevel;
			CreateQuickRoom(FrameworkStrings.RECTANGULAR_ROOM);
			CreateQuickRoom(FrameworkStrings.LSHAPE_ROOM);
			int walls = level.Walls.Count;

			// One undo per quick room removes both rooms.
			Command.Processor.Undo(true);
			Command.Processor.Undo(true);
			Assert.Empty(level.Walls);

			Command.Processor.Redo(true);
			Command.Processor.Redo(true);
			Assert.Equal(walls, level.Walls.Count);
			// After redo, every knot joins exactly two walls, so both outlines are closed again.
			Assert.All(level.Knots.Cast<WallKnot>(), knot => Assert.Equal(2, knot.Walls.Count));

			Command.Processor.Undo(true);
			// Undoing only the second room leaves the four walls of the rectangular room.
			Assert.Equal(4, level.Walls.Count);
		}

		[Fact]
		public void AnUnevenLevelTurnedByThirtyDegreesUndone_StandsWhereItStood()
		{
			Level level = SmallLevel.Build(out _, out _);
			// One corner drawn out makes the outline uneven, so its bounding centre moves as it turns.
			WallKnot corner = level.Knots.Cast<WallKnot>().First(knot => knot.Point.X == 6000 && knot.Point.Y == 0);
			// Moving the (6000, 0) corner to (7000, 0) makes the outline uneven. The geometry
			// change is invalidated and Update runs before the points are recorded, so the
			// baseline holds the moved corner.
			corner.Point = new Point2D(7000, 0);
			ChangeManager.Invalidate(corner, ChangeAspect.Geometry);
			SmallLevel.Update();
			var before = level.Knots.Cast<WallKnot>().Select(knot => knot.Point).ToList();

			global::App.Apertures.WallEditor.RotateLevel("Rotate", 30d);
			// The rotation must actually move the first knot, or the undo check below would pass
			// trivially.
			Assert.NotEqual(before[0], level.Knots.Cast<WallKnot>().First().Point);

			Command.Processor.Undo(true);
			var after = level.Knots.Cast<WallKnot>().Select(knot => knot.Point).ToList();
			// Each knot must be back within 1e-6 of where it stood before the rotation.
			Assert.All(before.Zip(after, (b, a) => b.Distance(a)), distance => Assert.True(distance < 1e-6, "moved " + distance));
		}

		[Fact]
		public void AWallThicknessUndone_Redone()
		{
			Level level = SmallLevel.Build(out Wall wall, out _);
			// Clearing the selection leaves the current wall as the one SetThickness edits.
			level.Walls.DeselectAll();
			level.CurrentWall = wall;

			global::App.Apertures.WallEditor.SetThickness(250d);
			Assert.Equal(250, wall.Thickness, 6);

			Command.Processor.Undo(true);
			// The wall starts at 150, so undo must restore exactly that value.
			Assert.Equal(150, wall.Thickness, 6);

			Command.Processor.Redo(true);
			Assert.Equal(250, wall.Thickness, 6);
		}
	}
}
