using System.Drawing;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Xunit;

namespace Program.Tests.Priteza
{
	/// <summary>
	/// The regions of a surface as the region editor moves, copies and measures them: containers with nested
	/// containers, tiled regions before a schema is chosen, and the extra area a corner overlap adds.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class RegionTests
	{
		private static TexturedRegion Piece(double x, double y, double size)
		{
			return new TexturedRegion(Color.White) { FullArea = new Area(x, y, size, size) };
		}

		/// <summary>A container holding a container with a piece, moved by 10: every region is moved once, by 10.</summary>
		[Fact]
		public void AContainerMovedMovesTheRegionsOfANestedContainerOnce()
		{
			var outer = new ContainerRegion { FullArea = new Area(0, 0, 1000, 1000) };
			var inner = new ContainerRegion { FullArea = new Area(0, 0, 500, 500) };
			TexturedRegion piece = Piece(0, 0, 100);
			outer.CosmeticRegions.Add(inner);
			inner.CosmeticRegions.Add(piece);

			outer.Transform(AffineTransform.GetTranslateInstance(10, 0));

			Assert.Equal(10, outer.FullArea.GetBounds().MinX, 3);
			Assert.Equal(10, inner.FullArea.GetBounds().MinX, 3);
			Assert.Equal(10, piece.FullArea.GetBounds().MinX, 3);
		}

		/// <summary>A region whose area was already shown, moved by 10: its area is the moved one.</summary>
		[Fact]
		public void ARegionMovedAfterItsAreaWasShownHasTheMovedArea()
		{
			TexturedRegion piece = Piece(0, 0, 100);
			Assert.Equal(0, piece.Area.GetBounds().MinX, 3);

			piece.Transform(AffineTransform.GetTranslateInstance(10, 0));

			Assert.Equal(10, piece.Area.GetBounds().MinX, 3);
		}

		/// <summary>A tiled region whose schema is not chosen yet is copied (as a pasted and as a saved region) and measured: no schema, and the thickness of its building material alone.</summary>
		[Fact]
		public void ATiledRegionWithoutASchemaIsCopiedAndMeasured()
		{
			var region = new TiledRegion(null, new JointSettings()) { FullArea = new Area(0, 0, 100, 100) };

			Assert.Null(((TiledRegion)region.Clone()).TilingSchema);
			Assert.Null(((TiledRegion)region.DeepClone()).TilingSchema);
			Assert.Equal(region.BuildingMaterial.GetThickness(), region.GetThickness(new Point2D(50, 50)), 6);
		}

		/// <summary>The extra area at a corner of three surfaces, deep cloned with the document: the copy gives the same area, the corner piece included.</summary>
		[Fact]
		public void ACornerExtraAreaCopiedKeepsItsCornerPiece()
		{
			var corner = new CornerEdgeExtraArea(new Point2D(0, 0), new Vector2D(1, 0), new Vector2D(0, 1), 10, new Vector2D(0, -3), new Vector2D(-3, 0));
			var copy = (CornerEdgeExtraArea)corner.DeepClone();

			Assert.Equal(corner.GetArea(2).CalculateArea(), copy.GetArea(2).CalculateArea(), 3);
		}
	}
}
