/*
 * Draws a debug mesh at the position of each reflection probe into the viewport's HDR render
 * target, sampling that probe's color cube map in the pixel shader. Pipeline state is bound once
 * before the loop. For each entry in the list, the constants are set from the probe's translation
 * and the view-projection matrix, and the cube map SRV is swapped before an indexed draw. The list
 * order is the draw order, and the producer sorts it nearest probe first. State is released
 * through D3D11Tools.Cleanup at the end.
 */
using System;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using GalmeRel;
using Priteza.JALRILIO.Portals;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;
using System.Collections.Generic;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Diagnostics
{
    public class VisualizeReflectionProbesReflectiveGeometryEffect : LightingDrawingEffect
    {
        private readonly Rectangle m_viewportRect;
        /// <summary>
        /// Each entry pairs a probe map with its index into LastCubeReflectionMaps, and that index
        /// is used to fetch the matching quality-specific cube map SRV.
        /// </summary>
        private readonly List<Tuple<CubeReflectionMap, int>> m_mapsList;
        private readonly MeshResource m_mesh;
        protected override string ProfileText => "Visualize Reflection Probes";

        public VisualizeReflectionProbesReflectiveGeometryEffect(LightingFrameStageResources stageResources,
            Direct3D11FrameStagesCommonData commonData, 
            FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken,
            Rectangle viewportRect, int viewportIndex,
            List<Tuple<CubeReflectionMap, int>> mapsList,
            MeshResource mesh
            )
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, LightingLevel.Camera)
        {
            m_viewportRect = viewportRect;
            m_mapsList = mapsList;
            m_mesh = mesh;
        }

        protected override void PerformDrawing()
        {
            var viewProj = m_commonData.ViewProjMatrixNoJitter[m_viewportIndex];

            var ctx = m_stageResources.DeviceContext;
            var viewport = new SharpDX.Viewport(m_viewportRect.ToSharpDXRectangle());

            // Only this render target is bound later, with no depth view, so the mesh is not
            // depth-tested against the scene; DepthAlwaysState is set as well.
            var hdrRtv = m_commonData.HdrRenderChainExternalResources
                                .GetRenderChain(m_viewportIndex)
                                .GetTargetRTV();

            // Setting input assembler
            //-----------------------------------------------------------------
            ctx.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            ctx.InputAssembler.InputLayout       = m_stageResources.MeshVertexLayout;
            ctx.InputAssembler.SetIndexBuffer(m_mesh.IndexBuffer, m_mesh.IndicesFormat, 0);
            ctx.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(
                    m_mesh.VertexBuffer,
                    m_mesh.StrideBytes,
                    0));

            // Setting vertex shader and samplers
            //-----------------------------------------------------------------
            ctx.VertexShader.Set(m_stageResources.OutputCubeTextureVS);
            // The same constant buffer is bound once to slot 0 of both the vertex and pixel
            // stages; the loop calls SetupOutputCubeTextureConstants before each draw instead of
            // rebinding it.
            ctx.VertexShader.SetConstantBuffer(0, m_stageResources.OutputCubeTextureConstants);
            
            // Setting rasterizer state
            //-----------------------------------------------------------------
            ctx.Rasterizer.State = m_stageResources.CwRasterizerState;
            ctx.Rasterizer.SetViewport(viewport);

            // Setting pixel shader and samplers
            //-----------------------------------------------------------------
            ctx.PixelShader.Set(m_stageResources.OutputCubeTexturePS);
            ctx.PixelShader.SetConstantBuffer(0, m_stageResources.OutputCubeTextureConstants);

            // Setting output merger targets
            //-----------------------------------------------------------------
            ctx.OutputMerger.SetTargets(hdrRtv);
            ctx.OutputMerger.BlendFactor = new RawColor4();
            // int.MaxValue is 0x7FFFFFFF, which enables every sample bit except the highest.
            ctx.OutputMerger.BlendSampleMask = int.MaxValue;
            ctx.OutputMerger.DepthStencilState = m_stageResources.DepthAlwaysState;
            ctx.OutputMerger.DepthStencilReference = 0;
            ctx.OutputMerger.BlendState = m_stageResources.BlendState;
            
            foreach (var pair in m_mapsList)
            {
                // The world matrix is only a translation to the probe position, so the mesh keeps
                // its own size and orientation.
                var posMatrix = Float4x4.Translation(pair.Item1.Position);
                var wvpMatrix = posMatrix * viewProj;
                m_stageResources.SetupOutputCubeTextureConstants(posMatrix, wvpMatrix, m_commonData.CameraPosition);
                // Item2 selects the cube map by its original index, so sorting the list changes
                // the draw order but not which map each probe shows.
                ctx.PixelShader.SetShaderResource(0,
                    m_commonData.CubeReflectionMapsExternalResources.GetQualitySpecificColorCubeMapSRV(pair.Item2));
                // Draws all m_mesh.IndexCount indices from start index 0 and base vertex 0, once
                // per probe; an empty list draws nothing but still reaches the cleanup.
                D3D11Tools.DrawIndexedAndReportToProfiler(ctx, m_mesh.IndexCount,
                    0, 0,
                    m_profilingSession);
            }

            // Rendering complete, cleaning up all ties and states
            //-----------------------------------------------------------------
            D3D11Tools.Cleanup(ctx, m_stageResources, CleanupTargets.VsPsTargets);
        }
    }
}
