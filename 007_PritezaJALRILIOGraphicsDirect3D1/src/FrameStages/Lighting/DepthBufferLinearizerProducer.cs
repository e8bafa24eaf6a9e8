/*
 * Decides for one viewport whether a depth-linearization pass is queued for the frame. Deferred
 * lighting must be producible for the level, and at least one of the HBAO or screen-space
 * reflection effects must be producible too. The linear-depth resources must also exist.
 */
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Sslr;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public class DepthBufferLinearizerProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        readonly LightingLevel m_level;

        public DepthBufferLinearizerProducer(LightingLevel level)
        {
            m_level = level;
        }

        public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            if (!DeferredLightingEffectProducer.CanBeProduced(commonData, m_level, viewportIndex)) return;

            // The pass is skipped only when neither effect can be produced. If either one can, the
            // code goes on to the resource check below.
            if (!HbaoDrawingEffectProducer.CanBeProduced(commonData, m_level, viewportIndex)
                && !ScreenSpaceLocalReflectionEffectProducer.CanBeProduced(frame.IsolatedScene.Value, commonData, m_level, viewportIndex))
            {
                return;
            }

            if (commonData.LinearDepthExternalResources != null)
                frame.MasterRenderItems.Add(new DepthBufferLinearizer(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, m_level));
        }

    }
}
