/*
 * Draws one wall with WallCreateCommand on the small level, which runs in its own temp folder with
 * command stacks cleared around it. The test finds the new wall as the one not present before and
 * sets its thickness to 240. It then checks that the inner and outer thickness add up to that
 * value, to six decimal places.
 */
using System;
using System.IO;
using System.Linq;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// A wall drawn by the wall-create command (as the JSON import, the knot joining and the importers draw
    /// walls) on the small level.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class WallCreateCommandTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "WallCreateCommandTests_" + Guid.NewGuid().ToString("N"));

        public WallCreateCommandTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Command.Processor.ClearStacks();
        }

        public void Dispose()
        {
            Command.Processor.ClearStacks();
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void ADrawnWallTakesTheThicknessItIsGiven()
        {
            Level level = SmallLevel.Build(out _, out _);
            var before = level.Walls.ToList();

            // The wall runs 4000 units along y = 5000.
            new WallCreateCommand("wall", new Point2D(0, 5000), new Point2D(4000, 5000)).Invoke(true);
            // Single throws unless the command added exactly one wall.
            Wall wall = level.Walls.Single(w => !before.Contains(w));
            // Setting Thickness must split the value between the inner and outer sides.
            wall.Thickness = 240;

            Assert.Equal(240, wall.InnerThickness + wall.OuterThickness, 6);
        }
    }
}
