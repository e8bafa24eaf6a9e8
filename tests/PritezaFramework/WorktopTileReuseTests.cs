using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.WorktopTileReuseCalculator;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The worktop tile reuse calculator cutting a used piece out of a stored offcut: what is left
	/// beside the cut, less the saw margin, goes back as new offcuts, and slivers are dropped.
	/// </summary>
	public class WorktopTileReuseTests
	{
		private static double[] Box(TileOffcut offcut) => new[] { offcut.Bounds.X, offcut.Bounds.Y, offcut.Bounds.Width, offcut.Bounds.Height };

		[Fact]
		public void CutLeavesTheStripsBesideTheUsedPartLessTheMarginAndDropsSlivers()
		{
			TileRegion tile = new TileRegion(new Tile(1) { Width = 60, Height = 100 }, new Point2D(30, 50));
			TileReuseData main = new TileReuseData(tile, new Rectangle2D(0, 0, 60, 100), TileOffcutLocationTypes.Free);
			TileReuseData reuse = new TileReuseData(tile, new Rectangle2D(0, 0, 60, 100), TileOffcutLocationTypes.Free);
			RectangleTileOffcut whole = new RectangleTileOffcut(new Rectangle2D(0, 0, 60, 100), TileOffcutLocationTypes.TopLeft);
			main.PossibleOffcuts.Add(whole);

			WorktopTileCalculator.CutUsedOffcut(whole, main, reuse, new Rectangle2D(0, 30, 60, 20), 2);
			Assert.Equal(new[] { new double[] { 0, 0, 60, 28 }, new double[] { 0, 52, 60, 48 } }, main.PossibleOffcuts.Select(Box).OrderBy(b => b[1]));

			// A cut 2 above the top strip's foot leaves no strip below it; the bottom strip is untouched.
			RectangleTileOffcut top = (RectangleTileOffcut)main.PossibleOffcuts.Single(o => o.Bounds.Y == 52);
			WorktopTileCalculator.CutUsedOffcut(top, main, reuse, new Rectangle2D(0, 54, 60, 20), 2);
			Assert.Equal(new[] { new double[] { 0, 0, 60, 28 }, new double[] { 0, 76, 60, 24 } }, main.PossibleOffcuts.Select(Box).OrderBy(b => b[1]));
			Assert.Empty(reuse.PossibleOffcuts);
			Assert.Equal(76, WorktopTileCalculator.GetAvailableOffcut(main, 76.05).Bounds.Y);
			Assert.Null(WorktopTileCalculator.GetAvailableOffcut(main, 50));
		}

		[Fact]
		public void PiecesOfOneRowJoinAcrossTheMarginIntoOneOffcut()
		{
			// Three 50-high pieces in a row, 2 apart, outlive the cut of a fourth piece: the second
			// joins the first, and the third then joins the widened first.
			TileRegion tile = new TileRegion(new Tile(1) { Width = 200, Height = 200 }, new Point2D(100, 100));
			TileReuseData main = new TileReuseData(tile, new Rectangle2D(0, 0, 200, 200), TileOffcutLocationTypes.Free);
			TileReuseData reuse = new TileReuseData(tile, new Rectangle2D(0, 0, 200, 200), TileOffcutLocationTypes.Free);
			RectangleTileOffcut used = new RectangleTileOffcut(new Rectangle2D(0, 100, 60, 100), TileOffcutLocationTypes.TopLeft);
			main.PossibleOffcuts.Add(new RectangleTileOffcut(new Rectangle2D(0, 0, 40, 50), TileOffcutLocationTypes.TopLeft));
			main.PossibleOffcuts.Add(new RectangleTileOffcut(new Rectangle2D(42, 0, 38, 50), TileOffcutLocationTypes.TopLeft));
			main.PossibleOffcuts.Add(new RectangleTileOffcut(new Rectangle2D(82, 0, 38, 50), TileOffcutLocationTypes.TopLeft));
			main.PossibleOffcuts.Add(used);

			WorktopTileCalculator.CutUsedOffcut(used, main, reuse, new Rectangle2D(0, 100, 60, 100), 2);

			Assert.Equal(new[] { new double[] { 0, 0, 120, 50 } }, main.PossibleOffcuts.Select(Box));
		}

		[Fact]
		public void AnOffcutIsFilledWithALaterPieceAndNotWithItsOwnOne()
		{
			// The first piece, 200 x 250, leaves a 397 x 300 strip left of its 600 x 300 slab; the
			// second, 150 x 200, goes into that strip.
			Tile tile = new Tile(1) { Width = 600, Height = 300 };
			TileReuseDataHorizontal first = new TileReuseDataHorizontal(new TileRegion(tile, new Point2D(0, 0)) { Area = new Area(new Rectangle2D(0, 0, 200, 250)) }, new Rectangle2D(400, 0, 200, 300));
			TileReuseDataHorizontal second = new TileReuseDataHorizontal(new TileRegion(tile, new Point2D(0, 0)) { Area = new Area(new Rectangle2D(0, 0, 150, 200)) }, new Rectangle2D(0, 0, 150, 200));
			List<TileReuseDataHorizontal> region = new List<TileReuseDataHorizontal> { first, second };
			WorktopTileCalculator calculator = new WorktopTileCalculator { TileReuseDataToSort = new Dictionary<uint, List<TileReuseDataHorizontal>>() };
			typeof(WorktopTileCalculator).GetProperty("KitchenRegions", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(calculator, new Dictionary<uint, List<TileReuseDataHorizontal>>());

			typeof(WorktopTileCalculator).GetMethod("ReuseOffcutsInRegion", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(calculator, new object[] { 1u, region });

			Assert.Equal(new[] { first }, region);
			Assert.Equal(new[] { 0d, 0d, 150d, 200d }, new[] { first.Offcuts.Single().Bounds.X, first.Offcuts.Single().Bounds.Y, first.Offcuts.Single().Bounds.Width, first.Offcuts.Single().Bounds.Height });
		}

		[Fact]
		public void APieceWiderThanTheOffcutIsNotPutIntoIt()
		{
			// The 397 x 300 strip left of the first piece takes the 150 x 200 piece, not the taller
			// 450 x 250 one, which is too wide for it.
			Tile tile = new Tile(1) { Width = 600, Height = 300 };
			TileReuseDataHorizontal first = new TileReuseDataHorizontal(new TileRegion(tile, new Point2D(0, 0)) { Area = new Area(new Rectangle2D(0, 0, 200, 250)) }, new Rectangle2D(400, 0, 200, 300));
			TileReuseDataHorizontal narrow = new TileReuseDataHorizontal(new TileRegion(tile, new Point2D(0, 0)) { Area = new Area(new Rectangle2D(0, 0, 150, 200)) }, new Rectangle2D(0, 0, 150, 200));
			TileReuseDataHorizontal wide = new TileReuseDataHorizontal(new TileRegion(tile, new Point2D(0, 0)) { Area = new Area(new Rectangle2D(0, 0, 450, 250)) }, new Rectangle2D(0, 0, 450, 250));
			List<TileReuseDataHorizontal> region = new List<TileReuseDataHorizontal> { first, wide, narrow };
			WorktopTileCalculator calculator = new WorktopTileCalculator { TileReuseDataToSort = new Dictionary<uint, List<TileReuseDataHorizontal>>() };
			typeof(WorktopTileCalculator).GetProperty("KitchenRegions", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(calculator, new Dictionary<uint, List<TileReuseDataHorizontal>>());

			typeof(WorktopTileCalculator).GetMethod("ReuseOffcutsInRegion", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(calculator, new object[] { 1u, region });

			Assert.Equal(new[] { new double[] { 0, 0, 150, 200 } }, first.Offcuts.Select(Box));
		}

		[Fact]
		public void UprightTileIsDimensionedTurnedWithItsOffcut()
		{
			// A 60 x 100 tile is dimensioned turned a quarter: its used part 60 x 70 and the offcut
			// above it then lie side by side along the 100 side, one chain along each side.
			TileRegion region = new TileRegion(new Tile(1) { Width = 60, Height = 100 }, new Point2D(30, 50)) { Area = new Area(new Rectangle2D(0, 0, 60, 70)) };
			TileReuseData data = new TileReuseData(region);
			data.Offcuts.Add(new RectangleTileOffcut(new Rectangle2D(0, 70, 60, 30), TileOffcutLocationTypes.Top));
			var dimensions = new TileReuseShell(new AssociatedMode(data, 0, 0)).BuildAutoDimensions().Cast<ChainDimension>().ToList();

			Assert.Equal(2, dimensions.Count);
			Assert.All(dimensions, d => Assert.All(Enumerable.Range(0, d.SegmentsCount), i => Assert.True(d.GetChainElement(i).EndPoint.X <= 100 && d.GetChainElement(i).EndPoint.Y <= 60)));
		}
	}
}
