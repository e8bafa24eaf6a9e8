/*
 * Base for per-level lighting sessions. Its ClearZByPlanarReflectionStencil draws one
 * viewport-filling triangle with no pixel shader, so only depth-stencil state governs the result.
 * The caller must bind the depth-stencil view and blend state first, as EndLevelSession does.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Profiling;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public abstract class LevelSessionBase : LightingDrawingEffect
    {
        protected LevelSessionBase(LightingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex, LightingLevel level) : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, level)
        {
        }

        protected void ClearZByPlanarReflectionStencil()
        {
            // This profiling block is closed by EndBlock after the draw, and the two calls must
            // stay paired.
            m_profilingSession.BeginBlock("Clear Z by non 0 stencil", BlockSeverity.Low, GetLevelRenderColor(m_level));
            var     dc         = m_stageResources.DeviceContext;
            dc.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            dc.InputAssembler.InputLayout       = null;
            dc.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(null, 0, 0));
            //Setup VS
            dc.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
            //Setup HS DS
            dc.HullShader.Set(null);
            dc.DomainShader.Set(null);
            //Setup GS
            dc.GeometryShader.Set(null);
            //Setup Rasterizer
            // small depth in force of clearing potentialy
            // read values on background (if away from render ares/origin)
            var viewport = GetScreenBufferViewport();
            // Raising MinDepth to 1 pushes the triangle's depth to the far end of the 0-to-1
            // range.
            viewport.MinDepth=1;
            dc.Rasterizer.SetViewport(viewport);
            dc.Rasterizer.State = m_stageResources.CwRasterizerState;
            //Setup PS
            dc.PixelShader.Set(null);
            //setup depth stencil
            dc.OutputMerger.DepthStencilState = m_stageResources.DepthAllwaysStencilNotEqualKeepState;
            // With the not-equal stencil state above, reference 0 passes only pixels whose stencil
            // is nonzero.
            dc.OutputMerger.DepthStencilReference = 0;

            // Three vertices with no vertex buffer, so the vertex shader builds them from the
            // vertex index.
            dc.DrawAndReportToProfiler(3, 0, m_profilingSession);

            m_profilingSession.EndBlock();
        }
    }
}
