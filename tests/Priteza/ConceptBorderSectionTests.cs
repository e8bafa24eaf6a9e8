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
	/// A border section of a concept board lies where the rest of the board goes on: inside the area laid from the
	/// edges, around it laid from the center.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ConceptBorderSectionTests
	{
		[Fact]
		public void TheBorderLiesOnTheSideTheRemainingAreaLeavesFree()
		{
			Tile tile = new Tile(1) { Width = 100, Height = 100, JointSize = 2 };
			Area area = new Area(0, 0, 1000, 1000);
			Area remaining;

			Region frame = new ConceptBorderSection(new ConceptBoard(ConceptBoardOrientation.FromEdges), new SimpleSchema(tile),
				new SimpleSchema(tile), new JointSettings(), WBSectionHeightType.Absolute, 100).CreateRegion(area, area, out remaining);
			Assert.True(remaining.CalculateArea() < area.CalculateArea());
			Assert.Equal(1000, frame.FullArea.GetBounds().MaxX, 3);

			Region ring = new ConceptBorderSection(new ConceptBoard(ConceptBoardOrientation.FromCenter), new SimpleSchema(tile),
				new SimpleSchema(tile), new JointSettings(), WBSectionHeightType.Absolute, 100).CreateRegion(area, area, out remaining);
			Assert.True(ring.FullArea.GetBounds().MaxX > 1000);
		}
	}
}
