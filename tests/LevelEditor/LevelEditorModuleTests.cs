using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.LevelEditor
{
    /// <summary>
    /// The LevelEditor module as the program starts it, and the web planner importer's reading of a package face (the
    /// whole import: WebPlannerImportTests).
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class LevelEditorModuleTests : IDisposable
    {
        private static readonly string[] Signatures =
        {
            "void LevelEditor::ShowQuickRoomDialog(string)", "void LevelEditor::ShowQuickRoomDialogNew(string)",
            "void LevelEditor::ImportWebPlannerProject(string)", "void LevelEditor::ImportARMeasureProject(string)",
            "void LevelEditor::GetPredefinedDoorTypes()", "void LevelEditor::GetPredefinedWindowTypes()", "void LevelEditor::GetCapApertures()",
            "void LevelEditor::LoadApertureAndEnableTool(ApertureDatabaseObject)", "void LevelEditor::ShowAdvancedLightPropertiesForm()",
            "void LevelEditor::ShowModalAdvancedLightPropertiesForm()", "void LevelEditor::ShowAdvancedLightPropertiesFormWithParam()",
            "void LevelEditor::CreateQuickRoom(string)", "void LevelEditor::ActivateRoofDormerTool(RoofDormerTypes)",
            "void LevelEditor::CenterLights(void)", "void LevelEditor::ApplyLightTemplate(LightTemplateProperties)",
            "void LevelEditor::ShowApertureConstructor(ApertureTypes)",
        };

        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "leveleditor-module-" + Guid.NewGuid().ToString("N"));

        public LevelEditorModuleTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The module as the edition names it, created by the module manager. Its Init and ResourceInitCompleted are left
        /// out: the level editor form made there hosts WPF views, which Mono lacks; the operations that
        /// ResourceInitCompleted registers after the view panels are registered by its own method.
        /// </summary>
        private static IModule LoadModule()
        {
            string descriptor = "[" + typeof(global::App.Apertures.LevelEditorModule).Assembly.Location + "][1.0][{5e8f0a52-7d3c-4b8e-9a51-3c2f4d6e7a10}]";
            IModule module = Get.ModuleManager.GetModule(descriptor, false);
            typeof(global::App.Apertures.LevelEditorModule).GetMethod("RegisterOperations", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            return module;
        }

        [Fact]
        public void ModuleManagerCreatesTheModule_AndItsSignaturesAreRegistered()
        {
            Assert.IsType<global::App.Apertures.LevelEditorModule>(LoadModule());
            Assert.All(Signatures, s => Assert.True(OperationManager.Instance.Exist(s), s));
        }

        /// <summary>
        /// A face of a web planner package (the form the importer reads for every wall, floor and block face): its id, an
        /// empty background and a textured region, which keeps its area, transform, start point, texture size and angle.
        /// </summary>
        [Fact]
        public void PackageFaceRead_KeepsItsIdAndTheTexturedRegion()
        {
            Guid id = Guid.NewGuid();
            var region = new JObject
            {
                ["type"] = "TexturedSurfaceRegion", ["size"] = new JObject { ["x"] = "60 cm", ["y"] = "300 mm" }, ["angle"] = "0.5",
                ["Metadata"] = new JObject { ["ObjectID"] = "17", ["BrandID"] = "BASE MATERIALS" },
                ["Parameters"] = new JObject
                {
                    ["area"] = "0 0,1000 0,1000 2000,0 2000;0,1,2,3,-1", ["transform"] = new JArray(1, 0, 0, 1, 250, 0),
                    ["startingPoint"] = new JObject { ["x"] = "10 mm", ["y"] = "20 mm" },
                },
            };
            var face = new JObject { ["faceId"] = id.ToString(), ["Background"] = new JObject { ["type"] = "EmptyRegion" }, ["Regions"] = new JArray(region) };

            global::App.Geometry.Node node = global::App.Geometry.RoomDeserializer.DeserializeRoom(face, false);

            Assert.Equal(id, node.Id);
            Assert.IsType<global::App.Geometry.StraightOutline>(node.MainOutline);
            var textured = Assert.IsType<global::App.Geometry.ArcOutline>(Assert.Single(node.Outlines));
            Assert.Equal("17", textured.Finish.Keys.Id);
            Assert.Equal("BASE MATERIALS", textured.Finish.Keys.Name);
            Assert.Equal(600, textured.Center.X, 3);
            Assert.Equal(300, textured.Center.Y, 3);
            Assert.Equal(0.5f, textured.Radius, 3);
            Assert.Equal(250, textured.Transform.OffsetX, 3);
            Assert.Equal(2000000, Math.Abs(textured.Footprint.CalculateArea()), 0);
            Assert.Equal(20, textured.Origin.Y, 3);
        }

        /// <summary>A region of a type the importer does not know fails the face, unless the caller asked for defaults: then the background is an empty one.</summary>
        [Fact]
        public void PackageFaceWithUnknownRegionType_IsRejected()
        {
            var face = new JObject { ["faceId"] = Guid.NewGuid().ToString(), ["Background"] = new JObject { ["type"] = "Hologram" }, ["Regions"] = new JArray() };

            Assert.Throws<NotImplementedException>(() => global::App.Geometry.RoomDeserializer.DeserializeRoom(face, false));
            Assert.IsType<global::App.Geometry.StraightOutline>(global::App.Geometry.RoomDeserializer.DeserializeRoom(face, true).MainOutline);
        }
    }
}
