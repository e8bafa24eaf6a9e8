/*
 * Checks the geometric rules behind snapping on a 300x300 region tiled with 30x60 tiles and no
 * joint. TileSnappingHelper chooses the tile it measures from and the tile size it offers along a
 * line, and finds where two sets of lines cross. BorderSnappingHelper decides on which side a
 * border lies and builds its preview. Contour shifts a nearby line onto its edge, and Grid snaps
 * in centre mode under the shared Get.UIManager.SnapMode.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.BorderSnapping;
using Priteza.Framework.TileSnapping;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Xunit;
using Tile = Priteza.Datamodel.Tiles.Tile;
using Grid = Priteza.Framework.UI.Tools.Snaping.Grid;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The rules the tile and border snapping tools rest on: which tile of a tiled region is measured,
	/// which tile size is offered along a line, where joint lines cross, and on which side a border goes.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class SnappingHelpersTests
	{
		private static TiledRegion Region30x60()
		{
			// JointSize 0 keeps the tile sizes offered along a line at exactly 30 and 60.
			Tile tile = new Tile(1) { Width = 30, Height = 60, JointSize = 0, ImageFileName = "tile.jpg", Series = new Series(2) { FolderName = "series", Brand = new Brand(3) { FolderName = "brand" } } };
			return new TiledRegion(new SimpleSchema(tile), new JointSettings()) { FullArea = new Area(0, 0, 300, 300) };
		}

		[Fact]
		public void TileNearestTheStartIsMeasuredAndTheSizeAcrossTheLineIsOffered()
		{
			TiledRegion region = Region30x60();
			TileSnappingHelper helper = TileSnappingHelper.Instance;

			TileRegion start = helper.GetStartingPointTileRegion(region);
			// The expected tile is found by brute force over every tile region, so the check holds
			// wherever the starting point lies.
			double nearest = region.TileRegions.Cast<TileRegion>().Min(t => t.TileCenter.Distance(region.StartingPoint));
			Assert.Equal(nearest, start.TileCenter.Distance(region.StartingPoint));

			Line2D horizontal = new Line2D(0, 500, 100, 500), vertical = new Line2D(500, 0, 500, 100);
			// Along a horizontal line the size offered is 60, or 30 when the flag is true. Along a
			// vertical line it is the other way round.
			Assert.Equal(60, helper.GetAppropriateTileSizeToLine(region, null, horizontal));
			Assert.Equal(30, helper.GetAppropriateTileSizeToLine(region, null, horizontal, true));
			Assert.Equal(30, helper.GetAppropriateTileSizeToLine(region, null, vertical));
			Assert.Equal(60, helper.GetAppropriateTileSizeToLine(region, null, vertical, true));
		}

		[Fact]
		public void CrossingLinesGiveTheirPointsAndParallelOnesNone()
		{
			List<Point2D> points = TileSnappingHelper.Instance.GetIntersectionPoints(
				new List<Line2D> { new Line2D(0, 0, 10, 0), new Line2D(0, 5, 10, 5) },
				new List<Line2D> { new Line2D(3, -1, 3, 9), new Line2D(0, 20, 10, 20) });

			// The vertical x = 3 crosses y = 0 and y = 5, in that order. The line at y = 20 is
			// parallel to both of the first set and adds no point.
			Assert.Equal(new[] { new Point2D(3, 0), new Point2D(3, 5) }, points);
		}

		[Fact]
		public void BorderLiesOnTheCursorSideOrAlongTheLineNormalWhenTheCursorIsOnIt()
		{
			BorderSnappingHelper helper = BorderSnappingHelper.Instance;
			Line2D line = new Line2D(0, 0, 100, 0);

			// The cursor (40,-7) lies below the line, so the normal points down, to (0,-1).
			Vector2D below = helper.GetBorderNormal(line, new Point2D(40, -7), new Point2D(40, 0));
			Assert.Equal(new Vector2D(0, -1), below);
			Vector2D onLine = helper.GetBorderNormal(line, new Point2D(40, 0), new Point2D(40, 0));
			// With the cursor on the line, the normal is the line's own GetNormal(true).
			Assert.Equal(line.GetNormal(true), onLine);

			Rectangle2D preview = helper.ConstructBorderPreviewShape(line, below, 8).GetBounds();
			// The preview runs the length of the line, x 0..100, and reaches 8 in the normal's
			// direction, down to y = -8.
			Assert.Equal(new[] { 0.0, -8, 100, 0 }, new[] { preview.MinX, preview.MinY, preview.MaxX, preview.MaxY });
		}

		[Fact]
		public void ObjectLineNearAContourEdgeIsShiftedOntoIt()
		{
			Contour contour = new Contour(new Area(0, 0, 100, 100), new Line2DCollection { new Line2D(0, 0, 100, 0) });

			SnapEntity entity;
			// The object line at y = 3 lies within the tolerance of 5 from the edge at y = 0, so
			// the shift moves it down by 3.
			Vector3D shift = contour.SnapLines(new Line2DCollection { new Line2D(10, 3, 50, 3) }, 5, false, out entity);

			// The shift is compared with a tolerance, and the failure message shows the actual
			// shift.
			Assert.True(shift.Equals(new Vector3D(0, -3, 0), 1e-9), shift.ToString());
		}

		[Fact]
		public void InCentreModeAPointNextToAGridNodeSnapsToTheNode()
		{
			// SnapMode is shared UI state, so it is saved and restored in finally.
			ToolSnapModes snapMode = Get.UIManager.SnapMode;
			try
			{
				Get.UIManager.SnapMode = ToolSnapModes.ToGrid | ToolSnapModes.ToGridCenter;
				SnapEntity entity;
				// With grid spacing 10, the point (10.5,19.6) lies about 0.64 from the node
				// (10,20), within the distance 2, so it snaps to that node.
				Point2D snapped = new Grid(10, Point2D.Zero).Transform(new Point2D(10.5, 19.6), 2, out entity);

				Assert.Equal(new Point2D(10, 20), snapped);
			}
			finally
			{
				Get.UIManager.SnapMode = snapMode;
			}
		}
	}
}
