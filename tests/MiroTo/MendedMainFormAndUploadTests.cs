using System;
using System.IO;
using System.Reflection;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.MiroTo;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The designer's project save when writing fails.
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
    }
}
