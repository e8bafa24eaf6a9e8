/*
 * Adds one DeferredLightingEffect to the frame's master render items for the viewport and for the
 * level fixed at construction, but only when CanBeProduced allows it.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
	public class DeferredLightingEffectProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
	{
		private readonly LightingLevel m_level;

		public DeferredLightingEffectProducer(LightingLevel level)
		{
			m_level = level;
		}

		public void ProduceEffects(Core.Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
		{
			if(CanBeProduced(commonData, m_level, viewportIndex))
			    frame.MasterRenderItems.Add(new DeferredLightingEffect(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, m_level));
		}

        /// <summary>
        /// Requires a Deferred or DeferredPlus technique, a Camera level or a plane reflection
        /// level whose render set exists for this viewport, and both the G-buffer and the HDR
        /// render chain resources.
        /// </summary>
        public static bool CanBeProduced(Direct3D11FrameStagesCommonData commonData, LightingLevel level, int viewportIndex)
        {
            return
                commonData.LightingTechnique.IsDeferredOrDeferredPlus() &&
                CheckLevelIsCameraOrActivePlaneReflection(commonData, level, viewportIndex) &&
                commonData.GBufferExternalResources != null && commonData.HdrRenderChainExternalResources != null;
        }

        /// <summary>
        /// Any other level, or a reflection level whose render set for this viewport has no value,
        /// yields false.
        /// </summary>
        protected static bool CheckLevelIsCameraOrActivePlaneReflection(Direct3D11FrameStagesCommonData commonData, LightingLevel level, int viewportIndex)
        {
            return level == LightingLevel.Camera ||
                   (level == LightingLevel.PlaneReflectionLevel1 &&
                    commonData.PlaneReflectionsLevel1RenderSet[viewportIndex].HasValue) ||
                   (level == LightingLevel.PlaneReflectionLevel2 && commonData.PlaneReflectionsLevel2RenderSet[viewportIndex].HasValue);
        }
	}
}
