/*
 * Queues the antialiasing passes for one viewport on the frame's master render list, using the
 * flags that the scene-entity handlers set on the common data. TAA is added first, when it is
 * available and enabled for this viewport, and FXAA is added after it.
 */
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;


namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.Antialiazing
{
    public partial class AntialiasingDrawingEffectProducer : IDrawingEffectProducer<PostProcessingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        public void ProduceEffects(Frame frame, int viewportIndex, PostProcessingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            // Without an LDR render chain no pass is queued, and the TAA redraw count is left
            // untouched.
            if (commonData.LdrRenderChainExternalResources == null)
            {
                return;
            }

            TaaExternalResources taaExternalResources = commonData.TaaExternalResources;

            bool isTaaDrawn = false;

            if (commonData.IsTaaAvailable && commonData.TaaConstants[viewportIndex].EnableTemporalAA)
            {
                frame.MasterRenderItems.Add(
                    new TaaDrawingEffect(
                        resources,
                        commonData,
                        frame.ProfilingSession,
                        frame.CancellationToken,
                        viewportIndex
                    )
                );
                isTaaDrawn = true;
            }

            if (commonData.IsFxaaAvailable)
            {
                frame.MasterRenderItems.Add(
                    new FxaaDrawingEffect(
                        resources,
                        commonData,
                        frame.ProfilingSession,
                        frame.CancellationToken,
                        viewportIndex
                    )
                );
            }

            // A frame that queues no TAA pass resets the redraw count, so the countdown starts
            // over when TAA is next drawn.
            if (!isTaaDrawn)
            {
                taaExternalResources?.ResetFrameRedrawCount();
            }
        }
    }
}
