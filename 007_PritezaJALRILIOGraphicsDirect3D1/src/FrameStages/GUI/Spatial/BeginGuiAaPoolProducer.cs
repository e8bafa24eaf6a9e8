using System.Collections.Generic;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Scene;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Spatial
{
	/// <summary>
	/// This producer generates BeginGuiAaSession effect
	/// </summary>
	public class BeginGuiAaPoolProducer : GuiDrawingEffectProducer
	{
		/// <inheritdoc />
		public override void ProduceEffects(Frame frame, int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
		{
			// Skips viewports where spatial effects cannot be created, matching the check in the
			// end producer so begin and end stay paired.
			if (!SpatialEffectsProducer.CanBeCreated(frame.IsolatedCamera.Value, commonData, viewportIndex))
				return;
			var entities = new List<SceneEntity>(frame.IsolatedScene.Value.Entities);

			// search if any AA effect is enabled
			var isAa = false;
			// An enabled entity tagged "Pool AA" must exist before any FXAA entity is considered.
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
			for (int i = 0; i < entities.Count; i++)
			{
				// Search only if FXAA effect is enabled
				if (entities[i].IsEnabled && entities[i].Parameters.TryGetParameter("SE_TYPE", out string effectTypeTag) && effectTypeTag == "SE_GUI_FXAA")
				{
					// Placed through the GUI property ordering rather than appended directly, so
					// it precedes the items it redirects.
					InsertInRegardsToGuiProperties(new BeginGuiAaSession(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex), frame);
					break;
				}
			}
		}
	}
}
