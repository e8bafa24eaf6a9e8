/*
 * Closes a GUI anti-aliasing pool by running the FXAA quality pixel shader over one full-screen
 * triangle. The viewport's render chain is flipped, so the shader samples the chain's source view
 * while writing to its target view. Depth is off and the result is alpha-blended.
 */
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;
using DeviceContext = SharpDX.Direct3D11.DeviceContext;
using Viewport = SharpDX.Viewport;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Spatial
{
	/// <summary>
	/// This class finalize the FXAA Pool applying the FXAA Effect
	/// </summary>
	public class EndGuiAaPool : GuiDrawingEffect
	{
		/// <inheritdoc />
		public EndGuiAaPool(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
			FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex)
			: base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex,
				GuiRenderPool.EndAA, 0)
		{
		}

		/// <inheritdoc />
		protected override string ProfileText => "FXAA:GUI";

		/// <inheritdoc />
		protected override void PerformDrawing()
		{
			DeviceContext dx = m_stageResources.DeviceContext;

			Viewport viewport = GetScreenBufferViewport();

			// Get last render-chain and target swap-chain
			RenderChain renderChain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);
			renderChain.Flip();
			RenderTargetView targetRtv = renderChain.GetTargetRTV();

			// The FXAA constants are derived from this viewport and must be uploaded before the
			// draw; they are read from pixel-shader slot 1.
			m_stageResources.SetupFxaaConstants(viewport);

			dx.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
			dx.InputAssembler.InputLayout = null;
			// No layout or vertex buffer is bound, so the full-screen-triangle vertex shader must
			// produce the three vertices drawn below by itself.
			dx.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding());
			dx.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
			dx.Rasterizer.State = m_stageResources.CwRasterizerState;
			dx.Rasterizer.SetViewport(viewport);
			dx.PixelShader.SetConstantBuffer(1, m_stageResources.FxaaConstants);
			dx.PixelShader.SetShaderResource(0, renderChain.GetSourceSRV());
			// Sampler slot 3 and constant slot 1 must match the registers the FXAA shader reads.
			dx.PixelShader.SetSampler(3, m_stageResources.AnisotropicWrapSampler);
			dx.PixelShader.Set(m_stageResources.FxaaPSQuality);

			dx.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledState;
			dx.OutputMerger.SetTargets(targetRtv);
			// Alpha blending combines the filtered output with what the target already holds,
			// weighted by the alpha the shader returns.
			dx.OutputMerger.BlendState = m_stageResources.AlphaBlendState;
			dx.OutputMerger.BlendFactor = new RawColor4(0, 0, 0, 0);
			dx.OutputMerger.BlendSampleMask = int.MaxValue;

			D3D11Tools.DrawAndReportToProfiler(dx, 3, 0, m_profilingSession);

			D3D11Tools.Cleanup(dx, m_stageResources, CleanupTargets.VsPsTargets);
		}
	}
} 
