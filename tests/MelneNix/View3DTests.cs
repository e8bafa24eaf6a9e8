/*
 * Puts a small level into a freshly created main 3D view backed by the engine's exporter. It
 * exercises the viewer's operations on it: a viewpoint tour, saving pictures, hiding walls, moving
 * the camera, and exporting to the viewer format and to VRML. Operations run by their signature
 * strings after View3DOperations.Register. The constructor saves the earlier main view, and
 * Dispose puts it back by reflection after stopping the shared animator and unhooking the handlers
 * the tests attached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelneNix;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Wrapper3D;
using Program.Tests.PritezaWrapper3D;
using VeltaZa.Exporter.PritezaEngine1;
using VeltaZa.Viewer.Images;
using VeltaZa.Viewer.Serialization;
using View3DCore;
using Xunit;

namespace Program.Tests.MelneNix
{
    /// <summary>
    /// The viewer's main 3D view on the engine: the small level handed to it, its camera following the viewer's tours
    /// and moves, and what the view's operations make of it (pictures, the viewer file).
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class View3DTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "View3DTests-" + Guid.NewGuid().ToString("N"));
        private readonly View3D view;
        private readonly View3D mainView;
        /// <summary>
        /// This is kept only so that Dispose can unhook the control from the document's Change
        /// event.
        /// </summary>
        private ViewPointsControl control;

        public View3DTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
            Level level = SmallLevel.Build(out _, out _);
            // The document's folder is the test folder, so saved pictures land in its "Pictures"
            // subfolder.
            Get.Document.FolderPath = folder;
            View3DOperations.Register();
            // The existing main view is kept before CreateMainView replaces it; Dispose restores
            // it.
            mainView = View3DManager.GetMainView();
            View3DManager.CreateMainView(true);
            view = View3DManager.GetMainView();
            // The view is only 64 by 48; the saved pictures below are still 160 by 120, which
            // shows that they follow the picture size setting.
            view.Size = new Size(64, 48);
            view.SetLevel(level);
        }

        public void Dispose()
        {
            VisualAnimatorInitializer.Current.VisualAnimator.Stop();
            // Delegates compare equal by target and method, so a new delegate for the control's
            // CheckViewpoints removes the handler the control attached.
            if (control != null)
                global::Priteza.Datamodel.Document.Updator.CurDocument.Change -= (global::Priteza.Datamodel.Document.SelChangeHandler)Delegate.CreateDelegate(
                    typeof(global::Priteza.Datamodel.Document.SelChangeHandler), control, "CheckViewpoints");
            // The animator and the framework outlive the test: they are left without its view.
            VisualAnimatorInitializer.Current.VisualAnimator.PriteZaViewpointReached -= OnViewpointReached;
            view.Dispose();
            // The main view that registering the signatures made, the program's thumbnail maker, is the main view again.
            typeof(View3DManager).GetField("mainView", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, mainView);
            SmallLevel.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The viewer's module initialised as an edition that names it: it registers the 3D view's signatures and its
        /// main view as the program's thumbnail maker, then makes its main form, which cannot load on Mono (WPF).
        /// </summary>
        internal static void LoadModule()
        {
            var module = global::Priteza.Framework.Module.ModuleManager.LoadModuleFromAssemble(typeof(global::MelneNix.ModuleImpl).Assembly);
            Assert.Contains("MelneNix.MainViewerForm", Assert.Throws<TypeLoadException>(() => module.Init(Framework.Instance)).Message);
        }

        /// <summary>
        /// The engine is the view adapter's exporter, cast to JalreVio so its scene graph can be
        /// read.
        /// </summary>
        private JalreVio Engine => (JalreVio)view.ViewAdapter.Exporter;

        /// <summary>Each viewpoint the tour reached, with where the engine's camera stood then.</summary>
        private readonly List<(string, global::GalmeRel.Float3)> reached = new List<(string, global::GalmeRel.Float3)>();

        /// <summary>
        /// The engine camera's position is read at the moment the event is raised, so each entry
        /// shows where the camera stood at that viewpoint.
        /// </summary>
        private void OnViewpointReached(Viewpoint viewpoint) => reached.Add((viewpoint.Description, Engine.SceneGraph.Camera.Position));

        /// <summary>
        /// Assign copies the current camera's settings first; then location and pan are
        /// overwritten, and the viewpoint is checked so a tour includes it.
        /// </summary>
        private static Viewpoint Custom(string name, double x, double pan)
        {
            var viewpoint = new Viewpoint(name);
            viewpoint.Assign(Get.Camera);
            viewpoint.Location = new Point3D(x, 1500, 1600);
            viewpoint.Pan = pan;
            viewpoint.IsChecked = true;
            return viewpoint;
        }

        [Fact]
        public void TheLevelIsDrawnByTheEngine_ItsCameraFollowsTheFlyAround_AndAPictureIsSavedWithoutDialog()
        {
            Assert.NotEmpty(Engine.SceneGraph.DrawingObjects);
            Get.Document.Viewpoints.Clear();
            Viewpoint first = Custom("first", 1000, 0), second = Custom("second", 2000, Math.PI / 2);
            Get.Document.Viewpoints.Add(first);
            Get.Document.Viewpoints.Add(second);
            // With no loop and no random order, the tour runs first then second once and stops.
            Get.PritezaSettings.CurrentUserSettings.ContiniousLoop = false;
            Get.PritezaSettings.CurrentUserSettings.UseRandomViewpointOrder = false;
            control = new ViewPointsControl();
            // The private CheckViewpoints is called to fill the control from the document's
            // viewpoints.
            typeof(ViewPointsControl).GetMethod("CheckViewpoints", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, null);
            var speed = (TrackBar)typeof(ViewPointsControl).GetField("speedTrackBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            // The minimum is the fastest speed, so the tour passes quickly.
            speed.Value = speed.Minimum;
            VisualAnimatorInitializer.Current.VisualAnimator.PriteZaViewpointReached += OnViewpointReached;

            // The panel's Fly Around button.
            var flyAround = (Control)typeof(ViewPointsControl).GetField("m_buttonFlyAroundRoom", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            // The protected OnClick is invoked to press the button without window messages; the
            // tour has finished by the time it returns.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(flyAround, new object[] { EventArgs.Empty });

            // The engine's camera must sit at each viewpoint's location after conversion to
            // right-up-forward coordinates, in tour order.
            Assert.Equal(new[] { ("first", first.Location.ToGalmeRelFloat3RightUpForward()), ("second", second.Location.ToGalmeRelFloat3RightUpForward()) }, reached);

            Get.PritezaSettings.CurrentUserSettings.GlobalPictureSize = new Size(160, 120);
            Get.OperationManager.Execute("void SavePictureWithoutDialog(void)");
            // A second save must not overwrite the first; the file names are numbered 1 and 2.
            Get.OperationManager.Execute("void SavePictureWithoutDialog(void)");

            // Names are sorted so that the comparison does not depend on the order of the
            // directory listing.
            string[] pictures = Directory.GetFiles(Path.Combine(folder, "Pictures")).Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "Pictures 1.jpg", "Pictures 2.jpg" }, pictures);
            using (var picture = Image.FromFile(Path.Combine(folder, "Pictures", pictures[0])))
                Assert.Equal(new Size(160, 120), picture.Size);
        }

        /// <summary>The 3D view's Hide wall takes the current wall (its faces) out of the engine's picture; Show hidden walls brings it back.</summary>
        [Fact]
        public void HideWall_TakesTheWallOutOfThePicture_ShowHiddenWallsBringsItBack()
        {
            // Counts the drawing objects currently marked visible.
            int Visible() => Engine.SceneGraph.DrawingObjects.Count(o => o.Visible);
            int shown = Visible();
            // HideWall acts on the level's current wall, so one is chosen first.
            view.Level.CurrentWall = view.Level.Walls[0];

            Get.OperationManager.Execute("View3D::void HideWall()");
            Assert.True(view.Level.Walls[0].Hidden);
            Assert.True(Visible() < shown);

            Get.OperationManager.Execute("View3D::void ShowHiddenWalls()");
            Assert.Equal(shown, Visible());
        }

        [Fact]
        public void MoveCameraToViewpoint_TakesTheCameraThroughTheWayBetween_AndLeavesItAtTheEnd()
        {
            Viewpoint start = Custom("start", 1000, 0), end = Custom("end", 2000, 0.5);
            // The camera starts at the start viewpoint, x = 1000.
            start.Apply(Get.Camera);
            var xs = new List<double>();
            EventHandler moved = (s, e) => xs.Add(Get.Camera.Location.X);
            Get.Camera.CameraViewChanged += moved;
            // The handler is removed in finally, so a failing move leaves the shared camera
            // without it.
            try
            {
                Get.OperationManager.Execute("void MoveCameraToViewpoint(Viewpoint startViewpoint, Viewpoint endViewpoint)", start, end);
            }
            finally
            {
                Get.Camera.CameraViewChanged -= moved;
            }

            // At least one reported x lies strictly between the two ends, so the camera passed
            // through the way between them.
            Assert.Contains(xs, x => x > 1000 && x < 2000);
            // Each value is paired with the next; for example, 1000, 1400, 2000 gives true, true,
            // so the camera never moves back.
            Assert.True(xs.Zip(xs.Skip(1), (a, b) => b >= a).All(ascending => ascending));
            Assert.Equal(end.Location, Get.Camera.Location);
            Assert.Equal(end.Pan, Get.Camera.Pan, 6);
            // The engine's camera must follow the document camera to the end position.
            Assert.Equal(end.Location.ToGalmeRelFloat3RightUpForward(), Engine.SceneGraph.Camera.Position);
        }

        [Fact]
        public void TheViewerFileWrittenByExportViewerFile_IsReadBackWithTheLevelsObjects()
        {
            Get.Document.Viewpoints.Clear();
            string file = Path.Combine(folder, "level.scn");

            Get.OperationManager.Execute("void ExportViewerFile()", file);

            // The written file is read back as a SceneImage.
            SerializationManager.Deserialize(file, out SceneImage read, null);
            var drawn = Engine.SceneGraph.DrawingObjects;
            // The objects must come back with the same IDs in the same order.
            Assert.Equal(drawn.Select(o => o.ID), read.DrawingObjects.Select(o => o.ID));
            // Each object must keep its number of points.
            Assert.Equal(drawn.Select(o => o.Points.Length), read.DrawingObjects.Select(o => o.GeometryImage.Points.Count));
            Assert.Single(read.Lights);
        }

        [Fact]
        public void ExportToVRML_WritesTheViewsVisibleObjects_AsTheVrmlImporterReadsThem()
        {
            string file = Path.Combine(folder, "level.wrl");

            Get.OperationManager.Execute("void ExportToVRML()", file);

            // Only the IndexedFaceSet geometries the importer makes are counted.
            var read = global::VrmlSupport.WrapperConvertation.ObjectFromFile(file).GetGeometries().OfType<global::Priteza.Geom3D.Objects3d.IndexedFaceSet>().ToList();
            // Only visible objects are expected in the VRML file.
            var visible = Engine.SceneGraph.DrawingObjects.Where(o => o.Visible).ToList();
            Assert.Equal(visible.Count, read.Count);
            // The importer makes every face two-sided.
            Assert.Equal(2 * visible.Sum(o => o.Indices.Length), read.Sum(f => f.Indexes.Count));
        }
    }
}
