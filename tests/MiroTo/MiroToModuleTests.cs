using System;
using System.IO;
using System.Reflection;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The MiroTo (designer) module as the program starts it, and a small project saved and opened again
    /// through the module's own project save. Its main form is not made: MainPritezaForm holds an ElementHost
    /// (MainPritezaForm.WindowAndNavigation.cs), and a class with a WPF-typed field cannot load on Mono.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MiroToModuleTests : IDisposable
    {
        private static readonly string[] Signatures =
        {
            "DialogResult MiroTo::NewProject(void)", "void MiroTo::ExtractProject(string archivePath, string path)",
            "DialogResult MiroTo::SaveProjectAs(Form form)", "void MiroTo::OpenProjectFromQuickRoomTemplate(string)",
            "bool SaveCurrentVariationWithProject()", "void MiroTo::AskForSaveProjectIfModified(void)", "Form GetMainFormInstance()",
            "void MiroTo::SetLightingMode(LightingMode)", "void MiroTo::ApplyProjectVariation(RoomSnapshot)", "void MiroTo::StartUnrealViewer",
        };

        private static readonly Type Operations = typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.GetType("Priteza.MiroTo.MainPritezaOperations");

        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "miroto-module-" + Guid.NewGuid().ToString("N"));

        public MiroToModuleTests()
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
        /// The module as the edition names it, created by the module manager. ResourceInitCompleted is left out: after
        /// registering the operations it makes the main form, which cannot load on Mono; its own RegisterOperations is run instead.
        /// </summary>
        private static IModule LoadModule()
        {
            string descriptor = "[" + typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.Location + "][1.0][{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}]";
            IModule module = Get.ModuleManager.GetModule(descriptor, false);
            typeof(global::Priteza.MiroTo.ModuleImpl).GetMethod("RegisterOperations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, null);
            return module;
        }

        [Fact]
        public void ModuleManagerCreatesTheModule_AndItsSignaturesAreRegistered()
        {
            Assert.IsType<global::Priteza.MiroTo.ModuleImpl>(LoadModule());
            Assert.All(Signatures, s => Assert.True(OperationManager.Instance.Exist(s), s));
        }

        /// <summary>
        /// The small level saved as a project by the module's save (as the save without a dialog does) into a temporary
        /// folder, and opened again from there as the module's import opens a project: the walls and rooms come back.
        /// </summary>
        [Fact]
        public void ProjectSavedAndOpenedAgain_HasItsWallsAndRooms()
        {
            LoadModule();
            // The viewer's module: its main 3D view makes the project's thumbnail.
            MelneNix.View3DTests.LoadModule();
            Level level = SmallLevel.Build(out _, out _);
            int walls = level.Walls.Count, rooms = level.Rooms.Count;
            Get.Document.FileName = "small";
            var saved = new ProjectRecord("small") { ProjectFolder = Path.Combine(m_folder, "saved", "small") };
            Operations.GetMethod("SaveProject", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(ProjectRecord), typeof(bool) }, null).Invoke(null, new object[] { saved, false });
            Assert.True(File.Exists(saved.ProjectFileName));

            Get.DocumentManager.NewMainDocument();
            Get.DocumentManager.LoadFromFile(new ProjectRecord("small") { ProjectFolder = saved.ProjectFolder }, false, true);

            Assert.Equal(walls, Get.CurLevel.Walls.Count);
            Assert.Equal(rooms, Get.CurLevel.Rooms.Count);
        }

        /// <summary>
        /// A saved project exported as an archive (as the project menu's export does) and imported again into another
        /// projects folder (as the import from an archive does): the archive holds the project's folder, without the
        /// lock file of the open project, and the project comes back with its walls.
        /// </summary>
        [Fact]
        public void ProjectExportedAsArchive_IsImportedAgain()
        {
            LoadModule();
            MelneNix.View3DTests.LoadModule();
            int walls = SmallLevel.Build(out _, out _).Walls.Count;
            Get.Document.FileName = "small";
            var saved = new ProjectRecord("small") { ProjectFolder = Path.Combine(m_folder, "saved", "small") };
            Operations.GetMethod("SaveProject", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(ProjectRecord), typeof(bool) }, null).Invoke(null, new object[] { saved, false });
            File.WriteAllText(saved.ProjectFileName + ".temp", "open");
            string archive = Path.Combine(m_folder, "small.zip"), imported = Path.Combine(m_folder, "imported");
            Directory.CreateDirectory(imported);

            Operations.GetMethod("ExportToVpr", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(string), typeof(string), typeof(bool) }, null).Invoke(null, new object[] { archive, saved.ProjectFolder, false });
            using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(archive))
            {
                Assert.NotNull(zip.GetEntry("small/small.vpr"));
                Assert.Null(zip.GetEntry("small/small.vpr.temp"));
            }
            ProjectRecord project = global::Priteza.MiroTo.MainPritezaOperations.ExtractProject(archive, imported);

            Assert.Equal(Path.Combine(imported, "small"), project.ProjectFolder);
            Get.DocumentManager.NewMainDocument();
            Get.DocumentManager.LoadFromFile(project, false, true);
            Assert.Equal(walls, Get.CurLevel.Walls.Count);
        }
    }
}
