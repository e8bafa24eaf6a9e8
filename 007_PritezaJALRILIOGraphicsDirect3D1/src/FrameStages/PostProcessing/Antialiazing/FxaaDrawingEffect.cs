/*
 * Draws one FXAA pass for a viewport as a full-screen triangle: it flips the viewport's LDR render
 * chain, reads the chain's source through the pixel shader and writes to the chain's target. The
 * quality stored in the common data picks between the fast and the quality pixel shader.
 */
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Views;


namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.Antialiazing
{
    public class FxaaDrawingEffect : PostProcessingDrawingEffect
    {
        #region -> Overridden fields/properties <-

        protected override string ProfileText => "FXAA";
        
        #endregion -> Overridden fields/properties <-

        #region -> Constructors <-

        public FxaaDrawingEffect(PostProcessingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex)
        {
        }

        #endregion -> Constructors <-

        #region -> Overridden methods <-

        protected override void PerformDrawing()
        {
            DeviceContext deviceContext = m_stageResources.DeviceContext;
            
            RenderChain srgbRenderChain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);

            // Flip comes first, so the target and source fetched below are the chain's pair after
            // the flip.
            srgbRenderChain.Flip();

            RenderTargetView nextTarget = srgbRenderChain.GetTargetRTV();

            SharpDX.Viewport targetViewport = GetScreenBufferViewport();

            // The FXAA constants are filled from the target viewport before the buffer is bound to
            // the pixel shader.
            m_commonData.FxaaExternalResources.SetupFxaaConstants(targetViewport);

            deviceContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            // No input layout or vertex buffer is bound; the 3-vertex draw below relies on
            // FullScreenTriangleVS to produce the positions.
            deviceContext.InputAssembler.InputLayout = null;
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));

            deviceContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);

            deviceContext.Rasterizer.State = m_stageResources.CwRasterizerState;
            deviceContext.Rasterizer.SetViewport(targetViewport);
            deviceContext.PixelShader.SetConstantBuffer((int)PS_CBUFFER_SLOTS.FXAA_CONSTS, m_commonData.FxaaExternalResources.FxaaConstants);
            deviceContext.PixelShader.SetShaderResource(0, srgbRenderChain.GetSourceSRV());
            deviceContext.PixelShader.SetSampler((int)PS_SAMPLERS.ANISOTROPIC_WRAP, m_stageResources.AnisotropicWrapSampler);
            
            // Quality below 2 selects FxaaPSFast, and any other value selects FxaaPSQuality.
            deviceContext.PixelShader.Set(m_commonData.FxaaQuality < 2 ? m_commonData.FxaaExternalResources.FxaaPSFast : m_commonData.FxaaExternalResources.FxaaPSQuality);
            // Depth testing is off, because the pass only covers the target with a screen-sized
            // triangle.
            deviceContext.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledState;
            deviceContext.OutputMerger.SetTargets(nextTarget);
            deviceContext.OutputMerger.BlendState = m_stageResources.BlendState;
            deviceContext.OutputMerger.BlendFactor = new SharpDX.Color4(0.0f);
            deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;

            D3D11Tools.DrawAndReportToProfiler(
                deviceContext,
                3, 0,
                m_profilingSession
            );

            D3D11Tools.Cleanup(deviceContext, m_stageResources, CleanupTargets.VsPsTargets);
        }

        #endregion -> Overridden methods <-
    }
}
