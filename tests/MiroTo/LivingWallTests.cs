/*
 * Starts a small level in a temporary folder and registers the MiroTo module's operations. It
 * drives the living wall only through LivingWall:: operation strings and reads LivingWallForm's
 * private fields by reflection to see what it shows. One test checks that starting makes the wall
 * visible with the level's objects in the engine's scene graph, and that closing hides it. The
 * other shows a box in the spinning object viewer, then plays and stops a video. Dispose closes
 * the wall before stopping the level.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using AxWMPLib;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.MiroTo.LivingWall;
using Program.Tests.PritezaWrapper3D;
using VeltaZa.Exporter;
using VeltaZa.Exporter.PritezaEngine1;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The living wall as the designer's parts drive it through the LivingWall:: operations that the MiroTo module
    /// registers: started, it shows the room through the 3D engine; what the parts hand it shows in selection mode.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class LivingWallTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "living-wall-" + Guid.NewGuid().ToString("N"));

        public LivingWallTests()
        {
            Directory.CreateDirectory(m_folder);
            // Every test gets the level in its own fresh folder.
            SmallLevel.Start(m_folder);
            string descriptor = "[" + typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.Location + "][1.0][{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}]";
            IModule module = Get.ModuleManager.GetModule(descriptor, false);
            typeof(global::Priteza.MiroTo.ModuleImpl).GetMethod("RegisterOperations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, null);
        }

        public void Dispose()
        {
            // Dispose closes again after the first test has already closed the wall, so a second
            // close must be harmless.
            OperationManager.Instance.Execute("void LivingWall::Close()");
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Reads a private instance field of the form's current instance, which exists only after
        /// Start.
        /// </summary>
        private static T Field<T>(string name) => (T)typeof(LivingWallForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LivingWallForm.Instance);

        private static bool IsVisible => (bool)OperationManager.Instance.Execute("bool LivingWall::IsVisible(void)");

        [Fact]
        public void StartedTheWallShowsTheRoomThroughTheEngine_AndCloseHidesIt()
        {
            // The level is built before Start, so the view has a room to export.
            SmallLevel.Build(out _, out _);

            // The array wrapping passes the null parent as one argument rather than as a null
            // argument list.
            OperationManager.Instance.Execute("void LivingWall::Start(Form parent)", new object[] { null });

            Assert.True(IsVisible);
            var view = Field<LevelViewAdapter>("m_levelView");
            // A non-empty drawing list in the exporter's scene graph shows the room went through
            // the engine.
            Assert.NotEmpty(((JalreVio)view.Exporter).SceneGraph.DrawingObjects);
            OperationManager.Instance.Execute("void LivingWall::Close()");
            Assert.False(IsVisible);
        }

        [Fact]
        public void AnObjectTurnsInTheObjectViewer_AndAVideoPlaysInTheVideoView()
        {
            OperationManager.Instance.Execute("void LivingWall::Start(Form parent)", new object[] { null });
            // The box spans 600 by 400 by 800 from the origin.
            var box = new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(Color.White), GeometryBuilder.BuildBox(new BoundingBox(0, 0, 0, 600, 400, 800), true));

            // 1500f is the viewing distance checked below.
            OperationManager.Instance.Execute("void LivingWall::ShowObject(Object3D,bool,float,bool)", box, false, 1500f, false);

            var viewer = Field<global::Viewer3D.SpinningObject3DViewer>("m_objectViewer");
            Assert.Same(box, viewer.Object3D);
            Assert.True(viewer.Adapter.Contains(box));
            // The box's centre is (300, 200, 400), and the camera must stand 1500 from it, to
            // three decimal places.
            Assert.Equal(1500, (viewer.Camera.Location - new Point3D(300, 200, 400)).Length(), 3);

            OperationManager.Instance.Execute("void LivingWall::ShowVideo(string)", "/tmp/clip.avi");

            // The video view holds the media player as its first child control.
            var player = (AxWindowsMediaPlayer)Field<System.Windows.Forms.Control>("m_videoView").Controls[0];
            Assert.Equal("/tmp/clip.avi", player.currentMedia.sourceURL);
            OperationManager.Instance.Execute("void LivingWall::StopPlayVideo(void)");
            // Stopping clears the current media, not only pauses it.
            Assert.Null(player.currentMedia);
        }
    }
}
