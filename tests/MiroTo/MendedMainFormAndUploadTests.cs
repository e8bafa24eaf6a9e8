using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.MiroTo;
using Priteza.MiroTo.OnlineServices;
using Priteza.Web.Services.Model;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The designer's project save when writing fails, and the online upload dialog's password.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MendedMainFormAndUploadTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "mended-main-form-" + Guid.NewGuid().ToString("N"));

        public MendedMainFormAndUploadTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// A save whose project folder cannot be made (a file stands in its way) fails, as the save's callers report it:
        /// the project stays modified, so closing still offers to save it.
        /// </summary>
        [Fact]
        public void FailedSave_LeavesTheProjectModified()
        {
            SmallLevel.Build(out _, out _);
            Get.Document.FileName = "small";
            Get.DocumentManager.IsModified = true;
            Get.Document.VariationsManager.ProjectIsSavedAfterApplyingVariation = false;
            string blocking = Path.Combine(m_folder, "taken");
            File.WriteAllText(blocking, "");
            var record = new ProjectRecord("small") { ProjectFolder = Path.Combine(blocking, "small") };

            Assert.Throws<TargetInvocationException>(() => typeof(ModuleImpl).Assembly.GetType("Priteza.MiroTo.MainPritezaOperations")
                .GetMethod("SaveProject", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(ProjectRecord), typeof(bool) }, null)
                .Invoke(null, new object[] { record, false }));
            Assert.True(Get.DocumentManager.IsModified);
            Assert.False(Get.Document.VariationsManager.ProjectIsSavedAfterApplyingVariation);
        }

        /// <summary>
        /// "People with Password" picked and a password typed, then Upload: the item goes up with that password.
        /// The upload's first step waits for the dialog's thread, so the item is taken off before the test lets it on.
        /// </summary>
        [Fact]
        public void PasswordProtectedUpload_CarriesTheTypedPassword()
        {
            int privacy = ModuleProperties.Instance.Priteza360CurrentPrivacyType;
            var item = new UploadPriteza360Item { Name = "Kitchen", UploadingMode = UploadingModes.Picture };
            var items = new List<UploadPriteza360Item> { item };
            using (var dialog = new OnlineFilesUploadingDialog())
            {
                typeof(OnlineFilesUploadingDialog).GetField("m_uploadingItems", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, items);
                dialog.Show();
                Field<ComboBox>(dialog, "m_whoCanWatchComboBox").SelectedIndex = 2;
                Field<TextBox>(dialog, "m_textBoxPassword").Text = "secret";
                Field<Button>(dialog, "m_buttonUpload").PerformClick();

                Assert.Equal(SharedElementPrivacyTypes.PasswordProtected, item.PrivacyType);
                Assert.Equal("secret", item.Password);
                items.Clear();
                Task upload = Field<Task>(dialog, "m_uploadingTask");
                while (!upload.Wait(10))
                    Application.DoEvents();
            }
            ModuleProperties.Instance.Priteza360CurrentPrivacyType = privacy;
        }
    }
}
