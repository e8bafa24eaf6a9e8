/*
 * Closes the lighting work for one level of one viewport. At the Camera level it does nothing. At
 * either plane reflection level it binds only the depth-stencil view, clears depth through
 * ClearZByPlanarReflectionStencil, resets shader, topology and blend bindings, and flips the
 * viewport's HDR render chain.
 */
using SharpDX;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using System;
using Priteza.JALRILIO.Core;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public class EndLevelSession : LevelSessionBase
    {
        protected override string ProfileText { get; }
        protected override Float4 ProfileColor { get; }

        public EndLevelSession(LightingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex, LightingLevel level) : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, level)
        {
        }

        protected override void PerformDrawing()
        {
            var      dc         = m_stageResources.DeviceContext;

            var   depthStencilView = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
            
            // Any level other than these three throws ArgumentOutOfRangeException.
            switch (m_level)
            {
                case LightingLevel.Camera:
                    break;
                case LightingLevel.PlaneReflectionLevel2:
                case LightingLevel.PlaneReflectionLevel1:
                    // Blend state and a depth-only target are set here because
                    // ClearZByPlanarReflectionStencil sets neither.
                    dc.OutputMerger.BlendFactor     = (Color4)0;
                    dc.OutputMerger.BlendSampleMask = int.MaxValue;
                    dc.OutputMerger.BlendState      = m_stageResources.BlendState;
                    dc.OutputMerger.SetTargets(depthStencilView);
                    //Zclear on non-null stencil
                    ClearZByPlanarReflectionStencil();
                    D3D11Tools.Cleanup(m_stageResources.DeviceContext, m_stageResources,
                        CleanupTargets.VsHsDsGsPsTargetsTopologyBlend);
                    // Flip comes last, after the depth clear and the cleanup.
                    m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex)
                        .Flip();
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            
        }

        /// <summary>
        /// Empty, so no profiling block is begun before PerformDrawing for this session.
        /// </summary>
        protected override void BeginProfilingBlockBeforePerformDrawing()
        {
            //No profiling
        }
    }
}
