/*
 * Extension methods on a Direct3D 11 device context that issue a draw or dispatch and then report
 * its size to a frame profiling session. The file also provides Cleanup, which unbinds the stages
 * chosen by a CleanupTargets mask, and small helpers for viewport extents and sRGB to linear
 * conversion.
 */
using System;
using GalmeRel;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using static Priteza.JALRILIO.Profiling.FrameProfiler;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>Parts of the pipeline that <see cref="D3D11Tools.Cleanup"/> unbinds.</summary>
    [Flags]
    public enum CleanupTargets
    {
        None = 0,
        Vs = 1 << 0,
        Hs = 1 << 1,
        Ds = 1 << 2,
        Gs = 1 << 3,
        Ps = 1 << 4,
        Cs = 1 << 5,
        Targets = 1 << 6,
        Topology = 1 << 7,
        Blend = 1 << 8,

        /// <summary>
        /// Combinations for common pipelines: each adds stages to the one above it, ending with the
        /// blend state.
        /// </summary>
        VsPsTargets = Vs | Ps | Targets,
        VsPsTargetsTopology = VsPsTargets | Topology,
        VsGsPsTargetsTopology = VsPsTargetsTopology | Gs,
        VsHsDsGsPsTargetsTopology = VsGsPsTargetsTopology | Hs | Ds,
        VsHsDsGsPsTargetsTopologyBlend = VsHsDsGsPsTargetsTopology | Blend,
    }

    /// <summary>Draw and dispatch calls that report to the frame profiler, and pipeline helpers.</summary>
    public static class D3D11Tools
    {
        /// <summary>Number of shader resource slots unbound per stage.</summary>
        private const int CLEANUP_SHADER_RESOURCES = 16;

        /// <summary>Number of unordered access slots unbound from the compute stage.</summary>
        private const int CLEANUP_UNORDERED_ACCESS_VIEWS = 8;

        public static void DrawAndReportToProfiler(this DeviceContext context, int vertexCount, int startVertexLocation, FrameProfilingSession profilingSession)
        {
            context.Draw(vertexCount, startVertexLocation);
            // Reports the vertex count, or the index count for indexed draws, as the drawn amount.
            profilingSession.ReportDrawing(vertexCount);
        }

        public static void DrawIndexedAndReportToProfiler(this DeviceContext context, int indexCount, int startIndexLocation, int baseVertexLocation, FrameProfilingSession profilingSession)
        {
            context.DrawIndexed(indexCount, startIndexLocation, baseVertexLocation);
            profilingSession.ReportDrawing(indexCount);
        }

        public static void DrawInstancedAndReportToProfiler(this DeviceContext context, int vertexCountPerInstance, int instanceCount, int startVertexLocation, int startInstanceLocation, FrameProfilingSession profilingSession)
        {
            context.DrawInstanced(vertexCountPerInstance, instanceCount, startVertexLocation, startInstanceLocation);
            // Instanced draws report the per-instance count times the instances: 36 indices drawn
            // 10 times report 360.
            profilingSession.ReportDrawing(vertexCountPerInstance * instanceCount);
        }

        public static void DrawIndexedInstancedAndReportToProfiler(this DeviceContext context, int indexCountPerInstance, int instanceCount, int startIndexLocation, int baseVertexLocation, int startInstanceLocation, FrameProfilingSession profilingSession)
        {
            context.DrawIndexedInstanced(indexCountPerInstance, instanceCount, startIndexLocation, baseVertexLocation, startInstanceLocation);
            profilingSession.ReportDrawing(indexCountPerInstance * instanceCount);
        }

        public static void DispatchAndReportToProfiler(this DeviceContext context, int threadGroupCountX, int threadGroupCountY, int threadGroupCountZ, FrameProfilingSession profilingSession)
        {
            context.Dispatch(threadGroupCountX, threadGroupCountY, threadGroupCountZ);
            // Reports the number of thread groups: 8 by 8 by 1 reports 64.
            profilingSession.ReportCalculation(threadGroupCountX * threadGroupCountY * threadGroupCountZ);
        }

        /// <summary>
        /// Unbinds the shaders and shader resources of the given stages, the render targets and
        /// the topology, and puts back the stage's default blend state.
        /// </summary>
        public static void Cleanup(this DeviceContext context, Direct3D11FrameStageResources stageResources, CleanupTargets targets)
        {
            // One array of 16 null views serves every stage, overwriting slots 0 to 15.
            var noResources = new ShaderResourceView[CLEANUP_SHADER_RESOURCES];
            if ((targets & CleanupTargets.Vs) != 0)
            {
                context.VertexShader.Set(null);
                context.VertexShader.SetShaderResources(0, noResources);
            }
            if ((targets & CleanupTargets.Hs) != 0)
            {
                context.HullShader.Set(null);
                context.HullShader.SetShaderResources(0, noResources);
            }
            if ((targets & CleanupTargets.Ds) != 0)
            {
                context.DomainShader.Set(null);
                context.DomainShader.SetShaderResources(0, noResources);
            }
            if ((targets & CleanupTargets.Gs) != 0)
            {
                context.GeometryShader.Set(null);
                context.GeometryShader.SetShaderResources(0, noResources);
            }
            if ((targets & CleanupTargets.Ps) != 0)
            {
                context.PixelShader.Set(null);
                context.PixelShader.SetShaderResources(0, noResources);
            }
            if ((targets & CleanupTargets.Cs) != 0)
            {
                context.ComputeShader.Set(null);
                context.ComputeShader.SetShaderResources(0, noResources);
                // The compute stage also loses unordered access views in slots 0 to 7.
                context.ComputeShader.SetUnorderedAccessViews(0, new UnorderedAccessView[CLEANUP_UNORDERED_ACCESS_VIEWS]);
            }
            if ((targets & CleanupTargets.Targets) != 0)
            {
                // Unbinds both the render target and the depth-stencil view.
                context.OutputMerger.SetTargets((DepthStencilView)null, (RenderTargetView)null);
            }
            if ((targets & CleanupTargets.Topology) != 0)
            {
                context.InputAssembler.PrimitiveTopology = PrimitiveTopology.Undefined;
            }
            if ((targets & CleanupTargets.Blend) != 0)
            {
                // Puts back the blend state held by the given stage resources rather than clearing
                // it.
                context.OutputMerger.BlendState = stageResources.BlendState;
            }
        }

        /// <summary>Size of the area that all viewports cover together, measured from the origin.</summary>
        public static void GetDimensionsFromViewports(Rectangle[] viewports, out int width, out int height)
        {
            width = 0;
            height = 0;
            foreach (var viewport in viewports)
            {
                // Takes the farthest right and bottom edges: viewports (0, 0, 800, 600) and (800,
                // 0, 400, 300) give 1200 by 600. An empty array gives 0 by 0.
                width = Math.Max(width, viewport.X + viewport.Width);
                height = Math.Max(height, viewport.Y + viewport.Height);
            }
        }

        /// <summary>Converts an sRGB encoded color to linear.</summary>
        public static Float3 SRgbToLinear(Float3 color)
        {
            return new Float3(SRgbToLinear(color.X), SRgbToLinear(color.Y), SRgbToLinear(color.Z));
        }

        private static float SRgbToLinear(float value)
        {
            // The standard sRGB curve: 0.04 becomes 0.04 / 12.92 ≈ 0.0031, and 0.5 becomes (0.555
            // / 1.055)^2.4 ≈ 0.214.
            return value <= 0.04045f ? value / 12.92f : (float)Math.Pow((value + 0.055f) / 1.055f, 2.4f);
        }
    }
}
