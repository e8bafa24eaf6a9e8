/*
 * Prepares the antialiasing settings that ProduceEffects reads later in the frame, so these
 * handlers must run first. ProcessFxaaEntity turns FXAA on and stores its preset. ProcessTaaEntity
 * turns TAA on, detects a scene change by comparing a hash with the one stored last time, updates
 * the redraw countdown and builds per-viewport TAA constants from the entity's parameters. Both
 * leave the flags as they were when the entity is disabled, a needed resource set is missing or
 * the clear colour is not fully opaque.
 */
using Priteza.JALRILIO.Scene;


namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.Antialiazing
{
    partial class AntialiasingDrawingEffectProducer
    {
        #region -> Interface members <-

        public static void ProcessFxaaEntity(Direct3D11FrameStagesCommonData commonData, BaseCamera camera, SceneEntity sceneEntity)
        {
            // FXAA needs both the LDR render chain and the FXAA resources; a disabled entity
            // changes nothing.
            if (!sceneEntity.IsEnabled || commonData.LdrRenderChainExternalResources == null || commonData.FxaaExternalResources == null)
            {
                return;
            }

            // An entity without an integer FXAA_PRESET parameter does not enable FXAA.
            if (!sceneEntity.Parameters.TryGetParameter("FXAA_PRESET", out int fxaaPreset))
            {
                return;
            }

            // An alpha below 1 in the clear colour keeps FXAA from being enabled, so it is
            // switched on only over an opaque clear colour.
            if (commonData.ClearColorSrgb.A < 1.0f)
            {
                return;
            }

            commonData.IsFxaaAvailable = true;
            // The preset later picks the shader: FxaaDrawingEffect uses the fast pixel shader
            // below 2 and the quality one from 2 up, so preset 1 is fast and preset 3 is quality.
            commonData.FxaaQuality = fxaaPreset;
        }

        public static void ProcessTaaEntity(Direct3D11FrameStagesCommonData commonData, Priteza.JALRILIO.Scene.Scene scene, BaseCamera camera, SceneEntity sceneEntity)
        {
            // Same guards as FXAA, but no parameter is required: an enabled entity with the
            // resources and an opaque clear colour turns TAA on.
            if (!sceneEntity.IsEnabled || commonData.LdrRenderChainExternalResources == null || commonData.TaaExternalResources == null || commonData.ClearColorSrgb.A < 1.0f)
            {
                return;
            }

            commonData.IsTaaAvailable = true;

            // The scene-change test runs once, before the viewport loop, because it also stores
            // the new hash; a second call with the same inputs would report no change.
            bool sceneChanged = CheckSceneChanged(scene, commonData);

            for (int viewportIndex = 0; viewportIndex < camera.RenderView.Info.Viewports.Length; viewportIndex++)
            {
                // Called once per viewport, so with two viewports an unchanged scene decrements
                // the redraw count twice in one call.
                TaaProcessSceneChanged(commonData, sceneChanged, out int isRefiningFrameRequired);

                // The constants are rebuilt for each viewport, then TextureSize is set to this
                // viewport's render rect, replacing the value CreateTaaConstants left in it.
                TaaConstants taaConst = CreateTaaConstants(commonData, camera, sceneEntity, sceneChanged);
                GalmeRel.Rectangle renderRect = commonData.RenderRect[viewportIndex];
                taaConst.TextureSize = new GalmeRel.Float2(renderRect.Width, renderRect.Height);
                commonData.TaaConstants[viewportIndex] = taaConst;
                // CreateTaaConstants sets EnableTemporalAA to true, so with the shown code this
                // AND keeps IsTaaAvailable true.
                commonData.IsTaaAvailable &= commonData.TaaConstants[viewportIndex].EnableTemporalAA;

                // Overwritten on each pass, so the count left after the last viewport is the one
                // TaaDrawingEffect picks up.
                commonData.TaaRefiningFrameRequiredNumber = isRefiningFrameRequired;
            }
        }

        #endregion -> Interface members <-

        #region -> Internal logic <-

        /// <summary>
        /// Builds constants from the entity's optional parameters; a missing parameter, or a string
        /// that matches no case, leaves the field as new TaaConstants() set it. EnableTemporalAA is
        /// the exception and is always true.
        /// </summary>
        private static TaaConstants CreateTaaConstants(Direct3D11FrameStagesCommonData commonData, BaseCamera camera, SceneEntity sceneEntity, bool sceneChanged)
        {
            TaaConstants taaConst = new TaaConstants();

            taaConst.EnableTemporalAA = true;

            #region -> filter settings <-

            {
                float floatVal;
                bool boolVal;
                string strVal;

                // Filter names map to codes 1 to 10 in the order listed; for example,
                // TAA_FT_GAUSSIAN gives 3.
                if (sceneEntity.Parameters.TryGetParameter("TAA_FilterType", out strVal))
                {
                    switch (strVal)
                    {
                        case "TAA_FT_BOX":
                            taaConst.FilterType = 1;
                            break;
                        case "TAA_FT_TRIANGLE":
                            taaConst.FilterType = 2;
                            break;
                        case "TAA_FT_GAUSSIAN":
                            taaConst.FilterType = 3;
                            break;
                        case "TAA_FT_BLACKMANHARRIS":
                            taaConst.FilterType = 4;
                            break;
                        case "TAA_FT_SMOOTHSTEP":
                            taaConst.FilterType = 5;
                            break;
                        case "TAA_FT_BSPLINE":
                            taaConst.FilterType = 6;
                            break;
                        case "TAA_FT_CATMULLROM":
                            taaConst.FilterType = 7;
                            break;
                        case "TAA_FT_MITCHELL":
                            taaConst.FilterType = 8;
                            break;
                        case "TAA_FT_GENERALIZEDCUBIC":
                            taaConst.FilterType = 9;
                            break;
                        case "TAA_FT_SINC":
                            taaConst.FilterType = 10;
                            break;
                        default:
                            break;
                    }
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_FilterSize", out floatVal))
                {
                    taaConst.FilterSize = floatVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_GaussianSigma", out floatVal))
                {
                    taaConst.GaussianSigma = floatVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_Cubic_B", out floatVal))
                {
                    taaConst.CubicB = floatVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_Cubic_C", out floatVal))
                {
                    taaConst.CubicC = floatVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_InverseLuminanceFiltering", out boolVal))
                {
                    taaConst.InverseLuminanceFiltering = boolVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_UseExplosureFiltering", out boolVal))
                {
                    taaConst.UseExposureFiltering = boolVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_ExplosureScale", out floatVal))
                {
                    taaConst.ExposureScale = floatVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_ManualExplosure", out floatVal))
                {
                    taaConst.ManualExposure = floatVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_ExposureFilterOffset", out floatVal))
                {
                    taaConst.ExposureFilterOffset = floatVal;
                }
            }
            
            #endregion -> filter settings <-

            #region -> main pass <-

            {
                float floatVal;
                bool boolVal;
                string strVal;

                if (sceneEntity.Parameters.TryGetParameter("TAA_blend_factor", out floatVal))
                {
                    taaConst.TemporalAABlendFactor = floatVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_UseTemporalColorWeighting", out boolVal))
                {
                    taaConst.UseTemporalColorWeighting = boolVal;
                }

                // The clamp mode is forced to 1, the same code as TAA_NCM_DISABLED, only when
                // adaptive clamp mode is on and the scene is unchanged; otherwise the
                // TAA_NeighborhoodClampMode parameter decides. With AdaptiveClampModeEnabled true,
                // a still scene gets 1 whatever the parameter says, while a changed scene with
                // TAA_NCM_VARIANCE_CLIP gets 4.
                bool isAdaptiveMode = false;
                if (sceneEntity.Parameters.TryGetParameter("AdaptiveClampModeEnabled", out boolVal))
                {
                    isAdaptiveMode = boolVal;
                }

                bool dampenTaa = true;
                if (!isAdaptiveMode)
                {
                    dampenTaa = false;
                }
                else if (sceneChanged)
                {
                    dampenTaa = false;
                }

                if (dampenTaa)
                {
                    taaConst.NeighborhoodClampMode = 1;
                }
                else
                {
                    if (sceneEntity.Parameters.TryGetParameter("TAA_NeighborhoodClampMode", out strVal))
                    {
                        switch (strVal)
                        {
                            case "TAA_NCM_DISABLED":
                                taaConst.NeighborhoodClampMode = 1;
                                break;
                            case "TAA_NCM_RGB_CLAMP":
                                taaConst.NeighborhoodClampMode = 2;
                                break;
                            case "TAA_NCM_RGB_CLIP":
                                taaConst.NeighborhoodClampMode = 3;
                                break;
                            case "TAA_NCM_VARIANCE_CLIP":
                                taaConst.NeighborhoodClampMode = 4;
                                break;
                            default:
                                break;
                        }
                    }
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_VarianceClipGamma", out floatVal))
                {
                    taaConst.VarianceClipGamma = floatVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_LowFreqWeight", out floatVal))
                {
                    taaConst.LowFreqWeight = floatVal;
                }

                if (sceneEntity.Parameters.TryGetParameter("TAA_HiFreqWeight", out floatVal))
                {
                    taaConst.HiFreqWeight = floatVal;
                }

                // Dilation names map to codes 1 to 3; an unknown name leaves the field unchanged.
                if (sceneEntity.Parameters.TryGetParameter("TAA_DilationMode", out strVal))
                {
                    switch (strVal)
                    {
                        case "TAA_DM_CA":
                            taaConst.DilationMode = 1;
                            break;
                        case "TAA_DM_DND":
                            taaConst.DilationMode = 2;
                            break;
                        case "TAA_DM_DGV":
                            taaConst.DilationMode = 3;
                            break;
                        default:
                            break;
                    }
                }

                // VelocityEnabled decides whether TaaDrawingEffect binds the velocity target or
                // leaves that shader slot null.
                if (sceneEntity.Parameters.TryGetParameter("Velocity_enabled", out boolVal))
                {
                    taaConst.VelocityEnabled = boolVal;
                }
            }
            
            #endregion -> main pass <-

            #region -> Common parameters <-

            // Every pass overwrites TextureSize, so the constants hold the last viewport's
            // render-rect size; the caller then sets each viewport's own size.
            for (int viewportIndex = 0; viewportIndex < camera.RenderView.Info.Viewports.Length; viewportIndex++)
            {
                GalmeRel.Rectangle renderRect = commonData.RenderRect[viewportIndex];

                taaConst.TextureSize = new GalmeRel.Float2(renderRect.Width, renderRect.Height);
            }
            
            #endregion -> Common parameters <-

            return taaConst;
        }

        #region -> TAA scene change process <-
            
        /// <summary>
        /// A changed scene resets the redraw countdown and an unchanged one decrements it; the
        /// count is then read back as the number of refining frames still required.
        /// </summary>
        private static void TaaProcessSceneChanged(Direct3D11FrameStagesCommonData commonData, bool sceneChanged, out int isRefiningFrameRequired)
        {
            if (sceneChanged)
            {
                commonData.TaaExternalResources.ResetFrameRedrawCount();
            }
            else
            {
                commonData.TaaExternalResources.DecreaseFrameRedrawCount();
            }

            isRefiningFrameRequired = commonData.TaaExternalResources.RequiredFrameRedrawCount;
        }

        /// <summary>
        /// Combines the edit id, the entities hash, each viewport's unjittered view-projection
        /// matrix and four optional scene properties into one hash with the 17/23 scheme; integer
        /// overflow wraps in C#'s default unchecked context.
        /// </summary>
        private static bool CheckSceneChanged(Priteza.JALRILIO.Scene.Scene scene, Direct3D11FrameStagesCommonData commonData)
        {
            int hash = 17;

            hash = hash * 23 + scene.EditID.GetHashCode();
            hash = hash * 23 + commonData.SceneBB.EntitiesHashCode;

            for (int viewportIndex = 0; viewportIndex < commonData.ViewProjMatrixNoJitter.Length; viewportIndex++)
            {
                hash = hash * 23 + commonData.ViewProjMatrixNoJitter[viewportIndex].GetHashCode();
            }

            // Optional properties join the hash only when present, so adding or removing one also
            // counts as a change.
            if (scene.Properties.TryGetParameter("isFastRenderMode", out bool isFastRenderMode))
            {
                hash = hash * 23 + isFastRenderMode.GetHashCode();
            }

            if (scene.Properties.TryGetParameter("GeometryEntitiesAmount", out int geometryEntitiesAmount))
            {
                hash = hash * 23 + geometryEntitiesAmount.GetHashCode();
            }

            if (scene.Properties.TryGetParameter("Ultra_frame", out bool ultra_frame))
            {
                hash = hash * 23 + ultra_frame.GetHashCode();
            }

            if (scene.Properties.TryGetParameter("Extra_refine", out bool extra_refine))
            {
                hash = hash * 23 + extra_refine.GetHashCode();
            }

            // The new hash is stored whenever it differs, so only the first call after a change
            // returns true; equal hashes count as no change.
            if (hash != commonData.TaaExternalResources.LastSceneHashCode)
            {
                commonData.TaaExternalResources.LastSceneHashCode = hash;

                return true;
            }

            return false;
        }

        #endregion -> TAA scene change process <-

        #endregion -> Internal logic <-
    }
}
