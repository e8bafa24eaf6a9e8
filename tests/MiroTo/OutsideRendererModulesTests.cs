using Priteza.Framework;
using Priteza.Framework.Module.Operations;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The outside renderers that the designer and the framework call (V-Ray scene renderer, mental ray exporter) are
    /// modules the module manager loads from the modules folder; loaded, they answer every signature their callers use.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class OutsideRendererModulesTests
    {
        private static readonly string[] Signatures =
        {
            "void VraySceneRenderer::ChangeRenderFileName(string)", "bool VraySceneRenderer::IsProductionRenderingInProcess(void)",
            "object VraySceneRenderer::CancelRendering(void)", "object VraySceneRenderer::GenerateBoxMaterialPreview(Material, string, bool)",
            "object VraySceneRenderer::GenerateSphereAndBoxMaterialPreview(Material, string, bool)", "object VraySceneRenderer::GetIPanoramaRenderer(void)",
            "object VraySceneRenderer::RenderVraySceneFile(string)", "object VraySceneRenderer::ShowHardwareSettingsForm(Form)",
            "void VraySceneRenderer::ShowNetworkRenderingForm(void)", "void VraySceneRenderer::ShowVRayPreviewForm(void)",
            "void VraySceneRenderer::ShowVRayRenderingQueueForm(void)", "void VraySceneRenderer::StartSuperFastRendering(int, int)",
            "void MentalRayExporter::AddPanoramaTask(PanoramaRenderingTaskParameters parameters)", "void MentalRayExporter::ShowDialog(void)",
            "void MentalRayExporter::ShowMentalRayPanoramaOptionsDialog(IWin32Window owner, RenderQuality quality, bool mentalRayEnable)",
            "void MentalRayExporter::ShowRenderQueue()", "void MentalRayExporter::ToggleRenderingQueueDialogVisibility()",
        };

        [Fact]
        public void TheModulesRegisterTheirCallersSignatures()
        {
            Get.ModuleManager.GetModule("[" + typeof(global::VraySceneRenderer.ModuleImpl).Assembly.Location + "][1.0][{153f958d-f902-4fb7-83e7-d8fb8c2f17de}]");
            Get.ModuleManager.GetModule("[" + typeof(global::MentalRayExporter.ModuleImpl).Assembly.Location + "][1.0][{171950ac-fff9-44e9-9493-dda73d5425cb}]");

            Assert.All(Signatures, s => Assert.True(OperationManager.Instance.Exist(s), s));
            // The designer's Save As renames the render file after every save, unguarded; its closing asks whether a render runs.
            OperationManager.Instance.Execute("void VraySceneRenderer::ChangeRenderFileName(string)", "project");
            Assert.False((bool)OperationManager.Instance.Execute("bool VraySceneRenderer::IsProductionRenderingInProcess(void)", null));
        }
    }
}
