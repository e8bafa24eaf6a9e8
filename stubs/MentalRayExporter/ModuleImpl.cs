// Stand-in for the mental ray exporter module, the outside photo tuning renderer with its render queue that
// the commit does not hold. Plain: it registers the MentalRayExporter:: operations under the callers'
// strings so that their callers run; a panorama task handed to it is not rendered (its output file stays as
// the caller made it), and its dialog, options dialog and render queue are not there to show.
using System;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::MentalRayExporter.ModuleImpl))]

namespace MentalRayExporter
{
    public class ModuleImpl : AbstractModule
    {
        public ModuleImpl()
          : base(
              new Guid("{171950ac-fff9-44e9-9493-dda73d5425cb}"),
              new Version(1, 0),
              typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
        {
            DisplayName = "MentalRayExporter";
        }

        protected override void Initialize(IFramework framework)
        {
            Register("void MentalRayExporter::AddPanoramaTask(PanoramaRenderingTaskParameters parameters)", p => null);
            Register("void MentalRayExporter::ShowDialog(void)", p => null);
            Register("void MentalRayExporter::ShowMentalRayPanoramaOptionsDialog(IWin32Window owner, RenderQuality quality, bool mentalRayEnable)", p => null);
            Register("void MentalRayExporter::ShowRenderQueue()", p => null);
            Register("void MentalRayExporter::ToggleRenderingQueueDialogVisibility()", p => null);
        }

        private static void Register(string signature, OperationHandler handler)
        {
            Get.OperationManager.Register(new Operation(signature, handler, signature));
        }
    }
}
