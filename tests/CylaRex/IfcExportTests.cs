using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BimImport.Export;
using BimLibrary;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xunit;

namespace Program.Tests.CylaRex
{
    /// <summary>
    /// A small level (two rooms side by side: 4 x 3 m and 3 x 3 m, sharing one wall) written to IFC
    /// the way the module's scene export does it, then read back through the IFC store and the
    /// importer.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class IfcExportTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cylarex-ifc-" + Guid.NewGuid().ToString("N"));

        public IfcExportTests()
        {
            Directory.CreateDirectory(m_folder);
            // As at the program's start: the user's settings (default wall material) are read and
            // the framework hands the data model its material and construction material managers.
            global::Priteza.Framework.Get.PritezaSettings.Initialize(Path.Combine(m_folder, "ViewerSettings.xml"), m_folder);
            global::Priteza.Datamodel.ExternalManagment.ExternalManagers.AddManager(global::Priteza.Framework.Framework.Instance.MaterialsManager);
            if (global::Priteza.Datamodel.ExternalManagment.ExternalManagers.ConstructionMaterialManager == null)
                global::Priteza.Datamodel.ExternalManagment.ExternalManagers.AddManager(new global::Priteza.Framework.Materials.ConstructionMaterialManager());
        }

        public void Dispose()
        {
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        private static Level BuildTwoRoomLevel()
        {
            // The scene export reads fixtures from the current room, so the level is the main
            // document's, as in the program.
            global::Priteza.Framework.Get.DocumentManager.NewMainDocument();
            Level level = global::Priteza.Framework.Get.CurLevel;
            Point2D[][] axes =
            {
                new[] { new Point2D(0, 0), new Point2D(4000, 0) },
                new[] { new Point2D(4000, 0), new Point2D(7000, 0) },
                new[] { new Point2D(7000, 0), new Point2D(7000, 3000) },
                new[] { new Point2D(7000, 3000), new Point2D(4000, 3000) },
                new[] { new Point2D(4000, 3000), new Point2D(0, 3000) },
                new[] { new Point2D(0, 3000), new Point2D(0, 0) },
                new[] { new Point2D(4000, 0), new Point2D(4000, 3000) },
            };
            // Walls meeting at a point share its knot, as the wall tools join them.
            var knots = new System.Collections.Generic.Dictionary<Point2D, WallKnot>();
            foreach (var axis in axes)
            {
                var wall = new Wall();
                wall.StartKnot = knots.TryGetValue(axis[0], out var start) ? start : knots[axis[0]] = wall.StartKnot;
                wall.EndKnot = knots.TryGetValue(axis[1], out var end) ? end : knots[axis[1]] = wall.EndKnot;
                level.AddWall(wall);
                wall.StartPoint = axis[0];
                wall.EndPoint = axis[1];
                wall.Thickness = 200;
            }
            // The model update that traces rooms waits for an activation code, so the corners and
            // the two rooms are set here the way the wall and room updates set them.
            foreach (Wall wall in level.Walls)
                wall.UpdateCornerPoints();
            level.Rooms.Add(new Room());
            level.Rooms.Add(new Room());
            level.Rooms.Current = level.Rooms[0];
            return level;
        }

        /// <summary>The module's own IFC export (BuildingExport.IfcSceneExporter, called by the export manager).</summary>
        private static void ExportScene(string path, Level level, string format)
        {
            Type sceneExporter = typeof(global::Priteza.CylaRex.ImportExportStrings).Assembly.GetType("BuildingExport.IfcSceneExporter", true);
            sceneExporter.GetMethod("Export", BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, new object[] { path, level.Walls, new MuralCollection(), new System.Collections.Generic.List<SanitaryObjectType>(), true, false, format });
        }

        [Theory]
        [InlineData("IFC4")]
        [InlineData("IFC2x3")]
        public void SceneExportWritesEveryWallOfTheLevel(string format)
        {
            string path = Path.Combine(m_folder, "level.ifc");
            ExportScene(path, BuildTwoRoomLevel(), format);

            string text = File.ReadAllText(path);
            Assert.StartsWith("ISO-10303-21;", text);
            Assert.Contains(format == "IFC2x3" ? "'IFC2X3'" : "'IFC4'", text);
            using (var store = IfcStore.Open(path))
            {
                Assert.Equal(7, store.Instances.OfType<IIfcWall>().Count());
                Assert.Single(store.Instances.OfType<IIfcBuildingStorey>());
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DoorAndWindowAreCutIntoTheirWall(bool ifc2x3)
        {
            string path = Path.Combine(m_folder, "openings.ifc");
            string wallId, doorId, windowId;
            using (IIfcExporter exporter = ifc2x3 ? (IIfcExporter)new IfcExporter2x3() : new IfcExporter())
            {
                wallId = exporter.ExportStraightWall(new Point2D(2000, 0), 4000, 200, 2500, new Vector3D(1, 0, 0));
                doorId = exporter.ExportDoor(wallId, new Point2D(1000, 0), 200, 900, 2000);
                windowId = exporter.ExportWindow(wallId, new Point2D(3000, 0), 200, 1200, 1000, 900);
                exporter.SaveAs(path);
            }

            using (var store = IfcStore.Open(path))
            {
                var wall = store.Instances.OfType<IIfcWall>().Single();
                Assert.Equal(wallId, wall.GlobalId.ToString());
                var door = store.Instances.OfType<IIfcDoor>().Single();
                var window = store.Instances.OfType<IIfcWindow>().Single();
                Assert.Equal(doorId, door.GlobalId.ToString());
                Assert.Equal(windowId, window.GlobalId.ToString());
                // Each filler sits in an opening that voids the wall.
                var voids = store.Instances.OfType<IIfcRelVoidsElement>().Where(r => r.RelatingBuildingElement == wall).Select(r => r.RelatedOpeningElement).ToList();
                Assert.Equal(2, voids.Count);
                var fills = store.Instances.OfType<IIfcRelFillsElement>().ToList();
                Assert.Contains(fills, f => f.RelatedBuildingElement == door && voids.Contains(f.RelatingOpeningElement));
                Assert.Contains(fills, f => f.RelatedBuildingElement == window && voids.Contains(f.RelatingOpeningElement));
            }
        }

        [Fact]
        public void ImporterReadsTheExportedModel()
        {
            string path = Path.Combine(m_folder, "level.ifc");
            ExportScene(path, BuildTwoRoomLevel(), "IFC4");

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
