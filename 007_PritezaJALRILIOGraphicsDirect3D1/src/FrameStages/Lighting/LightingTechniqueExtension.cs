/*
 * Tells whether a technique is Deferred or DeferredPlus, the first gate
 * DeferredLightingEffectProducer checks.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting {
	public static class LightingTechniqueExtension
	{
		public static bool IsDeferredOrDeferredPlus(this LightingTechnique technique)
		{
			return technique == LightingTechnique.Deferred || technique == LightingTechnique.DeferredPlus;
		}
	}
}
