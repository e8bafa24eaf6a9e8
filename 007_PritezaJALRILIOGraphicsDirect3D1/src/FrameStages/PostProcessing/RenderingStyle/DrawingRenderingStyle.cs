/*
 * Applies a hand-drawn look to one viewport's LDR image in five full-screen passes that ping-pong
 * through the viewport's render chain. The passes are two Kuwahara passes, a brightness pass, an
 * edge pass that also reads the depth buffer and the first G-buffer texture, and a final
 * distortion pass that uses a noise texture and a distortion texture. The public fields are copied
 * into one RenderingStylesConstants block per draw, and that single constant buffer serves every
 * pass. State set by the first pass stays bound for the later passes, which change only shader
 * inputs, pixel shader, target, blend state and, at the end, the viewport.
 */
using SharpDX;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Profiling;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.RenderingStyle
{
    /// <summary>
    /// RenderingStyleProducer fills the fields from the entity's parameters, and they are copied
    /// into the constant block at the start of PerformDrawing.
    /// </summary>
    public class DrawingRenderingStyle : PostProcessingDrawingEffect
    {
        public float EdgeWidth;
        public float EdgeIntensity;
        public float BrightAmount;
        /// <summary>
        /// Written to the constant gEdgeCount.
        /// </summary>
        public float EdgeSharpness;
        /// <summary>
        /// Written to gKuwahara1NPixels; the producer's fallback is 3.0.
        /// </summary>
        public float PreHandDraw;
        /// <summary>
        /// Written to gDistort; the producer fills it from the OverallDistortion parameter.
        /// </summary>
        public float OverallDistor;
        protected override string ProfileText => "RS:Drawing";

        public DrawingRenderingStyle(
            PostProcessingFrameStageResources stageResources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfilingSession profilingSession,
            FrameCancellationToken cancellationToken,
            int viewportIndex)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex)
        {
        }

        /// <summary>
        /// Runs the passes in a fixed order. Each pass after the first calls Flip and then reads
        /// through GetSourceSRV what the pass before wrote through GetTargetRTV. Dropping or
        /// reordering a Flip would make a pass read the wrong image or the texture it is writing.
        /// </summary>
        protected override void PerformDrawing()
        {
            DepthBufferExternalResources ambientOcclusionExternalResources = m_commonData.DepthBufferExternalResources;
            Viewport viewportViewport = GetScreenBufferViewport();
            GBufferExternalResources gBufferExternalResources = m_commonData.GBufferExternalResources;
            RenderChain renderChain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);
            // This first Flip makes the image already in the chain the source for Kuwahara1.
            renderChain.Flip();

            DeviceContext deviceContext = m_stageResources.DeviceContext;

            // The internal passes run in a viewport anchored at 0,0 whose size is the screen
            // viewport's Width and Height. Only the final distortion pass uses the real screen viewport.
            int backBufferWidth = viewportViewport.Width;
            int backBufferHeight = viewportViewport.Height;

            // For a screen viewport at (100, 50) sized 800 by 600, the internal passes draw into
            // (0, 0, 800, 600), while the Distort pass uses (100, 50, 800, 600).
            Viewport commonViewport = new Viewport(0, 0, backBufferWidth, backBufferHeight);

            // Starting from Default keeps gKuwahara2NPixels at 1.5 and the normal and depth
            // thresholds at 0.03 and 0.001, because no field here overrides them.
            RenderingStylesConstants stylesConstants = RenderingStylesConstants.Default;
            {
                //存储渲染样式信息,包括, 厚度 强度 亮度 边缘锐度
                stylesConstants.gEdgeWidth = EdgeWidth;
                stylesConstants.gEdgeIntensity = EdgeIntensity;
                stylesConstants.gBrightAmount = BrightAmount;
                stylesConstants.gEdgeCount = EdgeSharpness;
                //手绘
                stylesConstants.gKuwahara1NPixels = PreHandDraw;
                //整体扭曲
                stylesConstants.gDistort = OverallDistor;

                // The ratio uses the full screen viewport's Width/Height, the same size used by
                // the internal passes.
                stylesConstants.gViewportAspectRatio = (viewportViewport.Width / (float)viewportViewport.Height);
                // For a 1920 by 1080 viewport the ratio set above is 1920 / 1080 ≈ 1.778, and a
                // Height of 0 would give infinity. The block is uploaded before any pass binds the
                // buffer, so all five passes see the same values.
                m_commonData.RenderingStylesExternalResources.SetupRenderingStylePerDrawConstants(stylesConstants);
            }


            #region Kuwahara(1)
            m_profilingSession.BeginBlock("Kuwahara1", BlockSeverity.Low, ProfileColor);
            {
                // Nothing is bound to the input assembler, so FullScreenTriangleVS must produce
                // the triangle's positions itself from the three drawn vertices.
                deviceContext.InputAssembler.InputLayout = null;
                deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));
                deviceContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
                deviceContext.Rasterizer.State = m_stageResources.CwRasterizerState;
                deviceContext.Rasterizer.SetViewport(commonViewport);
                deviceContext.PixelShader.SetShaderResource(0, renderChain.GetSourceSRV());
                deviceContext.PixelShader.Set(m_commonData.RenderingStylesExternalResources.Kuwahara1PS);
                deviceContext.PixelShader.SetConstantBuffer(0, m_commonData.RenderingStylesExternalResources.RenderingStylePerDrawConstants);
                // Slots 0 to 3 get the linear, mip-point clamp sampler and slot 4 gets the linear
                // clamp sampler; no later pass rebinds them.
                deviceContext.PixelShader.SetSamplers(0, 5, new SamplerState[]{
                    m_stageResources.MinMagLinearMipPointClampSampler,
                    m_stageResources.MinMagLinearMipPointClampSampler,
                    m_stageResources.MinMagLinearMipPointClampSampler,
                    m_stageResources.MinMagLinearMipPointClampSampler,
                    m_stageResources.LinearClampSampler});
                deviceContext.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledState;
                deviceContext.OutputMerger.BlendState = m_stageResources.BlendState;
                deviceContext.OutputMerger.BlendFactor = new Color4(0);
                deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;
                deviceContext.OutputMerger.SetTargets(renderChain.GetTargetRTV());
                D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
                // Unbinding the target lets the next Flip bind this texture as a shader resource.
                // Direct3D 11 does not keep one resource bound as both render target and shader
                // input.
                deviceContext.OutputMerger.SetTargets((RenderTargetView)null);

            }
            m_profilingSession.EndBlock();
            #endregion
            #region Kuwahara(2)
            m_profilingSession.BeginBlock("Kuwahara2", BlockSeverity.Low, ProfileColor);
            {
                // Kuwahara2 reuses every Kuwahara1 state except the input texture, the pixel
                // shader and the target.
                renderChain.Flip();
                deviceContext.PixelShader.SetShaderResource(0,renderChain.GetSourceSRV());
                deviceContext.PixelShader.Set(m_commonData.RenderingStylesExternalResources.Kuwahara2PS);
                deviceContext.OutputMerger.SetTargets(renderChain.GetTargetRTV());
                D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
                deviceContext.OutputMerger.SetTargets((RenderTargetView)null);
            }
            m_profilingSession.EndBlock();
            #endregion
            #region Bright
            m_profilingSession.BeginBlock("Bright", BlockSeverity.Low, ProfileColor);
            {
                renderChain.Flip();
                deviceContext.PixelShader.SetShaderResource(0, renderChain.GetSourceSRV());
                deviceContext.PixelShader.Set(m_commonData.RenderingStylesExternalResources.BrightPassPS);
                deviceContext.OutputMerger.SetTargets(renderChain.GetTargetRTV());
                D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
                deviceContext.OutputMerger.SetTargets((RenderTargetView)null);

            }
            m_profilingSession.EndBlock();
            #endregion

            #region  Detect Outlines
            m_profilingSession.BeginBlock("EdgeDetect", BlockSeverity.Low, ProfileColor);
            {
                renderChain.Flip();
                // Slot 0 holds the previous pass's output, slot 1 the depth buffer and slot 2 the
                // first G-buffer texture, all for this viewport index.
                deviceContext.PixelShader.SetShaderResources(0, new ShaderResourceView[]{
                    renderChain.GetSourceSRV(),
                    ambientOcclusionExternalResources.GetBuffer(m_viewportIndex).GetSRV(),
                    gBufferExternalResources.GetBuffer0(m_viewportIndex).GetSRV()});

                deviceContext.PixelShader.Set(m_commonData.RenderingStylesExternalResources.EdgeDetectPS);
                // AlphaBlendState applies to this pass only; Distort switches back to BlendState.
                deviceContext.OutputMerger.BlendState = m_stageResources.AlphaBlendState;
                deviceContext.OutputMerger.SetTargets(renderChain.GetTargetRTV());

                D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
                deviceContext.OutputMerger.SetTargets((RenderTargetView)null);

            }
            m_profilingSession.EndBlock();

            #endregion
            #region  Distort
            m_profilingSession.BeginBlock("Distort", BlockSeverity.Low, ProfileColor);
            {
                renderChain.Flip();
                // The nulls in slots 1 and 2 unbind the depth and G-buffer views used by the edge
                // pass. The noise and distortion textures go to slots 3 and 4.
                deviceContext.PixelShader.SetShaderResources(0, new ShaderResourceView[]{
                    renderChain.GetSourceSRV(), null,null,
                    m_commonData.RenderingStylesExternalResources.Noise2D_std_dds.ShaderResourceView,
                    m_commonData.RenderingStylesExternalResources.Distor_tga.ShaderResourceView});

                deviceContext.PixelShader.Set(m_commonData.RenderingStylesExternalResources.DistortPS);
                // Only this pass switches to the real screen viewport, so its output lands at the
                // viewport's actual position.
                deviceContext.Rasterizer.SetViewport(viewportViewport);
                deviceContext.OutputMerger.BlendState = m_stageResources.BlendState;
                deviceContext.OutputMerger.SetTargets(renderChain.GetTargetRTV());
                D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
            }
            m_profilingSession.EndBlock();

            #endregion
            // Runs once after all five passes. At this point the Distort target is still bound.
            D3D11Tools.Cleanup(deviceContext, m_stageResources, CleanupTargets.VsPsTargets);
        }
    }
}
