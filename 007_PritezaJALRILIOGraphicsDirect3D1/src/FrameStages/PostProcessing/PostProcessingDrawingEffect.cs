/*
 * Base for post-processing effects. It adds the post-processing stage resources to the shared data
 * and viewport index that Direct3D11DrawingEffect already holds, and tags these effects pink in
 * profiling.
 */
using GalmeRel;
using Priteza.JALRILIO.Graphics;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using static Priteza.JALRILIO.Graphics.Direct3D11.Util;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing
{
    public abstract class PostProcessingDrawingEffect : Direct3D11DrawingEffect
    {
        /// <summary>
        /// Gives subclasses the full-screen triangle vertex shader along with the shared states.
        /// </summary>
        protected readonly PostProcessingFrameStageResources m_stageResources;

        /// <summary>
        /// Base profile color.
        /// </summary>
        protected override Float4 ProfileColor => Pink;

        protected PostProcessingDrawingEffect(PostProcessingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
            Profiling.FrameProfiler.FrameProfilingSession profilingSession, Views.FrameCancellationToken cancellationToken, int viewportIndex) :
            base(commonData, profilingSession, cancellationToken, viewportIndex)
        {
            m_stageResources = stageResources;
        }
    }
}
