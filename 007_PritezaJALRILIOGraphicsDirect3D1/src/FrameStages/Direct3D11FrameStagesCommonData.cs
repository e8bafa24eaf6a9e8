/*
 * Holds the state that frame stages share during a frame: scene lists (entities, lights,
 * environments, IES data), camera and lighting settings, shadow and antialiasing options, external
 * resource handles, and flags that record work already done. Most per-viewport data lives in
 * arrays sized by the viewport count passed to the constructor. Index i in RenderRect,
 * CameraRenderSet, the matrix arrays, JitterOffset, TaaConstants and AreColorRenderTargetsClear
 * all refers to the same viewport. Fields are public and mutable. Stages such as the
 * post-processing stage fill them in SetupCommonDataInternal, and drawing effects read them by
 * their viewport index.
 */
using System.Collections.Generic;
using GalmeRel;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Environment;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Shadows;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.Antialiazing;
using Priteza.JALRILIO.Portals;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using ShaderResourceView = SharpDX.Direct3D11.ShaderResourceView;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages
{
    public class Direct3D11FrameStagesCommonData : IFrameStagesCommonData
    {
        public uint FrameIndex;
        public List<DrawingEntity> Entities { get; private set; }
        public List<LightShaderStruct> Lights { get; private set; }
        public List<Environment> Environments { get; private set; }
        public List<float> IesCosAngles { get; private set; }
        public List<float> IesCandelas { get; private set; }

        public LightingTechnique LightingTechnique;
        public bool IesInScene;
        public bool IsLimitedGraphics;
        public float GlobalAmbient;

        public Float4 ClearColorSrgb;

        public float SceneScale;
        public float EnvironmentDofDistance;
        public float NormalDeviationPmCmMultiplier;

        /// <summary>
        /// Flags that stages can check to skip rebinding per-stage constants and light/material
        /// buffers, or to skip re-clearing a viewport's color target. Nothing in this class sets or
        /// resets them.
        /// </summary>
        public bool ArePerStageConstantsSet;
        public bool AreLightsAndMatrialsBuffersSet;
        public bool[] AreColorRenderTargetsClear;

        public ShaderResourceView GiMapSRV;

        public float InsideLightColorMultiplier;
        public float SunColorMultiplier;
        public bool IsFillClearColorEffectEnabled;

        public FrameBufferBase FrameBuffer;

        public Float3 CameraPosition;
        public Float3 CameraUpVector;
        public Float3 CameraDirection;
        public RenderViewTime RenderViewTime;
        public bool IsConsoleEnabled;
        public System.Text.StringBuilder ConsoleMessage;
        public System.Text.StringBuilder ConsoleHistory;

        /// <summary>
        /// One matrix per viewport; each starts as an all-zero matrix until a stage writes it.
        /// </summary>
        public Float4x4 [] OffsetMatrix;

        public bool AreShadowEnabled;
        public ShadowTechniqueType ShadowTechnique;
        public ShadowPoissonQuality ShadowPoissonQuality;
        public float ShadowDepthGradient;
        public float ShadowsDensity;

        /// <summary>
        /// Null means HBAO is unavailable, which is exactly what IsHbaoAvailable tests.
        /// </summary>
        public HbaoParameters? HbaoParameters;

        public bool IsFxaaAvailable;
        public int FxaaQuality;

        public bool IsTaaAvailable;
        /// <summary>
        /// readonly fixes only the array reference; its elements, one per viewport, remain
        /// writable.
        /// </summary>
        public readonly TaaConstants[] TaaConstants;
        public int TaaRefiningFrameRequiredNumber;

        /// <summary>
        /// One dictionary per viewport, created empty in the constructor, that maps string keys to
        /// Float4x4 matrices for the camera and the PM1 and PM2 sets.
        /// </summary>
        public Dictionary<string, Float4x4>[] CameraPrevFrameWorldViewProjectionMatrices;
        public Dictionary<string, Float4x4>[] PM1PrevFrameWorldViewProjectionMatrices;
        public Dictionary<string, Float4x4>[] PM2PrevFrameWorldViewProjectionMatrices;

        public Float2[] JitterOffset;

        public RenderSet? HqCubeMapsGenerationRenderSet;
        public RenderSet? LqCubeMapsGenerationRenderSet;
        public RenderSet? ShadowMapsGenerationRenderSet;
        public RenderSet? GiLightSourcesRenderSet;

        public float EnvironmentInReflectionHighlightMutliplier;

        /// <summary>
        /// Per-viewport view times projection. The first array uses projection planes fitted to the
        /// scene bounds. The Unbound array uses planes fitted to a 100000-radius sphere around the
        /// scene center. PostProcessingFrameStage fills both.
        /// </summary>
        public Float4x4[] ViewProjMatrixNoJitter { get; }
        public Float4x4[] ViewProjMatrixNoJitterUnbound { get; }
        public SceneEntitiesBounds SceneBB { get; set; }
        /// <summary>
        /// Tests the flags bitwise, so any value with the PCF or PCSS bit counts. The constructor's
        /// default of PCSS makes this true from the start.
        /// </summary>
        public bool IsShadowTechniqueHQ => (ShadowTechnique & (ShadowTechniqueType.PCF | ShadowTechniqueType.PCSS)) != 0;
        public bool IsHbaoAvailable => HbaoParameters != null;
        public bool AnyAntiAliasingAvailable => IsFxaaAvailable || IsTaaAvailable;
        /// <summary>
        /// True once either matte-reflection resource set is assigned a non-null value.
        /// </summary>
        public bool IsMatteReflectionAvailable => ReflectionBlendSatBoxExternalResources != null ||
                                                  ReflectionBlendBokehExternalResources != null;

        public bool ExternalResourcesCached;

        public DepthBufferExternalResources DepthBufferExternalResources;
        public GBufferExternalResources GBufferExternalResources;
        public HdrRenderChainExternalResources HdrRenderChainExternalResources;
        public LdrRenderChainExternalResources LdrRenderChainExternalResources;
        public TonemapperExternalResources TonemapperExternalResources;
        public ReflectionBlendSatBoxExternalResources ReflectionBlendSatBoxExternalResources;
        public ReflectionBlendBokehExternalResources ReflectionBlendBokehExternalResources;
        public ShadowMapsExternalResources ShadowMapsExternalResources;
        public HbaoExternalResources HbaoExternalResources;
        public CubeReflectionMapsExternalResources CubeReflectionMapsExternalResources;
        public LinearDepthExternalResources LinearDepthExternalResources;
        public SslrExternalResources SslrExternalResources;
        public FxaaExternalResources FxaaExternalResources;
        public TaaExternalResources TaaExternalResources;
        public DiagnosticsBufferExternalResources DiagnosticsBufferExternalResources;
        public VelocityExternalResources VelocityExternalResources;
        public RenderingStylesExternalResources RenderingStylesExternalResources;
        public PlaneReflectionSetsCollection PlaneMirrorSets { get; set; }
        /// <summary>
        /// The setter is private, but PostProcessingFrameStage rewrites the elements each frame
        /// from the render view's viewports.
        /// </summary>
        public Rectangle[] RenderRect { get; private set; }
        public RenderSet[] CameraRenderSet { get; }
        public RenderSet?[] PlaneReflectionsLevel1RenderSet { get; private set; }
        public RenderSet?[] PlaneReflectionsLevel2RenderSet { get; private set; }

        public List<DiagnosticsBufferDrawingEntity> DiagnosticsBuffers { get; private set; }
        public List<TextBoxSceneEntity> TextBoxEntities { get; private set; }

        public bool SceneBoundsAndHashCached;

        /// <summary>
        /// numberViewports sizes every per-viewport array. Zero gives empty arrays and a loop that
        /// does nothing.
        /// </summary>
        public Direct3D11FrameStagesCommonData(int numberViewports, Scene.Scene scene)
        {
            Entities = new List<DrawingEntity>();
            Lights = new List<LightShaderStruct>();
            Environments = new List<Environment>();
            float phantomPortalCameraMergeDistance = 0;
            float phantomPortalObjectsMergeDistance = 0;
            // The return values are not checked. When a parameter is missing, PlaneMirrorSets gets
            // whatever the call leaves in the out variable.
            scene.Properties.TryGetParameter("PRMergeDistance", out phantomPortalCameraMergeDistance);
            scene.Properties.TryGetParameter("PRMergeObjectDistance", out phantomPortalObjectsMergeDistance);
            PlaneMirrorSets = new PlaneReflectionSetsCollection(phantomPortalCameraMergeDistance, phantomPortalObjectsMergeDistance);

            RenderRect = new Rectangle[numberViewports];

            CameraRenderSet = new RenderSet[numberViewports];
            PlaneReflectionsLevel1RenderSet = new RenderSet?[numberViewports];
            PlaneReflectionsLevel2RenderSet = new RenderSet?[numberViewports];
            

            IesCosAngles = new List<float>();
            IesCandelas = new List<float>();

            DiagnosticsBuffers = new List<DiagnosticsBufferDrawingEntity>();
            TextBoxEntities = new List<TextBoxSceneEntity>();

            CameraPrevFrameWorldViewProjectionMatrices = new Dictionary<string, Float4x4>[numberViewports];
            PM1PrevFrameWorldViewProjectionMatrices = new Dictionary<string, Float4x4>[numberViewports];
            PM2PrevFrameWorldViewProjectionMatrices = new Dictionary<string, Float4x4>[numberViewports];
            ViewProjMatrixNoJitter = new Float4x4[numberViewports];
            ViewProjMatrixNoJitterUnbound = new Float4x4[numberViewports];
            // Gives each viewport its own empty dictionaries and sets CameraRenderSet to
            // RenderSet.Empty. The nullable plane-reflection render sets stay null.
            for (int i = 0; i < numberViewports; i++)
            {
                CameraPrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>();
                PM1PrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>();
                PM2PrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>();
                CameraRenderSet[i] = RenderSet.Empty;
            }
            JitterOffset = new Float2[numberViewports];
            OffsetMatrix = new Float4x4[numberViewports];
            // Default shadow setup is PCSS with high Poisson quality, so IsShadowTechniqueHQ
            // starts true. AreShadowEnabled stays false until a stage sets it.
            ShadowTechnique = ShadowTechniqueType.PCSS;
            ShadowPoissonQuality = ShadowPoissonQuality.High;
            ShadowDepthGradient = 0;
            TaaConstants = new TaaConstants[numberViewports];
            AreColorRenderTargetsClear = new bool[numberViewports];

        }
    }
}
