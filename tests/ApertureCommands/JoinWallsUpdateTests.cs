/*
 * Each test gets its own temp folder and starts the small level there, clearing the command stacks
 * before and after. Teardown stops the level and deletes the folder. The test splits a wall,
 * selects both halves, and joins them through the shared-knot action, while a WallTabPage records
 * the change notifications the views receive.
 */
using System;
using System.IO;
using System.Linq;
using ApertureCommands;
using App.Apertures;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Program.Tests.LevelEditor;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
	/// <summary>The wall menu's split and join (DrawingMenuProvider) on the small level's right outer wall.</summary>
	[Collection(FrameworkCollection.Name)]
	public class JoinWallsUpdateTests : IDisposable
	{
		/// <summary>
		/// A GUID in the name gives each test instance its own folder.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "JoinWallsUpdateTests_" + Guid.NewGuid().ToString("N"));

		public JoinWallsUpdateTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
			Command.Processor.ClearStacks();
		}

		public void Dispose()
		{
			Command.Processor.ClearStacks();
			SmallLevel.Stop();
			// An IOException while deleting is ignored, so cleanup cannot fail the test.
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		/// <summary>The halves of a split wall joined again: the views hear the merged-away half removed.</summary>
		[Fact]
		public void TheHalvesOfASplitWallJoined_TheViewsHearTheMergedHalfRemoved()
		{
			Level level = SmallLevel.Build(out _, out _);
			Wall wall = level.Walls[4];
			level.CurrentWall = wall;
			// SplitWallAction works on level.CurrentWall, which is set just above, and is invoked
			// with null arguments.
			new SplitWallAction().Invoke(null, null);
			SmallLevel.Update();
			// The half is the other wall that shares a knot with the original and runs in the same
			// direction.
			Wall half = level.Walls.Cast<Wall>().Single(w => w != wall && (w.StartKnot == wall.EndKnot || w.EndKnot == wall.StartKnot) && w.Direction == wall.Direction);
			level.Walls.Select(wall);
			level.Walls.Select(half);
			using (var page = new WallTabPage())
			{
				// Heard records pairs of the changed item and its change aspect, as Item1 and
				// Item2 are used below.
				var heard = WallPageDeleteTests.Heard(page);
				new SharedKnotAction().Invoke(null, null);
				SmallLevel.Update();

				Assert.Equal(7, level.Walls.Count);
				// Notifications about walls no longer in the level belong to the merged-away half,
				// and one of them must be a Remove.
				var merged = heard.Where(h => !level.Walls.Contains((Wall)h.Item1)).Select(h => h.Item2).ToList();
				Assert.Contains(ChangeAspect.Remove, merged);
			}
		}
	}
}
