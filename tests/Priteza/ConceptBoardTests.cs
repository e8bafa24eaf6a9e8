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
	/// A tiled section of a concept board: laid from the edges it is a frame inside the area, laid
	/// from the center a ring around it.
	/// </summary>
	public class ConceptBoardTests
	{
		private static Region SectionOf(ConceptBoardOrientation orientation, out Area remaining)
		{
			ConceptBoard board = new ConceptBoard(orientation);
			Tile tile = new Tile(1) { Width = 100, Height = 100, JointSize = 2 };
			ConceptTilingSection section = new ConceptTilingSection(board, new SimpleSchema(tile), new JointSettings(),
				WBSectionHeightType.Absolute, 100, WBSectionHeightType.Absolute, 100);
			Area area = new Area(0, 0, 1000, 1000);
			return section.CreateRegion(area, area, out remaining);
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
	}
}
