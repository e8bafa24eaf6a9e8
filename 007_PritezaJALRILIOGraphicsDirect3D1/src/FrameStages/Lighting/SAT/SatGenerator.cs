#define TRANSLATE_PASS
#define SUM_PASS
#define OFFSET_PASS

using GalmeRel;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.LevelsBlending;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.SAT
{
    using Profiling;
    using static Profiling.FrameProfiler;

    public static class SatGenerator
    {
        private const int SAT_DOWNSAMPLE_AMOUNT = 1;
        private const int WARP_SIZE = 32;
        private const int GROUP_SIZE = 16;

        public static void GenerateSAT(
            DeviceContext ctx,
            SatResources resources,
            int satWidth, int satHeight,
            float maxValueCatOff,
            FrameProfilingSession profilingSession
        )
        {
            profilingSession.BeginBlock("DoF > SAT", BlockSeverity.High, Util.Pink);

            SetupConstants(ctx, resources, maxValueCatOff);

#if TRANSLATE_PASS
            profilingSession.BeginBlock("DoF > SAT > Translate", BlockSeverity.Medium, Util.Pink);

            //setup resources
            ctx.ComputeShader.SetConstantBuffer(0, resources.ConstantsBuffer);
            ctx.ComputeShader.SetShaderResources(0, resources.InputSRV);
            ctx.ComputeShader.SetSamplers(0, resources.Sampler);
            ctx.ComputeShader.SetUnorderedAccessView(0, resources.SAT.GetUAV());

            //dispatching
            ctx.ComputeShader.Set(resources.TranslateInputCS);
            D3D11Tools.DispatchAndReportToProfiler(ctx,
                BLOCK_COUNT(satWidth, WARP_SIZE), BLOCK_COUNT(satHeight, GROUP_SIZE), 1,
                profilingSession
                );

            //clean up
            ctx.ComputeShader.SetConstantBuffer(0, null);
            ctx.ComputeShader.SetShaderResource(0, null);
            ctx.ComputeShader.SetUnorderedAccessView(0, null);
            profilingSession.EndBlock();
#endif

#if SUM_PASS
            profilingSession.BeginBlock("DoF > SAT > Sum", BlockSeverity.Medium, Util.Pink);

            //setup resources
            ctx.ComputeShader.SetShaderResource(0, resources.SAT.GetSRV());
            ctx.ComputeShader.SetUnorderedAccessView(0, resources.Work1.GetUAV());

            //dispatching
            ctx.ComputeShader.Set(resources.SumSegmentsCS);
            D3D11Tools.DispatchAndReportToProfiler(ctx,
                BLOCK_COUNT(satWidth, WARP_SIZE), BLOCK_COUNT(satHeight, GROUP_SIZE), 1,
                profilingSession
                );

            //clean up
            ctx.ComputeShader.SetShaderResource(0, null);
            ctx.ComputeShader.SetUnorderedAccessView(0, null);
            profilingSession.EndBlock();
#endif

#if OFFSET_PASS
            profilingSession.BeginBlock("DoF > SAT > Offset", BlockSeverity.Medium, Util.Pink);

            //setup resources
            ctx.ComputeShader.SetShaderResource(0, resources.Work1.GetSRV());
            ctx.ComputeShader.SetUnorderedAccessView(0, resources.Work2.GetUAV());

            //dispatching
            ctx.ComputeShader.Set(resources.OffsetSegmentsCS);
            D3D11Tools.DispatchAndReportToProfiler(ctx,
                BLOCK_COUNT(satWidth, WARP_SIZE), BLOCK_COUNT(satHeight, GROUP_SIZE), 1,
                profilingSession
                );

            //clean up
            ctx.ComputeShader.SetShaderResource(0, null);
            ctx.ComputeShader.SetUnorderedAccessView(0, null);
            profilingSession.EndBlock();
#endif

#if SUM_PASS
            profilingSession.BeginBlock("DoF > SAT > Sum", BlockSeverity.Medium, Util.Pink);

            //setup resources
            ctx.ComputeShader.SetShaderResource(0, resources.Work2.GetSRV());
            ctx.ComputeShader.SetUnorderedAccessView(0, resources.Work1.GetUAV());

            //dispatching
            ctx.ComputeShader.Set(resources.SumSegmentsCS);
            D3D11Tools.DispatchAndReportToProfiler(ctx,
                BLOCK_COUNT(satHeight, WARP_SIZE), BLOCK_COUNT(satWidth, GROUP_SIZE), 1,
                profilingSession
                );

            //clean up
            ctx.ComputeShader.SetShaderResource(0, null);
            ctx.ComputeShader.SetUnorderedAccessView(0, null);
            profilingSession.EndBlock();
#endif

#if OFFSET_PASS
            profilingSession.BeginBlock("DoF > SAT > Offset", BlockSeverity.Medium, Util.Pink);

            //setup resources
            ctx.ComputeShader.SetShaderResource(0, resources.Work1.GetSRV());
            ctx.ComputeShader.SetUnorderedAccessView(0, resources.SAT.GetUAV());

            //dispatching
            ctx.ComputeShader.Set(resources.OffsetSegmentsCS);
            D3D11Tools.DispatchAndReportToProfiler(ctx,
                BLOCK_COUNT(satHeight, WARP_SIZE), BLOCK_COUNT(satWidth, GROUP_SIZE), 1,
                profilingSession
                );

            //clean up
            ctx.ComputeShader.SetShaderResource(0, null);
            ctx.ComputeShader.SetUnorderedAccessView(0, null);
            profilingSession.EndBlock();
#endif
            profilingSession.EndBlock();
        }

        private static void SetupConstants(
            DeviceContext ctx, SatResources resources, float maxValueCutOff)
        {
            var constants = new SatConstantsShaderStruct(maxValueCutOff);
            //update parameters in constant buffers
            {
                var map = ctx.MapSubresource(
                    resources.ConstantsBuffer,
                    0,
                    MapMode.WriteDiscard,
                    MapFlags.None);
                SharpDX.Utilities.Write(map.DataPointer, ref constants);
                ctx.UnmapSubresource(resources.ConstantsBuffer, 0);
            }
        }

        private static int BLOCK_COUNT(int x, int y)
        {
            return (x - 1) / y + 1;
        }

        public static void GetSatSize(int width, int height, out int satWidth, out int satHeight)
        {
            satWidth = width >> 1;
            satHeight = height >> 1;
        }
    }
}
