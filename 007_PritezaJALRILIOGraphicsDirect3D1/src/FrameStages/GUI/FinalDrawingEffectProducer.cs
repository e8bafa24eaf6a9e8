using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
    /// <summary>
    /// Produces the copy of the LDR image into the frame buffer: once for all viewports when they
    /// are passed together, else once per viewport.
    /// </summary>
    public class FinalDrawingEffectProducer : GuiDrawingEffectProducer
    {
        public override void ProduceEffects(Frame frame, int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            if (commonData.LdrRenderChainExternalResources == null || commonData.FrameBuffer == null)
                return;

            bool isSimultaneousViewportsPass = frame.RenderView.Info.ViewportsPassMode == ViewportsPassMode.Parallel;
            if (isSimultaneousViewportsPass && viewportIndex > 0)
                return;

            InsertInRegardsToGuiProperties(new FinalDrawingEffect(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, isSimultaneousViewportsPass), frame);
        }
    }
}
