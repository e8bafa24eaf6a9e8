using System.Runtime.InteropServices;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Tonemapper;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.PostTonemapper
{
    // This class helps to fill render target with the background color before any other objects drawn.
    // This order is needed because the Tonemapper won't follow alpha values when effects order is changed
    public class FillClearColorEffect : LightingDrawingEffect
    {
        protected override string ProfileText => "PostTM:ClearColor";

        public FillClearColorEffect(
            LightingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
            FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken,
            int viewportIndex
        )
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, LightingLevel.Camera)
        {
        }

        protected override void PerformDrawing()
        {
            var viewport = GetScreenBufferViewport();
            var ctx = m_stageResources.DeviceContext;

            var inputRtv = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();

            var dataBox = ctx.MapSubresource(
                    m_stageResources.CommonFloat4Constants,
                    0,
                    MapMode.WriteDiscard,
                    MapFlags.None);
            // The color is written as a whole struct into the discarded constant buffer; the pixel
            // shader reads it from slot 0.
            Marshal.StructureToPtr(m_commonData.ClearColorSrgb, dataBox.DataPointer, false);
            ctx.UnmapSubresource(m_stageResources.CommonFloat4Constants, 0);

            ctx.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            // No input layout or vertex buffer is bound because the full-screen triangle vertex
            // shader makes its three vertices from the vertex index.
            ctx.InputAssembler.InputLayout = null; // Mesh layout is not used

            // Clear all streams and layout as it is not used
            ctx.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));


            ctx.VertexShader.Set(m_stageResources.FullScreenTriangleVS);

            // Setting rasterizer state
            //-----------------------------------------------------------------
            ctx.Rasterizer.State = m_stageResources.CwRasterizerState;
            ctx.Rasterizer.SetViewport(viewport);

            // Setting pixel shader parameters
            ctx.PixelShader.SetConstantBuffer(0, m_stageResources.CommonFloat4Constants);

            // Setting pixel shader camera draw
            //-----------------------------------------------------------------
            ctx.PixelShader.Set(m_stageResources.GUI_BgPS);

            // Setting output merger targets
            //-----------------------------------------------------------------
            ctx.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledState;
            // Only the LDR chain target is bound and the second slot is explicitly null, so
            // nothing is written there.
            ctx.OutputMerger.SetTargets(new[] { inputRtv, null });
            // Alpha blending here is why this effect must run before other objects are drawn,
            // since later draws blend over the clear color.
            ctx.OutputMerger.BlendState = m_stageResources.Object3DViewerAlphaBlendState;
            ctx.OutputMerger.BlendFactor = new RawColor4();
            // int.MaxValue leaves the top bit of the mask clear; all lower sample bits stay
            // enabled.
            ctx.OutputMerger.BlendSampleMask = int.MaxValue;

            // Performing drawing
            //-----------------------------------------------------------------
            D3D11Tools.DrawAndReportToProfiler(ctx, 3, 0, m_profilingSession);
            
            // Rendering complete, cleaning up all ties and states
            //-----------------------------------------------------------------
            D3D11Tools.Cleanup(ctx, m_stageResources, CleanupTargets.VsPsTargets);
        }
    }
}
