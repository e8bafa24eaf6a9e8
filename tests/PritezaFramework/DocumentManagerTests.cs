using System;
using System.IO;
using System.Reflection;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework;
using Priteza.Framework.Document;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.PritezaFramework
{
    /// <summary>
    /// The main document saved as the project dialogs and the recovery timer save it, and opened again.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class DocumentManagerTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "document-manager-" + Guid.NewGuid().ToString("N"));

        public DocumentManagerTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
            // The edition's loading hands the data model the framework's variations serializer.
            m_variations = ExternalManagers.VariationsManager;
            typeof(Framework).GetMethod("AddVariationSerializerManager", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Framework.Instance, null);
            // The framework's start initializes the sky manager, which the variations' environments are checked against.
            if (Framework.Instance.SkyManager.NativeEnvironmentNames == null)
                Framework.Instance.SkyManager.Initialize();
        }

        private readonly IVariationsManager m_variations;

        public void Dispose()
        {
            typeof(ExternalManagers).GetProperty(nameof(ExternalManagers.VariationsManager)).SetValue(null, m_variations);
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// A project with a variation saved under a new name with its variations (as the save dialog saves when the
        /// variations go with the project): the variation is written into the new project's variations folder, and the
        /// new folder becomes the document's, which the next save copies from. A new project has a folder of its own.
        /// </summary>
        [Fact]
        public void ProjectSavedWithVariations_WritesThem_AndTheDocumentIsInTheProjectFolder()
        {
            SmallLevel.Build(out _, out _);
            Assert.Equal(Path.Combine(Get.PritezaSettings.ProjectsPath, "Untitled"), Get.Document.FolderPath);
            Get.DocumentManager.CurrentProjectFolder = Path.Combine(m_folder, "old");
            Get.Document.VariationsManager.InsertSnapshot(-1, Get.Document, "first", new System.Drawing.Bitmap(8, 8), false);
            Get.Document.FileName = "small";
            var record = new ProjectRecord("small") { ProjectFolder = Path.Combine(m_folder, "small") };
            Get.DocumentManager.CreateProjectFolders(record);

            Get.DocumentManager.SaveToFile(record, true);

            Assert.NotEmpty(Directory.GetFiles(record.VariationsFolder));
            Assert.Equal(record.ProjectFolder, Get.Document.FolderPath);
        }

        /// <summary>
        /// The recovery file the timer writes, loaded again from the recovery dialog: the walls, the project's folder
        /// and the variations come back.
        /// </summary>
        [Fact]
        public void RecoveryFile_LoadsTheProjectWithItsFolderAndVariations()
        {
            int walls = SmallLevel.Build(out _, out _).Walls.Count;
            Get.DocumentManager.CurrentProjectFolder = Path.Combine(m_folder, "small");
            Get.Document.VariationsManager.InsertSnapshot(-1, Get.Document, "first", new System.Drawing.Bitmap(8, 8), false);
            Get.Document.FolderPath = Path.Combine(m_folder, "small");
            string recoverFile = Path.Combine(m_folder, "recover", "rec0");

            Get.DocumentManager.SaveToFile(recoverFile, false);
            Get.DocumentManager.NewMainDocument();
            Get.DocumentManager.LoadRecoveryFile(recoverFile, null);

            Assert.Equal(walls, Get.CurLevel.Walls.Count);
            Assert.Equal(Path.Combine(m_folder, "small"), Get.Document.FolderPath);
            Assert.Equal(1, Get.Document.VariationsManager.RoomSnapshots.Count);
        }
    }
}
