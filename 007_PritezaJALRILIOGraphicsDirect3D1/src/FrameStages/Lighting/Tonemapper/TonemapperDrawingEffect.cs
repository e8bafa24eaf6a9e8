/*
 * Tone maps a viewport's HDR image into its LDR render target, with optional compute-shader
 * autoexposure and bloom. When autoexposure or bloom is on, a half-resolution pass writes four
 * bright-pass levels and a luminance texture, and a single-group dispatch then averages the
 * luminance. With bloom, a chain runs from level 3 down to level 0: each level adds its bright
 * image to the coarser blurred result, then blurs it horizontally and then vertically. A
 * full-screen pixel pass finally reads the HDR image, the luminance and the bloom. Before each
 * step, SetupTonemapperConstants2 receives that step's size, level and offset. The exposure mode
 * chooses where luminance is read from and whether it is stored.
 */
using System;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Profiling;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using VSize = System.Int32;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Tonemapper
{
    public class TonemapperDrawingEffect : LightingDrawingEffect
    {
        /// <summary>
        /// These group sizes only turn pixel counts into dispatch group counts. Horizontal blur
        /// groups are 4 wide and 64 tall, vertical blur groups the reverse.
        /// </summary>
        public const int BLURH_THREADS_X = 4;
        public const int BLURH_THREADS_Y = 64;

        public const int BLURV_THREADS_X = 64;
        public const int BLURV_THREADS_Y = 4;

        public const int ADD_THREADS_X = 64;
        public const int ADD_THREADS_Y = 2;

        /// <summary>
        /// The luminance and bright pass uses square groups of 8 x 8 in both dimensions.
        /// </summary>
        public const int LUM_AND_BRIGHT_THREADS = 8;

        readonly TonemapperEffectTargets m_targets;
        /// <summary>
        /// The exposure mode decides two things in ToneMap. It picks whether the pixel shader reads
        /// this frame's luminance or the stored per-viewport luminance. It also decides whether
        /// this frame's luminance is copied into that store.
        /// </summary>
        private readonly TonemapperExposureMode m_exposureMode;

        /// <summary>
        /// The producer fills these constants. gBloomIsEnabled and gAutoexposureIsEnabled also
        /// steer which passes PerformDrawing runs, besides being uploaded for the shaders.
        /// </summary>
        public TonemapperConstants TonemapperConstants { get; set; }

        public TonemapperDrawingEffect(
            TonemapperEffectTargets targets,
            LightingFrameStageResources stageResources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfiler.FrameProfilingSession profilingSession,
            FrameCancellationToken cancellationToken,
            int viewportIndex,
            TonemapperExposureMode exposureMode)
            : base(
                stageResources,
                commonData,
                profilingSession,
                cancellationToken,
                viewportIndex,
                LightingLevel.Camera)
        {
            m_targets = targets;
            m_exposureMode = exposureMode;
        }

        protected override string ProfileText
        {
            get { return "TM + Bloom"; }
        }

        protected override void PerformDrawing()
        {
            var deviceContext = m_stageResources.DeviceContext;
            var viewPort = GetScreenBufferViewport();
            // The HDR input is read from the viewport's HDR render chain target, and the result is
            // written to the LDR chain's render target.
            var hdrSRV = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetSRV();
            // When bloom is off, this stays null, so the tone map pixel shader gets nothing in
            // slot 2. When bloom is on, this is the texture that the level-0 vertical blur below
            // fills.
            var bloomedHdrSRV = TonemapperConstants.gBloomIsEnabled ? m_targets.TmBlurredHV.GetSRV() : null;
            var ldrBufferRTV = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();

            // Setup constants
            m_commonData.TonemapperExternalResources
                .SetupTonemapperConstants(TonemapperConstants);


            // Linear clamp goes to sampler slot 0 and point clamp to slot 1. The same pair is
            // bound for both the compute and the pixel shader.
            var samplers = new[]
            {
                m_stageResources.LinearClampSampler,
                m_stageResources.PointClampSampler,
            };
            deviceContext.ComputeShader.SetSamplers(0, 2, samplers);
            deviceContext.PixelShader.SetSamplers(0, 2, samplers);

            // The bright pass feeds bloom and the luminance feeds autoexposure, so either one
            // needs this pass. For a 1920 x 1080 viewport it runs with w = 960 and h = 540.
            if (TonemapperConstants.gAutoexposureIsEnabled || TonemapperConstants.gBloomIsEnabled)
            {
                // HDR luminance + bright pass

                var w = viewPort.Width / 2;
                var h = viewPort.Height / 2;
                m_commonData.TonemapperExternalResources.SetupTonemapperConstants2(w, h, 0, 0);
                var gBufferSecondularySourceSRV = m_commonData
                    .GBufferExternalResources.GetBuffer2(m_viewportIndex)
                    .GetSRV();

                // The four bright outputs are elements (0,0) to (0,3) of TmBright. The coarsest of
                // these is what level 3 of the bloom chain blurs first.
                ComputeLuminanceAndBrightPass(
                    deviceContext,
                    hdrSRV,
                    gBufferSecondularySourceSRV,
                    m_targets.TmBright.GetUAVElement(0, 0),
                    m_targets.TmBright.GetUAVElement(0, 1),
                    m_targets.TmBright.GetUAVElement(0, 2),
                    m_targets.TmBright.GetUAVElement(0, 3),
                    w,
                    h);
            }

            if (TonemapperConstants.gBloomIsEnabled)
            {
                #region Blurs and adds

                {
                    // The chain starts at level 3 with UAV offset 4 and steps both down by one per
                    // stage. Each level's size is the viewport shifted right by level + 1. For
                    // 1920 x 1080 that gives 120 x 67 at level 3, then 240 x 135, 480 x 270, and
                    // 960 x 540 at level 0.
                    int curLevel = 3;

                    int curUavOffset = 4;
                    int w = viewPort.Width >> (curLevel + 1);
                    int h = viewPort.Height >> (curLevel + 1);

                    m_commonData.TonemapperExternalResources.SetupTonemapperConstants2(0, 0, curLevel, curUavOffset);


                    // Blurring
                    BlurHorizontal(deviceContext,
                                  m_targets.TmBright.GetSRV(),
                        // SRV of the original
                                  m_targets.TmBlurredH.GetUAVElement(0, curLevel), w, h);
                    // The coarsest level has no coarser result to add, so it blurs the bright
                    // texture directly. The blurred result in TmBlurredHV is what the next level
                    // adds to.
                    BlurVertical(deviceContext,
                                m_targets.TmBlurredH.GetSRV(),
                                m_targets.TmBlurredHV.GetUAVElement(0, curLevel), w, h);


                    // From here on each level adds the bright image to the previous level's
                    // blurred result into TmSummed, then blurs that sum. The blur is horizontal
                    // into TmBlurredH, then vertical into TmBlurredHV, each time at element (0,
                    // curLevel).
                    curLevel -= 1; curUavOffset -= 1;
                    w = viewPort.Width >> (curLevel + 1);
                    h = viewPort.Height >> (curLevel + 1);

                    m_commonData.TonemapperExternalResources.SetupTonemapperConstants2(w, h, curLevel, curUavOffset);

                    // Adding
                    Add(deviceContext,
                        m_targets.TmBright.GetSRV(),
                        m_targets.TmBlurredHV.GetSRV(),
                        m_targets.TmSummed.GetUAVElement(0, curLevel), w, h);
                    // Blurring
                    BlurHorizontal(deviceContext,
                                  m_targets.TmSummed.GetSRV(),
                                  m_targets.TmBlurredH.GetUAVElement(0, curLevel), w, h);
                    BlurVertical(deviceContext,
                                m_targets.TmBlurredH.GetSRV(),
                                m_targets.TmBlurredHV.GetUAVElement(0, curLevel), w, h);


                    curLevel -= 1; curUavOffset -= 1;
                    w = viewPort.Width >> (curLevel + 1);
                    h = viewPort.Height >> (curLevel + 1);

                    m_commonData.TonemapperExternalResources.SetupTonemapperConstants2(w, h, curLevel, curUavOffset);

                    // Adding
                    Add(deviceContext,
                        m_targets.TmBright.GetSRV(),
                        m_targets.TmBlurredHV.GetSRV(),
                        m_targets.TmSummed.GetUAVElement(0, curLevel), w, h);
                    // Blurring
                    BlurHorizontal(deviceContext,
                                  m_targets.TmSummed.GetSRV(),
                                  m_targets.TmBlurredH.GetUAVElement(0, curLevel), w, h);
                    BlurVertical(deviceContext,
                                m_targets.TmBlurredH.GetSRV(),
                                m_targets.TmBlurredHV.GetUAVElement(0, curLevel), w, h);

                    // This last step writes level 0 of TmBlurredHV, the bloom texture that
                    // bloomedHdrSRV refers to.
                    curLevel -= 1; curUavOffset -= 1;
                    w = viewPort.Width >> (curLevel + 1);
                    h = viewPort.Height >> (curLevel + 1);

                    m_commonData.TonemapperExternalResources.SetupTonemapperConstants2(w, h, curLevel, curUavOffset);

                    // Adding
                    Add(deviceContext,
                        m_targets.TmBright.GetSRV(),
                        m_targets.TmBlurredHV.GetSRV(),
                        m_targets.TmSummed.GetUAVElement(0, curLevel), w, h);
                    // Blurring
                    BlurHorizontal(deviceContext,
                                  m_targets.TmSummed.GetSRV(),
                                  m_targets.TmBlurredH.GetUAVElement(0, curLevel), w, h);
                    BlurVertical(deviceContext,
                                m_targets.TmBlurredH.GetSRV(),
                                m_targets.TmBlurredHV.GetUAVElement(0, curLevel), w, h);

                }
                #endregion
            }


            // Tone Map
            {
                // Full-size constants at level 0 and offset 0 are set for the tone map pass.
                int w = viewPort.Width;
                int h = viewPort.Height;
                int curLevel = 0;
                int curUavOffset = 0;
                m_commonData.TonemapperExternalResources.SetupTonemapperConstants2(w, h, curLevel, curUavOffset);

                // Compute UAV slots 0 to 2 are cleared here. The bloom or bright textures last
                // written through them can then be bound as pixel shader inputs in ToneMap.
                UnorderedAccessView[] views = new UnorderedAccessView[3];
                deviceContext.ComputeShader.SetUnorderedAccessViews(0, views);
            }

            {
                // The viewport is fetched again and passed to ToneMap, which sets it on the
                // rasterizer for the full-screen draw.
                viewPort = GetScreenBufferViewport();
                ToneMap(deviceContext,
                        hdrSRV,
                        bloomedHdrSRV, ldrBufferRTV, viewPort);
            }

            D3D11Tools.Cleanup(deviceContext, m_stageResources, CleanupTargets.VsPsTargets);
        }

        /// <summary>
        /// Ceiling division, so partial groups still get dispatched. For example, 67 pixels with 64
        /// per group gives 1 with a remainder of 3, which becomes 2 groups. Zero work items give 0
        /// groups. groupItems must be nonzero, and all callers pass the positive constants above.
        /// </summary>
        private int ThreadGroups(VSize workItems, VSize groupItems)
        {
            int returnValue = workItems / groupItems;
            if ((workItems % groupItems) > 0)
                returnValue++;

            return returnValue;
        }

        /// <summary>
        /// Runs in two dispatches that share the same UAV bindings. The first fills the bright
        /// levels and the luminance texture. The second, with one group, runs TmGetAvgLum while the
        /// luminance texture is still bound in UAV slot 4.
        /// </summary>
        void ComputeLuminanceAndBrightPass(DeviceContext deviceContext,
                                           ShaderResourceView pInput0,
                                           ShaderResourceView pInput1,
                                           UnorderedAccessView pOutput0,
                                           UnorderedAccessView pOutput1,
                                           UnorderedAccessView pOutput2,
                                           UnorderedAccessView pOutput3,
                                           int viewportWidth, int viewportHeight)
        {
            m_profilingSession.BeginBlock("Compute Luminance And BrightPass", default(BlockSeverity), ProfileColor);

            var srvs = new[]
                       {
                           pInput0,
                           pInput1
                       };
            deviceContext.ComputeShader.SetShaderResources(0, 2, srvs);

            deviceContext.ComputeShader.SetUnorderedAccessViews(0, new[] { pOutput0, pOutput1, pOutput2, pOutput3, 
                m_targets.TmLuminance.GetUAVElement(0, 0)
            });

            deviceContext.ComputeShader.Set(m_commonData.TonemapperExternalResources.TmComputeLumAndBright);

            // The dispatch halves the sizes it is given once more. With the 960 x 540 passed in,
            // it covers 480 x 270, which gives 60 x 34 groups of 8 (270 / 8 is 33 with a remainder
            // of 6).
            D3D11Tools.DispatchAndReportToProfiler(deviceContext, ThreadGroups(viewportWidth / 2, LUM_AND_BRIGHT_THREADS), ThreadGroups(viewportHeight / 2, LUM_AND_BRIGHT_THREADS), 1, m_profilingSession);


            // Compute average luminance
            srvs[0] = null;
            srvs[1] = null;
            // Only SRV slot 0, the HDR input, is cleared before the averaging dispatch.
            deviceContext.ComputeShader.SetShaderResources(0, 1, srvs);
            deviceContext.ComputeShader.Set(m_commonData.TonemapperExternalResources.TmGetAvgLum);
            D3D11Tools.DispatchAndReportToProfiler(deviceContext, 1, 1, 1, m_profilingSession);

            pOutput0 = null;
            pOutput1 = null;
            pOutput2 = null;
            pOutput3 = null;
            // All five UAV slots, including slot 4 where the luminance texture was bound, are set
            // to null. The outputs can then be read as shader resources by later passes.
            deviceContext.ComputeShader.SetUnorderedAccessViews(0,
                pOutput0, pOutput1, pOutput2, pOutput3, pOutput3);
            m_profilingSession.EndBlock();
        }

        /// <summary>
        /// Produces one level of the bloom sum: it reads two inputs, the bright texture and the
        /// coarser blurred result, and writes to pOutput through UAV slot 0. Groups are 64 x 2, so
        /// a 480 x 270 level dispatches 8 x 135 groups.
        /// </summary>
        void Add(DeviceContext deviceContext,
            ShaderResourceView pInput0,
            ShaderResourceView pInput1,
            UnorderedAccessView pOutput,
            VSize viewportWidth, VSize viewportHeight)
        {
            m_profilingSession.BeginBlock("Add", default(BlockSeverity), ProfileColor);

            // Set the three buffers to null to avoid a warning - the buffer cannot be bound as an input and output at the same time
            UnorderedAccessView[] views =
                new UnorderedAccessView[]
                {
                    null,
                    null,
                    null
                };
            deviceContext.ComputeShader.SetUnorderedAccessViews(0, views);

            ShaderResourceView[] srvs = new[]
                                        {
                                            pInput0,
                                            pInput1
                                        };
            // Inputs are bound only after the UAV slots were cleared. Otherwise TmBlurredHV, still
            // bound as the last blur's output, could not also be bound here as an input.
            deviceContext.ComputeShader.SetShaderResources(0, 2, srvs);

            // Set out buffer
            views[0] = pOutput;
            // The output is bound last, once its inputs are already in place.
            deviceContext.ComputeShader.SetUnorderedAccessViews(0, views);

            // Set shader 
            deviceContext.ComputeShader.Set(m_commonData.TonemapperExternalResources.TmAdd);

            D3D11Tools.DispatchAndReportToProfiler(deviceContext,
                                      ThreadGroups(viewportWidth, ADD_THREADS_X),
                                      ThreadGroups(viewportHeight, ADD_THREADS_Y),
                                      1, m_profilingSession);

            m_profilingSession.EndBlock();
        }

        /// <summary>
        /// Reads pInput0 from SRV slot 0 and writes pOutput through UAV slot 0. For a 960 x 540
        /// level this dispatches 240 x 9 groups.
        /// </summary>
        void BlurHorizontal(DeviceContext deviceContext,
            ShaderResourceView pInput0,
            UnorderedAccessView pOutput,
            VSize viewportWidth, VSize viewportHeight)
        {
            m_profilingSession.BeginBlock("Blur Horizontal", default(BlockSeverity), ProfileColor);

            // Set the three buffers to null to avoid a warning - the buffer cannot be bound as an input and output at the same time
            var uavs = new[]
                       {
                           pOutput,
                           null,
                           null
                       };
            // The output is bound before the input. This replaces, in slot 0, the texture that the
            // previous step wrote, which is the one this blur now reads.
            deviceContext.ComputeShader.SetUnorderedAccessViews(0, uavs);

            var srvs = new[]
                       {
                           pInput0,
                           null
                       };
            deviceContext.ComputeShader.SetShaderResources(0, 2, srvs);

            // Set shader 
            deviceContext.ComputeShader.Set(m_commonData.TonemapperExternalResources.TmBlurHorizontal);

            D3D11Tools.DispatchAndReportToProfiler(deviceContext,
                                      ThreadGroups(viewportWidth, BLURH_THREADS_X),
                                      ThreadGroups(viewportHeight, BLURH_THREADS_Y),
                                      1, m_profilingSession);

            m_profilingSession.EndBlock();
        }

        /// <summary>
        /// Mirrors BlurHorizontal with the 64 x 4 group shape. A 960 x 540 level dispatches 15 x
        /// 135 groups.
        /// </summary>
        void BlurVertical(DeviceContext deviceContext,
            ShaderResourceView pInput0,
            UnorderedAccessView pOutput,
            VSize viewportWidth, VSize viewportHeight)
        {
            m_profilingSession.BeginBlock("Blur Vertical", default(BlockSeverity), ProfileColor);

            // Set the three buffers to null to avoid a warning - the buffer cannot be bound as an input and output at the same time
            var uavs = new[]
                       {
                           pOutput,
                           null,
                           null
                       };
            // Binding the output first replaces TmBlurredH, which the horizontal blur left in slot
            // 0, so it can be bound as this pass's input.
            deviceContext.ComputeShader.SetUnorderedAccessViews(0, uavs);

            var srvs = new[]
                       {
                           pInput0,
                           null
                       };
            deviceContext.ComputeShader.SetShaderResources(0, 2, srvs);

            // Set shader 
            deviceContext.ComputeShader.Set(m_commonData.TonemapperExternalResources.TmBlurVertical);
            D3D11Tools.DispatchAndReportToProfiler(deviceContext,
                                      ThreadGroups(viewportWidth, BLURV_THREADS_X),
                                      ThreadGroups(viewportHeight, BLURV_THREADS_Y),
                                      1, m_profilingSession);
            m_profilingSession.EndBlock();
        }

        /// <summary>
        /// Draws one full-screen triangle: three vertices with no vertex buffer and no input
        /// layout, using FullScreenTriangleVS. The pixel shader reads the HDR image, the luminance
        /// and the bloom, and writes to the LDR target with depth testing disabled.
        /// </summary>
        void ToneMap(DeviceContext deviceContext,
                     ShaderResourceView pInput,
                     ShaderResourceView pBloom,
                     RenderTargetView pOutput,
                     Viewport viewport)
        {
            m_profilingSession.BeginBlock("Tonemapper", default(BlockSeverity), ProfileColor);

            deviceContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            deviceContext.InputAssembler.InputLayout = null;
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding());
            deviceContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
            deviceContext.Rasterizer.State = m_stageResources.CwRasterizerState;
            deviceContext.Rasterizer.SetViewport(viewport);

            var DebugLum = m_targets.TmLuminance.GetSRV();

            // In LockedRead mode the pixel shader uses the per-viewport stored luminance instead
            // of this frame's result.
            if (m_exposureMode == TonemapperExposureMode.LockedRead)
            {
                DebugLum = m_commonData.TonemapperExternalResources
                    .GetLockedLuminance(m_viewportIndex)
                    .GetSRV();
            }

            var srvs = new[]
                       {
                           pInput,
                           DebugLum,
                           pBloom
                       };
            deviceContext.PixelShader.SetShaderResources(0, 3, srvs);
            deviceContext.PixelShader.Set(m_commonData.TonemapperExternalResources.TonemapperPS);

            deviceContext.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledState;
            deviceContext.OutputMerger.SetTargets(pOutput);
            deviceContext.OutputMerger.BlendState = m_stageResources.BlendState;
            deviceContext.OutputMerger.BlendFactor = new Color4(0);
            deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;
            D3D11Tools.DrawAndReportToProfiler(
                  deviceContext, 3, 0, m_profilingSession);

            // In AutoLockedWrite mode, the single texel at (0,0,0) of this frame's luminance is
            // copied into the viewport's locked luminance texture. That stored texture is what
            // LockedRead mode binds.
            if (m_exposureMode == TonemapperExposureMode.AutoLockedWrite)
            {
                deviceContext.CopySubresourceRegion(
                    DebugLum.Resource, 0,
                    new ResourceRegion(0, 0, 0, 1, 1, 1),
                    m_commonData.TonemapperExternalResources
                        .GetLockedLuminance(m_viewportIndex)
                        .Texture, 0,
                    0, 0, 0);
            }

            // The three pixel shader inputs are unbound, so later stages can write to these
            // textures again.
            srvs[0] = null;
            srvs[1] = null;
            srvs[2] = null;
            deviceContext.PixelShader.SetShaderResources(0, 3, srvs);

            m_profilingSession.EndBlock();
        }
    }
}
