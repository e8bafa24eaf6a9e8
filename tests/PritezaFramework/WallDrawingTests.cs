using System;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// Walls as the level plan makes and labels them, on the small level of two rooms side by side.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class WallDrawingTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "WallDrawingTests_" + Guid.NewGuid().ToString("N"));

		public WallDrawingTests()
		{
			Directory.CreateDirectory(folder);
			SmallLevel.Start(folder);
		}

		public void Dispose()
		{
			SmallLevel.Stop();
			Directory.Delete(folder, true);
		}

		/// <summary>The settings hold a wall material that the fixed list no longer has: a new wall gets no material.</summary>
		[Fact]
		public void NewWall_WhenTheStoredMaterialIsNotListed_GetsTheNoMaterialEntry()
		{
			var settings = Get.PritezaSettings.CurrentUserSettings;
			uint stored = settings.WallBuildingMaterialId;
			settings.WallBuildingMaterialId = 42;
			try
			{
				Assert.Equal(BuildingMaterialDrawingHelper.MATERIAL_NONE_ID, (int)new Wall().BuildingMaterial.Id);
			}
			finally
			{
				settings.WallBuildingMaterialId = stored;
			}
		}

		/// <summary>
		/// With the middle wall picked and no knot, the plan labels the angles at that wall's ends only:
		/// the far corner of the right room, where two other walls meet, gets none.
		/// </summary>
		[Fact]
		public void WallAngle_WithAWallPickedAndNoKnot_IsShownOnlyAtThatWallsEnds()
		{
			Level level = SmallLevel.Build(out Wall middleWall, out _);
			level.CurrentWall = middleWall;
			level.CurrentKnot = null;
			WallKnot farCorner = level.Walls.Cast<Wall>().First(w => w.StartPoint == new Point2D(6000, 3000)).StartKnot;

			Assert.True(LevelGraphic2D.EnabledDrawWallAngleProperty(middleWall.EndKnot));
			Assert.False(LevelGraphic2D.EnabledDrawWallAngleProperty(farCorner));
		}
	}
}
