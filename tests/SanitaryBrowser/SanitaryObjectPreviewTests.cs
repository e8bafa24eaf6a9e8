/*
 * Starts SmallLevel in a temporary folder, hosts a SanitaryObjectViewer in a shown form, creates
 * its viewer and shows an IDM cabinet with a 600 by 560 by 720 box geometry. The private viewer
 * field is then read through reflection. The test checks the object's height, that the adapter
 * holds the object, that the exporter's scene graph has drawing objects, and that a screenshot has
 * the requested size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using SanitaryBrowser;
using VeltaZa.Exporter.PritezaEngine1;
using Xunit;

namespace Program.Tests.SanitaryBrowser
{
    /// <summary>
    /// The sanitary browser's object preview (SanitaryObjectViewer) on a kitchen cabinet: its viewer is the program's
    /// object viewer, which hands the object to the 3D engine (the legacy engine on the SlimDX stand-in) and takes its
    /// pictures from it, as the add-object dialog takes its catalogue thumbnail.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class SanitaryObjectPreviewTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SanitaryObjectPreviewTests-" + Guid.NewGuid().ToString("N"));

        public SanitaryObjectPreviewTests()
        {
            Directory.CreateDirectory(folder);
            // Started in the constructor and stopped in Dispose, so each test runs inside its own
            // start and stop.
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            // A failed delete is ignored, so cleanup never fails the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void ACabinetIsHandedToTheEngine_AndItsPictureHasTheAskedSize()
        {
            var cabinet = new IDMObject { ID = "C-600", OrderNumber = "C-600", ProductGroup = new IDMProductGroup { Series = new IDMSeries { DatabaseInfo = new IDMDatabaseInfo { ID = "NOCATALOGUE" } } } };
            // The box runs from (0,0,0) to (600,560,720), so its Z size is the 720 checked below.
            cabinet.SetGeometry(new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White), GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 560, 720), true)));
            using (var form = new Form())
            {
                var preview = new SanitaryObjectViewer { Dock = DockStyle.Fill };
                form.Controls.Add(preview);
                // Showing the form creates the control's window handle before CreateViewer runs.
                form.Show();
                preview.CreateViewer();

                preview.ShowSanitaryObject(new IDMObjectData(cabinet));

                // The field is private, so it is read by name; renaming it breaks the test with a
                // null reference.
                var viewer = (ObjectViewer.Object3DViewerControl)typeof(SanitaryObjectViewer).GetField("m_object3DViewer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(preview);
                // Compared to three decimal places.
                Assert.Equal(720, viewer.Object3D.CalculateBoundingBox().SizeZ, 3);
                Assert.True(viewer.Adapter.Contains(viewer.Object3D));
                // The cast fails if the adapter uses an exporter other than JalreVio.
                Assert.NotEmpty(((JalreVio)viewer.Adapter.Exporter).SceneGraph.DrawingObjects);
                // Arguments 256 and 192 are the width and height checked on the bitmap, which is
                // disposed after the check.
                using (Bitmap picture = viewer.TakeScreenShot(256, 192, 1, 1))
                    Assert.Equal(new Size(256, 192), picture.Size);
                form.Hide();
            }
        }
    }
}
