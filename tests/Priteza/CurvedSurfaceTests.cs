/*
 * Each test gets its own temporary folder, starts SmallLevel in it and opens a new main document;
 * Dispose stops SmallLevel and removes the folder. The test builds the round-wall quick room
 * through the private static CreateQuickRoom by reflection. It then checks that a 2D surface point
 * taken to 3D and projected back lands where it started.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Apertures;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Geom2D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// The surface of a round wall, as the quick room "With round wall" builds it.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class CurvedSurfaceTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "CurvedSurfaceTests-" + Guid.NewGuid().ToString("N"));

        public CurvedSurfaceTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Get.DocumentManager.NewMainDocument();
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            // An IOException on deleting the folder is ignored, so a file still held open does not
            // fail the run.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void APointOnTheRoundWallIsProjectedBackToItsPlace()
        {
            // The method takes a single object-array parameter, so the outer array is Invoke's
            // argument list and the inner array is that parameter.
            typeof(LevelEditorModule).GetMethod("CreateQuickRoom", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new object[] { FrameworkStrings.WITH_ROUND_WALL_ROOM } });
            // The round wall is the one whose Radius is not NaN; Single throws if the room has
            // none or more than one.
            Wall wall = Get.CurLevel.Walls.Cast<Wall>().Single(w => !double.IsNaN(w.Radius));
            // As the wall's update lays out its sides.
            wall.UpdateSideSurfaces(true);
            var surface = (CurvedSurface)wall.FrontFace.Surface;
            // The point lies a third of the way along the surface's total length, at height 1000.
            var point = new Point2D(surface.TotallLength / 3, 1000);

            Point2D projected = surface.ProjectLocal(surface.TransformTo3DLocal(point));

            // Both coordinates are compared to three decimal places.
            Assert.Equal(point.X, projected.X, 3);
            Assert.Equal(point.Y, projected.Y, 3);
        }
    }
}
