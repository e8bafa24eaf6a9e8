/*
 * Checks where the worktop tile calculator puts the custom piece of a countertop whose unturned
 * tile texture has a moved map. Each test instance makes a folder of its own, starts the small
 * level in it, and on disposal stops the level before deleting that folder. The test fills the
 * calculator's private vertical reuse data by reflection, runs its private custom-piece step, then
 * reads the first custom entry for tile 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Framework.WorktopTileReuseCalculator;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>The worktop tile reuse calculator laying countertop pieces out on their tiles.</summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedWorktopTileCalculatorTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "MendedWorktopTileCalculatorTests_" + Guid.NewGuid().ToString("N"));

		public MendedWorktopTileCalculatorTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Each of the four lines runs from one corner to the next; (i + 1) % 4 closes the outline,
		/// so i = 3 joins (0, depth) back to (0, 0).
		/// </summary>
		private static List<Shape> Outline(double width, double depth)
		{
			Point2D[] corners = { new Point2D(0, 0), new Point2D(width, 0), new Point2D(width, depth), new Point2D(0, depth) };
			return Enumerable.Range(0, 4).Select(i => (Shape)new Line2D(corners[i], corners[(i + 1) % 4])).ToList();
		}

		/// <summary>
		/// A countertop textured with an unturned 60 x 30 tile whose map is moved 10 and 5: its custom
		/// piece starts one tile width and one tile height back, at 50, 25.
		/// </summary>
		[Fact]
		public void UnturnedCountertopTextureKeepsTheTileSidesForTheCustomPiece()
		{
			var mural = new AdvancedCounterTopMural(Outline(200, 60), 4) { MapTranslationX = 10, MapTranslationY = 5 };
			var textured = new TexturedRegion { FullArea = new Area(0, 0, 200, 60) };
			((ContainerRegion)mural.TopFace.Surface.MainRegion).CosmeticRegions.Add(textured);
			var main = new TileReuseDataHorizontal(new TileRegion(new Tile(1) { Width = 60, Height = 30 }, new AffineTransform()), new Rectangle2D(0, 0, 60, 30)) { TexturedRegion = textured };
			var calculator = new WorktopTileCalculator();
			// The private field is looked up by name, so renaming it fails this test only when it
			// runs; key 1 matches the tile's id.
			typeof(WorktopTileCalculator).GetField("TileReuseDataVertical", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(calculator, new Dictionary<uint, List<TileReuseDataHorizontal>> { { 1u, new List<TileReuseDataHorizontal> { main } } });

			typeof(WorktopTileCalculator).GetMethod("CalculateCustomReuseData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(calculator, null);

			Rectangle2D bounds = calculator.TileReuseDataCustom[1][0].ShapeBounds;
			// The expected 50 and 25 are the tile's 60 and 30 less the map moves 10 and 5.
			Assert.Equal(new[] { 50d, 25d }, new[] { bounds.X, bounds.Y });
		}
	}
}
