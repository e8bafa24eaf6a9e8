using Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.ConceptBoards;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling.ConceptBoards;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D.Shapes;
using Xunit;

namespace Program.Tests.Priteza
{
	/// <summary>
	/// The sections of a concept board: a tiled section laid from the edges is a frame inside the area, laid
	/// from the center a ring around it; a border section lies where the rest of the board goes on.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ConceptBoardTests
	{
		private static Region SectionOf(ConceptBoardOrientation orientation, out Area remaining)
		{
			Tile tile = new Tile(1) { Width = 100, Height = 100, JointSize = 2 };
			ConceptTilingSection section = new ConceptTilingSection(new ConceptBoard(orientation), new SimpleSchema(tile), new JointSettings(),
				WBSectionHeightType.Absolute, 100, WBSectionHeightType.Absolute, 100);
			Area area = new Area(0, 0, 1000, 1000);
			return section.CreateRegion(area, area, out remaining);
		}

		private static Region BorderOf(ConceptBoardOrientation orientation, out Area remaining)
		{
			Tile tile = new Tile(1) { Width = 100, Height = 100, JointSize = 2 };
			Area area = new Area(0, 0, 1000, 1000);
			return new ConceptBorderSection(new ConceptBoard(orientation), new SimpleSchema(tile),
				new SimpleSchema(tile), new JointSettings(), WBSectionHeightType.Absolute, 100).CreateRegion(area, area, out remaining);
		}

		[Fact]
		public void ASectionFromTheEdgesIsAFrameInsideTheArea()
		{
			Area remaining;
			Region frame = SectionOf(ConceptBoardOrientation.FromEdges, out remaining);

			Assert.Equal(1000 * 1000 - 800 * 800, frame.FullArea.CalculateArea(), 3);
			Assert.Equal(800 * 800, remaining.CalculateArea(), 3);

			Region ring = SectionOf(ConceptBoardOrientation.FromCenter, out remaining);
			Assert.Equal(1100 * 1100 - 1000 * 1000, ring.FullArea.CalculateArea(), 3);
		}

		[Fact]
		public void TheBorderLiesOnTheSideTheRemainingAreaLeavesFree()
		{
			Area remaining;
			Region frame = BorderOf(ConceptBoardOrientation.FromEdges, out remaining);
			Assert.True(remaining.CalculateArea() < 1000 * 1000);
			Assert.Equal(1000, frame.FullArea.GetBounds().MaxX, 3);

			Region ring = BorderOf(ConceptBoardOrientation.FromCenter, out remaining);
			Assert.True(ring.FullArea.GetBounds().MaxX > 1000);
		}

		/// <summary>A board of a tiled frame and a section that fills the rest only vertically: that section is the board's fill, the frame its one cosmetic region.</summary>
		[Fact]
		public void ASectionFillingVerticallyIsTheFillOfTheBoard()
		{
			Tile tile = new Tile(1) { Width = 100, Height = 100, JointSize = 2 };
			var board = new ConceptBoard(ConceptBoardOrientation.FromEdges);
			board.Sections.Add(new ConceptTilingSection(board, new SimpleSchema(tile), new JointSettings(),
				WBSectionHeightType.Absolute, 100, WBSectionHeightType.Absolute, 100));
			board.Sections.Add(new ConceptTilingSection(board, new SimpleSchema(tile), new JointSettings(),
				WBSectionHeightType.Absolute, 100, WBSectionHeightType.Fill, 0));
			var region = new ConceptBoardRegion(board, new JointSettings()) { FullArea = new Area(0, 0, 1000, 1000) };

			region.CreateRegionsForced();

			Assert.NotNull(region.FillRegion);
			Assert.Single(region.CosmeticRegions);
		}
	}
}
