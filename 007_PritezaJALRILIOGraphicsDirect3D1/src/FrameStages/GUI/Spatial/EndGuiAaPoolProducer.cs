using System.Collections.Generic;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Scene;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Spatial
{
	/// <summary>
	/// This producer generates EndGuiAaPool effect (if FXAA is enabled)
	/// </summary>
	public class EndGuiAaPoolProducer : IDrawingEffectProducer<GuiFrameStageResources, Direct3D11FrameStagesCommonData>
	{
		/// <inheritdoc />
		public void ProduceEffects(Frame frame, int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
		{
			if (!SpatialEffectsProducer.CanBeCreated(frame.IsolatedCamera.Value, commonData, viewportIndex))
				return;
			var entities = new List<SceneEntity>(frame.IsolatedScene.Value.Entities);

			// search if any AA effect is enabled
			var isAa = false;
			// Same pool test as the begin producer; if the two diverge, a session could be opened
			// without being closed.
			for (int i = 0; i < entities.Count; i++)
			{
				// We first must search the pool entity to understand if we are in the FXAA Pool.
				if (entities[i].IsEnabled && entities[i].Parameters.TryGetParameter("Pool", out string poolTag) && poolTag == "Pool AA")
				{
					isAa = true;
					break;
				}
			}
			if (!isAa)
				return;

			// at this point at least one AA effect is enabled
			foreach (var entity in entities)
			{
				// Like the begin producer, this checks IsEnabled on the FXAA entity, so
				// a disabled one does not add the end pass.
				if (!entity.IsEnabled || !entity.Parameters.TryGetParameter("SE_TYPE", out string effectType) || effectType != "SE_GUI_FXAA")
					continue;

				frame.MasterRenderItems.Add(new EndGuiAaPool(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex));
				break;
			}
		}
	}
}
