using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BimLibrary;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.CylaRex
{
    /// <summary>
    /// A room exported by the module's IFC export and imported back the way the room selector's OK button does it
    /// (IfcRoomImporter.OnIfcRoomSelectorForm_OkButtonClicked after the user's choice): the importer reads the file,
    /// then the walls, windows and doors are built into a new project's level.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class IfcImportTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cylarex-ifcin-" + Guid.NewGuid().ToString("N"));

        public IfcImportTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        private static readonly Type RoomImporter = typeof(global::Priteza.CylaRex.ImportExportStrings).Assembly.GetType("IfcRoomImport.IfcRoomImporter", true);

        private static void Step(string name, params object[] args) =>
            RoomImporter.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

        /// <summary>A 4000 x 3000 room drawn as SmallLevel draws its walls, a door in its right wall and a window (sill at 900) in its front wall.</summary>
        private static Level BuildRoom()
        {
            Get.DocumentManager.NewMainDocument();
            Level level = Get.CurLevel;
            foreach (var light in Get.Document.Lights) light.AutoSettings = false;
            var p = new[] { new Point2D(0, 0), new Point2D(4000, 0), new Point2D(4000, 3000), new Point2D(0, 3000) };
            typeof(SmallLevel).GetMethod("DrawWalls", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { level, p, new[] { (0, 1), (1, 2), (2, 3), (3, 0) } });
            DoorAperture door = new StandardDoor(900, 2000, OpeningDirections.Inside);
            door.SetOwner(level.Walls[1]);
            door.Distance = 1050;
            door.MountingHeight = 0;
            door.Update();
            WindowAperture window = new StandardWindow(1200, 1000);
            window.SetOwner(level.Walls[0]);
            window.Distance = 900;
            window.MountingHeight = 900;
            window.Update();
            return level;
        }

        [Theory]
        [InlineData("IFC4")]
        [InlineData("IFC2x3")]
        public void ExportedRoomImportedBack_HasItsWallsDoorAndWindow(string format)
        {
            Level original = BuildRoom();
            var lengths = original.Walls.Cast<Wall>().Select(w => Math.Round(w.StartPoint.Distance(w.EndPoint))).OrderBy(l => l).ToList();
            string path = Path.Combine(m_folder, "room.ifc");
            RoomImporter.Assembly.GetType("BuildingExport.IfcSceneExporter", true).GetMethod("Export", BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, new object[] { path, original.Walls, new MuralCollection(), new System.Collections.Generic.List<SanitaryObjectType>(), true, false, format });

            using (var importer = new IfcImporter(path, null))
            {
                global::ApertureCommands.RoomOperations.ExecuteNewProjectCommand();
                importer.Import(null, false, false);
                // Centred on the origin as the OK button does when the file has no spaces.
                var box = IfcGeometry.GetBoundingBox2D(importer.Walls.Values.SelectMany(a => new[] { a.GetP1(), a.GetP2() }));
                Level level = Get.CurLevel;
                Step("ImportWallsUsingIfcOpeningElements", importer, level, -box.Center.X, -box.Center.Y);
                // The step's ChangeManager.PerformUpdate waits for an activation code: its update runs here as it would with one,
                // ending as PerformUpdate ends, with the full update the document's change asked for done.
                SmallLevel.Update();
                Step("ImportWindows", importer, -box.Center.X, -box.Center.Y);
                Step("ImportDoors", importer, -box.Center.X, -box.Center.Y);
                SmallLevel.Update();

                // The walls come back along the room's inner lines (centred on the origin), joined into one closed outline.
                Assert.Equal(lengths, level.Walls.Cast<Wall>().Select(w => Math.Round(w.StartPoint.Distance(w.EndPoint))).OrderBy(l => l));
                Assert.Equal(original.Walls.Cast<Wall>().Select(w => w.StartPoint).OrderBy(q => q.X).ThenBy(q => q.Y),
                    level.Walls.Cast<Wall>().Select(w => new Point2D(Math.Round(w.StartPoint.X + box.Center.X), Math.Round(w.StartPoint.Y + box.Center.Y))).OrderBy(q => q.X).ThenBy(q => q.Y));
                Assert.All(level.Walls.Cast<Wall>(), w => Assert.Equal(2, w.StartKnot.Walls.Count));
                var window = level.Walls[0].GetChildren().OfType<WindowAperture>().Single();
                Assert.Equal(new[] { 1200.0, 1000.0, 900.0 }, new[] { Math.Round(window.Width), Math.Round(window.Height), Math.Round(window.MountingHeight) });
                var door = level.Walls[1].GetChildren().OfType<DoorAperture>().Single();
                Assert.Equal(new[] { 900.0, 2000.0 }, new[] { Math.Round(door.Width), Math.Round(door.Height) });
            }
        }

        /// <summary>
        /// The module's import as the menu runs it, with the file given: a good file read, its room brought in by the
        /// selector's OK; then a missing file is refused with the unreadable-file message, nothing else opened.
        /// </summary>
        [Fact]
        public void AfterAGoodImport_AMissingFileIsRefusedAsUnreadable()
        {
            string path = Path.Combine(m_folder, "room.ifc"), missing = Path.Combine(m_folder, "missing.ifc");
            RoomImporter.Assembly.GetType("BuildingExport.IfcSceneExporter", true).GetMethod("Export", BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, new object[] { path, BuildRoom().Walls, new MuralCollection(), new System.Collections.Generic.List<SanitaryObjectType>(), true, false, "IFC4" });
            typeof(CylaRexModuleTests).GetMethod("LoadModule", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            typeof(MiroTo.MiroToModuleTests).GetMethod("LoadModule", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Get.DocumentManager.NewMainDocument();                  // nothing to save: the import's New asks nothing
            var selector = global::Priteza.CylaRex.DialogController.Instance.IfcRoomSelectorForm;
            var box = global::Priteza.Framework.UI.PritezaMessageBox.MessageBox;
            var shown = new System.Collections.Generic.List<string>();
            int selectorShown = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // Acts once a dialog is shown: the selector's OK, or the message read and closed.
                timer.Tick += (s, e) =>
                {
                    if (box.Visible)
                    {
                        shown.Add(((System.Windows.Forms.Label)box.GetType().GetField("m_labelText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).Text);
                        box.Close();
                    }
                    else if (selector.Visible)
                    {
                        selectorShown++;
                        typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(selector.GetType().GetField("_buttonImport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(selector), new object[] { EventArgs.Empty });
                    }
                };
                timer.Start();
                SanitaryBrowser.ElneNoPricesAndPicturesTests.WithMainForm(() =>
                {
                    Get.OperationManager.Execute("void Irrlicht3DView::ImportBimRoom(void)", path);
                    Assert.Equal(4, Get.CurLevel.Walls.Count);
                    Assert.Empty(shown);

                    Get.OperationManager.Execute("void Irrlicht3DView::ImportBimRoom(void)", missing);
                });
            }

            Assert.Equal(new[] { global::Priteza.Framework.FrameworkStrings.FILE_NOT_SUPPORTED_OR_CORRUPTED + ". " + missing }, shown);
            Assert.Equal(1, selectorShown);
        }
    }
}
