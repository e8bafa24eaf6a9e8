using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DxfConvert.Import;
using Priteza.Datamodel.Additional;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Program.Tests.DxfConvert
{
    /// <summary>
    /// The DxfConvert module as the program starts it, its exports called by their signatures, and
    /// DXF files made here read back as a 3D object.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class DxfModuleTests : IDisposable
    {
        private static readonly string[] Signatures =
        {
            "List<UnderlayDxfLayer> DxfConvert::GetUnderlayShape()", "Object3D DxfImport::Read3DObject()",
            "void DxfImport::Read2DRegion()", "void ExportDxf::Export3D()", "void ExportDxf::Export2D()", "void ExportMuralToDXF2D()",
        };

        private readonly string folder = Path.Combine(Path.GetTempPath(), "DxfModuleTests_" + Guid.NewGuid().ToString("N"));

        public DxfModuleTests()
        {
            Directory.CreateDirectory(folder);
            // As at the program's start: the user's settings (developer mode off) are read, then the module is loaded.
            global::Priteza.Framework.Get.PritezaSettings.Initialize(Path.Combine(folder, "ViewerSettings.xml"), folder);
            LoadModule();
        }

        /// <summary>The module as the edition names it, created (and initialised once) by the module manager.</summary>
        private static IModule LoadModule()
        {
            string descriptor = "[" + typeof(global::DxfConvert.ModuleImpl).Assembly.Location + "][1.0][{2f49cb5d-996a-4b5a-8d1f-daa2be8eeea4}]";
            return global::Priteza.Framework.Get.ModuleManager.GetModule(descriptor);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>The entities of a DXF file: type and groups (code, value).</summary>
        internal static List<KeyValuePair<string, List<KeyValuePair<int, string>>>> Entities(string file)
        {
            string[] lines = File.ReadAllLines(file);
            var result = new List<KeyValuePair<string, List<KeyValuePair<int, string>>>>();
            bool inEntities = false;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                int code = int.Parse(lines[i].Trim());
                string value = lines[i + 1].Trim();
                if (code == 2 && value == "ENTITIES")
                    inEntities = true;
                else if (code == 0 && value == "ENDSEC")
                    inEntities = false;
                else if (inEntities && code == 0)
                    result.Add(new KeyValuePair<string, List<KeyValuePair<int, string>>>(value, new List<KeyValuePair<int, string>>()));
                else if (inEntities && result.Count > 0)
                    result[result.Count - 1].Value.Add(new KeyValuePair<int, string>(code, value));
            }
            return result;
        }

        private static double Get(List<KeyValuePair<int, string>> groups, int code)
        {
            return double.Parse(groups.First(g => g.Key == code).Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ModuleManagerCreatesTheModule_AndItsSignaturesAreRegistered()
        {
            IModule module = LoadModule();

            Assert.IsType<global::DxfConvert.ModuleImpl>(module);
            Assert.All(Signatures, s => Assert.True(OperationManager.Instance.Exist(s), s));
        }

        [Fact]
        public void Mural_ExportedIn2D_GivesOneClosedOutlinePerPart()
        {
            Area mural = new Area(0, 0, 100, 50);
            mural.Add(new Area(200, 0, 20, 20));
            string file = Path.Combine(folder, "mural.dxf");

            OperationManager.Instance.Execute("void ExportMuralToDXF2D()", file, new List<Area> { mural }, true);

            var entities = Entities(file);
            Assert.Equal(2, entities.Count(e => e.Key == "POLYLINE"));
            var vertices = entities.Where(e => e.Key == "VERTEX").Select(e => new Point2D(Get(e.Value, 10), Get(e.Value, 20))).ToList();
            // Each outline is closed by repeating its first point: 2 x (4 + 1) vertices, Y inverted.
            Assert.Equal(10, vertices.Count);
            Assert.Contains(new Point2D(100, -50), vertices);
            Assert.Contains(new Point2D(220, -20), vertices);
        }

        [Fact]
        public void Underlay_OneLayerPerDxfLayer_WithoutTexts_ScaledUpAndAtOrigin()
        {
            string file = DxfImportTests.WriteDxf(Path.Combine(folder, "underlay.dxf"),
                0, "LINE", 8, "Walls", 10, 100, 20, 100, 11, 600, 21, 100,
                0, "TEXT", 8, "Notes", 10, 5000, 20, 5000, 40, 10, 1, "far away",
                0, "LINE", 8, "Doors", 10, 100, 20, 100, 11, 100, 21, 350);

            var layers = (List<UnderlayDxfLayer>)OperationManager.Instance.Execute("List<UnderlayDxfLayer> DxfConvert::GetUnderlayShape()", file);

            Assert.Equal(new[] { "Walls", "Doors" }, layers.Select(l => l.Name));
            // A drawing under 2000 units is enlarged to 2000 (500 -> 2000: factor 4), then moved to (0, 0). Drawing Y points
            // up, plan Y down: the walls line, drawn at the doors line's lower end, lies 1000 below the drawing's top.
            Rectangle2D walls = layers[0].GeneralPath.GetBounds();
            Assert.Equal(new[] { 0.0, 1000.0, 2000.0 }, new[] { walls.MinX, walls.MinY, walls.Width });
            Assert.Equal(1000.0, layers[1].GeneralPath.GetBounds().Height);
        }

        [Fact]
        public void DxfReadBackAs3DObject_WithTheMeshVertices()
        {
            // A tetrahedron as a polyface mesh: four vertices, four triangular faces.
            var groups = new List<object> { 0, "POLYLINE", 8, "Body", 66, 1, 70, 64, 71, 4, 72, 4 };
            foreach (var v in new[] { new[] { 0, 0, 0 }, new[] { 100, 0, 0 }, new[] { 0, 100, 0 }, new[] { 0, 0, 100 } })
                groups.AddRange(new object[] { 0, "VERTEX", 8, "Body", 10, v[0], 20, v[1], 30, v[2], 70, 192 });
            foreach (var f in new[] { new[] { 1, 2, 3 }, new[] { 1, 2, 4 }, new[] { 1, 3, 4 }, new[] { 2, 3, 4 } })
                groups.AddRange(new object[] { 0, "VERTEX", 8, "Body", 10, 0, 20, 0, 30, 0, 70, 128, 71, f[0], 72, f[1], 73, f[2] });
            groups.AddRange(new object[] { 0, "SEQEND", 8, "Body" });
            string file = DxfImportTests.WriteDxf(Path.Combine(folder, "body.dxf"), groups.ToArray());

            // The program's start hands the material manager to the data model; the read materials need it.
            ExternalManagers.AddManager(global::Priteza.Framework.Framework.Instance.MaterialsManager);
            var body = OperationManager.Instance.Execute("Object3D DxfImport::Read3DObject()", file);

            var mesh = (MaterialObejct3D)((Object3DGroup)body).Children.Cast<Object3D>().Single();
            var coords = ((IndexedFaceSet)mesh.Geometry).Coords.Cast<Point3DF>().Distinct().ToList();
            // Drawing Y is negated.
            Assert.Equal(4, coords.Count);
            Assert.Empty(new[] { new Point3DF(0, 0, 0), new Point3DF(100, 0, 0), new Point3DF(0, -100, 0), new Point3DF(0, 0, 100) }.Except(coords));
            Assert.Equal(12, mesh.Geometry.Indexes.Count);

            // A flat drawing holds no 3D geometry.
            string flat = DxfImportTests.WriteDxf(Path.Combine(folder, "flat.dxf"), 0, "LINE", 8, "0", 10, 0, 20, 0, 30, 0, 11, 10, 21, 10, 31, 0);
            Assert.Throws<InvalidDataException>(() => DxfImport.Read3DObject(flat));
        }

        /// <summary>
        /// One slanted quad drawn as a polyface mesh face, as a 3D face and as a 3D face in an inserted block: each
        /// reads back as triangles over all four corners, at the same places (drawing Y negated for all three).
        /// </summary>
        [Fact]
        public void DxfReadBackAs3DObject_AQuadAsMeshFaceFaceOrBlockGivesTheSameCorners()
        {
            int[][] corners = { new[] { 0, 0, 0 }, new[] { 100, 0, 0 }, new[] { 100, 100, 100 }, new[] { 0, 100, 100 } };
            var face = new List<object> { 0, "3DFACE", 8, "Face" };
            for (int i = 0; i < 4; i++)
                face.AddRange(new object[] { 10 + i, corners[i][0], 20 + i, corners[i][1], 30 + i, corners[i][2] });
            var groups = new List<object> { 0, "POLYLINE", 8, "Body", 66, 1, 70, 64, 71, 4, 72, 1 };
            foreach (var v in corners)
                groups.AddRange(new object[] { 0, "VERTEX", 8, "Body", 10, v[0], 20, v[1], 30, v[2], 70, 192 });
            groups.AddRange(new object[] { 0, "VERTEX", 8, "Body", 10, 0, 20, 0, 30, 0, 70, 128, 71, 1, 72, 2, 73, 3, 74, 4, 0, "SEQEND", 8, "Body" });
            groups.AddRange(face);
            groups.AddRange(new object[] { 0, "INSERT", 8, "Face", 2, "Quad", 10, 0, 20, 0, 30, 0 });
            string file = DxfImportTests.WriteDxf(Path.Combine(folder, "quads.dxf"), groups.ToArray());
            // The block that the insert places holds the same 3D face.
            File.WriteAllText(file, "0\r\nSECTION\r\n2\r\nBLOCKS\r\n0\r\nBLOCK\r\n2\r\nQuad\r\n10\r\n0\r\n20\r\n0\r\n30\r\n0\r\n"
                + string.Concat(face.Select(g => g + "\r\n")) + "0\r\nENDBLK\r\n0\r\nENDSEC\r\n" + File.ReadAllText(file));

            ExternalManagers.AddManager(global::Priteza.Framework.Framework.Instance.MaterialsManager);
            var meshes = ((Object3DGroup)DxfImport.Read3DObject(file)).Children.Cast<MaterialObejct3D>().Select(m => (IndexedFaceSet)m.Geometry).ToList();

            Assert.Equal(3, meshes.Count);
            var expected = new[] { new Point3DF(0, 0, 0), new Point3DF(0, -100, 100), new Point3DF(100, 0, 0), new Point3DF(100, -100, 100) };
            Assert.All(meshes, mesh => Assert.Equal(expected, mesh.Indexes.Cast<int>().Select(i => (Point3DF)mesh.Coords[i]).Distinct().OrderBy(p => p.X).ThenBy(p => p.Z)));
        }
    }
}
