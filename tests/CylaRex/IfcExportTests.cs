using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BimLibrary;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xunit;

namespace Program.Tests.CylaRex
{
    /// <summary>
    /// A small level (two rooms side by side sharing a wall with a door, a window in an outer wall)
    /// written to IFC the way the module's scene export does it, then read back through the IFC store
    /// and the importer.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class IfcExportTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cylarex-ifc-" + Guid.NewGuid().ToString("N"));

        public IfcExportTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        /// <summary>The small level with a 1200 x 1000 window placed 900 above the floor in the left room's front wall.</summary>
        private static Level BuildLevel(out DoorAperture door, out WindowAperture window)
        {
            Level level = SmallLevel.Build(out Wall middle, out door);
            window = new StandardWindow(1200, 1000);
            window.SetOwner(level.Walls[0]);
            window.Distance = 900;
            window.MountingHeight = 900;
            window.Update();
            return level;
        }

        /// <summary>The module's own IFC export (BuildingExport.IfcSceneExporter, called by the export manager with the current level's walls).</summary>
        private static void ExportScene(string path, Level level, string format)
        {
            Type sceneExporter = typeof(global::Priteza.CylaRex.ImportExportStrings).Assembly.GetType("BuildingExport.IfcSceneExporter", true);
            sceneExporter.GetMethod("Export", BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, new object[] { path, level.Walls, new MuralCollection(), new System.Collections.Generic.List<SanitaryObjectType>(), true, false, format });
        }

        [Theory]
        [InlineData("IFC4")]
        [InlineData("IFC2x3")]
        public void SceneExportWritesEveryWallAndCutsTheDoorAndWindowIntoTheirWalls(string format)
        {
            Level level = BuildLevel(out DoorAperture door, out WindowAperture window);
            string path = Path.Combine(m_folder, "level.ifc");

            ExportScene(path, level, format);

            Assert.Contains(format == "IFC2x3" ? "'IFC2X3'" : "'IFC4'", File.ReadAllText(path));
            using (var store = IfcStore.Open(path))
            {
                Assert.Equal(level.Walls.Count, store.Instances.OfType<IIfcWall>().Count());
                Assert.Single(store.Instances.OfType<IIfcBuildingStorey>());
                var ifcDoor = store.Instances.OfType<IIfcDoor>().Single();
                var ifcWindow = store.Instances.OfType<IIfcWindow>().Single();
                Assert.Equal(new[] { door.Width, door.Height }, Size(ifcDoor));
                Assert.Equal(new[] { window.Width, window.Height }, Size(ifcWindow));
                // Each filler sits in an opening that voids a wall, the door's and the window's in two different walls.
                var voids = store.Instances.OfType<IIfcRelVoidsElement>().ToList();
                var fills = store.Instances.OfType<IIfcRelFillsElement>().ToList();
                IIfcElement WallOf(IIfcElement filler) => voids.Single(v => v.RelatedOpeningElement == fills.Single(f => f.RelatedBuildingElement == filler).RelatingOpeningElement).RelatingBuildingElement;
                Assert.NotEqual(WallOf(ifcDoor), WallOf(ifcWindow));
            }
        }

        /// <summary>Width and height of a door's or window's body: its rectangle profile extruded upwards.</summary>
        private static double[] Size(IIfcElement filler)
        {
            var body = filler.Representation.Representations.SelectMany(r => r.Items).OfType<IIfcExtrudedAreaSolid>().Single();
            return new[] { (double)((IIfcRectangleProfileDef)body.SweptArea).XDim, (double)body.Depth };
        }

        /// <summary>
        /// The room selector's "import as object": the exported level read back as one 3D object (IfcRoomImporter.Read3DObjects),
        /// each wall, door and window a mesh made from its extruded body, together spanning the level.
        /// </summary>
        [Fact]
        public void ExportedLevelReadBackAsObject_HoldsEveryWallDoorAndWindowInPlace()
        {
            Level level = BuildLevel(out _, out _);
            string path = Path.Combine(m_folder, "level.ifc");
            ExportScene(path, level, "IFC4");

            Type roomImporter = typeof(global::Priteza.CylaRex.ImportExportStrings).Assembly.GetType("IfcRoomImport.IfcRoomImporter", true);
            var read = (Object3DGroup)roomImporter.GetMethod("Read3DObjects", new[] { typeof(string) }).Invoke(null, new object[] { path });

            // A box for each wall, the door, the window and the two openings they fill, read as one mesh per side.
            Assert.Equal((level.Walls.Count + 4) * 6, read.GetGeometries().OfType<IndexedFaceSet>().Count());
            // The walls are drawn along their inner lines: the outer ones' 150 lie outside the 6000 x 3000 outline.
            BoundingBox box = read.CalculateBoundingBox();
            Assert.Equal(new[] { -150.0, -150.0, 0.0, 6150.0, 3150.0, level.Height }, new[] { box.MinX, box.MinY, box.MinZ, box.MaxX, box.MaxY, box.MaxZ }.Select(v => Math.Round(v)));
        }

        [Fact]
        public void ImporterReadsTheExportedModel()
        {
            string path = Path.Combine(m_folder, "level.ifc");
            ExportScene(path, BuildLevel(out _, out _), "IFC4");

            using (var importer = new IfcImporter(path))
            {
                var info = importer.GetBasicModelInformation(path);
                Assert.True(info.IsFullModel);
                Assert.True(importer.IsAllDataAvailable());
                Assert.Equal(path, importer.GetIfcFilePath());
            }
        }
    }
}
