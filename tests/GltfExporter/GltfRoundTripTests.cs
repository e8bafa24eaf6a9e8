using System;
using System.IO;
using System.Linq;
using GltfExporter;
using GltfExporter.Importer;
using Newtonsoft.Json.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.GltfExporter
{
    [Collection(FrameworkCollection.Name)]
    public class GltfRoundTripTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "GltfRoundTrip_" + Guid.NewGuid().ToString("N"));

        public GltfRoundTripTests()
        {
            Directory.CreateDirectory(folder);
            SmallLevel.Start(folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The small level wrapped into one tagged group per element as the CylaRex export's
        /// VeltaZaSceneExporter.MapGeometry holds them (031, not in the build yet), written by ExportGltf
        /// and read by ImportGLTF: the same number of meshes and triangles, and the points back in millimetres at the same places
        /// (the importer's Y mirror and x1000 transform undo the exporter's).
        /// </summary>
        [Fact]
        public void ExportGltf_ThenImportGLTF_GivesBackTheSameMeshes()
        {
            Level level = SmallLevel.Build(out _, out _);
            var accepter = new CollectingAccepter();
            new LevelWrapper { Acceptor = accepter }.ProcessLevel(level);
            var root = new Object3DGroup();
            foreach (var pair in accepter.Groups.Where(g => g.Value.Count > 0))
            {
                var group = new Object3DGroup { Tag = global::GltfExporter.Helpers.RoomHelper.GenerateName(pair.Key) };
                // A face of no area (a wall's end inside a T-joint) gives no mesh.
                foreach (WrapperObject o in pair.Value.Cast<WrapperObject>().Where(o => LevelWrapperTests.TriangleArea(o) > 0))
                    group.Children.Add(ToMaterialObject3D(o));
                root.Children.Add(group);
            }
            var source = root.GetGeometries().OfType<IndexedFaceSet>().ToList();

            string path = Path.Combine(folder, "level.glb");
            new GLTFExporter(Path.Combine(folder, "tex")).ExportGltf(path, root, 0, false, 0);
            Object3DGroup read = new GLTFImporter().ImportGLTF(path);

            var meshes = read.Children.OfType<MaterialObejct3D>().ToList();
            Assert.Equal(source.Count, meshes.Count);
            Assert.Equal(source.Sum(s => s.Indexes.Count), meshes.Sum(m => ((IndexedFaceSet)m.Geometry).Indexes.Count));
            BoundingBox expected = root.CalculateBoundingBox(), actual = read.CalculateBoundingBox();
            Assert.Equal(expected.MinX, actual.MinX, 0); Assert.Equal(expected.MaxY, actual.MaxY, 0); Assert.Equal(expected.MaxZ, actual.MaxZ, 0);
        }

        /// <summary>
        /// The AR scene JSON names every wall "Wall{ID}" with its front face, and every roof bevel
        /// with its top and bottom faces.
        /// </summary>
        [Fact]
        public void ExportSceneInfoToJsonFile_NamesWallsAndRoofBevels()
        {
            Level level = SmallLevel.Build(out Wall middle, out _);
            RoofBevel bevel = AddRoofBevel(level);
            string path = Path.Combine(folder, "scene.json");

            GltfSceneInfoExporter.ExportSceneInfoToJsonFile(path, 1000f);

            JObject json = JObject.Parse(File.ReadAllText(path));
            var walls = json["WallInfos"].Select(w => (string)w["Name"]).ToList();
            Assert.Equal(level.Walls.Count, walls.Count);
            Assert.Contains("Wall" + middle.ID, walls);
            Assert.StartsWith("Wall" + middle.ID + "_", (string)json["WallInfos"].First(w => (string)w["Name"] == "Wall" + middle.ID)["FrontFaceName"]);
            var roof = json["RoofBevelInfos"].Single();
            Assert.Equal("RoofBevel" + bevel.ID, (string)roof["Name"]);
            Assert.NotEqual((string)roof["TopFaceName"], (string)roof["BottomFaceName"]);
        }

        /// <summary>
        /// The first wall's roof bevel switched on as the enable-roof-bevel command does (numbered,
        /// then the bevel and its walls updated), 500 below the wall top at 45 degrees.
        /// </summary>
        private static RoofBevel AddRoofBevel(Level level)
        {
            RoofBevel bevel = level.Walls.First().RoofBevel;
            bevel.IsAvailable = true;
            bevel.MountingHeight = level.Height - 500;
            bevel.Angle = Math.PI / 4;
            Enumerator.RegisterNewInstance(bevel);
            ChangeManager.Invalidate(bevel, ChangeAspect.Modification);
            ChangeManager.Invalidate(bevel.Wall, ChangeAspect.ParentChanged);
            SmallLevel.Update();
            return bevel;
        }

        /// <summary>
        /// A wrapper object's triangles as an indexed face set with its material, as VeltaZaSceneExporter
        /// (031, not in the build yet) makes them: a normal and texture point for each point.
        /// </summary>
        private static MaterialObejct3D ToMaterialObject3D(WrapperObject o)
        {
            var faceSet = new IndexedFaceSet();
            for (int i = 0; i < o.PointsCount; i++)
            {
                faceSet.Coords.Add(new Point3DF(o.Points[i].X, o.Points[i].Y, o.Points[i].Z));
                faceSet.Normals.Add(o.HasNormals ? new Vector3DF(o.Normals[i].X, o.Normals[i].Y, o.Normals[i].Z) : new Vector3DF(0, 0, 1));
                faceSet.TexCoords.Add(o.TexCoords != null ? new Point2DF(o.TexCoords[i].X, o.TexCoords[i].Y) : new Point2DF(0, 0));
            }
            faceSet.Indexes.AddRange(o.Indexes);
            return new MaterialObejct3D(o.Material, faceSet);
        }
    }
}
