/*
 * Creates at most one SSLR effect per call for the lighting level fixed at construction. It reads
 * tuning values from scene parameters, falling back to defaults, and adds the effect to the
 * frame's master render items only when CanBeProduced allows it.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Sslr
{
    using JALRILIO.Core;
    using JALRILIO.Scene;

    public class ScreenSpaceLocalReflectionEffectProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        private readonly LightingLevel m_level;

        public ScreenSpaceLocalReflectionEffectProducer(LightingLevel level)
        {
            m_level = level;
        }

        public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            var scene = frame.IsolatedScene.Value;
            if (CanBeProduced(scene, commonData, m_level, viewportIndex))
            {
                // Missing parameters fall back to these defaults: thickness 1, stride 1, 25 steps,
                // distance 5000, stride Z cutoff 1.
                float zThickness; if (!scene.Properties.TryGetParameter("SSLRZThickness",      out zThickness)) zThickness      = 1.0f;
                float stride;     if (!scene.Properties.TryGetParameter("SSLRStride",          out stride))     stride          = 1.0f;
                float maxSteps;   if (!scene.Properties.TryGetParameter("SSLRMaxSteps",        out maxSteps))   maxSteps        = 25.0f;
                float maxDistance;if (!scene.Properties.TryGetParameter("SSLRMaxDistance",     out maxDistance))maxDistance     = 5000.0f;
                float strideZCutoff;if(!scene.Properties.TryGetParameter("SSLRStrideZCutoff",  out strideZCutoff))strideZCutoff = 1.0f;

                frame.MasterRenderItems.Add(new ScreenSpaceLocalReflectionEffect(
                    resources,
                    commonData,
                    frame.ProfilingSession,
                    frame.CancellationToken,
                    zThickness,
                    stride,
                    maxSteps,
                    maxDistance,
                    strideZCutoff,
                    viewportIndex,
                    m_level));
            }
        }

        public static bool CanBeProduced(Scene scene, Direct3D11FrameStagesCommonData commonData, LightingLevel level, int viewportIndex)
        {
            bool isEnabled;
            // Requires the deferred lighting conditions, non-null SSLR resources and an
            // SSLRIsEnabled parameter set to true; a missing parameter counts as disabled. The &&
            // chain skips TryGetParameter once an earlier check fails.
            return DeferredLightingEffectProducer.CanBeProduced(commonData, level, viewportIndex) &&
                    commonData.SslrExternalResources != null &&
                    scene.Properties.TryGetParameter("SSLRIsEnabled", out isEnabled) &&
                    isEnabled;
        }
    }
}
