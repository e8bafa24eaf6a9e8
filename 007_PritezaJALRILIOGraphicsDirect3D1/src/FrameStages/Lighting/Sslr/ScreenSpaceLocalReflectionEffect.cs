/*
 * Applies screen-space local reflections for one viewport in three passes, each drawing a single
 * fullscreen triangle. DoSSLR runs the SSLR pixel shader over the HDR scene image, G-buffer
 * normals and linear depth, writing into the first work texture. BlurH runs the horizontal blur
 * shader from that texture into the second work texture. BlurVBlend runs the vertical blur shader
 * from the second texture into the HDR chain's source target, through SslrBlendState. The two work
 * textures alternate so no pass samples the texture it renders to, which fixes the pass order. The
 * tuning values from the constructor reach the GPU only through the constants set in the first
 * pass.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Sslr
{
    using SharpDX;
    using SharpDX.Direct3D;
    using SharpDX.Direct3D11;
    using GalmeRel;
    using JALRILIO.Profiling;
    using JALRILIO.Views;

    public class ScreenSpaceLocalReflectionEffect : LightingDrawingEffect
    {
        /// <summary>
        /// The five tuning values are passed unchanged into SetupSslrConstants in DoSSLR; the blur
        /// passes do not use them.
        /// </summary>
        private readonly float m_zThickness;
        private readonly float m_stride;
        private readonly float m_maxSteps;
        private readonly float m_maxDistance;
        private readonly float m_strideZCutoff;
        /// <summary>
        /// Looked up with isSimultaneousViewportsPass false; DoSSLR reads its ZNear and ZFar at
        /// m_viewportIndex.
        /// </summary>
        private RenderSet m_renderSet;

        // OVERRIDES

        protected override string ProfileText => "SSLR";

        public ScreenSpaceLocalReflectionEffect(
            LightingFrameStageResources stageResources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfiler.FrameProfilingSession profilingSession,
            FrameCancellationToken cancellationToken,
            float zThickness,
            float stride,
            float maxSteps,
            float maxDistance,
            float strideZCutoff,
            int viewportIndex,
            LightingLevel level)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, level)
        {
            m_zThickness    = zThickness;
            m_stride        = stride;
            m_maxSteps      = maxSteps;
            m_maxDistance   = maxDistance;
            m_strideZCutoff = strideZCutoff;
            m_renderSet     = GetCorrespondingRenderSet(level, viewportIndex, false);
        }

        protected override void PerformDrawing()
        {
            var viewport   = GetScreenBufferViewport();
            // Pixel size of the screen buffer viewport, sent to the SSLR constants; every pass
            // sets this same viewport.
            var viewportSz = new Float2(viewport.Width, viewport.Height);

            var screenSource      = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetSRV();                       // Full scene reflectable image [exc. tonemaps]
            var sceneNormalView   = m_commonData.GBufferExternalResources.GetBuffer2(m_viewportIndex).GetSRV();                                       // Full scene normals
            var sceneDepthView    = m_commonData.LinearDepthExternalResources.GetBuffer(m_viewportIndex).GetSRV();                                    // Depth Linear
            var miscSourceA       = m_commonData.SslrExternalResources.GetWork1Texture(m_viewportIndex).GetSRV();                                     // Work 1 buffer
            var miscSourceB       = m_commonData.SslrExternalResources.GetWork2Texture(m_viewportIndex).GetSRV();                                     // Work 2 buffer
            var SSLRTargetA       = m_commonData.SslrExternalResources.GetWork1Texture(m_viewportIndex).GetRTV();                                     // Work 1 buffer RTV
            var SSLRTargetB       = m_commonData.SslrExternalResources.GetWork2Texture(m_viewportIndex).GetRTV();                                     // Work 2 buffer RTV
            var targetRenderView  = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetSourceRTV();                         // Final RTV
            var depthView         = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();                                    // Final DSV

            // Must be cleared!
            m_stageResources.DeviceContext.ClearRenderTargetView(SSLRTargetA, new Color4(0));      

            // Work1 is cleared to zero because DoSSLR may leave pixels unwritten, for example ones
            // its stencil test rejects, and BlurH reads all of Work1. The order is fixed: DoSSLR
            // writes Work1, BlurH reads Work1 into Work2, and BlurVBlend reads Work2 into the
            // final target.
            DoSSLR(viewportSz, screenSource, sceneNormalView, sceneDepthView, SSLRTargetA, depthView);
            BlurH(miscSourceA, SSLRTargetB);
            BlurVBlend(miscSourceB, targetRenderView);
        }

        // INTERNAL        

        private void DoSSLR(
            Float2 viewportSz,
            ShaderResourceView sceneSRV,
            ShaderResourceView normalSRV, 
            ShaderResourceView depthSRV,
            RenderTargetView   rtv,
            DepthStencilView    dsv)
        {
            // Each pass opens its own profiler block and ends it after Cleanup.
            m_profilingSession.BeginBlock("SSLR: 1 SSLR", BlockSeverity.Low, ProfileColor);

            // The only pass that writes constants. Near and far planes come from m_renderSet at
            // this viewport; view and projection come from element 0 of the camera render set for
            // this viewport. These are sent with the tuning values and viewport size.
            m_commonData.SslrExternalResources.SetupSslrConstants(m_zThickness, m_stride, m_renderSet.ZNear[m_viewportIndex], m_renderSet.ZFar[m_viewportIndex], viewportSz, m_maxSteps, m_maxDistance, m_strideZCutoff, m_commonData.CameraRenderSet[m_viewportIndex].ViewMatrices[0], m_commonData.CameraRenderSet[m_viewportIndex].ProjMatrices[0]);

            var deviceContext = m_stageResources.DeviceContext;
            var viewport = GetScreenBufferViewport();

            deviceContext.InputAssembler.PrimitiveTopology    = PrimitiveTopology.TriangleList;
            deviceContext.InputAssembler.InputLayout          = null;             // Vertex positions are calculated automatically using SV_VertexID
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));

            deviceContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
            deviceContext.Rasterizer.State         = m_stageResources.CwRasterizerState;
            deviceContext.Rasterizer.SetViewport(viewport);

            // Bound at pixel shader constant slot 2, which the SSLR pixel shader is expected to
            // read.
            deviceContext.PixelShader.SetConstantBuffer(2, m_commonData.SslrExternalResources.SslrConstants);

            // Slots 0, 1 and 2 hold scene color, normals and linear depth respectively.
            deviceContext.PixelShader.SetShaderResources(0, new ShaderResourceView[] { sceneSRV, normalSRV, depthSRV});
            deviceContext.PixelShader.Set(m_commonData.SslrExternalResources.SslrPS);
                        
            // The depth-stencil view is bound only here, with reference 0; pixels that fail this
            // state's stencil comparison keep Work1's cleared zero.
            deviceContext.OutputMerger.DepthStencilState = m_stageResources.DepthAllwaysNonWritableStencilPlanarReflBitsEqualState;
            deviceContext.OutputMerger.DepthStencilReference = 0;
            deviceContext.OutputMerger.SetTargets(dsv, rtv);
            deviceContext.OutputMerger.BlendState = m_stageResources.BlendState;
            deviceContext.OutputMerger.BlendFactor = new Color4(0);
            deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;

            // Three vertices form the single triangle covering the viewport, generated by the
            // fullscreen vertex shader.
            D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
            D3D11Tools.Cleanup(deviceContext, m_stageResources, CleanupTargets.VsPsTargets);

            m_profilingSession.EndBlock();
        }

        /// <summary>
        /// Reads Work1 and writes Work2 with the same fullscreen triangle setup as DoSSLR.
        /// </summary>
        private void BlurH(
            ShaderResourceView sceneSRV,
            RenderTargetView rtv)
        {
            m_profilingSession.BeginBlock("SSLR: 2 Blur H", BlockSeverity.Low, ProfileColor);

            var deviceContext = m_stageResources.DeviceContext;
            var viewport = GetScreenBufferViewport();

            deviceContext.InputAssembler.PrimitiveTopology    = PrimitiveTopology.TriangleList;
            deviceContext.InputAssembler.InputLayout          = null;             // Vertex positions are calculated automatically using SV_VertexID
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));

            deviceContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
            deviceContext.Rasterizer.State         = m_stageResources.CwRasterizerState;
            deviceContext.Rasterizer.SetViewport(viewport);

            deviceContext.PixelShader.SetShaderResources(0, new ShaderResourceView[] { sceneSRV });
            deviceContext.PixelShader.Set(m_commonData.SslrExternalResources.GaussianBlurHPS);

            // SetTargets with only a render target binds no depth-stencil view, and the blur
            // passes switch to the disabled depth state.
            deviceContext.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledState;
            deviceContext.OutputMerger.SetTargets(rtv);
            deviceContext.OutputMerger.BlendState         = m_stageResources.BlendState;
            deviceContext.OutputMerger.BlendFactor        = new Color4(0);
            deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;

            D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
            D3D11Tools.Cleanup(m_stageResources.DeviceContext, m_stageResources, CleanupTargets.VsPsTargets);

            m_profilingSession.EndBlock();
        }

        /// <summary>
        /// Reads Work2 and is the only pass that writes the final HDR chain target.
        /// </summary>
        private void BlurVBlend(
            ShaderResourceView sceneSRV,
            RenderTargetView rtv)
        {
            m_profilingSession.BeginBlock("SSLR: 3 Blur + Blend", BlockSeverity.Low, ProfileColor);

            var deviceContext = m_stageResources.DeviceContext;
            var viewport = GetScreenBufferViewport();

            deviceContext.InputAssembler.PrimitiveTopology    = PrimitiveTopology.TriangleList;
            deviceContext.InputAssembler.InputLayout          = null;             // Vertex positions are calculated automatically using SV_VertexID
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));

            deviceContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
            deviceContext.Rasterizer.State         = m_stageResources.CwRasterizerState;
            deviceContext.Rasterizer.SetViewport(viewport);

            deviceContext.PixelShader.SetShaderResources(0, new ShaderResourceView[] { sceneSRV });
            deviceContext.PixelShader.Set(m_commonData.SslrExternalResources.GaussianBlurVPS);

            deviceContext.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledState;
            deviceContext.OutputMerger.SetTargets(rtv);
            // Uses SslrBlendState for the final target instead of the stage's BlendState used by
            // the first two passes.
            deviceContext.OutputMerger.BlendState         = m_commonData.SslrExternalResources.SslrBlendState;
            deviceContext.OutputMerger.BlendFactor        = new Color4(0);
            deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;

            D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
            D3D11Tools.Cleanup(m_stageResources.DeviceContext, m_stageResources, CleanupTargets.VsPsTargets);

            m_profilingSession.EndBlock();
        }
    }
}
