/*
 * Turns post-process scene entities into rendering-style effects for one viewport of a frame.
 * ProduceEffects runs only when the view has the advanced rendering flag and both the LDR render
 * chain and the rendering-style resources exist. It filters enabled entities by their SE_TYPE,
 * PP_TYPE, RS_NAME and RSMODE_NAME parameters and dispatches on the last two. Each recognised name
 * and mode goes to a TryCreate helper, which reads the entity's parameters with fallback values
 * and builds a Drawing, Sketch, Grayscale or Sepia effect for the frame's MasterRenderItems.
 * Unknown names or modes are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Profiling;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.RenderingStyle
{
    public class RenderingStyleProducer : IDrawingEffectProducer<PostProcessingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        /// <summary>
        /// Adds one effect per matching entity, in the order the scene lists them. Two matching
        /// entities give two effects, and with no match MasterRenderItems is left unchanged.
        /// </summary>
        public void ProduceEffects(Core.Frame frame, int viewportIndex, PostProcessingFrameStageResources resources, Direct3D11FrameStagesCommonData commonData)
        {
            if ((frame.RenderView.Info.Flags.HasAdvancedRenderingFlag()) &&
                (commonData.LdrRenderChainExternalResources != null) &&
                (commonData.RenderingStylesExternalResources != null))
            {
                string rsName = string.Empty;
                string rsModeName = string.Empty;
                var sceneEntities = new List<SceneEntity>(frame.IsolatedScene.Value.Entities);
                // The lambda captures rsName and rsModeName and writes them in its last two
                // TryGetParameter calls. Where is lazy, so each foreach step evaluates the filter
                // only up to the next match, and the loop body sees that entity's values.
                // Materialising the query first, for example with ToList, would leave both strings
                // holding values from the last entities filtered. The && chain reads RS_NAME only
                // for entities already matched as rendering-style post-process entities.
                var glowEntities = sceneEntities.Where(
                    entity => entity.IsEnabled &&
                              entity.Parameters.TryGetParameter("SE_TYPE", out string sValue) &&
                              sValue == "SE_POSTPROCESS" &&
                              entity.Parameters.TryGetParameter("PP_TYPE", out sValue) &&
                              sValue == "PP_RENDERINGSTYLE" &&
                              entity.Parameters.TryGetParameter("RS_NAME", out rsName) &&
                              entity.Parameters.TryGetParameter("RSMODE_NAME", out rsModeName));

                foreach (SceneEntity entity in glowEntities)
                {
                    // Matching is exact and case-sensitive; any other RS_NAME falls to default and
                    // adds nothing.
                    switch (rsName)
                    {
                        case "RS_HANDDRAWING":
                            switch (rsModeName)
                            {
                                case "Sketch":
                                    {
                                        // Each helper shown returns true, so the effect it builds
                                        // is always added.
                                        if (TryCreateSketchRenderingStyle(entity, resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, out var effect))
                                        {
                                            frame.MasterRenderItems.Add(effect);
                                        }
                                    }
                                    break;
                                case "Drawing":
                                    {
                                        if (TryCreateDrawingRenderingStyle(entity, resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, out var effect))
                                        {
                                            frame.MasterRenderItems.Add(effect);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "RS_IMAGEFILTERS":
                            switch (rsModeName)
                            {
                                case "Grayscale":
                                    {
                                        // Grayscale reads no entity parameters, so the entity is
                                        // not passed.
                                        if (TryCreateGrayscaleRenderingStyle(resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, out var effect))
                                        {
                                            frame.MasterRenderItems.Add(effect);
                                        }
                                    }
                                    break;
                                case "Sepia":
                                    {
                                        if (TryCreateSepiaRenderingStyle(entity, resources, commonData, frame.ProfilingSession, frame.CancellationToken, viewportIndex, out var effect))
                                        {
                                            frame.MasterRenderItems.Add(effect);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads four parameters, each with a fallback equal to its value in
        /// RenderingStylesConstants.Default: Saturation 0.5, Tone 0.5, PaperTone (1.0, 0.9, 0.5)
        /// and StainTone (0.2, 0.05, 0.0). The bool from TryGetParameter is ignored, and the out
        /// value is used either way. Saturation is stored in Desaturated, PaperTone in LightColor
        /// and StainTone in DarkColor.
        /// </summary>
        private bool TryCreateSepiaRenderingStyle(SceneEntity entity,
            PostProcessingFrameStageResources resources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfilingSession profilingSession,
            FrameCancellationToken cancellationToken,
            int viewportIndex,
            out SepiaRenderingStyle effect)
        {
            entity.Parameters.TryGetParameter("Saturation", 0.5f, out float userSaturation);
            entity.Parameters.TryGetParameter("Tone", 0.5f, out float userTone);
            GalmeRel.Float3 userPaperTone = default;
            entity.Parameters.TryGetParameter("PaperTone", new GalmeRel.Float3(1.0f, 0.9f, 0.5f), out userPaperTone);
            GalmeRel.Float3 userStainTone = default;
            entity.Parameters.TryGetParameter("StainTone", new GalmeRel.Float3(0.2f, 0.05f, 0.0f), out userStainTone);

            effect = new SepiaRenderingStyle(
                resources,
                commonData,
                profilingSession,
                cancellationToken,
                viewportIndex)
            {
                Desaturated = userSaturation,
                Toned = userTone,
                LightColor = userPaperTone,
                DarkColor = userStainTone,
            };

            return true;
        }
        /// <summary>
        /// Reads no parameters and always succeeds.
        /// </summary>
        private bool TryCreateGrayscaleRenderingStyle(
            PostProcessingFrameStageResources resources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfilingSession profiler,
            FrameCancellationToken cancellationToken,
            int viewportIndex,
            out GrayscaleRenderingStyle effect)
        {
            effect = new GrayscaleRenderingStyle(resources, commonData, profiler, cancellationToken, viewportIndex);

            return true;
        }
        /// <summary>
        /// Reads only EdgeWidth, EdgeIntensity, EdgeSharpness and OverallDistortion, because the
        /// Sketch style has no brightness or Kuwahara fields. The fallbacks 1.0, 0.9, 0.5 and 0.1
        /// equal the Default constants they end up in.
        /// </summary>
        private bool TryCreateSketchRenderingStyle(
            SceneEntity entity,
            PostProcessingFrameStageResources resources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfilingSession profilingSession,
            FrameCancellationToken cancellationToken,
            int viewportIndex,
            out SketchRenderingStyle effect)
        {
            entity.Parameters.TryGetParameter("EdgeWidth", 1.0f, out float userEdgeWidth);
            entity.Parameters.TryGetParameter("EdgeIntensity", 0.9f, out float userEdgeIntensity);
            entity.Parameters.TryGetParameter("EdgeSharpness", 0.5f, out float userEdgeSharpness);
            entity.Parameters.TryGetParameter("OverallDistortion", 0.1f, out float userOverallDistortion);
            effect = new SketchRenderingStyle(
                resources,
                commonData,
                profilingSession,
                cancellationToken,
                viewportIndex)
            {
                EdgeWidth = userEdgeWidth,
                EdgeIntensity = userEdgeIntensity,
                EdgeSharpness = userEdgeSharpness,
                OverallDistor = userOverallDistortion
            };


            return true;
        }
        /// <summary>
        /// Reads the Sketch parameters plus BrightAmount (fallback 0.5) and PreHandDraw (fallback
        /// 3.0). OverallDistortion is stored in the field OverallDistor. Every fallback equals the
        /// matching Default constant, so a missing parameter yields the same constant as leaving
        /// the field unset.
        /// </summary>
        private bool TryCreateDrawingRenderingStyle(
            SceneEntity entity,
            PostProcessingFrameStageResources resources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfilingSession profiler,
            FrameCancellationToken cancellationToken,
            int viewportIndex,
            out DrawingRenderingStyle effect)
        {
            entity.Parameters.TryGetParameter("EdgeWidth", 1.0f, out float userEdgeWidth);
            entity.Parameters.TryGetParameter("EdgeIntensity", 0.9f, out float userEdgeIntensity);
            entity.Parameters.TryGetParameter("BrightAmount", 0.5f, out float userBrightAmount);
            entity.Parameters.TryGetParameter("EdgeSharpness", 0.5f, out float userEdgeSharpness);
            entity.Parameters.TryGetParameter("PreHandDraw", 3.0f, out float userPreHandDraw);
            entity.Parameters.TryGetParameter("OverallDistortion", 0.1f, out float userOverallDistortion);
            effect = new DrawingRenderingStyle(
                resources,
                commonData,
                profiler,
                cancellationToken,
                viewportIndex)
            {
                EdgeWidth = userEdgeWidth,
                EdgeIntensity = userEdgeIntensity,
                BrightAmount = userBrightAmount,
                EdgeSharpness = userEdgeSharpness,
                PreHandDraw = userPreHandDraw,
                OverallDistor = userOverallDistortion
            };

            return true;
        }
    }
}
