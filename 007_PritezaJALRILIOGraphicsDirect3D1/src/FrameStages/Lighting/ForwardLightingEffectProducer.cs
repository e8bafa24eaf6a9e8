/*
 * Queues a ForwardLightingEffect for one lighting level on a frame and viewport. The caller can
 * give an entity filter, which defaults to All. CanBeProduced is the gate, and it is public and
 * static. It allows only viewport 0 when viewports are drawn in parallel. It accepts only the
 * Forward and DeferredPlus techniques. It then requires the level's render set: either cube-map
 * generation set, or the plane-reflection set for this viewport at either level. The camera level
 * needs no render set. When the gate passes, ProduceEffects works out whether cube maps should
 * also output normals and whether the pass covers all viewports. It passes both answers into the
 * new effect.
 */
using System;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public class ForwardLightingEffectProducer : IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        readonly LightingLevel m_level;
        readonly RenderObjectTypes m_renderObjectType;

        public ForwardLightingEffectProducer(LightingLevel level)
        {
            m_level = level;
            m_renderObjectType = RenderObjectTypes.All;
        }

        public ForwardLightingEffectProducer(LightingLevel level, RenderObjectTypes renderObjectType)
        {
            m_level = level;
            m_renderObjectType = renderObjectType;
        }

        public void ProduceEffects(Frame frame, int viewportIndex, LightingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            // skip rendering if we shouldn't applied to the given frame.
            if (!CanBeProduced(frame, commonData, m_level, viewportIndex)) return;

            // Normal output applies only to the two cube-map levels, and only when the view's
            // flags ask for a cube-map normal buffer.
            bool outputCmNormalMap = (m_level == LightingLevel.GenerateLqCubeMaps || m_level == LightingLevel.GenerateHqCubeMaps) && frame.RenderView.Info.Flags.HasCubeMapNormalBufferFlag();

            // In parallel mode one effect draws for every viewport. The effect uses this flag to
            // choose the matching render set.
            bool isSimultaneousViewportsPass = frame.RenderView.Info.ViewportsPassMode == ViewportsPassMode.Parallel;
            frame.MasterRenderItems.Add(new ForwardLightingEffect(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, m_level, isSimultaneousViewportsPass, outputCmNormalMap, m_renderObjectType));
        }

        public static bool CanBeProduced(Frame frame, Direct3D11FrameStagesCommonData commonData, LightingLevel level, int viewportIndex)
        {
            // In parallel mode viewport 0's effect already covers all viewports, so later
            // viewports produce nothing.
            if ((frame.RenderView.Info.ViewportsPassMode == ViewportsPassMode.Parallel) && viewportIndex > 0)
            {
                return false;
            }

            // check is the given type of lighting must be rendered.
            switch (commonData.LightingTechnique)
            {
                case LightingTechnique.Forward:
                case LightingTechnique.DeferredPlus:
                    // good to go.
                    break;
                default:
                    // skip this lighting technique
                    return false;
            }

            switch (level)
            {
                case LightingLevel.GenerateHqCubeMaps:
                    return commonData.HqCubeMapsGenerationRenderSet.HasValue;
                case LightingLevel.GenerateLqCubeMaps:
                    return commonData.LqCubeMapsGenerationRenderSet.HasValue;
                case LightingLevel.Camera:
                    // The camera level has no render-set precondition.
                    return true;
                case LightingLevel.PlaneReflectionLevel1:
                    // The plane-reflection sets are stored per viewport, so viewportIndex must be
                    // a valid index into these arrays.
                    return commonData.PlaneReflectionsLevel1RenderSet[viewportIndex].HasValue;
                case LightingLevel.PlaneReflectionLevel2:
                    return commonData.PlaneReflectionsLevel2RenderSet[viewportIndex].HasValue;
                default:
                    // Any other level is never produced. This agrees with the effect, which throws
                    // for levels it does not handle.
                    return false;
            }
        }
    }
}
