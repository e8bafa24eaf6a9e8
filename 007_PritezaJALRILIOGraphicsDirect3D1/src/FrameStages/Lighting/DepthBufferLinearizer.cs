/*
 * Draws one full-screen pass that reads a viewport's depth buffer and writes that viewport's
 * linear-depth render target. The near and far plane distances come from the matching render set
 * and reach the pixel shader through the common float4 constant buffer. The render set is looked
 * up once, in the constructor. PerformDrawing binds every pipeline state it needs, issues a
 * three-vertex draw with no vertex data and then clears the vertex- and pixel-stage bindings.
 */
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public class DepthBufferLinearizer : LightingDrawingEffect
    {
        readonly RenderSet m_renderSet;

        public DepthBufferLinearizer(LightingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
            Profiling.FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken,
            int viewportIndex, LightingLevel lightingLevel)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, lightingLevel)
        {
            // The simultaneous-viewports flag is passed as false, so the set is looked up the same
            // way whatever viewport pass mode the frame uses.
            m_renderSet = GetCorrespondingRenderSet(lightingLevel, m_viewportIndex, false);
        }

        protected override string ProfileText => "Lin.Depth";

        protected override void PerformDrawing()
        {
            var dc = m_stageResources.DeviceContext;
            var depthSRV = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetSRV();
            var linearDepthRTV = m_commonData.LinearDepthExternalResources.GetBuffer(m_viewportIndex).GetRTV();

            // ZNear and ZFar are arrays indexed by viewport; the last two components are unused
            // and set to zero. The buffer reaches the pixel shader at constant slot 2 below.
            m_stageResources.SetupCommonFloat4Constants(m_renderSet.ZNear[m_viewportIndex], m_renderSet.ZFar[m_viewportIndex], 0, 0);

            dc.InputAssembler.PrimitiveTopology = SharpDX.Direct3D.PrimitiveTopology.TriangleList;
            // No input layout and no vertex buffer are bound, so the full-screen triangle shader
            // can build its positions only from the vertex index.
            dc.InputAssembler.InputLayout = null;
            dc.InputAssembler.SetVertexBuffers(0, new SharpDX.Direct3D11.VertexBufferBinding(null, 0, 0));
            dc.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
            dc.Rasterizer.State = m_stageResources.CwRasterizerState;
            dc.Rasterizer.SetViewport(GetScreenBufferViewport());
            // The depth buffer is read here as a shader resource; SetTargets below binds only the
            // linear-depth view, so no depth-stencil view is bound during this draw.
            dc.PixelShader.SetShaderResources(0, depthSRV);
            dc.PixelShader.SetConstantBuffer(2, m_stageResources.CommonFloat4Constants);
            dc.PixelShader.Set(m_commonData.LinearDepthExternalResources.LinearizeDepthPS);
            dc.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledState;
            dc.OutputMerger.SetTargets(linearDepthRTV);
            dc.OutputMerger.BlendState = m_stageResources.BlendState;
            dc.OutputMerger.BlendFactor = new SharpDX.Color4(0.0f);
            dc.OutputMerger.BlendSampleMask = int.MaxValue;
            // Three vertices form the single triangle that covers the viewport set above.
            dc.DrawAndReportToProfiler(3, 0, m_profilingSession);
            // The cleanup targets match the two shader stages this pass set, vertex and pixel.
            dc.Cleanup(m_stageResources, CleanupTargets.VsPsTargets);
        }
    }
}
