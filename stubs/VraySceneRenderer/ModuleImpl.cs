// Stand-in for the V-Ray scene renderer module, the outside photo tuning renderer that the commit does not
// hold. Plain: it registers the VraySceneRenderer:: operations under the callers' strings so that their
// callers run (the designer's Save As renames the render file after every save); no rendering runs, no
// render is in process, material previews write no file (the callers show their "nothing found" picture),
// there is no panorama renderer (null), and its forms are not there to show.
using System;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::VraySceneRenderer.ModuleImpl))]

namespace VraySceneRenderer
{
    public class ModuleImpl : AbstractModule
    {
        public ModuleImpl()
          : base(
              new Guid("{153f958d-f902-4fb7-83e7-d8fb8c2f17de}"),
              new Version(1, 0),
              typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
        {
            DisplayName = "VraySceneRenderer";
        }

        protected override void Initialize(IFramework framework)
        {
            Register("void VraySceneRenderer::ChangeRenderFileName(string)", p => null);
            Register("bool VraySceneRenderer::IsProductionRenderingInProcess(void)", p => false);
            Register("object VraySceneRenderer::CancelRendering(void)", p => null);
            Register("object VraySceneRenderer::GenerateBoxMaterialPreview(Material, string, bool)", p => null);
            Register("object VraySceneRenderer::GenerateSphereAndBoxMaterialPreview(Material, string, bool)", p => null);
            Register("object VraySceneRenderer::GetIPanoramaRenderer(void)", p => null);
            Register("object VraySceneRenderer::RenderVraySceneFile(string)", p => null);
            Register("object VraySceneRenderer::ShowHardwareSettingsForm(Form)", p => null);
            Register("void VraySceneRenderer::ShowNetworkRenderingForm(void)", p => null);
            Register("void VraySceneRenderer::ShowVRayPreviewForm(void)", p => null);
            Register("void VraySceneRenderer::ShowVRayRenderingQueueForm(void)", p => null);
            Register("void VraySceneRenderer::StartSuperFastRendering(int, int)", p => null);
        }

        private static void Register(string signature, OperationHandler handler)
        {
            Get.OperationManager.Register(new Operation(signature, handler, signature));
        }
    }
}
