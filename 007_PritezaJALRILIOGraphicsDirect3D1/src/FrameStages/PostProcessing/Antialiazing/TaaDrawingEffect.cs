/*
 * Draws one temporal antialiasing pass for a viewport and keeps its output as history for the next
 * frame. It flips the viewport's LDR chain, binds the chain's source, the velocity, depth and
 * previous-frame textures to the TAA pixel shader, and writes the chain's target. It then copies
 * that target into the previous-frame texture. The refining-step count is taken from the common
 * data when the effect is built.
 */
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Views;


namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.Antialiazing
{
    public class TaaDrawingEffect : PostProcessingDrawingEffect
    {
        #region -> Overridden fields/properties <-

        protected override string ProfileText => "TemporalAA";

        #endregion -> Overridden fields/properties <-

        #region -> Public fields/properties <-

        /// <summary>
        /// Set once in the constructor from TaaRefiningFrameRequiredNumber, so later changes to the
        /// common data do not reach an effect already created.
        /// </summary>
        public override int NumberRequestedRefiningSteps { get; }

        #endregion -> Public fields/properties <-

        #region -> Constructors <-

        public TaaDrawingEffect(PostProcessingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex)
        {
            NumberRequestedRefiningSteps = commonData.TaaRefiningFrameRequiredNumber;
        }

        #endregion -> Constructors <-

        #region -> Overridden methods <-

        protected override void PerformDrawing()
        {
            DeviceContext deviceContext = m_stageResources.DeviceContext;

            RenderChain srgbRenderChain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);

            srgbRenderChain.Flip();

            RenderTargetView nextTarget = srgbRenderChain.GetTargetRTV();     
            SharpDX.Viewport targetViewport = GetScreenBufferViewport();

            // Loads this viewport's constants, built by ProcessTaaEntity, into the TAA constant
            // buffer that is bound below.
            m_commonData.TaaExternalResources.SetupTaaConstants(targetViewport, m_commonData.TaaConstants[m_viewportIndex]);

            deviceContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            deviceContext.InputAssembler.InputLayout = null;
            // No vertex or index data is bound; the 3-vertex draw relies on FullScreenTriangleVS.
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));
            deviceContext.InputAssembler.SetIndexBuffer(null, SharpDX.DXGI.Format.R16_UInt, 0);

            deviceContext.Rasterizer.State = m_stageResources.CwRasterizerState;
            deviceContext.Rasterizer.SetViewport(targetViewport);
            deviceContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);

            deviceContext.PixelShader.Set(m_commonData.TaaExternalResources.TaaPS);
            deviceContext.PixelShader.SetConstantBuffer((int)PS_CBUFFER_SLOTS.TEMPORAL_CONSTS, m_commonData.TaaExternalResources.TaaConstants);

            // Slots: 0 is the current image, 1 is velocity or null when VelocityEnabled is false,
            // 2 is depth and 3 is the previous frame.
            deviceContext.PixelShader.SetShaderResources(0, 4,
                srgbRenderChain.GetSourceSRV(),
                m_commonData.TaaConstants[m_viewportIndex].VelocityEnabled ? m_commonData.VelocityExternalResources.GetVelocityTarget(m_viewportIndex).GetSRV() : null,
                m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetSRV(),
                m_commonData.TaaExternalResources.GetPrevFrameTarget(m_viewportIndex).GetSRV()
            );
            deviceContext.PixelShader.SetSampler(0, m_stageResources.LinearClampSampler);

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

            // After the draw, the new image is copied into the previous-frame texture for the next
            // frame's pass; CopyResource requires both textures to have matching dimensions and
            // compatible formats.
            deviceContext.CopyResource(srgbRenderChain.GetTargetTexture(), m_commonData.TaaExternalResources.GetPrevFrameTarget(m_viewportIndex).Texture);
        }

        #endregion -> Overridden methods <-
    }
}
