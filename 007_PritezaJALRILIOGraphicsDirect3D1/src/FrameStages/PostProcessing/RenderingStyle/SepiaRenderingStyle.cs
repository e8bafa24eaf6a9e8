/*
 * Applies a sepia tone to one viewport's image in one full-screen pass. After a Flip it fills the
 * constant block from Default with the four public fields, uploads it and binds it at slot 0 for
 * SepiaPS. It then draws from the render chain's source into its target in the screen viewport,
 * and Cleanup resets the pipeline.
 */
using SharpDX;
using SharpDX.Direct3D11;
using GalmeRel;
using Priteza.JALRILIO.Profiling;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.RenderingStyle
{
    public class SepiaRenderingStyle : PostProcessingDrawingEffect
    {
        /// <summary>
        /// Written to gDesat; the producer fills it from the Saturation parameter.
        /// </summary>
        public float Desaturated;
        public float Toned;
        /// <summary>
        /// Written to gLightColor; it comes from the PaperTone parameter.
        /// </summary>
        public Float3 LightColor;
        /// <summary>
        /// Written to gDarkColor; it comes from the StainTone parameter.
        /// </summary>
        public Float3 DarkColor;

        public SepiaRenderingStyle(
            PostProcessingFrameStageResources stageResources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfilingSession profilingSession,
            FrameCancellationToken cancellationToken,
            int viewportIndex)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex)
        {
        }

        protected override string ProfileText => "RS:Sepia";

        protected override void PerformDrawing()
        {
            DeviceContext deviceContext = m_stageResources.DeviceContext;
            Viewport viewport = GetScreenBufferViewport();

            RenderChain renderChain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);
            renderChain.Flip();

            deviceContext.InputAssembler.InputLayout = null;
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));
            deviceContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
            deviceContext.Rasterizer.State = m_stageResources.CwRasterizerState;
            deviceContext.Rasterizer.SetViewport(viewport);
            deviceContext.PixelShader.Set(m_commonData.RenderingStylesExternalResources.SepiaPS);

            // All fields other than the four sepia values keep their Default values, such as
            // gDistort at 0.1. The upload comes before the buffer is bound at slot 0, so SepiaPS
            // reads this draw's values.
            RenderingStylesConstants stylesConstants = RenderingStylesConstants.Default;
            stylesConstants.gDesat = Desaturated;
            stylesConstants.gToned = Toned;
            stylesConstants.gLightColor = LightColor;
            stylesConstants.gDarkColor = DarkColor;
            m_commonData.RenderingStylesExternalResources.SetupRenderingStylePerDrawConstants(stylesConstants);
            deviceContext.PixelShader.SetConstantBuffer(0, m_commonData.RenderingStylesExternalResources.RenderingStylePerDrawConstants);

            deviceContext.PixelShader.SetShaderResource(0, renderChain.GetSourceSRV());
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
