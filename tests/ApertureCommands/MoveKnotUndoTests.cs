using System;
using System.IO;
using System.Linq;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
	/// <summary>The knot move's undo (MoveWallKnotCommand, which the wall and knot commands hand back) puts the knot back; redo moves it again.</summary>
	[Collection(FrameworkCollection.Name)]
	public class MoveKnotUndoTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "MoveKnotUndo_" + Guid.NewGuid().ToString("N"));

		public MoveKnotUndoTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		/// <summary>The right room's outer corner knot (6000, 3000), selected alone and moved by (500, 200) through the command processor.</summary>
		[Fact]
		public void KnotMoved_UndoneToItsFirstPlace_Redone()
		{
			Level level = SmallLevel.Build(out _, out _);
			WallKnot knot = level.Knots.Cast<WallKnot>().Single(k => k.Point.Equals(new Point2D(6000, 3000), 1e-6));
			level.Walls.DeselectAll();
			level.Knots.DeselectAll();
			level.Knots.Select(knot);
			Point2D moved = new Point2D(6500, 3200);

			new MoveKnotCommand(new Vector2D(500, 200), false).Invoke(true);
			SmallLevel.Update();
			Assert.True(knot.Point.Equals(moved, 1e-6));

			Command.Processor.Undo(true);
			SmallLevel.Update();
			Assert.True(knot.Point.Equals(new Point2D(6000, 3000), 1e-6), knot.Point.ToString());

			Command.Processor.Redo(true);
			SmallLevel.Update();
			Assert.True(knot.Point.Equals(moved, 1e-6), knot.Point.ToString());
		}
	}
}
