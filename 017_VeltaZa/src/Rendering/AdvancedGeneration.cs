namespace VeltaZa.Rendering
{
    using System;
    using System.Collections.Generic;
    using SlimDX.Direct3D9;
    using VeltaZa.Core.Rendering;
    using VeltaZa.Mediate;
    using VeltaZa.Rendering.DrawingEffects;
    using VeltaZa.Rendering.ScreenSpace;
    using VeltaZa.Rendering.ShadowMap;
    using VeltaZa.Scene;

    /// <summary>
    /// This class implements logic for scene maintanance using <see cref="AdvancedWrapper"/>: every
    /// drawing object gets an <see cref="AdvancedEffect"/>; the generation adds the stencil mirrors,
    /// the shadow maps, the environment maps, the G-buffer, the sky and the screen-space soft
    /// shadows, and the rendering styles applied to it as post processes.
    /// </summary>
    public class AdvancedGeneration : EffectsGeneration, IGBufferHolderable
    {
        /// <summary>
        /// Screen-space soft shadows; its parameters are tuned from the scene debugger.
        /// </summary>
        public readonly ScreenSpaceSoftShadows m_screenSpaceSoftShadows;

        private readonly AdvancedWrapper m_wrapper;

        private readonly GBufferGenerator m_gBufferGenerator;

        private readonly EnvironmentMapManager m_environmentMapManager;

        /// <summary>
        /// Screen-space processes run after the opaque geometry (sky, soft shadows).
        /// </summary>
        private readonly ScreenSpaceEffect m_preEffect;

        /// <summary>
        /// Screen-space processes run after all geometry (rendering styles).
        /// </summary>
        private readonly ScreenSpaceEffect m_postEffect;

        /// <summary>
        /// The applied rendering styles by effect name.
        /// </summary>
        private readonly Dictionary<string, ScreenSpaceProcess> m_renderingStyles = new Dictionary<string, ScreenSpaceProcess>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedGeneration"/> class.
        /// </summary>
        /// <param name="sceneGraph">The scene graph.</param>
        public AdvancedGeneration(SceneGraph sceneGraph)
            : base(sceneGraph)
        {
            this.m_wrapper = PritezaEngine.Instance.EffectManager.CreateAdvancedWrapper(AdvancedWrapper.EFFECT_FILE_NAME);

            this.MirrorEffect = new AdvancedMirrorEffect(this, sceneGraph);
            this.m_changeProcessors.Add(this.MirrorEffect);

            this.ShadowMapManager = new ShadowMapManager(this.m_wrapper, sceneGraph);
            this.m_gBufferGenerator = new GBufferGenerator(this);
            this.m_environmentMapManager = new EnvironmentMapManager(this, sceneGraph);

            this.Sky = new Sky(this);
            this.m_screenSpaceSoftShadows = new ScreenSpaceSoftShadows(this);
            this.m_preEffect = new ScreenSpaceEffect(ScreenSpaceEffectType.Pre);
            this.m_postEffect = new ScreenSpaceEffect(ScreenSpaceEffectType.Post);
            this.m_preEffect.Processes.Add(this.m_screenSpaceSoftShadows);
        }

        /// <summary>
        /// Gets advanced wrapper, which is used.
        /// </summary>
        public AdvancedWrapper AdvancedWrapper
        {
            // The same instance as Wrapper, exposed with the concrete type.
            get { return this.m_wrapper; }
        }

        /// <summary>
        /// Gets the wrapper used.
        /// </summary>
        public override EffectWrapper Wrapper
        {
            get { return this.m_wrapper; }
        }

        /// <summary>
        /// Gets the stencil mirror effect shared by all mirrors.
        /// </summary>
        public AdvancedMirrorEffect MirrorEffect { get; private set; }

        /// <summary>
        /// Gets the manager of the shadow maps of the shadow casting lights.
        /// </summary>
        public ShadowMapManager ShadowMapManager { get; private set; }

        /// <summary>
        /// Gets the sky process; it draws only while it is one of the <see cref="PreProcesses"/>,
        /// which then load and release it.
        /// </summary>
        public Sky Sky { get; private set; }

        /// <summary>
        /// Gets the screen-space processes run after the opaque geometry.
        /// </summary>
        public DrawingOrderableCollection<ScreenSpaceProcess> PreProcesses
        {
            get { return this.m_preEffect.Processes; }
        }

        /// <summary>
        /// Gets the G-buffer; it exists while the content is loaded.
        /// </summary>
        public GBuffer GBuffer { get; private set; }

        /// <summary>
        /// Whether the device can run the advanced generation: pixel shader 3.0 and at least two
        /// simultaneous render targets, which the G-buffer needs.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="adapterOrdinal">The adapter of the device.</param>
        public static bool CheckAvailabilityCritical(Device device, int adapterOrdinal)
        {
            if (device == null)
            {
                return false;
            }

            Capabilities capabilities = device.Capabilities;
            return capabilities.AdapterOrdinal == adapterOrdinal
                && capabilities.PixelShaderVersion >= new Version(3, 0)
                && capabilities.SimultaneousRTCount >= 2;
        }

        /// <summary>
        /// Applies the technique of the rendering style effect as the last post process; a style
        /// of the same effect already applied is replaced.
        /// </summary>
        /// <param name="effectName">The effect file of the style.</param>
        /// <param name="techniqueName">The technique of the style mode.</param>
        public void ApplyRenderingStyle(string effectName, string techniqueName)
        {
            this.UnapplyRenderingStyle(effectName);

            var process = new ScreenSpaceProcess(effectName, techniqueName, DrawingOrderType.Last);
            this.m_renderingStyles.Add(effectName, process);
            this.m_postEffect.Processes.Add(process);
        }

        /// <summary>
        /// Removes the rendering style of the effect, if it is applied.
        /// </summary>
        /// <param name="effectName">The effect file of the style.</param>
        public void UnapplyRenderingStyle(string effectName)
        {
            ScreenSpaceProcess process;
            if (this.m_renderingStyles.TryGetValue(effectName, out process))
            {
                this.m_renderingStyles.Remove(effectName);
                this.m_postEffect.Processes.Remove(process);
            }
        }

        /// <summary>
        /// Begins the scene: shadow maps and environment maps are brought up to date before the
        /// scene is drawn, then the screen-space processes begin.
        /// </summary>
        /// <param name="backBuffer">The back buffer surface.</param>
        /// <param name="depthStencil">The depth stencil.</param>
        public override void BeginScene(Surface backBuffer, Surface depthStencil)
        {
            base.BeginScene(backBuffer, depthStencil);

            // The G-buffer takes the size of the back buffer it copies, known only now: it is made
            // for the first scene and made again when the back buffer's size changes.
            var size = backBuffer.Description;
            if (this.GBuffer == null || this.GBuffer.ColorDesc.Width != size.Width || this.GBuffer.ColorDesc.Height != size.Height)
            {
                this.GBuffer?.Dispose();
                this.GBuffer = new GBuffer(this);
            }

            this.ShadowMapManager.RenderShadowMaps();
            this.m_environmentMapManager.ProcessScene();

            var view = this.SceneGraph.Camera.ViewMatrix;
            var projection = this.SceneGraph.Camera.ProjectionMatrix;
            var world = GalmeRel.Float4x4.Identity;
            this.m_wrapper.SetTransformation(ref world, ref view, ref projection);

            this.m_preEffect.BeginScene();
            this.m_postEffect.BeginScene();
        }

        /// <summary>
        /// Ends the scene.
        /// </summary>
        public override void EndScene()
        {
            this.m_postEffect.EndScene();
            this.m_preEffect.EndScene();

            base.EndScene();
        }

        /// <summary>
        /// Sets the effect.
        /// </summary>
        /// <param name="drawingObject">The drawing object.</param>
        public override void SetEffect(DrawingObject drawingObject)
        {
            if (drawingObject == null || drawingObject.Material == null)
            {
                throw new ArgumentException("Passed DrawingObject or its Material can not be null");
            }

            if (drawingObject.Effect != null)
            {
                this.SceneGraph.DrawingEffects.Remove(drawingObject.Effect);
                drawingObject.Effect.RemoveDrawingObject(drawingObject);
            }

            var effect = new AdvancedEffect(this, drawingObject);
            drawingObject.Effect = effect;
            this.SceneGraph.DrawingEffects.Add(effect);

            // Mirrors draw through their own effect too and are also reflected by the mirror
            // effect; AdvancedEffect.RemoveDrawingObject takes them out of it again.
            if (drawingObject.Material.Type == MaterialType.FlatMirror)
            {
                this.MirrorEffect.AddMirror(drawingObject);
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="graphicsDeviceManager">Graphics device manager to be used.</param>
        public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            base.Initialize(graphicsDeviceManager);

            this.ShadowMapManager.Initialize(graphicsDeviceManager);

            this.SceneGraph.DrawingEffects.Add(this.m_gBufferGenerator);
            this.SceneGraph.DrawingEffects.Add(this.MirrorEffect);
            this.SceneGraph.DrawingEffects.Add(this.m_preEffect);
            this.SceneGraph.DrawingEffects.Add(this.m_postEffect);

            this.m_drawingDeciders.Add(this.MirrorEffect);
            this.m_drawingDeciders.Add(this.ShadowMapManager);
            this.m_drawingDeciders.Add(this.m_environmentMapManager);
        }

        public override void OnLoadContent()
        {
            this.ShadowMapManager.OnLoadContent();
        }

        public override void OnUnloadContent()
        {
            this.ShadowMapManager.OnUnloadContent();
            if (this.GBuffer != null)
            {
                this.GBuffer.Dispose();
                this.GBuffer = null;
            }
        }

        /// <summary>
        /// Disposes of all owned resources.
        /// </summary>
        public override void Dispose()
        {
            // Clears the whole scene effect list, as the standard generation does; the screen-space
            // effects dispose their processes with it.
            this.SceneGraph.DrawingEffects.Clear();
            this.ShadowMapManager.Dispose();
            if (this.GBuffer != null)
            {
                this.GBuffer.Dispose();
                this.GBuffer = null;
            }
        }

        public override void EvictRecreatableResources()
        {
            this.ShadowMapManager.ReleaseShadowMaps();
        }
    }
}
