using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util.JSON;
using Priteza.Framework.XmlSerializers.SanitaryLayout;
using Priteza.Geom3D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The designer's pictures of its project through the program's thumbnail maker, the viewer module's main 3D view, with
    /// the modules loaded as the program loads them.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class ThumbnailMakerTests : IDisposable
    {
        private static readonly Type Operations = typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.GetType("Priteza.MiroTo.MainPritezaOperations");

        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "thumbnail-maker-" + Guid.NewGuid().ToString("N"));

        public ThumbnailMakerTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
            Get.ModuleManager.GetModule("[" + typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.Location + "][1.0][{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}]", false);
            MelneNix.View3DTests.LoadModule();
            SmallLevel.Build(out _, out _);
            Get.PritezaSettings.ProjectsPath = m_folder;
            Get.Document.FileName = "small";
            Get.DocumentManager.CurrentProjectFolder = Path.Combine(m_folder, "small");
        }

        public void Dispose()
        {
            // The designer's work area, registered by a test, goes with the test; the main view leaves it.
            ((System.Collections.IDictionary)Get.ViewPanelManager.Containers).Remove("MAINVIEW");
            View3DCore.View3DManager.GetMainView().Parent = null;
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The edition loaded, as the start reports it; of its listeners, the main 3D view's (those that earlier tests of the
        /// process left, forms and modules made again, are not run).
        /// </summary>
        internal static void EditionLoaded()
        {
            var loaded = (Delegate)typeof(global::Priteza.Framework.Edition.EditionManager).GetField("EditionLoadedEvent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get.EditionManager);
            foreach (Delegate listener in loaded.GetInvocationList().Where(d => d.Method.DeclaringType == typeof(View3DCore.View3DOperations)))
                listener.DynamicInvoke();
        }

        /// <summary>
        /// The designer's work area (registered as its main form registers it when made) holds, once the edition is loaded, the
        /// main 3D view as its 3D view. The designer's Save of a named project (File > Save): the project file, its preview
        /// picture (of the 3D panel's size: the designer sets no preview size), and in Data/ its sanitary layout and room data.
        /// </summary>
        [Fact]
        public void DesignersSave_WritesTheProjectItsPreviewAndItsSanitaryLayoutAndRoomData()
        {
            // Where no work area stands (as in the viewer), the view is left to the viewer's form.
            Control parent = View3DCore.View3DManager.GetMainView().Parent;
            EditionLoaded();
            Assert.Null(Get.ViewPanelManager.GetViewPanel("MAINVIEW/3DVIEW"));
            Assert.Same(parent, View3DCore.View3DManager.GetMainView().Parent);

            var workArea = new ViewPanelContainer();
            Get.ViewPanelManager.RegisterViewPanelContainer("MAINVIEW", workArea);
            EditionLoaded();
            var panel = Assert.IsType<ViewPanel3DWithCurtains>(Get.ViewPanelManager.GetViewPanel("MAINVIEW/3DVIEW"));
            Assert.Same(View3DCore.View3DManager.GetMainView(), panel.GetInnerView());
            // As the main form lays its work area out.
            workArea.Size = new Size(64, 48);
            workArea.PerformLayout();
            Operations.GetMethod("SaveProject", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(Form) }, null).Invoke(null, new object[] { null });

            var saved = new ProjectRecord("small") { ProjectFolder = Path.Combine(m_folder, "small") };
            Assert.True(File.Exists(saved.ProjectFileName));
            using (var preview = Image.FromFile(saved.ThumbnailFilename))
                Assert.Equal(new Size(64, 48), preview.Size);
            Assert.True(File.Exists(Path.Combine(saved.DataFolder, "small" + SanitaryLayoutXmlSerializer.FileExtension)));
            Assert.True(File.Exists(Path.Combine(saved.DataFolder, "small" + JSONRoomDataBuilder.FileExtension)));
        }

        /// <summary>
        /// The pictures of two viewpoints for the consulting centre's upload, the top view (fitted to the room) and one of the
        /// user's: each is written at the asked resolution, and the camera stays where it was.
        /// </summary>
        [Fact]
        public void TwoViewpointsPictures_AreWrittenAtTheAskedResolution_TheCameraKept()
        {
            var custom = new Viewpoint("custom");
            custom.Assign(Get.Camera);
            custom.Location = new Point3D(1000, 1500, 1600);
            Point3D camera = Get.Camera.Location;
            var top = new TopViewpoint();
            var items = new List<ImageListViewItem> { new ImageListViewItem { Tag = top }, new ImageListViewItem { Tag = custom } };
            Type helper = typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.GetType("Priteza.MiroTo.BriraLixsCenter.RenderViewpointsHelper");

            helper.GetMethod("RenderViewpoits").Invoke(null, new object[] { items, new Size(160, 120), true });

            foreach (ImageListViewItem item in items)
                using (var picture = Image.FromFile((string)helper.GetMethod("GetViewpointPictureFileName").Invoke(null, new[] { item.Tag })))
                    Assert.Equal(new Size(160, 120), picture.Size);
            Assert.Equal(-Math.PI / 2, top.Tilt);
            Assert.Equal(camera, Get.Camera.Location);
        }
    }
}
