namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao
{
	using System;
	using System.Collections.ObjectModel;
	using Core;
	using Views;

	/// <summary>
	/// Defines object that produces HBAO drawing effects.
	/// </summary>
	public class HbaoDrawingEffectProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
	{
		/// <summary>
		/// The lighting level.
		/// </summary>
		private readonly LightingLevel m_level;

		/// <summary>
		/// Initializes a new instance of the <see cref="HbaoDrawingEffectProducer"/> class.
		/// </summary>
		/// <param name="level">The lighting level.</param>
		public HbaoDrawingEffectProducer(LightingLevel level)
		{
			// Only the camera level and the two plane-reflection levels are accepted; any other
			// level throws.
			if (level != LightingLevel.Camera && level != LightingLevel.PlaneReflectionLevel1 && level != LightingLevel.PlaneReflectionLevel2)
			{
				throw new ArgumentOutOfRangeException("level");
			}
			m_level = level;
		}

		/// <summary>
		/// Produces drawing effects.
		/// </summary>
		/// <param name="frame">The frame that is being produced.</param>
		/// <param name="viewportIndex">The viewport index.</param>
		/// <param name="resources">The stage resources.</param>
		/// <param name="commonData">The common stage data.</param>
		public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
		{
			if (CanBeProduced(commonData, m_level, viewportIndex))
			{				
				Collection<IRenderItem> items = frame.MasterRenderItems;
				items.Add(new HbaoDrawingEffect(
					resources, commonData,
					frame.ProfilingSession, frame.CancellationToken,
					viewportIndex,
					m_level));
			}
		}

		/// <summary>
		/// Determines whether producer can be produced.
		/// </summary>
		/// <param name="commonData">The frame stage common data.</param>
		/// <param name="level">The lighting level.</param>
		/// <param name="viewportIndex">The viewport index.</param>
		/// <returns>true if viewport can be produced; false, otherwise.</returns>
		public static bool CanBeProduced(Direct3D11FrameStagesCommonData commonData, LightingLevel level, int viewportIndex)
		{
			// HBAO requires deferred lighting to be producible for this level and viewport, and
			// the HBAO resources to be available.
			return DeferredLightingEffectProducer.CanBeProduced(commonData, level, viewportIndex) && commonData.IsHbaoAvailable;
		}
	}
}
