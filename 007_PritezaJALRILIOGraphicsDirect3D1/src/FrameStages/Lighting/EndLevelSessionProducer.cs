/*
 * Adds an EndLevelSession under exactly the checks of
 * DeferredLightingEffectProducer.CanBeProduced, so a session appears only where the deferred
 * effect for that level and viewport can also be produced.
 */
using Priteza.JALRILIO.Core;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public class EndLevelSessionProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        private readonly LightingLevel m_level;

        public EndLevelSessionProducer(LightingLevel level)
        {
            m_level = level;
        }

        public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            if (DeferredLightingEffectProducer.CanBeProduced(commonData, m_level, viewportIndex))
            {
                //make session
                frame.MasterRenderItems.Add(new EndLevelSession(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, m_level));
            }
        }
    }
}
