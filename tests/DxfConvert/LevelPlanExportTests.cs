using System;
using System.IO;
using System.Linq;
using DxfConvert.Export;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.DxfConvert
{
    [Collection(FrameworkCollection.Name)]
    public class LevelPlanExportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "LevelPlanExportTests_" + Guid.NewGuid().ToString("N"));

        public LevelPlanExportTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The plan of the current level as the module collects it from the document: each door's
        /// outline on its own layer (a double door with its two swings), each face of the current
        /// room as a closed outline on the layer of its construction.
        /// </summary>
        [Fact]
        public void LevelPlan_ExportedTo2DDxf_HoldsDoorsAndRoomOutlinesOnTheirLayers()
        {
            Level level = SmallLevel.Build(out Wall middle, out DoorAperture door);
            // A double door in the right room's far wall, placed as the create-aperture command places it.
            var doubleDoor = new DoubleDoor(1400, 2000, OpeningDirections.Inside);
            doubleDoor.SetOwner(level.Walls[4]);
            doubleDoor.Distance = 800;
            doubleDoor.MountingHeight = 0;
            doubleDoor.Update();
            string file = Path.Combine(folder, "plan.dxf");

            DxfExport.Export2D(file, Get.Document);

            var entities = DxfModuleTests.Entities(file).Select(e => (Type: e.Key, Layer: e.Value.First(g => g.Key == 8).Value)).ToList();
            Assert.Equal(4, entities.Count(e => e.Type == "LINE" && e.Layer == door.ToString()));
            Assert.Equal(2, entities.Count(e => e.Type == "ARC" && e.Layer == doubleDoor.ToString()));
            Assert.Equal(4, entities.Count(e => e.Type == "LINE" && e.Layer == doubleDoor.ToString()));
            Assert.Contains((Type: "POLYLINE", Layer: Get.CurRoom.Floor.ToString()), entities);
            Assert.Contains((Type: "POLYLINE", Layer: level.Walls[4].ToString()), entities);
        }
    }
}
