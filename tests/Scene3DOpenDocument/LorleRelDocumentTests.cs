using System;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.LorleRel.Layout.Scene3DOpenDocument;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.Scene3DOpenDocument
{
    [Collection(FrameworkCollection.Name)]
    public class LorleRelDocumentTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "LorleRelDocumentTests_" + Guid.NewGuid().ToString("N"));

        private readonly System.Windows.Forms.Form mainForm = new System.Windows.Forms.Form { Size = new System.Drawing.Size(800, 600) };

        public LorleRelDocumentTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            // As the viewer's main form at its start: the document manager gets the viewpoint manager
            // of the ApertureCommands module (ViewpointManager.cs), which the export activates each viewpoint with.
            // The designer module hands in its main form under this signature; the viewpoint manager sizes views by it.
            Get.OperationManager.Register(new global::Priteza.Framework.Module.Operations.Operation("Form GetMainFormInstance()", p => mainForm, string.Empty));
            Get.DocumentManager.ViewpointManager = (IViewpointManager)Type.GetType("ApertureCommands.ViewpointManager, ApertureCommands", true).GetProperty("Instance").GetValue(null);
        }

        public void Dispose()
        {
            Get.DocumentManager.ViewpointManager = null;
            mainForm.Dispose();
            SmallLevel.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The current level written to the open document: one scene whose groups name their elements'
        /// geometry resources, and a zip holding content.xml and each resource named there.
        /// </summary>
        [Fact]
        public void SmallLevel_ExportedToDocument_ZipHoldsContentAndEveryGeometryResource()
        {
            SmallLevel.Build(out Wall middle, out DoorAperture door);
            string path = Path.Combine(folder, "level.l3d");

            new Exporter(4).Export(path);

            using (var zip = ZipFile.Read(path))
            using (var document = Document.Open(path))
            {
                var scene = Assert.Single(document.Content.Scenes);
                var groups = scene.Geometry.ToList();
                Assert.Contains(groups, g => g.Meta["ID"].GetValueInt() == door.InternalID);
                Assert.Contains(groups, g => g.Meta["ID"].GetValueInt() == middle.FrontFace.InternalID);
                var resources = groups.SelectMany(g => g.Elements).SelectMany(e => e.Properties.Items)
                    .Where(r => r.Name == "IndexesBin" || r.Name == "VerticesBin").Select(r => r.Value).ToList();
                Assert.NotEmpty(resources);
                Assert.True(zip.ContainsEntry("content.xml"));
                Assert.All(resources, r => Assert.True(zip.ContainsEntry(r), r));
            }
        }

        /// <summary>
        /// A document opened by its file name reads the bytes of a geometry resource from the file.
        /// </summary>
        [Fact]
        public void SmallLevel_DocumentOpenedByFileName_ReadsGeometryResource()
        {
            SmallLevel.Build(out Wall middle, out DoorAperture door);
            string path = Path.Combine(folder, "level.l3d");
            new Exporter(4).Export(path);

            using (var document = Document.Open(path))
            {
                var resource = document.GeometryReources.First();
                byte[] expected;
                using (var zip = ZipFile.Read(path))
                using (var entry = new MemoryStream())
                {
                    zip[document.GeometryReources.Name + "/" + resource.Name].Extract(entry);
                    expected = entry.ToArray();
                }

                using (var stream = document.GeometryReources.GetResourceStream(resource.Name))
                using (var read = new MemoryStream())
                {
                    stream.CopyTo(read);
                    Assert.NotEmpty(expected);
                    Assert.Equal(expected, read.ToArray());
                }
            }
        }
    }
}
