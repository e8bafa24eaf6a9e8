/*
 * Converts one viewport's image to grayscale in a single full-screen pass. After a Flip,
 * GrayscalePS reads the render chain's source and writes the chain's target in the screen
 * viewport, and Cleanup then resets the pipeline.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.RenderingStyle
{
    public class GrayscaleRenderingStyle : PostProcessingDrawingEffect
    {
        public GrayscaleRenderingStyle(
            PostProcessingFrameStageResources stageResources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfilingSession profilingSession,
            FrameCancellationToken cancellationToken,
            int viewportIndex)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex)
        {
        }

        protected override string ProfileText => "RS:Grayscale";

        /// <summary>
        /// Binds no constant buffer; the shader's only input is slot 0, the chain's source texture.
        /// </summary>
        protected override void PerformDrawing()
        {
            DeviceContext deviceContext = m_stageResources.DeviceContext;
            Viewport viewport = GetScreenBufferViewport();

            RenderChain renderChain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);
            renderChain.Flip();

            // TriangleList makes the three vertices drawn below a single triangle; no vertex
            // buffer or input layout is bound.
            deviceContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            deviceContext.InputAssembler.InputLayout = null;
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));
            deviceContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
            deviceContext.Rasterizer.State = m_stageResources.CwRasterizerState;
            // This pass draws directly in the screen viewport, offset included, and has no
            // internal 0,0 viewport like the Drawing and Sketch styles.
            deviceContext.Rasterizer.SetViewport(viewport);
            deviceContext.PixelShader.SetShaderResource(0, renderChain.GetSourceSRV());
            deviceContext.PixelShader.Set(m_commonData.RenderingStylesExternalResources.GrayscalePS);
            deviceContext.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledState;
            deviceContext.OutputMerger.SetTargets(renderChain.GetTargetRTV());
            deviceContext.OutputMerger.BlendState = m_stageResources.BlendState;
            deviceContext.OutputMerger.BlendFactor = new Color4(0);
            deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;
            D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);

            D3D11Tools.Cleanup(deviceContext, m_stageResources, CleanupTargets.VsPsTargets);
        }
    }
}
