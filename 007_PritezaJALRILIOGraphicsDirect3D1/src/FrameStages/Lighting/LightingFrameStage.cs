/*
 * Builds the per-frame shared data for a Direct3D 11 lighting stage and fixes the chain of
 * drawing-effect producers that use it. SetupCommonDataInternal reads scene properties and
 * entities into a Direct3D11FrameStagesCommonData, producing the lighting technique, shadow
 * settings, drawing entities, lights, environments, HBAO parameters and cube map references. It
 * then builds render sets for each viewport, for cube map generation, for shadow-casting lights
 * and for GI lights. Scene bounds, a content hash and the drawing entities are kept in a
 * SceneFrameCache on the scene, so later frames reuse them and rebuild only billboards. External
 * resources remember the last hash or edit ID, and cube maps and shadow maps are regenerated only
 * when that value changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ResourceUsage = SharpDX.Direct3D11.ResourceUsage;

using Priteza.JALRILIO.Assets;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Diagnostics;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Environment;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.PostTonemapper;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Shadows;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Sslr;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Tonemapper;
using Priteza.JALRILIO.Parameters;
using Priteza.JALRILIO.Portals;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Tools;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    /// <summary>
    /// Lighting frame stage whose constructor sets the producer sequence and whose
    /// SetupCommonDataInternal fills the shared data those producers read. The static helpers turn
    /// scene entity parameter sets into drawing entities, light shader structs, environments, cube
    /// map descriptors and HBAO settings.
    /// </summary>
    public class LightingFrameStage : Direct3D11FrameStage<LightingFrameStageResources, Direct3D11FrameStagesCommonData>
    {
        /// <summary>
        /// Exponent for the light count: 1024 in MAX_LIGHTS equals 2 raised to this value of 10.
        /// </summary>
        public const int MAX_LIGHTS_POWER = 10;
        /// <summary>
        /// Light count bound exposed to other code; nothing in this file checks the light list
        /// against it.
        /// </summary>
        public const int MAX_LIGHTS = 1024;
        /// <summary>
        /// Drawing entity bound; ProcessScene compares the current commonData.Entities count
        /// against it before creating geometry entities.
        /// </summary>
        public const int MAX_DRAWING_ENTITIES = 65536;
        /// <summary>
        /// Size of the level 1 plane mirror buffer; the level 2 size is derived from it.
        /// </summary>
        public const int PLANE_MIRRORS_LEVEL1_BUFFER_SIZE = 7;
        /// <summary>
        /// Integer division, so 7 / 2 gives 3.
        /// </summary>
        public const int PLANE_MIRRORS_LEVEL2_BUFFER_SIZE = PLANE_MIRRORS_LEVEL1_BUFFER_SIZE / 2;

        /// <summary>
        /// Low seven bits (0x7F, 127) of the stencil value, the same count as
        /// MAX_PLANE_MIRRORS_LEVEL1.
        /// </summary>
        public const int STENCIL_BIT_MASK_PLANE_MIRRORS_LEVEL1 = 0x7F;
        /// <summary>
        /// Worked value: PLANE_MIRRORS_LEVEL2_BUFFER_SIZE + 1 is 4, so 0x7 &lt;&lt; 4 gives 0x70,
        /// three bits that hold up to MAX_PLANE_MIRRORS_LEVEL2 (7).
        /// </summary>
        public const int STENCIL_MS_BIT_MASK_PLANE_MIRRORS_LEVEL2 = 0x7 << (PLANE_MIRRORS_LEVEL2_BUFFER_SIZE + 1);
        /// <summary>
        /// Worked value: (1 &lt;&lt; 4) - 1 gives 0xF, the four bits below the level 2 high mask,
        /// so the two masks do not overlap.
        /// </summary>
        public const int STENCIL_LS_BIT_MASK_PLANE_MIRRORS_LEVEL2 = (1 << (PLANE_MIRRORS_LEVEL2_BUFFER_SIZE + 1)) - 1;
        /// <summary>
        /// Bit 7 (0x80), the bit just above the 0x7F level 1 mask, so it never collides with a
        /// level 1 mirror index.
        /// </summary>
        public const int STENCIL_BIT_MASK_REFLECTION_MODE_METALLIC = 1 << 7;

        /// <summary>
        /// Equals the largest value STENCIL_BIT_MASK_PLANE_MIRRORS_LEVEL1 can hold.
        /// </summary>
        public const int MAX_PLANE_MIRRORS_LEVEL1 = 127;
        /// <summary>
        /// Equals the largest value three bits can hold, matching the 0x70 mask above.
        /// </summary>
        public const int MAX_PLANE_MIRRORS_LEVEL2 = 7;

        /// <summary>
        /// Scale applied to light colours and global ambient whenever the technique is not Forward;
        /// see GetLuminanceMultiplier.
        /// </summary>
        public const float LUMINANCE_MULTIPLIER = 100;

        /// <summary>
        /// Bound on IES candela entries exposed to other code; TryCreateLight appends entries
        /// without checking it.
        /// </summary>
        public const int MAX_IES_CANDELAS = 128;

        /// <summary>
        /// Assigned once in the constructor; the list order groups passes by lighting level.
        /// </summary>
        public override sealed List<IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>> Producers { get; }

        /// <summary>
        /// Stores the stage resources through the base class and builds the fixed producer chain.
        /// </summary>
        public LightingFrameStage(LightingFrameStageResources stageResources) : base(stageResources)
        {
            // The sequence is: shadow maps, then low- and high-quality cube map generation, then
            // the level 2 reflection level, the level 1 reflection level, and the camera level,
            // then probe visualisation, tonemapping and clear-colour fill. Each level is wrapped
            // in begin and end session producers. Level 2 has no depth linearizer or HBAO. Only
            // the camera level has screen-space local reflection, and its forward pass skips plane
            // reflection objects.
            Producers = new List<IDrawingEffectProducer<LightingFrameStageResources, Direct3D11FrameStagesCommonData>>
            {
                //Shadow Maps
                new ShadowMapsGeneratorProducer(),

                //CubeMaps. Must be rendered before Plane Surface to avoid Z-Fighting.
                new ForwardLightingEffectProducer(LightingLevel.GenerateLqCubeMaps),
                new Environment.EnvironmentDrawingEffectProducer(LightingLevel.GenerateLqCubeMaps),

                new ForwardLightingEffectProducer(LightingLevel.GenerateHqCubeMaps),
                new Environment.EnvironmentDrawingEffectProducer(LightingLevel.GenerateHqCubeMaps),

                //Plane Reflections Level 2
                new BeginLevelSessionProducer(LightingLevel.PlaneReflectionLevel2),
                new GBufferDrawingEffectProducer(LightingLevel.PlaneReflectionLevel2),
                new DeferredLightingEffectProducer(LightingLevel.PlaneReflectionLevel2),
                new Environment.EnvironmentDrawingEffectProducer(LightingLevel.PlaneReflectionLevel2),
                new LevelsComposerProducer(LightingLevel.PlaneReflectionLevel2),
                new ForwardLightingEffectProducer(LightingLevel.PlaneReflectionLevel2),
                new EndLevelSessionProducer(LightingLevel.PlaneReflectionLevel2),
                
                //Plane Reflections Level 1
                new BeginLevelSessionProducer(LightingLevel.PlaneReflectionLevel1),
                new GBufferDrawingEffectProducer(LightingLevel.PlaneReflectionLevel1),
                new DepthBufferLinearizerProducer(LightingLevel.PlaneReflectionLevel1),
                new HbaoDrawingEffectProducer(LightingLevel.PlaneReflectionLevel1),
                new DeferredLightingEffectProducer(LightingLevel.PlaneReflectionLevel1),
                new Environment.EnvironmentDrawingEffectProducer(LightingLevel.PlaneReflectionLevel1),
                new LevelsComposerProducer(LightingLevel.PlaneReflectionLevel1),
                new ForwardLightingEffectProducer(LightingLevel.PlaneReflectionLevel1),
                new EndLevelSessionProducer(LightingLevel.PlaneReflectionLevel1),
                
                //Camera View
                new BeginLevelSessionProducer(LightingLevel.Camera),
                new GBufferDrawingEffectProducer(LightingLevel.Camera),
                new DepthBufferLinearizerProducer(LightingLevel.Camera),
                new HbaoDrawingEffectProducer(LightingLevel.Camera),
                new DeferredLightingEffectProducer(LightingLevel.Camera),
                new Environment.EnvironmentDrawingEffectProducer(LightingLevel.Camera),
                new ScreenSpaceLocalReflectionEffectProducer(LightingLevel.Camera),
                new LevelsComposerProducer(LightingLevel.Camera),
                new ForwardLightingEffectProducer(LightingLevel.Camera, RenderObjectTypes.SkipPlaneReflectionObjects),
                new EndLevelSessionProducer(LightingLevel.Camera),
                
                //Visualize Reflection Probes Reflective Geometry
                new VisualizeReflectionProbesReflectiveGeometryEffectProducer(),

                //Apply Tonemapping and Diagnostic Visualizations
                new TonemapperProducer(),

                //Apply PostEffects
                new FillClearColorEffectProducer()
            };
        }

        /// <summary>
        /// Fills commonData for one frame, in this order: camera, external resources, technique and
        /// shadow settings, bounds and hash, entity and light extraction, material and light
        /// scaling values, entity grouping, per-viewport portal trees and render sets, cube map and
        /// shadow map refresh, GI lights, and velocity data. The technique must be chosen before
        /// ProcessScene because the luminance multiplier for lights depends on it.
        /// </summary>
        protected override void SetupCommonDataInternal(Scene.Scene scene, BaseCamera camera, ulong frameIndex, Direct3D11FrameStagesCommonData commonData)
        {
            // The camera info provider supplies the render view, viewports, position and optional
            // velocity data used throughout the rest of the method.
            var cameraInfoProvider = CreateTaaBasedCameraInfoProvider(scene, camera, frameIndex);

            // The 64-bit frame index is narrowed to uint, so it wraps after 2^32 frames.
            commonData.FrameIndex = (uint)frameIndex;
            // External resources must be set up before anything checks them for null. Without a
            // depth buffer the method returns right after this, and commonData keeps only the
            // frame index and whatever these resources set.
            SetupExternalResourcesOnce(commonData, cameraInfoProvider.RenderView);
            if (commonData.DepthBufferExternalResources == null)
            {
                return;
            }

            // Starts from SceneEntityCreationInfo.Default and overrides fields from scene
            // properties; later used for entity creation and the reflection limits in
            // BuildProperties.
            var sceneEntityCreationInfo = GetSceneEntityCreationInfo(scene);

            // TryGetParameter's result is ignored here, so a missing property leaves whatever
            // value the out parameter receives.
            bool isGIEnabled;
            scene.Properties.TryGetParameter("GlobalIlluminationEnabled", out isGIEnabled);

            // A technique string of "D" or "D+" asks for deferred shading. Any other value,
            // including a missing one, gives Forward.
            string useLightingTechnique;
            scene.Properties.TryGetParameter("RNDRTech", out useLightingTechnique);
            switch (useLightingTechnique)
            {
                // Deferred is granted only if the view has the advanced rendering flag and the HDR
                // chain, G-buffer and tonemapper resources all exist. Otherwise it falls back to
                // Forward so the deferred producers never run without their targets.
                case "D":
                    if (((RenderViewFlags)cameraInfoProvider.RenderView.Info.Flags).HasAdvancedRenderingFlag() && commonData.HdrRenderChainExternalResources != null && commonData.GBufferExternalResources != null && commonData.TonemapperExternalResources != null)
                    {
                        commonData.LightingTechnique = LightingTechnique.Deferred;
                    }
                    else
                    {
                        commonData.LightingTechnique = LightingTechnique.Forward;
                    }
                    break;
                // Same requirements as "D", but selects DeferredPlus.
                case "D+":
                    if (((RenderViewFlags)cameraInfoProvider.RenderView.Info.Flags).HasAdvancedRenderingFlag() && commonData.HdrRenderChainExternalResources != null && commonData.GBufferExternalResources != null && commonData.TonemapperExternalResources != null)
                    {
                        commonData.LightingTechnique = LightingTechnique.DeferredPlus;
                    }
                    else
                    {
                        commonData.LightingTechnique = LightingTechnique.Forward;
                    }
                    break;
                default:
                    commonData.LightingTechnique = LightingTechnique.Forward;
                    break;
            }

            List<CubeReflectionMap> collectedCubeReflectionMaps;
            List<LightSourceInfo> shadowSources;
            List<LightSourceInfo> giSources;
            // Shadow settings are read only when shadow map resources exist and ShEnabled is
            // present and true. Otherwise none of the shadow fields are touched here.
            if (commonData.ShadowMapsExternalResources != null && scene.Properties.TryGetParameter("ShEnabled", out bool isShadowCasterEnabled) && isShadowCasterEnabled)
            {
                string shadowMode;
                // An unrecognised mode string leaves ShadowTechnique as it was.
                if (scene.Properties.TryGetParameter("Shadows_Type", out shadowMode))
                {
                    switch (shadowMode)
                    {
                        case "Shadows_Hard":
                            commonData.ShadowTechnique = ShadowTechniqueType.Hard;
                            break;
                        case "Shadows_PCF":
                            commonData.ShadowTechnique = ShadowTechniqueType.PCF;
                            break;
                        case "Shadows_PCSS":
                            commonData.ShadowTechnique = ShadowTechniqueType.PCSS;
                            break;
                        default:
                            break;
                    }
                }

                // Density and depth gradient are copied as given, with no range check.
                float shadowsDensity;
                if (scene.Properties.TryGetParameter("Shadows_Density", out shadowsDensity))
                {
                    commonData.ShadowsDensity = shadowsDensity;
                }

                string shadowPoissonQuality;
                // An unrecognised quality string leaves ShadowPoissonQuality unchanged.
                if (scene.Properties.TryGetParameter("Shadows_PoissonQuality", out shadowPoissonQuality))
                {
                    switch (shadowPoissonQuality)
                    {
                        case "Shadows_PoissonLow":
                            commonData.ShadowPoissonQuality = ShadowPoissonQuality.Low;
                            break;
                        case "Shadows_PoissonAverage":
                            commonData.ShadowPoissonQuality = ShadowPoissonQuality.Average;
                            break;
                        case "Shadows_PoissonHigh":
                            commonData.ShadowPoissonQuality = ShadowPoissonQuality.High;
                            break;
                        case "Shadows_PoissonUltra":
                            commonData.ShadowPoissonQuality = ShadowPoissonQuality.Ultra;
                            break;
                        default:
                            break;
                    }
                }

                float shadowDepthGradient;
                if (scene.Properties.TryGetParameter("Shadows_DepthGradient", out shadowDepthGradient))
                {
                    commonData.ShadowDepthGradient = shadowDepthGradient;
                }

                // This method only ever sets the flag to true.
                commonData.AreShadowEnabled = true;
            }

            // Must run before ProcessScene, which receives SceneBB.SceneBounds to place
            // directional lights. It must also run before GroupAndSortEntities and the portal
            // trees, which read the per-entity bounds arrays.
            SetupSceneBoundsAndSignificantHashOnce(commonData, scene);

            // Fills commonData.Entities, Lights, Environments, HBAO parameters and the plane
            // mirror sets. It returns the cube map descriptors, shadow-casting lights and GI
            // lights for use further down.
            ProcessScene(scene, cameraInfoProvider, sceneEntityCreationInfo, commonData, commonData.SceneBB.SceneBounds, isGIEnabled, out collectedCubeReflectionMaps, out shadowSources, out giSources);

            Float4 clearColor = default(Float4);
            // Only the RGB of the clear colour is converted from sRGB to linear; alpha is passed
            // through.
            if (scene.Properties.TryGetParameter("ClrCol", out clearColor))
            {
                commonData.ClearColorSrgb = new Float4(D3D11Tools.SRgbToLinear(clearColor.RGB()), clearColor.A);
            }

            float environmentDofDistance;
            if (scene.Properties.TryGetParameter("RefDOFMaxDist", out environmentDofDistance))
            {
                commonData.EnvironmentDofDistance = environmentDofDistance;
            }

            float sceneScale;
            if (scene.Properties.TryGetParameter("ScnScl", out sceneScale))
            {
                commonData.SceneScale = sceneScale;
            }

            float luminanceMultiplier;
            // Recomputed here from the technique chosen above: 1 for Forward, 100 otherwise.
            luminanceMultiplier = GetLuminanceMultiplier(commonData.LightingTechnique);

            float globalAmbient;
            if (scene.Properties.TryGetParameter("GAIntens", out globalAmbient))
            {
                // Example: GAIntens 0.3 under Deferred gives a GlobalAmbient of 0.3 * 100 = 30,
                // while Forward keeps 0.3.
                commonData.GlobalAmbient = globalAmbient * luminanceMultiplier;
            }

            float normalDeviationPmCmMultiplier;
            if (scene.Properties.TryGetParameter("NormDevPmCmMult", out normalDeviationPmCmMultiplier))
            {
                commonData.NormalDeviationPmCmMultiplier = normalDeviationPmCmMultiplier;
            }

            {
                float insideLightColorMultiplier;
                if (scene.Properties.TryGetParameter("InsideLightColorMultiplier", out insideLightColorMultiplier))
                {
                    commonData.InsideLightColorMultiplier = insideLightColorMultiplier;
                }

                float sunColorMultiplier;
                if (scene.Properties.TryGetParameter("SunColorMultiplier", out sunColorMultiplier))
                {
                    commonData.SunColorMultiplier = sunColorMultiplier;
                }
            }

            Dictionary<ShaderFeatures, List<DrawingEntity>> opaque;
            List<Tuple<ShaderFeatures, DrawingEntity>> semitransparent;
            // Requires commonData.Entities and SceneBB to be filled already. Opaque entities come
            // back grouped by shader features, and semitransparent ones come back as a flat list
            // sorted by the ranger.
            GroupAndSortEntities(scene, camera, commonData, out opaque, out semitransparent);

            // Builds one portal tree and one set of render sets for each viewport of the render
            // view.
            for (int viewportIndex = 0; viewportIndex < cameraInfoProvider.RenderView.Info.Viewports.Length; viewportIndex++)
            {
                // MaxPlaneReflectionLevel is 2 when both reflectivity limits are below 1, 1 when
                // only the level 1 limit is, and 0 otherwise. With the defaults 0.05 and 0.10 it
                // is 2; setting PRL1Lim to 1 turns plane reflections off for the tree.
                var buildProperties = new BuildProperties
                {
                    ViewportIndex = viewportIndex,
                    SceneBounds = commonData.SceneBB.SceneBounds,
                    EntitiesBounds = commonData.SceneBB.EntitiesBounds,
                    EntitiesBBoxes = commonData.SceneBB.EntitiesBBoxes,
                    MaxPlaneReflectionLevel = sceneEntityCreationInfo.PlaneReflectionLevel1ReflectivityLimit < 1 ? (sceneEntityCreationInfo.PlaneReflectionLevel2ReflectivityLimit < 1 ? 2 : 1) : 0,
                    MinPlaneReflectionPassPerLevel1 = sceneEntityCreationInfo.PlaneReflectionLevel1ReflectivityLimit,
                    MinPlaneReflectionPassPerLevel2 = sceneEntityCreationInfo.PlaneReflectionLevel2ReflectivityLimit,
                    MinPlaneGlossinessPassPerLevel1 = sceneEntityCreationInfo.PlaneReflectionLevel1GlossinessLimit,
                    MinPlaneGlossinessPassPerLevel2 = sceneEntityCreationInfo.PlaneReflectionLevel2GlossinessLimit
                };
                // The builder receives buildProperties by ref and the plane mirror sets collected
                // in ProcessScene; its root node gives the reflection depth used below.
                var camRoot = PortalTreeBuilder.BuildCameraViewportTree(scene, cameraInfoProvider, commonData.PlaneMirrorSets, ref buildProperties);
                // The rectangle is taken from camera.RenderView rather than from the provider's
                // render view used in the loop bound.
                commonData.RenderRect[viewportIndex] = camera.RenderView.Info.Viewports[viewportIndex];
                commonData.CameraRenderSet[viewportIndex] = RenderSet.CreateForCamera(camRoot, opaque, semitransparent);

                // The level count includes the camera level itself, so subtracting one gives the
                // number of reflection levels. With 1 level, no plane reflection render sets are
                // made for this viewport.
                int availablePlaneReflectionLevels = camRoot.GetNumberLevels(0) - 1;
                if (availablePlaneReflectionLevels < 1)
                {
                    continue;
                }

                // The level 1 set is built from the camera tree; level 2 is derived from it below,
                // so level 1 must exist first.
                commonData.PlaneReflectionsLevel1RenderSet[viewportIndex] = RenderSet.CreateForPlaneReflectionLevel1(camRoot, opaque, semitransparent);
                if (availablePlaneReflectionLevels < 2)
                {
                    continue;
                }

                // Level 2 is built from the level 1 render set's value, not from the tree.
                commonData.PlaneReflectionsLevel2RenderSet[viewportIndex] = RenderSet.CreateForPlaneReflectionLevel2(commonData.PlaneReflectionsLevel1RenderSet[viewportIndex].Value);
            }

            {
                bool suspendUpdates;
                // A missing SuspendCubemapRefresh property means updates are allowed.
                if (!scene.Properties.TryGetParameter("SuspendCubemapRefresh", out suspendUpdates))
                {
                    suspendUpdates = false;
                }

                if (commonData.CubeReflectionMapsExternalResources != null)
                {
                    // Cube map render sets are rebuilt only if updates are not suspended, at least
                    // one cube map entity exists, and the entity hash differs from the one stored
                    // last time. Otherwise the generation render sets keep whatever state they
                    // already had.
                    if (!suspendUpdates && collectedCubeReflectionMaps.Count > 0 && commonData.SceneBB.EntitiesHashCode != commonData.CubeReflectionMapsExternalResources.LastSceneHashCode)
                    {
                        // The portal trees for cube maps are built from all scene entities and the
                        // cached bounds; an empty result creates no generation sets.
                        var cubeReflectionTrees = PortalTreeBuilder.BuildCubeReflectionMaps(scene.Entities, commonData.SceneBB.SceneBounds, commonData.SceneBB.EntitiesBounds, collectedCubeReflectionMaps.ToArray());

                        if (cubeReflectionTrees.Count > 0)
                        {
                            commonData.LqCubeMapsGenerationRenderSet = RenderSet.CreateForCubeReflectionMaps(cubeReflectionTrees, opaque, semitransparent, false);
                            commonData.HqCubeMapsGenerationRenderSet = RenderSet.CreateForCubeReflectionMaps(cubeReflectionTrees, opaque, semitransparent, true);
                        }
                    }

                    // Runs every frame, even when regeneration was skipped, so the stored maps and
                    // hash always reflect the current scene.
                    commonData.CubeReflectionMapsExternalResources.UpdateLastModificationInfo(collectedCubeReflectionMaps.ToArray(), commonData.SceneBB.EntitiesHashCode);
                    // With no stored cube maps, entities keep their cube map fields, and
                    // FindNearestCubeMapIndex is never called with an empty array.
                    if (commonData.CubeReflectionMapsExternalResources.LastCubeReflectionMaps.Length > 0)
                    {
                        foreach (DrawingEntity drawingEntity in commonData.Entities)
                        {
                            if (drawingEntity.HasCubeMapReflection)
                            {
                                BoundingSphere bb = commonData.SceneBB.EntitiesBounds[drawingEntity.Index];
                                // EntitiesBounds is indexed by scene entity index, and
                                // drawingEntity.Index holds that same index as passed to
                                // TryCreateDrawingEntity.
                                int nearestCubeMapIndex = FindNearestCubeMapIndex(commonData, bb, drawingEntity);
                                drawingEntity.CubeMapIndex = nearestCubeMapIndex;
                                CubeReflectionMap cubeReflectionMap = commonData.CubeReflectionMapsExternalResources.LastCubeReflectionMaps[nearestCubeMapIndex];
                                drawingEntity.CubeMapPosition = cubeReflectionMap.Position;
                                CubeReflectionMapAabbProxy proxy;
                                // Only AABB proxies set proxy data; the box corners are packed
                                // into two Float4 values with a zero W. Entities whose map has no
                                // proxy keep their previous proxy fields.
                                if ((proxy = cubeReflectionMap.Proxy as CubeReflectionMapAabbProxy) != null)
                                {
                                    drawingEntity.CubeMapProxyGeometryType = 1;
                                    drawingEntity.CubeMapProxyGeometryData1 = new Float4(proxy.Aabb.Minimum, default(float));
                                    drawingEntity.CubeMapProxyGeometryData2 = new Float4(proxy.Aabb.Maximum, default(float));
                                }
                            }
                        }
                    }
                }
            }

            {
                bool suspendUpdates;
                // A missing SuspendShadowmapRefresh property means updates are allowed.
                if (!scene.Properties.TryGetParameter("SuspendShadowmapRefresh", out suspendUpdates))
                {
                    suspendUpdates = false;
                }

                bool invalidateShadowMap;
                // InvalidateShadowmap overrides suspension for one frame only, because it is
                // written back as false as soon as it is seen true.
                if (scene.Properties.TryGetParameter("InvalidateShadowmap", out invalidateShadowMap))
                {
                    if (invalidateShadowMap)
                    {
                        suspendUpdates = false;
                        scene.Properties.SetParameter("InvalidateShadowmap", false);
                    }
                }

                // shadowSources is non-empty only if TryCreateLight saw shadow map resources, so
                // ShadowMapsExternalResources is non-null inside this block.
                if (!suspendUpdates && shadowSources.Count > 0)
                {
                    // Maps are regenerated only when the scene edit ID differs from the one stored
                    // with the last generated maps.
                    if (commonData.ShadowMapsExternalResources != null && scene.EditID != commonData.ShadowMapsExternalResources.SceneEditID)
                    {
                        // When DissableRefreshEffects_VXGI_ShadowMap is set, regeneration runs
                        // once while AllowRefreshShadowEffectInFirstFrame is true, and clearing
                        // that flag below blocks later refreshes.
                        if (!scene.DissableRefreshEffects_VXGI_ShadowMap || scene.AllowRefreshShadowEffectInFirstFrame)
                        {
                            if (scene.DissableRefreshEffects_VXGI_ShadowMap)
                            {
                                scene.AllowRefreshShadowEffectInFirstFrame = false;
                            }

                            // A failure while building shadow trees or render sets is logged and
                            // swallowed. The stored light infos and edit ID stay as they were, so
                            // the next frame with the same mismatch tries again.
                            try
                            {
                                var lightPortalTree = PortalTreeBuilder.BuildLightSourcesTree(scene, commonData.SceneBB, shadowSources.ToArray(), true);

                                var shadowLights = new List<PortalTreeNode>();
                                var lightSourceInfos = new List<LightSourceInfo>();

                                // Omnidirectional nodes are kept apart from the rest because each
                                // one takes six shadow map slices, while each other light takes
                                // one (see FindNextShadowMapIndex).
                                var pointLightNodes = lightPortalTree.Where(s => s.Kind == PortalTreeNodeKind.OmnidirectionalLightSource).ToList(); //6 lights in one cube texture
                                var restLightNodes = lightPortalTree.Where(s => s.Kind != PortalTreeNodeKind.OmnidirectionalLightSource).ToList();
                                // Node Reference holds the index of the light in shadowSources, as
                                // set by the builder from the array passed in.
                                pointLightNodes.Sort((left, right) => shadowSources[(int) left.Reference].Radius.CompareTo(shadowSources[(int) right.Reference].Radius));
                                restLightNodes.Sort((left, right) => shadowSources[(int) left.Reference].Radius.CompareTo(shadowSources[(int) right.Reference].Radius));

                                // The sort is ascending, so reversing puts the largest radius
                                // first, and the budget below is spent on the widest lights.
                                pointLightNodes.Reverse();
                                restLightNodes.Reverse();

                                // Point lights may take up to five cube maps, or four when other
                                // shadow lights exist. The slice budget for the rest is what
                                // remains after reserving six slices per allowed point light.
                                int maxShadowMapsForPointLights = 5;
                                if (restLightNodes.Count > 0)
                                {
                                    maxShadowMapsForPointLights = 4;
                                }

                                foreach (PortalTreeNode pointLightNode in pointLightNodes)
                                {
                                    int index = (int) pointLightNode.Reference;
                                    LightSourceInfo info = shadowSources[index];

                                    shadowLights.Add(pointLightNode);
                                    lightSourceInfos.Add(info);

                                    if (shadowLights.Count >= maxShadowMapsForPointLights)
                                    {
                                        break;
                                    }
                                }

                                // Example: with 32 maps and some non-point lights, 32 - 4 * 6 = 8
                                // slices remain for spot and directional lights. The reservation
                                // uses the cap of 4 even when fewer point lights were taken.
                                int maxShadowMapsForRestLights = commonData.ShadowMapsExternalResources.NumberMaps - maxShadowMapsForPointLights * 6;
                                // j counts only non-point lights, while shadowLights already holds
                                // the chosen point lights.
                                int j = 0;
                                foreach (PortalTreeNode restLightNode in restLightNodes)
                                {
                                    int index = (int) restLightNode.Reference;
                                    LightSourceInfo info = shadowSources[index];

                                    shadowLights.Add(restLightNode);
                                    lightSourceInfos.Add(info);

                                    j++;
                                    if (j >= maxShadowMapsForRestLights)
                                    {
                                        break;
                                    }
                                }

                                // The render set is built from point lights first, then the rest.
                                // The light infos stored with the maps follow the same order,
                                // which FindNextShadowMapIndex relies on.
                                if (shadowLights.Any())
                                {
                                    commonData.ShadowMapsGenerationRenderSet = RenderSet.CreateForLightSources(shadowLights, opaque, semitransparent);
                                    // Must follow the render set assignment above, because it
                                    // reads the matrices and planes from
                                    // ShadowMapsGenerationRenderSet.
                                    var shadowMapDataStructs = CreateShadowMapDataStructs(commonData);
                                    commonData.ShadowMapsExternalResources.UpdateLastModificationInfo(lightSourceInfos.ToArray(), shadowMapDataStructs, commonData.SceneBB.SceneEditID);
                                }
                            }
                            catch (Exception exception)
                            {
                                // VE2Logger receives the full exception text; execution continues
                                // with the previously stored shadow data.
                                VE2Logger.WriteLine($"Error: Shadow Map generation failed: \n{exception}");
                            }
                        }
                    }

                    // Runs every frame while updates are allowed, even without regeneration.
                    // Lights are rebuilt each frame with smIndex -1, so this reattaches the stored
                    // slice offsets to the lights they belong to.
                    for (int l = 0; l < commonData.ShadowMapsExternalResources.LastLightSourceInfo.Length; l++)
                    {
                        if (commonData.ShadowMapsExternalResources.LastLightSourceInfo[l].LightSourceIndex < commonData.Lights.Count)
                        {
                            LightShaderStruct shaderStruct = commonData.Lights[commonData.ShadowMapsExternalResources.LastLightSourceInfo[l].LightSourceIndex];
                            // The offset is the sum of slices used by all entries before l in the
                            // stored order, matching how the maps were laid out.
                            shaderStruct.smIndex = FindNextShadowMapIndex(commonData.ShadowMapsExternalResources.LastLightSourceInfo, l);
                            commonData.Lights[commonData.ShadowMapsExternalResources.LastLightSourceInfo[l].LightSourceIndex] = shaderStruct;
                        }
                    }
                }

                // GI light trees are rebuilt every frame without the suspend or edit ID checks
                // used for shadows; an empty tree leaves GiLightSourcesRenderSet untouched.
                if (isGIEnabled)
                {
                    // The final false argument differs from the shadow call above, which passes
                    // true.
                    var lightPortalTree = PortalTreeBuilder.BuildLightSourcesTree(scene, commonData.SceneBB, giSources.ToArray(), false);
                    if (lightPortalTree.Any())
                    {
                        commonData.GiLightSourcesRenderSet = RenderSet.CreateForLightSources(lightPortalTree, opaque, semitransparent);
                    }
                }
            }

            // Scans every enabled entity for an IesMap flag.
            commonData.IesInScene = IsAnyLightWithIes(scene);

            // Without velocity data, the previous-frame matrices, jitter and offset fields of
            // commonData are left as they were.
            if (cameraInfoProvider.VelocityInfo != null)
            {
                commonData.CameraPrevFrameWorldViewProjectionMatrices = new Dictionary<string, Float4x4>[cameraInfoProvider.VelocityInfo.CameraPrevFrameWorldViewProjectionMatrices.Length];
                commonData.PM1PrevFrameWorldViewProjectionMatrices = new Dictionary<string, Float4x4>[cameraInfoProvider.VelocityInfo.PM1PrevFrameWorldViewProjectionMatrices.Length];
                commonData.PM2PrevFrameWorldViewProjectionMatrices = new Dictionary<string, Float4x4>[cameraInfoProvider.VelocityInfo.PM2PrevFrameWorldViewProjectionMatrices.Length];
                commonData.JitterOffset = new Float2[cameraInfoProvider.VelocityInfo.JitterOffset.Length];
                commonData.OffsetMatrix = new Float4x4[cameraInfoProvider.VelocityInfo.OffsetMatrix.Length];

                for (int i = 0; i < commonData.CameraPrevFrameWorldViewProjectionMatrices.Length; i++)
                {
                    // Each dictionary is copied into a new instance, so later changes made by the
                    // velocity info do not show through commonData.
                    commonData.CameraPrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>(cameraInfoProvider.VelocityInfo.CameraPrevFrameWorldViewProjectionMatrices[i]);
                }

                for (int i = 0; i < commonData.PM1PrevFrameWorldViewProjectionMatrices.Length; i++)
                {
                    commonData.PM1PrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>(cameraInfoProvider.VelocityInfo.PM1PrevFrameWorldViewProjectionMatrices[i]);
                }

                for (int i = 0; i < commonData.PM2PrevFrameWorldViewProjectionMatrices.Length; i++)
                {
                    commonData.PM2PrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>(cameraInfoProvider.VelocityInfo.PM2PrevFrameWorldViewProjectionMatrices[i]);
                }

                // Element-wise copies into freshly sized arrays of the same length.
                Array.Copy(cameraInfoProvider.VelocityInfo.JitterOffset, commonData.JitterOffset, commonData.JitterOffset.Length);
                Array.Copy(cameraInfoProvider.VelocityInfo.OffsetMatrix, commonData.OffsetMatrix, commonData.OffsetMatrix.Length);
            }

            (cameraInfoProvider?.VelocityInfo as D3D11VelocityInfo)?.UpdatePrevViewProjMatrices(commonData.CameraRenderSet, commonData.PlaneReflectionsLevel1RenderSet, commonData.PlaneReflectionsLevel2RenderSet);
        }

        /// <summary>
        /// Picks the cube map for an entity. A map with the same LinkedObjectID wins outright;
        /// otherwise the global map whose position is nearest to the entity's bounding sphere
        /// centre is chosen.
        /// </summary>
        private static int FindNearestCubeMapIndex(Direct3D11FrameStagesCommonData commonData, BoundingSphere bb, DrawingEntity drawingEntity)
        {
            // First match in array order wins, so for duplicate linked IDs the lowest index is
            // used.
            for (int i = 0; i < commonData.CubeReflectionMapsExternalResources.LastCubeReflectionMaps.Length; i++)
            {
                CubeReflectionMap cubeReflectionMap = commonData.CubeReflectionMapsExternalResources.LastCubeReflectionMaps[i];
                if (drawingEntity.LinkedObjectID == cubeReflectionMap.LinkedObjectID)
                {
                    return i;
                }
            }

            // Distances are compared squared, which keeps the same ordering without a square root.
            // With no global map at all, index 0 is returned.
            int cubeMapIndex = 0;
            float minDistance = float.MaxValue;
            for (int i = 0; i < commonData.CubeReflectionMapsExternalResources.LastCubeReflectionMaps.Length; i++)
            {
                CubeReflectionMap cubeReflectionMap = commonData.CubeReflectionMapsExternalResources.LastCubeReflectionMaps[i];
                if (cubeReflectionMap.IsGlobal)
                {
                    float distSqr = Float3.DistanceSquared(cubeReflectionMap.Position, bb.Center);
                    if (distSqr < minDistance)
                    {
                        minDistance = distSqr;
                        cubeMapIndex = i;
                    }
                }
            }

            return cubeMapIndex;
        }

        /// <summary>
        /// Builds one shader struct per shadow map slice from the parallel arrays of the shadow
        /// generation render set; the caller must have set that render set first.
        /// </summary>
        private static ShadowMapDataShaderStruct[] CreateShadowMapDataStructs(Direct3D11FrameStagesCommonData share)
        {
            int numberOfMaps = share.ShadowMapsGenerationRenderSet.Value.ViewProjMatrices.Length;
            var shaderStructs = new ShadowMapDataShaderStruct[numberOfMaps];
            for (int i = 0; i < numberOfMaps; i++)
            {
                shaderStructs[i] = new ShadowMapDataShaderStruct
                {
                    lightViewProjMatrix = share.ShadowMapsGenerationRenderSet.Value.ViewProjMatrices[i],
                    lightViewMatrix = share.ShadowMapsGenerationRenderSet.Value.ViewMatrices[i],
                    lightFar = share.ShadowMapsGenerationRenderSet.Value.ZFar[i],
                    lightNear = share.ShadowMapsGenerationRenderSet.Value.ZNear[i]
                };
            }

            return shaderStructs;
        }

        /// <summary>
        /// Forward lighting uses unscaled values, while every other technique scales by
        /// LUMINANCE_MULTIPLIER.
        /// </summary>
        public static float GetLuminanceMultiplier(LightingTechnique technique)
        {
            switch (technique)
            {
                case LightingTechnique.Forward:
                    return 1;
                default:
                    return LUMINANCE_MULTIPLIER;
            }
        }

        /// <summary>
        /// Walks a snapshot of the scene entities by SE_TYPE and dispatches each to a creator.
        /// Geometry goes into a local list, and environments, HBAO settings and lights go straight
        /// into commonData. Cube map entities are collected into the returned list, and shadow and
        /// GI light infos into their lists. The drawing entities are then stored in the scene frame
        /// cache or taken from it.
        /// </summary>
        private void ProcessScene(Scene.Scene scene, CameraInfoProvider cameraInfoProvider, SceneEntityCreationInfo entityCreationInfo, Direct3D11FrameStagesCommonData commonData, BoundingSphere sceneBounds, bool isGIEnabled,
            out List<CubeReflectionMap> cubeReflectionMaps,
            out List<LightSourceInfo> shadowMapSources,
            out List<LightSourceInfo> giSources)
        {
            float luminanceMultiplier = GetLuminanceMultiplier(commonData.LightingTechnique);

            cubeReflectionMaps = new List<CubeReflectionMap>();

            shadowMapSources = new List<LightSourceInfo>();
            giSources = new List<LightSourceInfo>();

            bool isFastRenderModeEnabled;
            scene.Properties.TryGetParameter("isFastRenderMode", out isFastRenderModeEnabled);

            bool isGlobalReflectionEnabled;
            scene.Properties.TryGetParameter("GlobalReflectionEnabled", out isGlobalReflectionEnabled);

            // A non-null cache that already holds drawing data makes the loop skip rebuilding
            // geometry, except for billboards.
            var frameCache = scene.SceneCache as SceneFrameCache;

            var drawingEntities = new List<DrawingEntity>();
            // The loop index is passed to TryCreateDrawingEntity and becomes DrawingEntity.Index,
            // which must line up with SceneBB's per-entity arrays.
            var sceneEntities = new List<SceneEntity>(scene.Entities);
            for (int index = 0; index < sceneEntities.Count; index++)
            {
                var sceneEntity = sceneEntities[index];
                string type;

                if (sceneEntity.Parameters.TryGetParameter("SE_TYPE", out type))
                {
                    // Disabled entities are still drawn if they are visible in reflections.
                    var shouldRender = sceneEntity.IsEnabled;
                    if (!sceneEntity.IsEnabled && sceneEntity.IsVisibleInReflection)
                    {
                        shouldRender = true;
                    }

                    switch (type)
                    {
                        case "SE_GEOMETRY":
                            if (shouldRender && commonData.Entities.Count < MAX_DRAWING_ENTITIES)
                            {
                                // Geometry is built fresh only when no cached drawing data exists.
                                // Otherwise the cached entities are reused, which saves work but
                                // means material changes are not reread here.
                                if (frameCache == null || !frameCache.HasDrawingData())
                                {
                                    DrawingEntity drawingEntity;
                                    if (!TryCreateDrawingEntity(scene, sceneEntity, commonData, cameraInfoProvider, index, ref entityCreationInfo, commonData.PlaneMirrorSets, isFastRenderModeEnabled, isGlobalReflectionEnabled, out drawingEntity))
                                    {
                                        continue;
                                    }
                                    drawingEntities.Add(drawingEntity);
                                    // MIRROR and TILE materials lose cube map reflection when
                                    // global reflection is off. This applies only on the fresh
                                    // creation path.
                                    if ((drawingEntity.MaterialDescription == "MIRROR" || drawingEntity.MaterialDescription == "TILE") && !isGlobalReflectionEnabled)
                                    {
                                        drawingEntity.HasCubeMapReflection = false;
                                    }
                                }
                                else
                                {
                                    // Billboard transforms depend on the camera, so cached
                                    // billboards are rebuilt each frame and swapped into the cache
                                    // by entity name.
                                    bool isBillboard = false;
                                    if (sceneEntity.Parameters.TryGetParameter("IsBillboard", out isBillboard) && isBillboard)
                                    {
                                        var oldDrawingEntity = frameCache.DrawingData?.GetDrawingEntityByName(sceneEntity.Name);
                                        if (oldDrawingEntity != null)
                                        {
                                            DrawingEntity drawingEntity;
                                            if (TryCreateDrawingEntity(scene, sceneEntity, commonData, cameraInfoProvider, index, ref entityCreationInfo, commonData.PlaneMirrorSets, isFastRenderModeEnabled, isGlobalReflectionEnabled, out drawingEntity))
                                            {
                                                frameCache.DrawingData.DrawingEntities.Remove(oldDrawingEntity);
                                                frameCache.DrawingData.DrawingEntities.Add(drawingEntity);                                                
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case "SE_ENVIRONMENT":
                        {
                            Environment.Environment env;
                            // Environments that fail to parse are skipped; continue moves to the
                            // next entity just as break would.
                            if (!TryCreateEnvironment(cameraInfoProvider, sceneEntity, TypeSpecifiedResources.AssetManager, out env))
                            {
                                continue;
                            }
                            commonData.Environments.Add(env);
                            break;
                        }
                        case "SE_HBAO":
                        {
                            // HBAO parameters are taken only from enabled entities and only when
                            // HBAO resources exist; later matching entities overwrite earlier
                            // ones.
                            if (!sceneEntity.IsEnabled || commonData.HbaoExternalResources == null)
                            {
                                continue;
                            }
                            commonData.HbaoParameters = CreateHbaoParameters(sceneEntity.Parameters, cameraInfoProvider.AngleOfView);
                            break;
                        }
                        case "SE_LIGHT":                            
                            // Lights are rebuilt every frame, whether or not geometry came from
                            // the cache, and the return value is not used.
                            TryCreateLight(sceneEntity, luminanceMultiplier, commonData, sceneBounds, shadowMapSources, giSources, isGIEnabled, isFastRenderModeEnabled);
                            break;
                        case "SE_CM":
                            TryCreateCubeReflectionMaps(cubeReflectionMaps, sceneEntity);
                            break;
                        default:
                            break;
                    }
                }
            }

            // The cache object is created here if SetupSceneBoundsAndSignificantHashOnce did not
            // already create it.
            if (frameCache == null)
            {
                frameCache = new SceneFrameCache();
                scene.SceneCache = frameCache;
            }

            // On the first pass the new entities and mirror sets are stored in the cache; later
            // passes reuse the stored list and mirror sets instead.
            if (!frameCache.HasDrawingData())
            {                
                var drawingEntitiesData = new SceneFrameCache.DrawingEntitiesData { DrawingEntities = drawingEntities, PlaneMirrorSets = commonData.PlaneMirrorSets };
                frameCache.DrawingData = drawingEntitiesData;
                commonData.Entities.AddRange(drawingEntities);
            }
            else
            {
                // The cached list object itself is shared, so the billboard swaps above are
                // visible through it.
                var drawingEntitiesData = frameCache.DrawingData;
                commonData.Entities.AddRange(drawingEntitiesData.DrawingEntities);
                commonData.PlaneMirrorSets = drawingEntitiesData.PlaneMirrorSets;
            }
        }

        /// <summary>
        /// Adds a cube map descriptor only when position, global flag, quality and linked object ID
        /// are all present; otherwise the entity is ignored silently.
        /// </summary>
        private static void TryCreateCubeReflectionMaps(List<CubeReflectionMap> cubeReflectionMaps, SceneEntity sceneEntity)
        {            
            Float3 position = default(Float3);
            string quality;
            bool isGlobal;
            int linkedObjectID;
            // All four lookups must succeed, evaluated left to right with short-circuiting.
            if (sceneEntity.Parameters.TryGetParameter("CM_POS", out position) && sceneEntity.Parameters.TryGetParameter("CM_IsGl", out isGlobal) && sceneEntity.Parameters.TryGetParameter("CM_Q", out quality) && sceneEntity.Parameters.TryGetParameter("CM_LOID", out linkedObjectID))
            {
                ICubeReflectionMapGeometryProxy proxy = null;

                string proxyType;
                // An AABB proxy is created only for proxy type CM_PT_AABB; missing corner
                // parameters leave that corner at the default Float3.
                if (sceneEntity.Parameters.TryGetParameter("CM_PT", out proxyType) && proxyType == "CM_PT_AABB")
                {
                    Float3 aabbMin = default(Float3);
                    Float3 aabbMax = default(Float3);
                    sceneEntity.Parameters.TryGetParameter("CM_AABB_MIN", out aabbMin);
                    sceneEntity.Parameters.TryGetParameter("CM_AABB_MAX", out aabbMax);
                    proxy = new CubeReflectionMapAabbProxy(new BoundingBoxN<Float3>(aabbMin, aabbMax));
                }

                CubeReflectionMapQuality cubeReflectionMapQuality;
                // Any quality other than CM_LQ or CM_HQ throws ArgumentOutOfRangeException, which
                // is not caught in ProcessScene.
                switch (quality)
                {
                    case "CM_LQ":
                        cubeReflectionMapQuality = CubeReflectionMapQuality.Low;
                        break;
                    case "CM_HQ":
                        cubeReflectionMapQuality = CubeReflectionMapQuality.High;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                };

                cubeReflectionMaps.Add(new CubeReflectionMap(position, isGlobal, cubeReflectionMapQuality, proxy, linkedObjectID));
            }
        }

        /// <summary>
        /// Opaque entities are grouped by shader features. Within each group they are sorted so
        /// entities sharing a diffuse map sit together, and the groups themselves are reordered
        /// with CompareShaderFeatures. Semitransparent entities are flattened into feature and
        /// entity pairs and ordered by the camera-based DrawingEntityRanger.
        /// </summary>
        private void GroupAndSortEntities(Scene.Scene scene, BaseCamera camera, Direct3D11FrameStagesCommonData commonData, out Dictionary<ShaderFeatures, List<DrawingEntity>> opaque, out List<Tuple<ShaderFeatures, DrawingEntity>> semitransparent)
        {
            Dictionary<ShaderFeatures, List<DrawingEntity>> opaqueForward;
            Dictionary<ShaderFeatures, List<DrawingEntity>> semitransparentHolder;
            LightingDrawingEffect.GroupEntitiesByFeatures(scene, commonData.Entities, out opaqueForward, out semitransparentHolder);

            // The ranger is built from the entity list, camera and per-entity boxes, and is used
            // only for the semitransparent sort.
            var drawingEntityRanger = new DrawingEntityRanger(commonData.Entities, camera, commonData.SceneBB.EntitiesBBoxes);
            foreach (List<DrawingEntity> drawingEntities in opaqueForward.Values)
            {
                drawingEntities.Sort(CompareDrawingEntities);
            }

            // List.Sort is not stable, so keys that compare equal may come out in any relative
            // order.
            List<ShaderFeatures> opaqueForwardKeys = opaqueForward.Keys.ToList();
            opaqueForwardKeys.Sort(CompareShaderFeatures);
            opaque = new Dictionary<ShaderFeatures, List<DrawingEntity>>();
            foreach (ShaderFeatures key in opaqueForwardKeys)
            {
                opaque.Add(key, opaqueForward[key]);
            }

            // Each pair keeps its feature key, because after the range sort the entities are no
            // longer grouped by features.
            semitransparent = new List<Tuple<ShaderFeatures, DrawingEntity>>();
            foreach (KeyValuePair<ShaderFeatures, List<DrawingEntity>> pair in semitransparentHolder)
            {
                foreach (var drawingEntity in pair.Value)
                {
                    semitransparent.Add(new Tuple<ShaderFeatures, DrawingEntity>(pair.Key, drawingEntity));
                }
            }
            semitransparent.Sort(drawingEntityRanger);
        }

        /// <summary>
        /// Copies the defaults and replaces each field whose scene property exists, so a scene with
        /// no such properties gets SceneEntityCreationInfo.Default.
        /// </summary>
        private SceneEntityCreationInfo GetSceneEntityCreationInfo(Scene.Scene scene)
        {
            var result = SceneEntityCreationInfo.Default;

            bool planeReflectionIsEnabled;
            if (scene.Properties.TryGetParameter("PREnabled", out planeReflectionIsEnabled))
            {
                result.PlaneReflectionIsEnabled = planeReflectionIsEnabled;
            }

            float planeReflectionLevel1ReflectivityLimit;
            if (scene.Properties.TryGetParameter("PRL1Lim", out planeReflectionLevel1ReflectivityLimit))
            {
                result.PlaneReflectionLevel1ReflectivityLimit = planeReflectionLevel1ReflectivityLimit;
            }

            float planeReflectionLevel2ReflectivityLimit;
            if (scene.Properties.TryGetParameter("PRL2Lim", out planeReflectionLevel2ReflectivityLimit))
            {
                result.PlaneReflectionLevel2ReflectivityLimit = planeReflectionLevel2ReflectivityLimit;
            }

            float planeReflectionLevel1GlossinessLimit;
            if (scene.Properties.TryGetParameter("PRL1LimGloss", out planeReflectionLevel1GlossinessLimit))
            {
                result.PlaneReflectionLevel1GlossinessLimit = planeReflectionLevel1GlossinessLimit;
            }

            float planeReflectionLevel2GlossinessLimit;
            if (scene.Properties.TryGetParameter("PRL2LimGloss", out planeReflectionLevel2GlossinessLimit))
            {
                result.PlaneReflectionLevel2GlossinessLimit = planeReflectionLevel2GlossinessLimit;
            }

            float planeReflectionExtentLimit;
            if (scene.Properties.TryGetParameter("PRExtLim", out planeReflectionExtentLimit))
            {
                result.PlaneReflectionExtentLimit = planeReflectionExtentLimit;
            }

            bool surfaceReflectionIsEnabled;
            if (scene.Properties.TryGetParameter("SREnabled", out surfaceReflectionIsEnabled))
            {
                result.SurfaceReflectionIsEnabled = surfaceReflectionIsEnabled;
            }

            float surfaceReflectionReflectivityLimit;
            if (scene.Properties.TryGetParameter("SRReflLim", out surfaceReflectionReflectivityLimit))
            {
                result.SurfaceReflectionReflectivityLimit = surfaceReflectionReflectivityLimit;
            }

            return result;
        }

        /// <summary>
        /// Per-frame limits that decide which geometry gets plane reflections and surface cube map
        /// reflections.
        /// </summary>
        private struct SceneEntityCreationInfo
        {
            public bool PlaneReflectionIsEnabled;
            public float PlaneReflectionLevel1ReflectivityLimit;
            public float PlaneReflectionLevel2ReflectivityLimit;
            public float PlaneReflectionLevel1GlossinessLimit;
            public float PlaneReflectionLevel2GlossinessLimit;
            public float PlaneReflectionExtentLimit;
            public bool SurfaceReflectionIsEnabled;
            public float SurfaceReflectionReflectivityLimit;

            /// <summary>
            /// These defaults give MaxPlaneReflectionLevel 2 in the build properties, since both
            /// reflectivity limits are below 1.
            /// </summary>
            public static SceneEntityCreationInfo Default => new SceneEntityCreationInfo
            {
                PlaneReflectionIsEnabled = true,
                PlaneReflectionLevel1ReflectivityLimit = 0.05f,
                PlaneReflectionLevel2ReflectivityLimit = 0.10f,
                PlaneReflectionLevel1GlossinessLimit = 0.10f,
                PlaneReflectionLevel2GlossinessLimit = 0.10f,
                PlaneReflectionExtentLimit = 10.0f,
                SurfaceReflectionIsEnabled = true,
                SurfaceReflectionReflectivityLimit = 0.05f
            };
        }

        /// <summary>
        /// Builds a DrawingEntity from the entity's parameters, reading mesh, material values,
        /// textures, reflection setup, billboard transform, shadow casting and the opaque or alpha
        /// state. It fails only when there is no meshKey resource key. Qualifying planar mirrors
        /// are registered in planeMirrors.
        /// </summary>
        private bool TryCreateDrawingEntity(Scene.Scene scene, SceneEntity sceneEntity, Direct3D11FrameStagesCommonData commonData, CameraInfoProvider cameraInfoProvider, int sceneEntityIndex, ref SceneEntityCreationInfo creationInfo, PlaneReflectionSetsCollection planeMirrors, bool isFastRenderModeEnabled, bool isGlobalReflectionEnabled, out DrawingEntity drawingEntity)
        {
            bool boolValue;
            string stringValue;
            float floatValue;

            Float4 vec4Value = default(Float4);
            int intValue;

            string uniqueName;
            // Without a mesh key, no entity is created and the caller skips this scene entity.
            if (!sceneEntity.Parameters.TryGetParameterResourceKey("meshKey", out uniqueName))
            {
                drawingEntity = null;
                return false;
            }

            drawingEntity = new DrawingEntity(sceneEntity.Name, sceneEntity.DatamodelName, sceneEntityIndex)
            {
                Mesh = (MeshResource) TypeSpecifiedResources.AssetManager.Find(uniqueName)
            };

            // Diffuse RGB is converted from sRGB to linear, and alpha is kept.
            if (sceneEntity.Parameters.TryGetParameter("Diffuse", out vec4Value))
            {
                drawingEntity.Diffuse = new Float4(D3D11Tools.SRgbToLinear(vec4Value.RGB()), vec4Value.A);
            }

            if (sceneEntity.Parameters.TryGetParameter("Ambient", out floatValue))
            {
                drawingEntity.Ambient = floatValue;
            }

            if (sceneEntity.Parameters.TryGetParameter("Emissive", out floatValue))
            {
                drawingEntity.Emissive = floatValue;
            }

            if (sceneEntity.Parameters.TryGetParameter("Transparency", out floatValue))
            {
                drawingEntity.Transparency = floatValue;
            }

            // The reflectivity local keeps the raw value even if the Fresnel step below lowers the
            // entity's Reflectivity; plane and surface reflection checks use this raw value.
            float reflectivity = 0;
            if (sceneEntity.Parameters.TryGetParameter("Reflectivity", out floatValue))
            {
                drawingEntity.Reflectivity = floatValue;
                reflectivity = floatValue;
            }

            if (sceneEntity.Parameters.TryGetParameter("BrdfZeroDegreeReflectivity", out floatValue))
            {
                drawingEntity.Brdf0Degree = floatValue;
            }

            if (sceneEntity.Parameters.TryGetParameter("BrdfNinetyDegreeReflectivity", out floatValue))
            {
                drawingEntity.Brdf90Degree = floatValue;
            }

            if (sceneEntity.Parameters.TryGetParameter("brdf_curve", out floatValue))
            {
                drawingEntity.BrdfCurve = floatValue;
            }

            if (sceneEntity.Parameters.TryGetParameterResourceKey("DiffuseMap", out stringValue))
            {
                drawingEntity.DiffuseMap = (Texture2DResource) TypeSpecifiedResources.AssetManager.Find(stringValue);
            }

            if (sceneEntity.Parameters.TryGetParameterResourceKey("StaticCubemapKey", out stringValue))
            {
                drawingEntity.StaticCubemap = (Texture2DResource) TypeSpecifiedResources.AssetManager.Find(stringValue);
                drawingEntity.HasCubeMapReflection = true;
            }

            // The glossiness local stays 0 when the parameter is missing, which fails any positive
            // glossiness limit.
            float glossiness = 0;
            if (sceneEntity.Parameters.TryGetParameter("Glossiness", out floatValue))
            {
                drawingEntity.Glossiness = floatValue;
                glossiness = floatValue;
            }

            // Read both keys to support displacement map
            if (sceneEntity.Parameters.TryGetParameterResourceKey("BumpMap", out stringValue))
            {
                // If both BumpMap and NormalMap are present, the NormalMap texture wins because it
                // is read second.
                drawingEntity.NormalMap = (Texture2DResource)TypeSpecifiedResources.AssetManager.Find(stringValue);
            }
            if (sceneEntity.Parameters.TryGetParameterResourceKey("NormalMap", out stringValue))
            {
                drawingEntity.NormalMap = (Texture2DResource) TypeSpecifiedResources.AssetManager.Find(stringValue);
            }
            // Example: BumpFactor 0.2 gives a HightMapFactor of 0.2 * 25 = 5.
            if (sceneEntity.Parameters.TryGetParameter("BumpFactor", out floatValue))
            {
                drawingEntity.HightMapFactor = floatValue * 25f;
            }
            {
                // The displacement texture is used only when no bump or normal map was found, and
                // its factor is scaled by 25 in the same way.
                if (sceneEntity.Parameters.TryGetParameterResourceKey("DisplacementMap", out stringValue) && drawingEntity.NormalMap == null) // Special case where height texture is separate from the bump texture
                {
                    drawingEntity.NormalMap = (Texture2DResource)TypeSpecifiedResources.AssetManager.Find(stringValue);
                    if (sceneEntity.Parameters.TryGetParameter("DisplacementFactor", out floatValue))
                    {
                        drawingEntity.HightMapFactor = floatValue * 25f;
                    }
                }
            }

            if (sceneEntity.Parameters.TryGetParameterResourceKey("ReflectionMap", out stringValue))
            {
                drawingEntity.ReflectionMap = (Texture2DResource) TypeSpecifiedResources.AssetManager.Find(stringValue);
            }

            if (sceneEntity.Parameters.TryGetParameterResourceKey("GlossinessMap", out stringValue))
            {
                drawingEntity.GlossinessMap = (Texture2DResource) TypeSpecifiedResources.AssetManager.Find(stringValue);
            }

            if (sceneEntity.Parameters.TryGetParameter("Specular", out floatValue))
            {
                drawingEntity.Specular = floatValue;
            }

            if (sceneEntity.Parameters.TryGetParameter("refl_is_metal", out boolValue))
            {
                drawingEntity.MetalMode = boolValue;
            }

            if (sceneEntity.Parameters.TryGetParameter("Wireframe", out boolValue))
            {
                drawingEntity.WireFrame = boolValue;
            }

            if (sceneEntity.Parameters.TryGetParameter("Doublesided", out boolValue))
            {
                drawingEntity.MaterialDoublesided = boolValue;
            }

            if (sceneEntity.Parameters.TryGetParameter("Description", out stringValue))
            {
                drawingEntity.MaterialDescription = stringValue;
            }

            if (sceneEntity.Parameters.TryGetParameter("ParallaxFactor", out floatValue))
            {
                drawingEntity.ParallaxFactor = floatValue;
            }

            // The scene multiplier scales the entity's factor. For example, 0.5 times 2 gives 1;
            // if the entity has no factor, the existing value is scaled.
            if (scene.Properties.TryGetParameter("ParallaxFactorMultiplier", out floatValue))
            {
                drawingEntity.ParallaxFactor *= floatValue;
            }

            if (scene.Properties.TryGetParameter("ParallaxLODThreshold", out intValue))
            {
                drawingEntity.ParallaxLODThreshold = intValue;
            }

            if (scene.Properties.TryGetParameter("ParallaxMinSamples", out intValue))
            {
                drawingEntity.ParallaxMinSamples = intValue;
            }

            if (scene.Properties.TryGetParameter("ParallaxMaxSamples", out intValue))
            {
                drawingEntity.ParallaxMaxSamples = intValue;
            }

            //Process Fresnel on drawing
            bool useFresnel = false;
            // With Fresnel on, reflective but not very glossy materials have their Reflectivity
            // cut to a quarter, with a floor of 0.25.
            if (sceneEntity.Parameters.TryGetParameter("brdf_fresnel", out useFresnel))
            {
                if (useFresnel)
                {
                    float minValForFresnel = 0.25f;
                    // Example: reflectivity 0.8 gives 0.2, raised to 0.25; reflectivity 2.0 gives
                    // 0.5. Glossiness is read from the entity, so a missing parameter uses the
                    // entity's own default.
                    if (reflectivity > minValForFresnel && drawingEntity.Glossiness < 0.9f)
                    {
                        float newVal = reflectivity / 4;
                        if (newVal < minValForFresnel)
                        {
                            newVal = minValForFresnel;
                        }
                        drawingEntity.Reflectivity = newVal;
                    }
                }
            }


            int linkedObjectID;
            if (sceneEntity.Parameters.TryGetParameter("InternalID", out linkedObjectID))
            {
                drawingEntity.LinkedObjectID = linkedObjectID;
            }

            // && binds tighter than ||, so this is true when a normal map exists together with
            // either a glossiness map or glossiness below 1.
            bool hasApproximatedLocalProbe = drawingEntity.NormalMap != null && drawingEntity.GlossinessMap != null || drawingEntity.NormalMap != null && glossiness < 1;
            float calculationReflectivity = reflectivity;

            //Calculate reflectivity of plane marked as mirror
            string materialTemplate = string.Empty;
            sceneEntity.Parameters.TryGetParameter("Template", out materialTemplate);
            if (materialTemplate == null)
            {
                materialTemplate = string.Empty;
            }
            // For fully reflective materials with a reflection map, the reflectivity used for the
            // checks below may be replaced by a value looked up from the upper-cased template and
            // variation names.
            if (calculationReflectivity >= 1.0f && drawingEntity.ReflectionMap != null)
            {
                string variationName = String.Empty;
                sceneEntity.Parameters.TryGetParameter("Variation", out variationName);
                float? templateReflectivity = MaterialUtil.GetReflectionCorrespondingToMaterialTemplate(materialTemplate.ToUpper(), (variationName ?? string.Empty).ToUpper());
                if(templateReflectivity != null)
                {
                    calculationReflectivity = templateReflectivity.Value;
                }
            }

            // A planar reflection requires all of the following: plane reflection enabled, no
            // approximated local probe, no transparency, and reflectivity and glossiness at or
            // above the level 1 limits.
            bool isPlanarReflection = creationInfo.PlaneReflectionIsEnabled && !hasApproximatedLocalProbe && drawingEntity.Transparency <= 0 && calculationReflectivity >= creationInfo.PlaneReflectionLevel1ReflectivityLimit && glossiness >= creationInfo.PlaneReflectionLevel1GlossinessLimit;
            if (isPlanarReflection && sceneEntity.Parameters.TryGetParameter("PlanarReflection", out boolValue) && boolValue)
            {
                if (sceneEntity.Parameters.TryGetParameter("REFL_P_Plane", out vec4Value))
                {
                    // The world-space box gives the mirror's extent, which is used for the size
                    // test and stored with the mirror.
                    BoundingBoxN<Float3> bbox = sceneEntity.Cullable.CalculateBoundingBox(sceneEntity.Transform);
                    Float3 size = bbox.Maximum - bbox.Minimum;
                    var sizeSortedList = new List<float> {size.X, size.Y, size.Z};
                    sizeSortedList.Sort();
                    // After sorting, index 1 is the middle extent, so dim is the middle size. For
                    // example, extents (0, 20, 15) give dim 15, which passes the default limit of
                    // 10.
                    float dim = Math.Min(sizeSortedList[1], sizeSortedList[2]);
                    bbox = new BoundingBoxN<Float3>(bbox.Minimum - new Float3(1), bbox.Maximum); // fix for mirrors with 0 base plane ( thing primitives for example )

                    // Small planar surfaces stay ordinary geometry and keep HasPlaneReflection
                    // false.
                    if (dim > creationInfo.PlaneReflectionExtentLimit)
                    {
                        drawingEntity.HasPlaneReflection = true;

                        var planeReflection = new PlaneReflection
                        {
                            Reflectivity = reflectivity,
                            Glossiness = glossiness,
                            ReflectionPlane = new Plane(vec4Value),
                            BoundingBox = bbox,
                            BoundingSphere = sceneEntity.Cullable.CalculateBoundingSphere(sceneEntity.Transform),
                            AssociatedSceneEntityName = sceneEntity.Name,
                            LinkedObjectID = drawingEntity.LinkedObjectID
                        };

                        // The index returned by the mirror collection links this entity to its
                        // reflection set.
                        drawingEntity.PlaneReflectionSetIndex = planeMirrors.AddMirror(planeReflection);
                    }
                }
            }

            // Fast render mode replaces plane reflections with cube map reflection for surfaces
            // that pass the same level 1 limits, but only when global reflection is enabled.
            if (isFastRenderModeEnabled && isGlobalReflectionEnabled && drawingEntity.Transparency <= 0 && calculationReflectivity >= creationInfo.PlaneReflectionLevel1ReflectivityLimit && glossiness >= creationInfo.PlaneReflectionLevel1GlossinessLimit)
            {
                drawingEntity.HasCubeMapReflection = true;
                if (drawingEntity.MaterialDescription == "MIRROR")
                {
                    drawingEntity.Glossiness = 0.8f;
                    drawingEntity.MaterialDescription = "CROME";
                    drawingEntity.Diffuse = new Float4(0.005f, 0.005f, 0.005f, 1.0f);
                }
            }

            // Surface cube map reflection applies to entities without a plane reflection, or with
            // a normal map. It also needs surface reflection enabled, reflectivity at or above its
            // limit, and CubeMapReflection set to true.
            if ((!drawingEntity.HasPlaneReflection || drawingEntity.NormalMap != null) && creationInfo.SurfaceReflectionIsEnabled && reflectivity >= creationInfo.SurfaceReflectionReflectivityLimit && sceneEntity.Parameters.TryGetParameter("CubeMapReflection", out boolValue) && boolValue)
            {
                drawingEntity.HasCubeMapReflection = true;
                if (sceneEntity.Parameters.TryGetParameter("IsReflProbSource", out boolValue) && boolValue)
                {
                    drawingEntity.IsCubeMapLocal = true;
                }
            }

            Float4x4 modifiedTransformMatrix = sceneEntity.Transform;
            // A billboard keeps only the entity's origin. With no rotation axis it is fully
            // rotated to face the camera; with an axis it turns only around that axis.
            if (sceneEntity.Parameters.TryGetParameter("IsBillboard", out boolValue) && boolValue)
            {
                Float3 zero = Float3.Zero.TransformCoordinate(modifiedTransformMatrix);
                Float3 axis = Float3.Zero;
                sceneEntity.Parameters.TryGetParameter("RotationAxis", out axis);
                if (axis == Float3.Zero)
                {
                    modifiedTransformMatrix = Float4x4.Billboard(zero, cameraInfoProvider.Position, cameraInfoProvider.Up, cameraInfoProvider.Direction);
                }
                else
                {
                    // The axis-aligned billboard is built around the negated axis and then
                    // pre-multiplied by a uniform -1 scale, which mirrors it through the origin.
                    modifiedTransformMatrix = Float4x4.AxisAlignedBillboard(cameraInfoProvider.Position, cameraInfoProvider.Up, zero, -axis, false, false);
                    modifiedTransformMatrix = Float4x4.Scaling(-1, -1, -1) * modifiedTransformMatrix;
                }
            }

            drawingEntity.Transform = modifiedTransformMatrix;


            // Matching is case-insensitive. Only NotCast disables shadow casting, and every other
            // value, including Cast, enables it. Without the parameter, the entity's default is
            // kept.
            if (sceneEntity.Parameters.TryGetParameter("CastShadowOverride", out stringValue))
            {
                if (Util.CompareNoCase(stringValue, "Cast"))
                {
                    drawingEntity.IsCastShadows = true;
                }
                else if (Util.CompareNoCase(stringValue, "NotCast"))
                {
                    drawingEntity.IsCastShadows = false;
                }
                else
                {
                    drawingEntity.IsCastShadows = true;
                }
            }

            if (sceneEntity.Parameters.TryGetParameter("Vxgi_UsedWithVoxelization", out boolValue))
            {
                drawingEntity.Vxgi_UsedWithVoxelization = boolValue;
            }

            // Entities are drawn with alpha if transparency is above float.Epsilon, or if the
            // diffuse map has an alpha channel and the template does not contain TILE.
            bool drawsWithAlpha = drawingEntity.Transparency > float.Epsilon || (drawingEntity.DiffuseMap != null && drawingEntity.DiffuseMap.HasAlphaChannel && !materialTemplate.Contains("TILE"));
            bool drawsWithAlphaTest = drawingEntity.DiffuseMap != null && drawingEntity.DiffuseMap.IsBh16;
            
            drawingEntity.IsOpaque = !drawsWithAlpha;
            drawingEntity.IsAlphaTest = drawingEntity.IsOpaque && drawsWithAlphaTest;

            return true;
        }

        /// <summary>
        /// Turns an enabled light entity into a LightShaderStruct and appends it to
        /// commonData.Lights. Along the way it may add IES table entries and register the light in
        /// the shadow or GI source lists. It returns false only for disabled entities or ones
        /// without LS_TYPE.
        /// </summary>
        private static bool TryCreateLight(SceneEntity sceneEntity, float luminanceMultiplier, Direct3D11FrameStagesCommonData commonData, BoundingSphere sceneBounds, List<LightSourceInfo> shadowMapSources, List<LightSourceInfo> giSources, bool isGIEnabled, bool isFastRenderModeEnabled)
        {
            // Disabled lights add nothing, so they cast no shadows and produce no IES entries.
            if(!sceneEntity.IsEnabled)
            {
                return false;
            }

            bool castShywow;
            sceneEntity.Parameters.TryGetParameter("IsRecessedLight", out castShywow);

            string type;
            // A light without LS_TYPE is ignored.
            if (sceneEntity.Parameters.TryGetParameter("LS_TYPE", out type))
            {
                var shaderStruct = new LightShaderStruct();
                if (sceneEntity.Parameters.TryGetParameter("LS_TYPE", out type))
                {
                    // The type strings map to numeric codes that the later switches compare
                    // against LightEmitterType values. An unmatched string leaves the default
                    // code, which takes the throwing default branch below unless it matches a
                    // listed case.
                    switch (type)
                    {
                        case "LS_P":
                            shaderStruct.type = 1;
                            break;
                        case "LS_S":
                            shaderStruct.type = 2;
                            break;
                        case "LS_D":
                            shaderStruct.type = 3;
                            break;
                        case "LS_S_OD":
                            shaderStruct.type = 5;
                            break;
                        default:
                            break;
                    }
                }

                Float4 srgbColor = default(Float4);
                // Colour is linearised and scaled by the multiplier. For example, linear (0.5,
                // 0.5, 0.5) becomes (50, 50, 50) under deferred shading.
                if (sceneEntity.Parameters.TryGetParameter("Color", out srgbColor))
                {
                    float multiplier = luminanceMultiplier;
                    shaderStruct.color = D3D11Tools.SRgbToLinear(srgbColor.RGB()) * multiplier;
                }

                Float3 position = default(Float3);
                if (sceneEntity.Parameters.TryGetParameter("Position", out position))
                {
                    shaderStruct.position = position;
                }

                Float3 direction = default(Float3);
                if (sceneEntity.Parameters.TryGetParameter("Direction", out direction))
                {
                    shaderStruct.direction = direction;
                }

                // Sphere area lights always point straight down, whatever direction was read.
                if (shaderStruct.type == LightEmitterType.SphereAreaLight)
                {
                    direction = new Float3(0, -1, 0);
                    shaderStruct.direction = direction;
                }

                float radius;
                if (sceneEntity.Parameters.TryGetParameter("Radius", out radius))
                {
                    shaderStruct.attenuationRadius = radius;
                }

                bool isShadowCaster;
                if (!sceneEntity.Parameters.TryGetParameter("IsShadowSource", out isShadowCaster))
                {
                    isShadowCaster = false;
                }

                bool isGISource;
                if (!sceneEntity.Parameters.TryGetParameter("IsGISource", out isGISource))
                {
                    isGISource = false;
                }

                float outerConeAngle = 0;
                bool isMSIesMap;
                // IES lights turn point and spot types into their IES variants and append their
                // angle and candela table to the shared lists in commonData.
                if (sceneEntity.Parameters.TryGetParameter("IesMap", out isMSIesMap) && isMSIesMap)
                {
                    switch (shaderStruct.type)
                    {
                        case LightEmitterType.PointLight: shaderStruct.type = LightEmitterType.PointLightIES; break;
                        case LightEmitterType.SpotLight: shaderStruct.type = LightEmitterType.SpotLightIES; break;
                    }

                    // The light's table starts at iesOffset, the current list length, and spans
                    // entriesCount entries, so the shader can index each light's slice of the
                    // shared arrays.
                    int entriesCount = sceneEntity.Parameters.GetParameterInteger("VerticalAnglesCount");
                    float cdInverse = sceneEntity.Parameters.GetParameterFloat("CandelaMultiplier");
                    uint iesOffset = (uint)commonData.IesCosAngles.Count;
                    Float3 angleCandelas = default(Float3);
                    // Component 1 is an angle in degrees, stored as its cosine (for example, 60°
                    // gives 0.5). Component 2 is a candela value scaled by CandelaMultiplier.
                    for (int entry = 0; entry < entriesCount; entry++)
                    {
                        sceneEntity.Parameters.TryGetParameter("AngleCandelasItem" + entry, out angleCandelas);
                        commonData.IesCosAngles.Add((float)System.Math.Cos(angleCandelas[1] / 180f * System.Math.PI));
                        commonData.IesCandelas.Add(angleCandelas[2] * cdInverse);
                    }

                    // Spot IES lights take cone cosines of half the inner and outer angles.
                    // Defaults are π/2 for the inner angle and 0.6π for the outer angle, which
                    // also sizes the bounds.
                    switch (shaderStruct.type)
                    {
                        case LightEmitterType.SpotLightIES:
                            {
                                float innerConeAngle;
                                if (!sceneEntity.Parameters.TryGetParameter("InnerConeAngle", out innerConeAngle))
                                {
                                    innerConeAngle = MathF.Pi / 2.0f;
                                }

                                if (!sceneEntity.Parameters.TryGetParameter("OuterConeAngle", out outerConeAngle))
                                {
                                    outerConeAngle = MathF.Pi / 2.0f + MathF.Pi / 10.0f;
                                }

                                shaderStruct.SetupDirectionalIesLightParameters(iesOffset, (uint)entriesCount, MathF.Cos(innerConeAngle / 2.0f), MathF.Cos(outerConeAngle / 2.0f));
                                BoundingSphere bb = Util.CalculateSpotLightBouningBox(shaderStruct.position, shaderStruct.direction, radius, outerConeAngle);
                                shaderStruct.bounds = new Float4(bb.Center, bb.Radius);
                            }
                            break;
                        case LightEmitterType.PointLightIES:
                            {
                                // For point IES lights the cone parameters are stored as read,
                                // without cosine conversion, and the direction is fixed downward.
                                float cosInnerConeAngle = 0;
                                sceneEntity.Parameters.TryGetParameter("InnerConeAngle", out cosInnerConeAngle);
                                sceneEntity.Parameters.TryGetParameter("OuterConeAngle", out outerConeAngle);
                                shaderStruct.cosInnerConeAngle = cosInnerConeAngle;
                                shaderStruct.cosOuterConeAngle = outerConeAngle;
                                shaderStruct.direction = new Float3(0, -1, 0);
                                shaderStruct.bounds = new Float4(shaderStruct.position, radius);
                                shaderStruct.SetupOmnidirectionalIesLightParameters(iesOffset, (uint)entriesCount);
                            }
                            break;
                    }
                }

                // Missing Lumen defaults to 15000 for every type.
                float lumen;
                if (!sceneEntity.Parameters.TryGetParameter("Lumen", out lumen))
                {
                    lumen = 15000;
                }

                // Sets up the intensity and the bounding sphere for each type; IES types were
                // handled above, and unknown codes throw.
                switch (shaderStruct.type)
                {
                    case LightEmitterType.SpotLight:
                        {
                            float innerConeAngle;
                            if (!sceneEntity.Parameters.TryGetParameter("InnerConeAngle", out innerConeAngle))
                            {
                                innerConeAngle = MathF.Pi / 2.0f;
                            }

                            if (!sceneEntity.Parameters.TryGetParameter("OuterConeAngle", out outerConeAngle))
                            {
                                outerConeAngle = MathF.Pi / 2.0f + MathF.Pi / 10.0f;
                            }

                            // Example with defaults: inner π/2 gives cos(π/4) ≈ 0.707, and outer
                            // 0.6π gives cos(0.3π) ≈ 0.588.
                            shaderStruct.SetupSpotLightParameters(lumen, MathF.Cos(innerConeAngle / 2.0f), MathF.Cos(outerConeAngle / 2.0f));

                            BoundingSphere bb = Util.CalculateSpotLightBouningBox(shaderStruct.position, shaderStruct.direction, radius, outerConeAngle);
                            shaderStruct.bounds = new Float4(bb.Center, bb.Radius);
                        }
                        break;
                    case LightEmitterType.PointLight:
                        shaderStruct.SetupPointLightParameters(lumen);
                        shaderStruct.bounds = new Float4(shaderStruct.position, radius);
                        break;
                    case LightEmitterType.SphereAreaLight:
                        {
                            float fullConeAngle = MathF.Pi * 2.0f;
                            outerConeAngle = 2.0f;

                            // The two cosines passed are cos(2π) = 1 and cos(2.0) ≈ -0.416; the
                            // 2.0 radian outer angle also sizes the bounds.
                            shaderStruct.SetupSpotLightParameters(lumen, MathF.Cos(fullConeAngle), MathF.Cos(outerConeAngle));

                            BoundingSphere bb = Util.CalculateSpotLightBouningBox(shaderStruct.position, shaderStruct.direction, radius, outerConeAngle);
                            shaderStruct.bounds = new Float4(bb.Center, bb.Radius);
                        }
                        break;
                    case LightEmitterType.DirectionalLight:
                        if (!sceneEntity.Parameters.TryGetParameter("Lumen", out lumen))
                        {
                            lumen = 15000;
                        }

                        shaderStruct.SetupDirectionalLightParameters(lumen);
                        shaderStruct.bounds = Float4.Zero;
                        break;
                    case LightEmitterType.SpotLightIES:
                    case LightEmitterType.PointLightIES:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // No shadow map yet; SetupCommonDataInternal assigns the slice offset later from
                // the stored shadow light infos.
                shaderStruct.smIndex = -1;

                // In fast render mode no light becomes a shadow or GI source.
                if (!isFastRenderModeEnabled)
                {
                    if ((isShadowCaster && commonData.ShadowMapsExternalResources != null) || (isGISource & isGIEnabled))
                    {
                        // Lights.Count is read before this light is appended at the end, so it
                        // equals this light's future index. shadowSourceIndex is the light's index
                        // in shadowMapSources, even when it is added only to GI.
                        int shaderStructIndex = commonData.Lights.Count;
                        int shadowSourceIndex = shadowMapSources.Count;

                        switch (shaderStruct.type)
                        {
                            case LightEmitterType.PointLight:
                                {
                                    LightSourceInfo cubeLight = new LightSourceInfo(LightSourceInfo.LightSourceKind.Omnidirectional, shaderStructIndex, shadowSourceIndex, position, shaderStruct.bounds.W, Float3.Zero, -1f, castShywow);
                                    if (isShadowCaster && commonData.ShadowMapsExternalResources != null)
                                    {
                                        shadowMapSources.Add(cubeLight);
                                    }

                                    if (isGISource & isGIEnabled)
                                    {
                                        giSources.Add(cubeLight);
                                    }
                                    break;
                                }
                            case LightEmitterType.SphereAreaLight:
                            case LightEmitterType.SpotLight:
                                {
                                    LightSourceInfo spotLight = new LightSourceInfo(LightSourceInfo.LightSourceKind.Directional, shaderStructIndex, shadowSourceIndex, position, radius, direction, outerConeAngle, castShywow);
                                    if (isShadowCaster && commonData.ShadowMapsExternalResources != null)
                                    {
                                        shadowMapSources.Add(spotLight);
                                    }

                                    if (isGISource & isGIEnabled)
                                    {
                                        giSources.Add(spotLight);
                                    }
                                    break;
                                }
                            case LightEmitterType.DirectionalLight:
                                {
                                    // The sun is placed from the scene bounds using a 15° (π/12)
                                    // cover angle, and its radius is float.MaxValue.
                                    float sunCoverAngle = MathF.Pi / 12.0f;
                                    Float3 finalPosition = RenderingTools.CalculateDirectionalLightPosition(sceneBounds, shaderStruct.direction, sunCoverAngle);
                                    LightSourceInfo sunLight = new LightSourceInfo(LightSourceInfo.LightSourceKind.SunDirectional, shaderStructIndex, shadowSourceIndex, finalPosition, float.MaxValue, direction, sunCoverAngle, castShywow);
                                    if (isShadowCaster && commonData.ShadowMapsExternalResources != null)
                                    {
                                        shadowMapSources.Add(sunLight);
                                    }

                                    if (isGISource & isGIEnabled)
                                    {
                                        giSources.Add(sunLight);
                                    }
                                    break;
                                }
                            case LightEmitterType.SpotLightIES:
                                {
                                    var angleCandelaCount = sceneEntity.Parameters.GetParameterInteger("VerticalAnglesCount");
                                    // Finds the widest angle in the IES table as the smallest
                                    // cosine; starting at 1 means an empty table gives an angle of
                                    // 0.
                                    float cosMaxTraceAngle = 1.0f;

                                    Float3 angleCandela = default(Float3);
                                    for (int angleCandelaIndex = 0; angleCandelaIndex < angleCandelaCount; angleCandelaIndex++)
                                    {
                                        sceneEntity.Parameters.TryGetParameter("AngleCandelasItem" + angleCandelaIndex, out angleCandela);
                                        var cosAngle = System.Math.Cos(angleCandela[1] / 180f * System.Math.PI);
                                        if (cosAngle < cosMaxTraceAngle)
                                        {
                                            cosMaxTraceAngle = (float)cosAngle;
                                        }
                                    }

                                    float sourceRadius = shaderStruct.bounds.W;
                                    // Example: a table reaching 90° gives cos 0 and acos π/2, so a
                                    // trace cone of π, which is then capped by outerConeAngle
                                    // (0.6π with defaults).
                                    outerConeAngle = System.Math.Min((float)System.Math.Acos(cosMaxTraceAngle) * 2.0f, outerConeAngle);
                                    if (direction.X == 0 && direction.Y == 0 && direction.Z == 0)
                                    {
                                        direction = new Float3(0, -1, 0);
                                    }

                                    LightSourceInfo spotLight = new LightSourceInfo(LightSourceInfo.LightSourceKind.Directional, shaderStructIndex, shadowSourceIndex, position, sourceRadius, direction, outerConeAngle, castShywow);
                                    if (isShadowCaster && commonData.ShadowMapsExternalResources != null)
                                    {
                                        shadowMapSources.Add(spotLight);
                                    }

                                    if (isGISource & isGIEnabled)
                                    {
                                        giSources.Add(spotLight);
                                    }
                                    break;
                                }
                            case LightEmitterType.PointLightIES:
                                {
                                    float sourceRadius = shaderStruct.bounds.W;
                                    LightSourceInfo pointLight = new LightSourceInfo(LightSourceInfo.LightSourceKind.Omnidirectional, shaderStructIndex, shadowSourceIndex, position, sourceRadius, Float3.Zero, -1.0f, castShywow);
                                    if (isShadowCaster && commonData.ShadowMapsExternalResources != null)
                                    {
                                        shadowMapSources.Add(pointLight);
                                    }

                                    if (isGISource & isGIEnabled)
                                    {
                                        giSources.Add(pointLight);
                                    }
                                    break;
                                }
                        }
                    }
                }

                // These optional shape and falloff values are copied only when present; otherwise
                // the struct's defaults stay.
                if (sceneEntity.Parameters.TryGetParameter("SourceRadius", out float sourceRadius2))
                {
                    shaderStruct.sourceRadius = sourceRadius2;
                }

                if (sceneEntity.Parameters.TryGetParameter("SourceLength", out sourceRadius2))
                {
                    shaderStruct.sourceLength = sourceRadius2;
                }

                if (sceneEntity.Parameters.TryGetParameter("FalloffExponent", out sourceRadius2))
                {
                    shaderStruct.falloffExponent = sourceRadius2;
                }

                if (sceneEntity.Parameters.TryGetParameter("MinRoughness", out sourceRadius2))
                {
                    shaderStruct.minRoughness = sourceRadius2;
                }

                Float2 mad = default(Float2);
                // The NaN argument is passed as this parameter's default value.
                if (sceneEntity.Parameters.TryGetParameter("DistanceFadeMAD", Float2.NaN, out mad))
                {
                    shaderStruct.distanceFadeMAD = mad;
                }

                if (sceneEntity.Parameters.TryGetParameter("InverseSquaredFalloff", out bool inverseSquaredFalloff))
                {
                    shaderStruct.inverseSquaredFalloff = inverseSquaredFalloff;
                }

                // The light is appended only after all fields are final, at the index recorded in
                // its LightSourceInfo.
                commonData.Lights.Add(shaderStruct);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first slice index for entry smIndex by summing the slices of all earlier
        /// entries: one for directional and sun lights, six for omnidirectional. For example,
        /// [Omni, Directional, Omni] gives 7 for index 2. Any other kind throws.
        /// </summary>
        private static int FindNextShadowMapIndex(LightSourceInfo[] lightSourceInfo, int smIndex)
        {
            int lastWrittenIndex = 0;
            for (int lightSourceInfoIndex = 0; lightSourceInfoIndex < smIndex; lightSourceInfoIndex++)
            {
                switch (lightSourceInfo[lightSourceInfoIndex].Kind)
                {
                    case LightSourceInfo.LightSourceKind.Directional:
                    case LightSourceInfo.LightSourceKind.SunDirectional:
                        lastWrittenIndex++;
                        break;
                    case LightSourceInfo.LightSourceKind.Omnidirectional:
                        lastWrittenIndex += 6;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return lastWrittenIndex;
        }

        /// <summary>
        /// Starts from HbaoParameters.Default and overrides each field found in the entity. Unknown
        /// resolution mode strings leave the default mode.
        /// </summary>
        private static HbaoParameters CreateHbaoParameters(ParametersSet entityParameters, float cameraAOV)
        {
            HbaoParameters parameters = HbaoParameters.Default;

            float tmpFloat;
            if (entityParameters.TryGetParameter("hbao_radius", out tmpFloat))
            {
                parameters.radius = tmpFloat;
            }

            int tmpInt32;
            if (entityParameters.TryGetParameter("hbao_stepSize", out tmpInt32))
            {
                parameters.stepSize = tmpInt32;
            }

            if (entityParameters.TryGetParameter("hbao_angleBias", out tmpFloat))
            {
                parameters.angleBias = tmpFloat;
            }

            if (entityParameters.TryGetParameter("hbao_strength", out tmpFloat))
            {
                parameters.strength = tmpFloat;
            }

            if (entityParameters.TryGetParameter("hbao_powerExponent", out tmpFloat))
            {
                parameters.powerExponent = tmpFloat;
            }

            if (entityParameters.TryGetParameter("hbao_resolutionMode", out string tmpStr))
            {
                switch (tmpStr)
                {
                    case "hbao_rm_hrAO":
                        parameters.resolutionMode = HbaoResolutionModes.HALF_RES_AO;
                        break;
                    case "hbao_rm_frAO":
                        parameters.resolutionMode = HbaoResolutionModes.FULL_RES_AO;
                        break;
                }
            }

            if (entityParameters.TryGetParameter("hbao_blurRadius", out tmpInt32))
            {
                parameters.blurRadius = tmpInt32;
            }

            if (entityParameters.TryGetParameter("hbao_blurSharpness", out tmpFloat))
            {
                parameters.blurSharpness = tmpFloat;
            }

            bool tmpBool;
            if (entityParameters.TryGetParameter("hbao_useBlending", out tmpBool))
            {
                parameters.useBlending = tmpBool;
            }

            // The camera's angle of view is always applied, regardless of the entity's parameters.
            parameters.cameraAOV = cameraAOV;

            return parameters;
        }

        /// <summary>
        /// Builds an Environment from an entity. It fails when EN_TYPE is missing or unknown, or
        /// when any type other than EN_SOLID has no mesh. Projection matrices are computed only
        /// when the MBS bounding sphere is present.
        /// </summary>
        public static bool TryCreateEnvironment(CameraInfoProvider cameraInfoProvider, SceneEntity sceneEntity, AssetManager assetManager, out Environment.Environment environment)
        {
            Float4 tmpFloat4 = default(Float4);
            float tmpFloat;
            Float3 tmpFloat3 = default(Float3);

            environment = default(Environment.Environment);

            string environmentType;
            // Without EN_TYPE the environment stays at its default and false is returned.
            if (!sceneEntity.Parameters.TryGetParameter("EN_TYPE", out environmentType))
            {
                return false;
            }

            if (sceneEntity.Parameters.TryGetParameter("HorizonHeight", out tmpFloat))
            {
                environment.HorizonHeight = tmpFloat;
            }

            if (sceneEntity.Parameters.TryGetParameter("GroundColor", out tmpFloat4))
            {
                environment.GroundColor = tmpFloat4;
            }

            if (sceneEntity.Parameters.TryGetParameter("Haze", out tmpFloat))
            {
                environment.Haze = tmpFloat;
            }

            if (sceneEntity.Parameters.TryGetParameter("HorizonBlur", out tmpFloat))
            {
                environment.HorizonBlur = tmpFloat;
            }

            if (sceneEntity.Parameters.TryGetParameter("Multiplier", out tmpFloat))
            {
                environment.Multiplier = tmpFloat;
            }

            if (sceneEntity.Parameters.TryGetParameter("NightColor", out tmpFloat4))
            {
                environment.NightColor = tmpFloat4;
            }

            if (sceneEntity.Parameters.TryGetParameter("RedBlueShift", out tmpFloat))
            {
                environment.RedBlueShift = tmpFloat;
            }

            if (sceneEntity.Parameters.TryGetParameter("RgbUnitConversion", out tmpFloat4))
            {
                environment.RgbUnitConversion = tmpFloat4;
            }

            if (sceneEntity.Parameters.TryGetParameter("Saturation", out tmpFloat))
            {
                environment.Saturation = tmpFloat;
            }

            if (sceneEntity.Parameters.TryGetParameter("SunDirection", out tmpFloat3))
            {
                environment.SunDirection = tmpFloat3;
            }

            if (sceneEntity.Parameters.TryGetParameter("SunDiskIntensity", out tmpFloat))
            {
                environment.SunDiskIntensity = tmpFloat;
            }

            if (sceneEntity.Parameters.TryGetParameter("SunDiskScale", out tmpFloat))
            {
                environment.SunDiskScale = tmpFloat;
            }

            if (sceneEntity.Parameters.TryGetParameter("SunGlowIntensity", out tmpFloat))
            {
                environment.SunGlowIntensity = tmpFloat;
            }

            if (sceneEntity.Parameters.TryGetParameter("Yaw", out tmpFloat))
            {
                environment.Yaw = tmpFloat;
            }

            string strTmp;
            if (sceneEntity.Parameters.TryGetParameterResourceKey("Texture", out strTmp) && !string.IsNullOrWhiteSpace(strTmp))
            {
                environment.Texture = (Texture2DResource) assetManager.Find(strTmp);
            }

            if (sceneEntity.Parameters.TryGetParameterResourceKey("Mesh", out strTmp) && !string.IsNullOrWhiteSpace(strTmp))
            {
                environment.Mesh = (MeshResource) assetManager.Find(strTmp);
            }

            // Only EN_SOLID works without a mesh; every other known type requires one.
            switch (environmentType)
            {
                case "EN_SOLID":
                    environment.EnvironmentType = EnvironmentType.SolidColor;
                    break;
                case "EN_WORLDBOX":
                    environment.EnvironmentType = EnvironmentType.WorldBox;
                    if (environment.Mesh == null)
                    {
                        return false;
                    }

                    break;
                case "EN_WORLDSPHERE":
                    environment.EnvironmentType = EnvironmentType.WorldSphere;
                    if (environment.Mesh == null)
                    {
                        return false;
                    }

                    break;
                case "EN_PHYSICALSKY":
                    environment.EnvironmentType = EnvironmentType.Phisical;
                    if (environment.Mesh == null)
                    {
                        return false;
                    }

                    break;
                case "EN_PARTIALENVIRONMENT":
                    environment.EnvironmentType = EnvironmentType.Partial;
                    if (environment.Mesh == null)
                    {
                        return false;
                    }

                    break;
                default:
                    return false;
            }

            // The array is always sized per viewport. Without MBS its entries stay default and
            // MeshBounds is not set.
            environment.ProjectionMatrices = new Float4x4[cameraInfoProvider.RenderView.Info.Viewports.Length];
            Float4 boundingSphere = default(Float4);
            if (sceneEntity.Parameters.TryGetParameter("MBS", out boundingSphere))
            {
                for (int viewportIndex = 0; viewportIndex < cameraInfoProvider.RenderView.Info.Viewports.Length; viewportIndex++)
                {
                    environment.MeshBounds = new BoundingSphere(boundingSphere.XYZ(), boundingSphere.W);
                    float near = 0;
                    float far = 0;

                    Float4x4 projectionMatrix = default(Float4x4);
                    cameraInfoProvider.CalculateProjectionMatrixNearFarPlanes(viewportIndex, environment.MeshBounds, out projectionMatrix, out near, out far);
                    environment.ProjectionMatrices[viewportIndex] = projectionMatrix;
                }
            }

            return true;
        }

        /// <summary>
        /// Orders entities without a diffuse map first, then those with one by texture name using
        /// invariant culture. For example, an entity with map "a" against one without gives 1, so
        /// it sorts later.
        /// </summary>
        private static int CompareDrawingEntities(DrawingEntity x, DrawingEntity y)
        {
            int result = 0;
            if ((x.DiffuseMap != null) ^ (y.DiffuseMap != null))
            {
                result = x.DiffuseMap != null ? 1 : -1;
            }
            else if ((x.DiffuseMap != null) && (y.DiffuseMap != null))
            {
                result = string.Compare(x.DiffuseMap.Name, y.DiffuseMap.Name, StringComparison.InvariantCulture);
            }

            return result;
        }

        /// <summary>
        /// Flag checks with HasFlag on combined values require every bit. Any key with
        /// PlaneReflection sorts after one without it, and other pairs compare as equal.
        /// </summary>
        private static int CompareShaderFeatures(ShaderFeatures x, ShaderFeatures y)
        {
            //PlaneReflection has higher priority
            if (x.HasFlag(ShaderFeatures.DiffuseMap | ShaderFeatures.PlaneReflection)) return 1;
            if (x.HasFlag(ShaderFeatures.PlaneReflection)) return 1;
            if (y.HasFlag(ShaderFeatures.PlaneReflection)) return -1;

            if (x.HasFlag(ShaderFeatures.DiffuseMap | ShaderFeatures.CubeReflectionMap) && y.HasFlag(ShaderFeatures.DiffuseMap | ShaderFeatures.PlaneReflection)) return -1;
            return 0;
        }

        /// <summary>
        /// Checks every enabled entity, of any type, for a true IesMap flag, and stops at the first
        /// hit.
        /// </summary>
        private bool IsAnyLightWithIes(Scene.Scene scene)
        {
            bool TmpBool;
            foreach (var sceneEntity in new List<SceneEntity>(scene.Entities))
            {
                if (sceneEntity.IsEnabled && sceneEntity.Parameters.TryGetParameter("IesMap", out TmpBool) && TmpBool)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Computes scene bounds, per-entity bounds and the content hash once per scene frame cache
        /// and reuses them afterwards. The stored SceneEditID is the one current when they were
        /// computed.
        /// </summary>
        public void SetupSceneBoundsAndSignificantHashOnce(Direct3D11FrameStagesCommonData commonData, Scene.Scene scene)
        {
            var frameCache = scene.SceneCache as SceneFrameCache;
            if (frameCache != null && frameCache.HasSceneBounds())
            {
                commonData.SceneBB = frameCache.SceneBounds;
                return;
            }

            if (frameCache == null)
            {
                frameCache = new SceneFrameCache();
                scene.SceneCache = frameCache;
            }

            BoundingSphere sceneBounds;
            BoundingSphere[] entitiesBounds;
            BoundingBoxN<Float3>[] entitiesBBoxes;
            int entitiesHashCode;
            // Only geometry, environment and light entities affect the bounds and hash; meshKey
            // parameters are left out of the hash.
            string[] significantEntiteTypes = { "SE_GEOMETRY", "SE_ENVIRONMENT", "SE_LIGHT" };
            string[] insignificantEntiteParamters = { "meshKey" };
            CalculateBoundsAndSignificantHash(scene, significantEntiteTypes, insignificantEntiteParamters, out sceneBounds, out entitiesBounds, out entitiesBBoxes, out entitiesHashCode);
            commonData.SceneBB = new SceneEntitiesBounds
            {
                SceneBounds = sceneBounds,
                EntitiesBounds = entitiesBounds,
                EntitiesBBoxes = entitiesBBoxes,
                EntitiesHashCode = entitiesHashCode,
                SceneEditID = scene.EditID
            };
            frameCache.SceneBounds = commonData.SceneBB;
        }

        /// <summary>
        /// Walks a snapshot of the entities and fills bounds arrays indexed like the scene list,
        /// combining a hash from every kept parameter, bounds and transform. Entities filtered out
        /// by type keep default bounds entries.
        /// </summary>
        public static void CalculateBoundsAndSignificantHash(Scene.Scene scene, string[] significantEntiteTypes, string[] insignificantEntiteParamters, out BoundingSphere sceneBounds, out BoundingSphere[] entitiesBounds, out BoundingBoxN<Float3>[] entitiesBBoxes, out int hashCode)
        {
            var sceneEntities = new List<SceneEntity>(scene.Entities);
            entitiesBounds = new BoundingSphere[sceneEntities.Count];
            entitiesBBoxes = new BoundingBoxN<Float3>[sceneEntities.Count];
            // Standard 17/23 hash combine. Example: one parameter with hash h gives 17 * 23 + h =
            // 391 + h; in C#'s default unchecked context, overflow wraps.
            hashCode = 17;
            var haveSceneBounds = false;
            sceneBounds = new BoundingSphere();

            // A null type filter keeps every entity, and a null parameter filter hashes every
            // parameter.
            for (int index = 0; index < sceneEntities.Count; index++)
            {
                // filter entites by type
                if (significantEntiteTypes != null)
                {
                    var isSignificantEntiteType = false;
                    string entiteType;
                    if (sceneEntities[index].Parameters.TryGetParameter("SE_TYPE", out entiteType))
                    {
                        for (int filtersIndex = 0; filtersIndex < significantEntiteTypes.Length; filtersIndex++)
                        {
                            if (!string.Equals(significantEntiteTypes[filtersIndex], entiteType, StringComparison.Ordinal))
                                continue;
                            isSignificantEntiteType = true;
                            break;
                        }

                    }
                    if (!isSignificantEntiteType)
                        continue;
                }

                // Parameters are hashed in enumeration order, so the same values in a different
                // order give a different hash.
                foreach (var parameter in sceneEntities[index].Parameters)
                {
                    // filter entites parameters
                    if (insignificantEntiteParamters != null)
                    {
                        var isSignificantEntiteParameter = true;
                        for (int filtersIndex = 0; filtersIndex < insignificantEntiteParamters.Length; filtersIndex++)
                        {
                            if (!string.Equals(insignificantEntiteParamters[filtersIndex], parameter.Name, StringComparison.Ordinal))
                                continue;
                            isSignificantEntiteParameter = false;
                            break;
                        }
                        if (!isSignificantEntiteParameter)
                            continue;
                    }

                    hashCode = hashCode * 23 + parameter.GetHashCode();
                }

                // Scene bounds are seeded with the first cullable entity whose sphere centre is
                // not NaN, then merged with each valid entity, including that first one again.
                if (sceneEntities[index].Cullable != null)
                {
                    if (!haveSceneBounds)
                    {
                        BoundingSphere bb = sceneEntities[index].Cullable.CalculateBoundingSphere(sceneEntities[index].Transform);

                        if (!bb.Center.IsNan())
                        {
                            sceneBounds = bb;
                            haveSceneBounds = true;
                        }
                    }

                    BoundingSphere entityBounds = sceneEntities[index].Cullable.CalculateBoundingSphere(sceneEntities[index].Transform);
                    BoundingBoxN<Float3> entityBBox = sceneEntities[index].Cullable.CalculateBoundingBox(sceneEntities[index].Transform);
                    entitiesBounds[index] = entityBounds;
                    entitiesBBoxes[index] = entityBBox;
                    // Entities with a NaN centre are still stored and hashed but never widen the
                    // scene bounds.
                    if (!entityBounds.Center.IsNan())
                    {
                        sceneBounds = BoundingSphere.Merge(sceneBounds, entityBounds);
                    }
                    hashCode = hashCode * 23 + entitiesBounds[index].GetHashCode();
                }

                // The transform is hashed for every kept entity, cullable or not, so moving an
                // entity changes the hash.
                hashCode = hashCode * 23 + sceneEntities[index].Transform.GetHashCode();
            }

            // Pending scene tasks add one more term, so the hash differs from the no-task hash
            // while any task is queued.
            if (scene.Tasks.Count > 0)
            {
                hashCode = hashCode * 23 + 17;
            }
        }
    }
}
