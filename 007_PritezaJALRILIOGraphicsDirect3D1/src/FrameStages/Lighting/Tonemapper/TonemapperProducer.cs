/*
 * Builds a tone mapping effect for a viewport whenever the deferred lighting producer allows
 * camera-level lighting for it. It collects the viewport's HDR and LDR render chains and the tone
 * mapper's per-viewport work textures. It starts from the default constants and overrides each one
 * found in the scene properties, and derives the exposure mode. A grain random value is taken from
 * the frame index. Every property is optional, and a missing one keeps its default.
 */
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Scene;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Tonemapper
{
    public class TonemapperProducer
           : IDrawingEffectProducer<LightingFrameStageResources,
             Direct3D11FrameStagesCommonData>
    {



        public void ProduceEffects(Frame frame, int viewportIndex,
            LightingFrameStageResources resources,
            Direct3D11FrameStagesCommonData commonData)
        {
            // The check is shared with the static CanBeProduced, so other code can ask the same
            // question without producing an effect.
            var canBeProduced = CanBeProduced(commonData, viewportIndex);
            if (canBeProduced)
            {
                // These are the textures the drawing effect reads and writes. They cover the
                // bright levels, the two blur stages, the per-level sums and the luminance, all
                // taken for this viewport.
                TonemapperEffectTargets effectTargets =
                    new TonemapperEffectTargets
                    {
                        HdrRenderChain = commonData.HdrRenderChainExternalResources.GetRenderChain(
                              viewportIndex),
                        LdrRenderChain = commonData.LdrRenderChainExternalResources.GetRenderChain(
                              viewportIndex),
                        TmBlurredH = commonData.TonemapperExternalResources.GetBlurredH(
                              viewportIndex),
                        TmBlurredHV = commonData.TonemapperExternalResources.GetBlurredHV(
                              viewportIndex),
                        TmBright = commonData.TonemapperExternalResources.GetBright(
                              viewportIndex),
                        TmLuminance = commonData.TonemapperExternalResources.GetLuminance(
                              viewportIndex),
                        TmSummed = commonData.TonemapperExternalResources.GetSummed(viewportIndex)
                    };

                
                Priteza.JALRILIO.Scene.Scene scene = frame.IsolatedScene.Value;

                // Defaults are the base for every setting below. A property that is absent, or
                // that TryGetParameter does not return, leaves its field unchanged.
                TonemapperConstants tonemapperConstants =
                    TonemapperConstants.Default;

                float floatParam;
                if (scene.Properties.TryGetParameter("TmAEMiddleGrey",
                                                               out floatParam))
                {
                    tonemapperConstants.gAutoexposureMiddleGrey = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmAELowRangeLimit",
                                                               out floatParam))
                {
                    tonemapperConstants.gAutoexposureLowRangeLim = floatParam;
                }
                if (scene.Properties.TryGetParameter("TMExposureCorrectionValue",
                                                               out floatParam))
                {
                    tonemapperConstants.gExposureCorrectionValue = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmAEHighRangeLimit",
                                                               out floatParam))
                {
                    tonemapperConstants.gAutoexposureHighRangeLim = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmFilmicU2ShoulderStrength",
                                                               out floatParam))
                {
                    tonemapperConstants.gTonemapperShoulderStrength = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmFilmicU2LinearStrength",
                                                               out floatParam))
                {
                    tonemapperConstants.gTonemapperLinearStrength = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmFilmicU2LinearAngle",
                                                               out floatParam))
                {
                    tonemapperConstants.gTonemapperLinearAngle = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmFilmicU2ToeStrength",
                                                               out floatParam))
                {
                    tonemapperConstants.gTonemapperToeStrength = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmFilmicU2ToeNumerator",
                                                               out floatParam))
                {
                    tonemapperConstants.gTonemapperToeNumerator = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmFilmicU2ToeDenominator",
                                                               out floatParam))
                {
                    tonemapperConstants.gTonemapperToeDenominator = floatParam;
                }
                // The flags below are read as booleans, while the color correction strengths
                // between them are floats.
                bool boolParam;
                if (scene.Properties.TryGetParameter("TmCcEnabled", out boolParam))
                {
                    tonemapperConstants.gColorCorrectionIsEnabled = boolParam;
                }
                if (scene.Properties.TryGetParameter("TmCcCm2",
                                                               out floatParam))
                {
                    tonemapperConstants.gColorCorrectionCm2Factor = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmCcSat",
                                                               out floatParam))
                {
                    tonemapperConstants.gColorCorrectionSaturation = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmCcBH",
                                                               out floatParam))
                {
                    tonemapperConstants.gColorCorrectionBurnHighlights = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmCcCB",
                                                               out floatParam))
                {
                    tonemapperConstants.gColorCorrectionCrushBlacks = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmCcsRgbG",
                                                               out boolParam))
                {
                    tonemapperConstants.gSrgbGammaCorrectionEnabled = boolParam;
                }
                // This flag controls more than the shader constant. In the drawing effect it
                // decides whether the luminance and bright pass runs, whether the bloom chain
                // runs, and whether a bloom texture is bound for tone mapping.
                if (scene.Properties.TryGetParameter("TmBlEnabled", out boolParam))
                {
                    tonemapperConstants.gBloomIsEnabled = boolParam;
                }
                if (scene.Properties.TryGetParameter("AcesFilmicEnabled", out boolParam))
                {
                    tonemapperConstants.gAcesFilmicEnabled = boolParam;
                }
                if (scene.Properties.TryGetParameter("AddGrainEnabled", out boolParam))
                {
                    tonemapperConstants.gAddGrainEnabled = boolParam;
                }
                if (scene.Properties.TryGetParameter("TmBlThresh",
                               out floatParam))
                {
                    tonemapperConstants.gBloomThreshold = floatParam;
                }
                if (scene.Properties.TryGetParameter("TmBlMultipl",
                                out floatParam))
                {
                    tonemapperConstants.gBloomMultiplier = floatParam;
                }

                int intParam;
                // Versions below 2 turn the environment flag on, and 2 or above turn it off. For
                // example, 1 sets true and 3 sets false. Without the property, the default stays.
                if (scene.Properties.TryGetParameter(
                                "LightningSetupVersion", out intParam))
                {
                    tonemapperConstants.gAutoexposureEnvironment = intParam < 2;
                }

                // Derived from the frame index, so each frame can get its own grain value.
                tonemapperConstants.gRandomValue =
                    Util.GrainRandomFromFrame(commonData.FrameIndex);

                // The mode starts as Auto. If the property is missing or holds an unlisted string,
                // the mode stays Auto and the autoexposure flag keeps its default.
                var exposureModeChanged = TonemapperExposureMode.Auto;
                string exposureMode;
                if (scene.Properties.TryGetParameter("TMExposureMode",
                                                              out exposureMode))
                {
                    switch (exposureMode)
                    {
                        // Disabled is the only mode that turns autoexposure off. Each of the other
                        // three turns it on, because they all need the luminance pass to run.
                        case "TMExposureModeDisabled":
                            exposureModeChanged = TonemapperExposureMode.Disabled;
                            tonemapperConstants.gAutoexposureIsEnabled = false;
                            break;
                        case "TMExposureModeAuto":
                            exposureModeChanged = TonemapperExposureMode.Auto;
                            tonemapperConstants.gAutoexposureIsEnabled = true;
                            break;
                        case "TMExposureModeAutoLockedWrite":
                            exposureModeChanged = TonemapperExposureMode.AutoLockedWrite;
                            tonemapperConstants.gAutoexposureIsEnabled = true;
                            break;
                        case "TMExposureModeLockedRead":
                            exposureModeChanged = TonemapperExposureMode.LockedRead;
                            tonemapperConstants.gAutoexposureIsEnabled = true;
                            break;
                    }
                }

                // Only IDs 0, 1 and 2 are copied. Any other integer leaves the default ID in
                // place.
                if (scene.Properties.TryGetParameter("TmTonemapperID", out intParam))
                {
                    switch (intParam)
                    {
                        case 0:
                            tonemapperConstants.gTonemapperID = 0;
                            break;
                        case 1:
                            tonemapperConstants.gTonemapperID = 1;
                            break;
                        case 2:
                            tonemapperConstants.gTonemapperID = 2;
                            break;
                    }
                }

                // The constants are assigned through the object initializer, right after
                // construction. The effect reads them when it draws, including the bloom and
                // autoexposure flags that choose its passes.
                frame.MasterRenderItems.Add(new TonemapperDrawingEffect(effectTargets,
                                                                        resources,
                                                                        commonData,
                                                                        frame.
                                                                        ProfilingSession,
                                                                        frame.CancellationToken,
                                                                        viewportIndex,
                                                                        exposureModeChanged)
                                                {
                                                    TonemapperConstants =
                                                        tonemapperConstants
                                                });
            }
        }

        /// <summary>
        /// Tone mapping is allowed exactly when deferred lighting can be produced at the Camera
        /// level for this viewport.
        /// </summary>
        public static bool CanBeProduced(Direct3D11FrameStagesCommonData commonData,
            int viewportIndex)
        {
            return DeferredLightingEffectProducer.CanBeProduced(commonData,
                LightingLevel.Camera, viewportIndex);
        }
    }
}
