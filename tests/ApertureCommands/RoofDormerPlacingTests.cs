using System;
using System.IO;
using System.Linq;
using ApertureCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.ApertureCommands
{
    /// <summary>
    /// Dormers placed as the plan tool and the room importer place them: at a plan point over a roof bevel.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class RoofDormerPlacingTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "RoofDormer_" + Guid.NewGuid().ToString("N"));

        public RoofDormerPlacingTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Command.Processor.ClearStacks();
        }

        public void Dispose()
        {
            Command.Processor.ClearStacks();
            SmallLevel.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// In the plan a dormer is put on the bevel under the point, centred on it along the wall, and becomes the
        /// current dormer; undo takes it off again.
        /// </summary>
        [Fact]
        public void CreateRoofDormer_AtPlanPoint_PutsTheDormerOnTheBevelBelow_UndoTakesItOff()
        {
            Level level = SmallLevel.Build(out _, out _);
            Wall wall = level.Walls[0];                                // (0,0)-(3000,0)
            ApertureUtilities.SetWallRoof(wall, double.NaN, double.NaN);
            SmallLevel.Update();
            Assert.True(wall.RoofBevel.IsAvailable);
            Point2D point = wall.RoofBevel.GetShapeOnGround().GetBounds().Center;

            ApertureUtilities.CreateRoofDormer(RoofDormerTypes.Gable, point);

            RoofDormer dormer = Assert.Single(wall.RoofBevel.RoofDormers.Cast<RoofDormer>());
            Assert.Same(dormer, Get.CurLevel.CurrentRoofDormer);
            Assert.Equal(MoveDormerCommand.ClampDistanceX(wall.RoofBevel, dormer.Width, point), dormer.DistanceX, 3);
            Command.Processor.Undo(true);
            Assert.Empty(wall.RoofBevel.RoofDormers.Cast<RoofDormer>());
        }
    }
}
