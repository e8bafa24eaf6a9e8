/*
 * Adds a shadow-map generator to the frame's master render items, but only when shadow map
 * resources exist and a render set for shadow generation has a value. If a diagnostics buffer for
 * shadow map 0 is registered for this viewport, that texture is attached to the generator so it
 * receives a copy of the result.
 */
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Scene;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Shadows
{
    public class ShadowMapsGeneratorProducer : IDrawingEffectProducer<LightingFrameStageResources,
        Direct3D11FrameStagesCommonData>
    {
        public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            if (commonData.ShadowMapsExternalResources != null &&
                commonData.ShadowMapsGenerationRenderSet.HasValue)
            {
                var shadowMapEffect = new ShadowMapsGenerator(resources,
                                                             commonData,
                                                             frame.ProfilingSession,
                                                             frame.CancellationToken,
                                                             commonData.
                                                                 ShadowMapsGenerationRenderSet.
                                                                 Value);

                RenderTexture2D diagnosticsShadowMapTexture;
                // The diagnostics lookup is optional. When there are no diagnostics resources, or
                // the lookup fails, the generator keeps a null buffer and skips the copy.
                if (commonData.DiagnosticsBufferExternalResources != null &&
                    commonData.DiagnosticsBufferExternalResources.TryGetDiagnosticsBuffer(viewportIndex,
                        RenderViewFlags.DiagnosticsBufferShadowMap0,
                        out diagnosticsShadowMapTexture))
                {
                    shadowMapEffect.ShadowMap0DiagnosticsBuffer = diagnosticsShadowMapTexture;
                }

                frame.MasterRenderItems.Add(shadowMapEffect);
            }
        }
    }
}
