/*
 * Builds one G-buffer drawing effect per call for a fixed lighting level and queues it on the
 * frame. Nothing is produced when DeferredLightingEffectProducer.CanBeProduced rejects the level
 * or viewport. Velocity output is always enabled, and each diagnostics buffer that the viewport
 * provides is attached before the effect is added to the frame's master render items.
 */
using System.Diagnostics.CodeAnalysis;
using Priteza.JALRILIO.Core;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class GBufferDrawingEffectProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        /// <summary>
        /// Fixed at construction, so one producer instance serves one lighting level; separate
        /// levels need separate producers.
        /// </summary>
        public LightingLevel Level { get; }

        public GBufferDrawingEffectProducer(LightingLevel level)
        {
            Level = level;
        }

        public void ProduceEffects(Core.Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            // Applies the same gate as the deferred lighting producer, so this effect is created
            // under the same conditions as that producer.
            if (!DeferredLightingEffectProducer.CanBeProduced(commonData, Level, viewportIndex))
                return;

            // G-Buffer
            GBufferDrawingEffect gBufferDrawingEffect = new GBufferDrawingEffect(resources,
                                                                                 commonData,
                                                                                 frame.ProfilingSession,
                                                                                 frame.CancellationToken,
                                                                                 viewportIndex: viewportIndex,
                                                                                 level: Level,
                                                                                 mIsVelocityBufferEnabled: true);


            // A missing diagnostics resource leaves all four buffer fields null, so the effect
            // copies nothing. Each buffer is looked up separately, so any subset can be attached.
            if (commonData.DiagnosticsBufferExternalResources != null)
            {
                if (commonData.DiagnosticsBufferExternalResources.TryGetDiagnosticsBuffer(viewportIndex, RenderViewFlags.DiagnosticsBufferZBuffer, out RenderTexture2D zBufferDiagnosticsBuffer))
                {
                    gBufferDrawingEffect.ZBufferDiagnosticsBuffer = zBufferDiagnosticsBuffer;
                }

                if (commonData.DiagnosticsBufferExternalResources.TryGetDiagnosticsBuffer(viewportIndex, RenderViewFlags.DiagnosticsBufferGBuffer1, out RenderTexture2D gBuffer1DiagnosticsBuffer))
                {
                    gBufferDrawingEffect.GBuffer1DiagnosticsBuffer = gBuffer1DiagnosticsBuffer;
                }

                if (commonData.DiagnosticsBufferExternalResources.TryGetDiagnosticsBuffer(viewportIndex, RenderViewFlags.DiagnosticsBufferGBuffer2, out RenderTexture2D gBuffer2DiagnosticsBuffer))
                {
                    gBufferDrawingEffect.GBuffer2DiagnosticsBuffer = gBuffer2DiagnosticsBuffer;
                }

                if (commonData.DiagnosticsBufferExternalResources.TryGetDiagnosticsBuffer(viewportIndex, RenderViewFlags.DiagnosticsBufferGBuffer3, out RenderTexture2D gBuffer3DiagnosticsBuffer))
                {
                    gBufferDrawingEffect.GBuffer3DiagnosticsBuffer = gBuffer3DiagnosticsBuffer;
                }
            }

            // The effect is only queued here; its drawing runs when the frame processes its master
            // render items.
            frame.MasterRenderItems.Add(gBufferDrawingEffect);
        }
    }
}
