using System;
using System.IO;
using System.Reflection;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The designer's Save panorama menu and the 3D toolbar's panorama button run "DialogResult ShowPanoramaRenderForm()",
    /// which the MiroTo module registers with its panorama rendering dialog. The dialog itself is not shown here: it holds a
    /// WPF cubic panorama viewer, and a class with a WPF-typed field cannot load on Mono (nor can SystemDialogController).
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class PanoramaRenderFormTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "panorama-form-" + Guid.NewGuid().ToString("N"));

        public PanoramaRenderFormTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
        }

        public void Dispose()
        {
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        [Fact]
        public void TheModuleRegistersShowPanoramaRenderForm()
        {
            string descriptor = "[" + typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.Location + "][1.0][{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}]";
            IModule module = Get.ModuleManager.GetModule(descriptor, false);
            typeof(global::Priteza.MiroTo.ModuleImpl).GetMethod("RegisterOperations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, null);

            Assert.True(OperationManager.Instance.Exist("DialogResult ShowPanoramaRenderForm()"));
        }
    }
}
