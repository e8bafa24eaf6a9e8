/*
 * Builds a text overlay showing frame rate, device data, and which VXGI, HBAO, shadow and cube-map
 * effects the scene holds. It queues the overlay as two TextBox items on the frame's master render
 * list. Nothing is produced unless the render view has the advanced rendering flag and the scene
 * parameter DbgInf is present and true.
 */
using System.Collections.Generic;
using System.Text;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
	/// <summary>
	/// This producer generates some debug-information in the complete view
	/// </summary>
	public class ShowDebugInfoEffectProducer : IDrawingEffectProducer<GuiFrameStageResources, Direct3D11FrameStagesCommonData>
	{
		/// <inheritdoc />
		public void ProduceEffects(Core.Frame frame, int viewportIndex, GuiFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
		{
			RenderViewFlags flags = (RenderViewFlags)frame.RenderView.Info.Flags;
            if (!flags.HasAdvancedRenderingFlag() || !frame.IsolatedScene.Value.Properties.TryGetParameter("DbgInf", out bool isEnabled) || !isEnabled)
                return;

			GalmeRel.Rectangle renderRect = commonData.RenderRect[viewportIndex];
			int x = 20;
			int y = 20;

			// check for 4-views
			if (frame.RenderView.Info is StandardRenderViewInfo info && info.Viewports.Length == 4)
			{
				// With four viewports the text starts at the centre of the render rectangle. For
				// example, X 0, width 1920, Y 0 and height 1080 give 960, 540. Otherwise it sits
				// 20 pixels in from the corner.
				x = renderRect.X + renderRect.Width / 2;
				y = renderRect.Y + renderRect.Height / 2;
			}


			// calculate internal scene parameters for HUD
			bool isVxgiEnabled = false, isVxgiCmEnabled = false, isHbaoEnabled = false;

			string shadowBufferType = "None";
			if (flags.HasAnyShadowMapFlag())
			{
				if (flags.HasShadowMapLqFlag())
					shadowBufferType = "LQ";

				// This check comes after LQ, so when both flags are set the label ends as HQ.
				if (flags.HasShadowMapHqFlag())
					shadowBufferType = "HQ";
			}

			// If we do not have a Shadow_Type, the user has not performed a ShadowSettings, this is the default value.
			if (!frame.IsolatedScene.Value.Properties.TryGetParameter("Shadows_Type", out string shadowTypeStr))
				shadowTypeStr = "None";

			int numberCubeMaps = 0;

			// The entities are copied into a list before iterating. IsEnabled is not read, so
			// disabled entities are counted as well.
			var tempList = new List<SceneEntity>(frame.IsolatedScene.Value.Entities);
			foreach (var entity in tempList)
			{
				if (!entity.Parameters.TryGetParameter("SE_TYPE", out string effectType))
					continue;

				switch (effectType)
				{
					case "SE_VXGI":
						isVxgiEnabled = true;
						// Tests the value 16 against the raw render-view flags; every VXGI entity
						// gives the same result.
						isVxgiCmEnabled = (frame.RenderView.Info.Flags & 16u) != 0;
						break;
					case "SE_HBAO":
						isHbaoEnabled = true;
						break;
					case "SE_CM":
						numberCubeMaps++;
						break;
				}
			}

			// add text-box for debugging purposes
			var sb = new StringBuilder();
			sb.Append("FPS: ");
			sb.Append(commonData.RenderViewTime.FramesPerSecond.ToString("F"));
			sb.Append(" (");
			// Frame time in milliseconds comes from the rate: 60 FPS gives 16.67 ms. A rate of 0
			// yields float infinity rather than an exception.
			var time = (1000.0f / commonData.RenderViewTime.FramesPerSecond);
			sb.Append(time.ToString("F"));
			sb.AppendLine("ms)");
			sb.AppendLine(((Direct3D11RenderSystem)Core.Evdanor.Instance.RenderSystem).DeviceInformation);
			sb.AppendLine(commonData.FrameBuffer.DeviceStatistics);
			sb.Append("VXGI: ");
			if (isVxgiEnabled)
			{
				sb.Append("Enabled; CM: ");
				sb.AppendLine(isVxgiCmEnabled ? "Enabled" : "Disabled");
			}
			else sb.AppendLine("Disabled");
			sb.Append("HBAO: ");
			sb.AppendLine(isHbaoEnabled ? "Enabled" : "Disabled");
			sb.Append("ShadowMap Buffer: ");
			sb.Append(shadowBufferType);
			sb.Append("; Technique: ");
			sb.AppendLine(shadowTypeStr);
			sb.Append("Number CubeMaps: ");
			sb.AppendLine(numberCubeMaps.ToString());

			// The same text is added twice: a black copy one pixel right and down, then a yellow
			// copy. Both span the whole render rectangle with a transparent background and alpha
			// blending.
			frame.MasterRenderItems.Add(new TextBox(resources, commonData, frame.ProfilingSession, frame.CancellationToken,
				viewportIndex, 0)
			{
				ForegroundColor = Util.Black,
				BackgroundColor = Util.Transparent,
				X = x + 1,
				Y = y + 1,
				Width = renderRect.Width,
				Height = renderRect.Height,
				FontResource = resources.ConsoleFont,
				Text = sb.ToString(),
				BlendingMode = ControlBlendingMode.AlphaBlend
			});

			frame.MasterRenderItems.Add(new TextBox(resources, commonData, frame.ProfilingSession, frame.CancellationToken,
				viewportIndex, 0)
			{
				ForegroundColor = new GalmeRel.Float4(0.8f, 0.8f, 0f, 1f),
				BackgroundColor = Util.Transparent,
				X = x,
				Y = y,
				Width = renderRect.Width,
				Height = renderRect.Height,
				FontResource = resources.ConsoleFont,
				Text = sb.ToString(),
				BlendingMode = ControlBlendingMode.AlphaBlend
			});
		}
	}
} 
