using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.ModuleCommunications;
using Program.Tests.PritezaWrapper3D;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xunit;

namespace Program.Tests.CylaRex
{
    /// <summary>
    /// The module's IFC export (BuildingExport.IfcSceneExporter) of the small level, in both formats: what the written
    /// file holds, and a file that cannot be written.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class IfcExportFileTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cylarex-ifcfile-" + Guid.NewGuid().ToString("N"));

        public IfcExportFileTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        private static void ExportScene(string path, Level level, string format)
        {
            Type sceneExporter = typeof(global::Priteza.CylaRex.ImportExportStrings).Assembly.GetType("BuildingExport.IfcSceneExporter", true);
            sceneExporter.GetMethod("Export", BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, new object[] { path, level.Walls, new MuralCollection(), new System.Collections.Generic.List<SanitaryObjectType>(), true, false, format });
        }

        /// <summary>
        /// The middle wall made 250 thick: the door's opening cuts through it, and every entity's GlobalId is in the
        /// 22-character form of IFC.
        /// </summary>
        [Theory]
        [InlineData("IFC4")]
        [InlineData("IFC2x3")]
        public void ExportedFile_OpeningCutsThroughAThickWall_AndGlobalIdsAreCompressed(string format)
        {
            Level level = SmallLevel.Build(out Wall middle, out DoorAperture door);
            middle.Thickness = 250;
            ChangeManager.Invalidate(middle, ChangeAspect.Resize);
            SmallLevel.Update();
            door.Update();
            string path = Path.Combine(m_folder, "level.ifc");

            ExportScene(path, level, format);

            using (var store = IfcStore.Open(path))
            {
                var opening = store.Instances.OfType<IIfcOpeningElement>().Single();
                var wall = store.Instances.OfType<IIfcRelVoidsElement>().Single(v => v.RelatedOpeningElement == opening).RelatingBuildingElement;
                Assert.Equal(250.0, Math.Round(Depth(wall)));
                Assert.True(Depth(opening) >= Depth(wall), "opening " + Depth(opening) + " deep in a wall " + Depth(wall) + " thick");
                Assert.All(store.Instances.OfType<IIfcRoot>(), r => Assert.Equal(22, ((string)r.GlobalId).Length));
            }
        }

        /// <summary>The YDim of an element's extruded rectangle body: a wall's thickness, an opening's depth.</summary>
        private static double Depth(IIfcProduct element)
        {
            var body = element.Representation.Representations.SelectMany(r => r.Items).OfType<IIfcExtrudedAreaSolid>().Single();
            return (double)((IIfcRectangleProfileDef)body.SweptArea).YDim;
        }

        /// <summary>Saving into a folder that does not exist fails, and the caller (the export menu, which shows the error) is told so.</summary>
        [Theory]
        [InlineData("IFC4")]
        [InlineData("IFC2x3")]
        public void ExportToAFolderThatDoesNotExist_Throws(string format)
        {
            Level level = SmallLevel.Build(out _, out _);
            string path = Path.Combine(m_folder, "missing", "level.ifc");

            var thrown = Assert.Throws<TargetInvocationException>(() => ExportScene(path, level, format));

            Assert.IsAssignableFrom<IOException>(thrown.InnerException);
            Assert.False(File.Exists(path));
        }
    }
}
