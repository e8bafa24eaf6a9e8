/*
 * Produces a sketch look for one viewport in two full-screen passes. The first is an edge pass
 * that reads the chain's source, the viewport's depth buffer and the first G-buffer texture, and
 * blends onto a target cleared to white. The second is a distortion pass that reads that result
 * together with a noise texture and a distortion texture. Shared state, the constant block built
 * from the four public fields and the samplers are set once, before both passes. The edge pass
 * runs in a viewport anchored at 0,0, and only the distortion pass uses the real screen viewport.
 */
using SharpDX;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Profiling;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.RenderingStyle
{
    public class SketchRenderingStyle : PostProcessingDrawingEffect
    {
        public float EdgeWidth;
        public float EdgeIntensity;
        public float EdgeSharpness;
        public float OverallDistor;

        public SketchRenderingStyle(
            PostProcessingFrameStageResources stageResources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfilingSession profilingSession,
            FrameCancellationToken cancellationToken,
            int viewportIndex)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex)
        {
        }

        protected override string ProfileText => "RS:Sketch";
        /// <summary>
        /// Unlike the Drawing style, there are no Kuwahara or brightness passes, so the edge pass
        /// works directly on the chain's source after the first Flip.
        /// </summary>
        protected override void PerformDrawing()
        {
            DeviceContext deviceContext = m_stageResources.DeviceContext;
            Viewport viewportViewport = GetScreenBufferViewport();
            DepthBufferExternalResources ambientOcclusionExternalResources = m_commonData.DepthBufferExternalResources;
            RenderChain renderChain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);
            renderChain.Flip();
            GBufferExternalResources gBufferExternalResources = m_commonData.GBufferExternalResources;
            // Same internal viewport as the Drawing style: the screen viewport's Width and Height.
            int backBufferWidth = viewportViewport.Width;
            int backBufferHeight = viewportViewport.Height;
            // With a screen viewport at (0, 0, 1280, 720) the two viewports are equal; with an
            // offset they differ only in X and Y.
            Viewport commonViewport = new Viewport(0, 0, backBufferWidth, backBufferHeight);

            deviceContext.InputAssembler.InputLayout = null;
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));
            deviceContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
            deviceContext.Rasterizer.State = m_stageResources.CwRasterizerState;
            deviceContext.Rasterizer.SetViewport(commonViewport);
            // gBrightAmount, the two Kuwahara sizes and gViewportAspectRatio keep their Default
            // values of 0.5, 3.0, 1.5 and 1.0, because only the edge and distortion values are set
            // here.
            RenderingStylesConstants stylesConstants = RenderingStylesConstants.Default;
            {
                stylesConstants.gEdgeWidth = EdgeWidth;
                stylesConstants.gEdgeIntensity = EdgeIntensity;
                stylesConstants.gEdgeCount = EdgeSharpness;
                stylesConstants.gDistort = OverallDistor;
                m_commonData.RenderingStylesExternalResources.SetupRenderingStylePerDrawConstants(stylesConstants);
                deviceContext.PixelShader.SetConstantBuffer(0, m_commonData.RenderingStylesExternalResources.RenderingStylePerDrawConstants);
            }
            // Uses the same sampler layout as the Drawing style: slots 0 to 3 are linear with
            // point mips, slot 4 is linear clamp, and both passes use them.
            deviceContext.PixelShader.SetSamplers(0, 5, new SamplerState[]{
              m_stageResources.MinMagLinearMipPointClampSampler,
              m_stageResources.MinMagLinearMipPointClampSampler,
              m_stageResources.MinMagLinearMipPointClampSampler,
              m_stageResources.MinMagLinearMipPointClampSampler,
              m_stageResources.LinearClampSampler});
            deviceContext.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledState;
            deviceContext.OutputMerger.BlendFactor = new Color4(0);
            deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;
            #region EdgeDetect
            // The target is cleared to white, and the pass draws with AlphaBlendState, so edges
            // are blended over white and not over the target's previous contents.
            deviceContext.ClearRenderTargetView(renderChain.GetTargetRTV(), Color4.White);

            m_profilingSession.BeginBlock("EdgeDetect", BlockSeverity.Low, ProfileColor);
            {
                deviceContext.OutputMerger.SetTargets(renderChain.GetTargetRTV());
                deviceContext.OutputMerger.BlendState = m_stageResources.AlphaBlendState;
                // Slot 0 holds the source image, slot 1 the depth buffer and slot 2 the first
                // G-buffer texture for this viewport.
                deviceContext.PixelShader.SetShaderResources(0, new ShaderResourceView[]{
                    renderChain.GetSourceSRV(),
                    ambientOcclusionExternalResources.GetBuffer(m_viewportIndex).GetSRV(),
                    gBufferExternalResources.GetBuffer0(m_viewportIndex).GetSRV()});

                deviceContext.PixelShader.Set(m_commonData.RenderingStylesExternalResources.EdgeDetectPS);
                // The edge target stays bound after this draw; the Distort pass replaces it before
                // reading it.
                D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
            }
            m_profilingSession.EndBlock();
            #endregion

            #region Distort
            m_profilingSession.BeginBlock("Distort", BlockSeverity.Low, ProfileColor);
            {
                renderChain.Flip();
                deviceContext.Rasterizer.SetViewport(viewportViewport);
                // The target must be set before the shader resources below. After the Flip the
                // edge result is the source, so it has to stop being a render target before it is
                // bound as a texture at slot 0.
                deviceContext.OutputMerger.SetTargets(renderChain.GetTargetRTV());
                deviceContext.OutputMerger.BlendState = m_stageResources.BlendState;
                // The nulls in slots 1 and 2 drop the depth and G-buffer views used by the edge
                // pass.
                deviceContext.PixelShader.SetShaderResources(0, new ShaderResourceView[]{
                        renderChain.GetSourceSRV(),null,null,
                        m_commonData.RenderingStylesExternalResources.Noise2D_std_dds.ShaderResourceView,
                        m_commonData.RenderingStylesExternalResources.Distor_tga.ShaderResourceView});

                deviceContext.PixelShader.Set(m_commonData.RenderingStylesExternalResources.DistortPS);
                D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
            }
            m_profilingSession.EndBlock();
            #endregion
            // Resets the pipeline once, after both passes.
            D3D11Tools.Cleanup(deviceContext, m_stageResources, CleanupTargets.VsPsTargets);
        }
    }
}
