/*
 * Adds a BeginLevelSession for its fixed lighting level to a frame's master render items, but only
 * when DeferredLightingEffectProducer.CanBeProduced accepts that level and viewport; otherwise the
 * frame gets nothing.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    using JALRILIO.Views;
    using Core;

    public class BeginLevelSessionProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        /// <summary>
        /// Set once in the constructor; each session this producer creates uses this level.
        /// </summary>
        readonly LightingLevel m_level;

        public BeginLevelSessionProducer(LightingLevel level)
        {
            m_level = level;
        }

        public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            if (DeferredLightingEffectProducer.CanBeProduced(commonData, m_level, viewportIndex))
                frame.MasterRenderItems.Add(new BeginLevelSession(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, m_level));
        }
    }
}
