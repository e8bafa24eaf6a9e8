using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;
using DeviceContext = SharpDX.Direct3D11.DeviceContext;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Spatial
{
	/// <summary>
	/// This class is used during Pool AA Is active, 
	/// to redirect all GUI consequent render-items into the LdrRenderChain and flipping it at each draw-call
	/// (because the FXAA-Pixel shader needs a valid resource to sample from and the previous render-chain may contain a swap-chain with no resource)
	/// </summary>
	public class BeginGuiAaSession : GuiDrawingEffect
	{
		/// <inheritdoc />
		public BeginGuiAaSession(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
			FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex)
			: base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex,
				GuiRenderPool.BeginAA, 0)
		{
		}

		/// <inheritdoc />
		protected override string ProfileText => "BeginGuiAaSession:GUI";

		/// <inheritdoc />
		protected override void PerformDrawing()
		{
			DeviceContext dx = m_stageResources.DeviceContext;

			RenderChain chain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);
			// Flipping makes the previous target the source, so the new target is a real texture
			// the later FXAA pass can sample.
			chain.Flip();
			RenderTargetView targetRtv = chain.GetTargetRTV();
			// Cleared to transparent white so GUI items drawn into the session start from an empty
			// alpha channel.
			dx.ClearRenderTargetView(targetRtv, new RawColor4(1, 1, 1, 0));
		}
	}
} 
