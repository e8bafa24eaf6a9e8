using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.UI;
using Priteza.MiroTo.ProjectBrowser;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// Save As: the project saved under a new name through the save dialog, shown as MiroTo::SaveProjectAs shows it (the
    /// dialog hub that holds it, SystemDialogController, cannot load on Mono; the form itself does).
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class SaveProjectFormTests : IDisposable
    {
        private static readonly FieldInfo FolderOfProjects = typeof(DocumentManager).GetField("currentFolderOfProjects", BindingFlags.NonPublic | BindingFlags.Static);

        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "save-project-form-" + Guid.NewGuid().ToString("N"));
        private readonly object m_folderOfProjects = FolderOfProjects.GetValue(null);

        public SaveProjectFormTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
            string descriptor = "[" + typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.Location + "][1.0][{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}]";
            Get.ModuleManager.GetModule(descriptor, false);
            // The viewer's module: its main 3D view makes the project's thumbnail.
            MelneNix.View3DTests.LoadModule();
        }

        public void Dispose()
        {
            FolderOfProjects.SetValue(null, m_folderOfProjects);
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        private static T Field<T>(object form, string name) =>
            (T)typeof(SaveProjectForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// The name typed and Save pressed: the dialog answers OK, and the project's folder under the chosen folder of
        /// projects holds the project file and its thumbnail.
        /// </summary>
        [Fact]
        public void ProjectSavedUnderANewName_WritesTheProjectAndItsThumbnail()
        {
            SmallLevel.Build(out _, out _);
            string projects = Path.Combine(m_folder, "Projects");
            Directory.CreateDirectory(projects);
            // The dialog's folder tree shows the projects folder of the settings; the project goes to the folder chosen in it.
            Get.PritezaSettings.ProjectsPath = projects;
            DocumentManager.CurrentFolderOfProjects = projects;

            DialogResult result;
            using (var form = new SaveProjectForm())
            using (var timer = new Timer { Interval = 100 })
            {
                bool typed = false;
                timer.Tick += (s, e) =>
                {
                    // A message box means the save failed: it and the dialog are closed, so the test fails instead of waiting.
                    Form box = Application.OpenForms.OfType<PritezaMessageBox>().FirstOrDefault(f => f.Visible);
                    if (box != null)
                    {
                        box.Close();
                        form.BeginInvoke((Action)form.Close);
                        return;
                    }
                    if (typed || !form.Visible)
                        return;
                    typed = true;
                    // Pressed after this tick, so the timer goes on while the save runs.
                    form.BeginInvoke((Action)(() =>
                    {
                        Field<TextBox>(form, "m_textBoxProjectName").Text = "Kitchen";
                        Field<Button>(form, "m_buttonSave").PerformClick();
                    }));
                };
                timer.Start();
                result = form.ShowDialog((IWin32Window)null);
            }

            var saved = new ProjectRecord("Kitchen") { ProjectFolder = Path.Combine(projects, "Kitchen") };
            Assert.Equal(DialogResult.OK, result);
            Assert.True(File.Exists(Path.Combine(saved.ProjectFolder, "Kitchen.vpr")));
            Assert.True(File.Exists(saved.ThumbnailFilename));
            Assert.Equal("Kitchen", Get.Document.FileName);
        }

        /// <summary>
        /// The name of a project of the chosen folder typed in other letter case and Save pressed: the dialog asks before
        /// overwriting that project (the file system does not tell the two names apart), and answered No it saves nothing.
        /// </summary>
        [Fact]
        public void ExistingProjectsNameInOtherCase_AsksBeforeOverwriting()
        {
            SmallLevel.Build(out _, out _);
            string projects = Path.Combine(m_folder, "Projects");
            string existing = Path.Combine(projects, "Kitchen", "Kitchen.vpr");
            Directory.CreateDirectory(Path.GetDirectoryName(existing));
            File.WriteAllText(existing, "kept");
            Get.PritezaSettings.ProjectsPath = projects;
            DocumentManager.CurrentFolderOfProjects = projects;

            string asked = null;
            using (var form = new SaveProjectForm())
            using (var timer = new Timer { Interval = 100 })
            {
                bool typed = false;
                timer.Tick += (s, e) =>
                {
                    if (PritezaMessageBox.MessageBox.Visible)
                    {
                        asked = ((Label)typeof(PritezaMessageBox).GetField("m_labelText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PritezaMessageBox.MessageBox)).Text;
                        PritezaMessageBox.MessageBox.Close();
                        form.BeginInvoke((Action)form.Close);
                        return;
                    }
                    if (typed || !form.Visible)
                        return;
                    typed = true;
                    form.BeginInvoke((Action)(() =>
                    {
                        Field<TextBox>(form, "m_textBoxProjectName").Text = "KITCHEN";
                        Field<Button>(form, "m_buttonSave").PerformClick();
                    }));
                };
                timer.Start();
                form.ShowDialog((IWin32Window)null);
            }

            Assert.Equal(typeof(SaveProjectForm).Assembly.GetType("Priteza.MiroTo.ControlsStrings").GetField("PROJECT_WITH_THE_SAME_NAME_ALREADY_EXISTS").GetValue(null), asked);
            Assert.Equal("kept", File.ReadAllText(existing));
        }
    }
}
