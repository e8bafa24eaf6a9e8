/*
 * Adds one LevelsComposer to the frame for a fixed lighting level and a viewport, but only when
 * deferred lighting can be produced for that pair. The blend technique comes from render-view
 * flags only when the scene's reflection matte parameter is present and true. The float tuning
 * values are read from scene properties.
 */
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
	public class LevelsComposerProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
	{
		private readonly LightingLevel m_level;

		public LevelsComposerProducer(LightingLevel level)
		{
			m_level = level;
		}

		public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources,
			Direct3D11FrameStagesCommonData commonData)
		{
			if (DeferredLightingEffectProducer.CanBeProduced(commonData, m_level, viewportIndex))
			{
				var renderViewFlags = frame.RenderView.Info.Flags;
				// Simple is the default. The flags are tested in the order LQ, MQ, HQ, Bokeh, and
				// the first one set wins.
				LevelsBlendingTechnique levelsBlendingTechnique = LevelsBlendingTechnique.Simple;
				var scene = frame.IsolatedScene.Value;

				if (scene.Properties.TryGetParameter("RefMatteIsEn", out bool reflectionMatteIsEnabled) && reflectionMatteIsEnabled)
				{
					if (renderViewFlags.HasReflectionBlendingSATBoxLQFlag())
						levelsBlendingTechnique = LevelsBlendingTechnique.SATBoxLQ;
					else if (renderViewFlags.HasReflectionBlendingSATBoxMQFlag())
						levelsBlendingTechnique = LevelsBlendingTechnique.SATBoxMQ;
					else if (renderViewFlags.HasReflectionBlendingSATBoxHQFlag())
						levelsBlendingTechnique = LevelsBlendingTechnique.SATBoxHQ;
					else if (renderViewFlags.HasReflectionBlendingBokehFlag())
						levelsBlendingTechnique = LevelsBlendingTechnique.Bokeh;
				}

				// Return values are ignored here, so a missing parameter leaves whatever
				// TryGetParameter writes to the out variable.
				scene.Properties.TryGetParameter("RefRoughCurve", out float roughnessCurve);
				scene.Properties.TryGetParameter("RefDOFCurve", out float dofCurve);
				scene.Properties.TryGetParameter("RefMaxCoC", out float maxCoC);
				scene.Properties.TryGetParameter("RefSATCutoff", out float satLuminanceCutoff);

				// The distance is stored in commonData only when the parameter exists, but it is
				// passed to the composer in every case.
				if (scene.Properties.TryGetParameter("RefDOFMaxDist", out float maxDofDist))
				{
					commonData.EnvironmentDofDistance = maxDofDist;
				}

				frame.MasterRenderItems.Add(
					new LevelsComposer(resources, commonData, frame.ProfilingSession, frame.CancellationToken,
						m_level, viewportIndex, levelsBlendingTechnique, roughnessCurve, dofCurve,
						maxCoC, maxDofDist, satLuminanceCutoff));
			}
		}
	}
}
