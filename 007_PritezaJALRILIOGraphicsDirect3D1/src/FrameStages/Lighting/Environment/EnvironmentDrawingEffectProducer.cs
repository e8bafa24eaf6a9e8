namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Environment
{
	using System.Collections.ObjectModel;
	using Core;
	using Views;

	/// <summary>
	/// Defines object that produces environment drawing effects.
	/// </summary>
	public class EnvironmentDrawingEffectProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
	{
		/// <summary>
		/// Gets the <see cref="LightingLevel"/>.
		/// </summary>
		public LightingLevel Level { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="EnvironmentDrawingEffectProducer"/> class.
		/// </summary>
		/// <param name="level">The lighting level.</param>
		public EnvironmentDrawingEffectProducer(LightingLevel level)
		{
			this.Level = level;
		}

		/// <summary>
		/// Produces effects.
		/// </summary>
		/// <param name="frame">The frame that is being produced.</param>
		/// <param name="viewportIndex">The viewport index.</param>
		/// <param name="resources">The stage resources.</param>
		/// <param name="commonData">The common stage data.</param>
		public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
		{
			// Environment passes are queued only when forward lighting can be produced for this
			// level and viewport and the view has the advanced rendering flag; otherwise nothing
			// is added and the shared multiplier keeps its previous value.
			if (ForwardLightingEffectProducer.CanBeProduced(frame, commonData, this.Level, viewportIndex) &&
				((RenderViewFlags)frame.RenderView.Info.Flags).HasAdvancedRenderingFlag())
			{
				float environmentInReflectionHighlightMutliplier;
				// When the scene has no "HLinR" parameter the fallback of 1.0 is written out, so
				// the multiplier always ends up neutral rather than stale.
				frame.IsolatedScene.Value.Properties.TryGetParameter("HLinR", 1.0F, out environmentInReflectionHighlightMutliplier);
				commonData.EnvironmentInReflectionHighlightMutliplier = environmentInReflectionHighlightMutliplier;

				Collection<IRenderItem> items = frame.MasterRenderItems;

				// The stereo mode is computed once per frame and handed to every effect, so all
				// environments of one frame agree on it.
				bool isSinglePassStereo = frame.RenderView.Info.ViewportsPassMode == ViewportsPassMode.Parallel;
				// One effect is queued per environment in order; an empty environment collection
				// queues nothing.
				foreach (Environment environment in commonData.Environments)
				{
					items.Add(new EnvironmentDrawingEffect(resources, commonData, frame.ProfilingSession, frame.CancellationToken, environment, viewportIndex, this.Level, isSinglePassStereo));
				}
			}
		}
	}
}
