using System;
using System.IO;
using System.Linq;
using GltfExporter.Importer;
using Newtonsoft.Json.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.CylaRex
{
    /// <summary>
    /// The CylaRex module as the program starts it, and its exports whose writer is the program's own (GLB)
    /// called by their signatures on the small level.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class CylaRexModuleTests : IDisposable
    {
        private static readonly string[] Signatures =
        {
            "void Irrlicht3DView::ExportSceneToFile()", "void Irrlicht3DView::ExportSceneToFile(string filename, bool useDracoCompression)",
            "void Irrlicht3DView::ExportObject3DToFile()", "void Irrlicht3DView::ExportObject3DToFile(Object3D, string)",
            "void Irrlicht3DView::ExportSelectedRoomElements()", "void Irrlicht3DView::ImportObject3D(bool)",
            "void Irrlicht3DView::ImportBimRoom(void)", "void Irrlicht3DView::ImportObject3D(string)", "void Irrlicht3DView::ImportMural(void)",
            "void Irrlicht3DView::ExportEditableSaniObjectToFbx(EditableSaniObject, string)", "void Irrlicht3DView::ImportEditableSaniObject(string)",
        };

        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cylarex-module-" + Guid.NewGuid().ToString("N"));

        public CylaRexModuleTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
            LoadModule();
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The module as the edition names it, created by the module manager, then told that the resources are in place,
        /// as the edition's loading does (that is where it registers its operations). Its Init is left out: the forms it
        /// makes there hold a 2D view that hooks WPF's rendering, which Mono lacks.
        /// </summary>
        private static IModule LoadModule()
        {
            string descriptor = "[" + typeof(global::Priteza.CylaRex.ModuleImpl).Assembly.Location + "][1.0][{de92a828-a1cc-46a0-abee-37b7115db1e5}]";
            IModule module = global::Priteza.Framework.Get.ModuleManager.GetModule(descriptor, false);
            module.ResourceInitCompleted();
            return module;
        }

        [Fact]
        public void ModuleManagerCreatesTheModule_AndItsSignaturesAreRegistered()
        {
            Assert.IsType<global::Priteza.CylaRex.ModuleImpl>(LoadModule());
            Assert.All(Signatures, s => Assert.True(OperationManager.Instance.Exist(s), s));
        }

        /// <summary>
        /// The scene export without a dialog (as the web and VR exports call it) to GLB: the level wrapped into the scene
        /// exporter's groups, written by the glTF writer, with the sidecar JSON naming every wall.
        /// </summary>
        [Fact]
        public void SceneExportedToGlb_HoldsTheLevelWithItsWallsAndTheirNames()
        {
            Level level = SmallLevel.Build(out Wall middle, out _);
            string path = Path.Combine(m_folder, "level.glb");

            OperationManager.Instance.Execute("void Irrlicht3DView::ExportSceneToFile(string filename, bool useDracoCompression)", path, false);

            Object3DGroup read = new GLTFImporter().ImportGLTF(path);
            Assert.NotEmpty(read.GetGeometries().OfType<IndexedFaceSet>());
            // The importer gives back millimetres (Y up): the two rooms' outline, 6000 x 3000 with walls 150 thick.
            BoundingBox box = read.CalculateBoundingBox();
            // The walls are drawn along their inner lines, so each end wall's 150 lies outside the 6000.
            Assert.Equal(6000 + 2 * 150, box.MaxX - box.MinX, 0);
            Assert.Equal(3000 + 2 * 150, box.MaxZ - box.MinZ, 0);
            var walls = JObject.Parse(File.ReadAllText(Path.ChangeExtension(path, ".json")))["WallInfos"].Select(w => (string)w["Name"]).ToList();
            Assert.Equal(level.Walls.Count, walls.Count);
            Assert.Contains("Wall" + middle.ID, walls);
        }

        /// <summary>A single object exported by its signature to GLB keeps its triangles, and the object in the scene is left as it was.</summary>
        [Fact]
        public void ObjectExportedToGlb_KeepsItsTriangles_AndLeavesTheObjectUnchanged()
        {
            var faceSet = new IndexedFaceSet();
            foreach (var p in new[] { new Point3DF(0, 0, 0), new Point3DF(1000, 0, 0), new Point3DF(0, 1000, 0), new Point3DF(0, 0, 1000) })
            {
                faceSet.Coords.Add(p);
                faceSet.Normals.Add(new Vector3DF(p.X, p.Y, p.Z));
                faceSet.TexCoords.Add(new global::Priteza.Geom2D.Point2DF(p.X / 1000, p.Y / 1000));
            }
            faceSet.Indexes.AddRange(new[] { 0, 2, 1, 0, 1, 3, 0, 3, 2, 1, 2, 3 });
            var body = new Object3DGroup();
            body.Children.Add(new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(System.Drawing.Color.Red), faceSet));
            string path = Path.Combine(m_folder, "body.glb");

            OperationManager.Instance.Execute("void Irrlicht3DView::ExportObject3DToFile(Object3D, string)", body, path);

            var read = new GLTFImporter().ImportGLTF(path).GetGeometries().OfType<IndexedFaceSet>().ToList();
            Assert.Equal(12, read.Sum(g => g.Indexes.Count));
            Assert.Equal(1000, body.CalculateBoundingBox().MaxZ, 0);
        }
    }
}
