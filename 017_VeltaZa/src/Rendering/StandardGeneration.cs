namespace VeltaZa.Rendering
{
    using VeltaZa.Core.Rendering;
    using VeltaZa.Mediate;
    using VeltaZa.Rendering.DrawingEffects;
    using VeltaZa.Scene;
    using VeltaZa.Scene.UpdateManagment;
    using Settings = VeltaZa.Scene.Settings;

    /// <summary>
    /// This class implements logic for scene maintanance using <see cref="StandardWrapper"/>.
    /// </summary>
    public class StandardGeneration : EffectsGeneration
    {
        /// <summary>
        /// Mirror effect, which is used only when adequate settigs is set.
        /// </summary>
        private readonly MirrorEffect m_mirrorEffect;

        /// <summary>
        /// Standard wrapper, which using standard fixed function pipeline.
        /// </summary>
        private readonly StandardWrapper m_wrapper;

        /// <summary>
        /// Gets standard wrapper,, which is used.
        /// </summary>
        /// <value>The standard wrapper.</value>
        public StandardWrapper StandardWrapper
        {
            // The same instance as Wrapper, exposed with the concrete type.
            get { return this.m_wrapper; }
        }

        /// <summary>
        /// Gets the wrapper used.
        /// </summary>
        /// <value>The wrapper.</value>
        public override EffectWrapper Wrapper
        {
            get { return this.m_wrapper; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardGeneration"/> class.
        /// </summary>
        /// <param name="sceneGraph">The scene graph.</param>
        public StandardGeneration(SceneGraph sceneGraph)
            : base(sceneGraph)
        {
            // The mirror effect is a single shared instance. It receives every change and is added
            // to the effect list and deciders in Initialize.
            this.m_mirrorEffect = new MirrorEffect(this, sceneGraph);
            this.m_changeProcessors.Add(this.m_mirrorEffect);
            this.m_wrapper = PritezaEngine.Instance.EffectManager.CreateStandardWrapper();
        }

        #region ISynchronizedObject Members

        /// <summary>
        /// Begins the scene. Should be called before scene changes (if any).
        /// </summary>
        /// <param name="backBuffer">The back buffer surface.</param>
        /// <param name="depthStencil">The depth stencil.</param>
        public override void BeginScene(SlimDX.Direct3D9.Surface backBuffer, SlimDX.Direct3D9.Surface depthStencil)
        {
            base.BeginScene(backBuffer, depthStencil);
            this.m_wrapper.SetTransformation(
                GalmeRel.Float4x4.Identity, this.SceneGraph.Camera.ViewMatrix, this.SceneGraph.Camera.ProjectionMatrix);
        }

        /// <summary>
        /// Sets the effect.
        /// </summary>
        /// <param name="drawingObject">The drawing object.</param>
        public override void SetEffect(DrawingObject drawingObject)
        {
            if (drawingObject == null || drawingObject.Material == null)
            {
                throw new System.ArgumentException("Passed DrawingObject or its Material can not be null");
            }

            IDrawingEffect effect;
            Material currentMaterial = drawingObject.Material;

            if (drawingObject.Effect != null)
            {
                // The shared mirror effect stays in the scene's effect list. Only this object is
                // detached from it.
                if (drawingObject.Effect != this.m_mirrorEffect)  // mirror effect must be remain in list
                {
                    this.SceneGraph.DrawingEffects.Remove(drawingObject.Effect);
                }

                drawingObject.Effect.RemoveDrawingObject(drawingObject);
            }

            // Material type is checked before the texture's alpha channel, so a chrome or
            // flat-mirror object never gets the alpha-test effect.
            if (currentMaterial.Type == MaterialType.Chrome)
            {
                effect = new ChromeEffect(this, this.SceneGraph, drawingObject);
            }
            else if (currentMaterial.Type == MaterialType.FlatMirror && (this.SceneGraph.Settings.Reflection & Settings.Reflection.StencilMirror) == Settings.Reflection.StencilMirror)
            { // complete mirror effect has to use second pass in matched situation
                effect = this.m_mirrorEffect;
            }
            else if (drawingObject.TextureHolder != null && drawingObject.TextureHolder.HasAlphaChannel)
            {
                effect = new AlphaTestEffect(this, this.SceneGraph, drawingObject);
            }
            else
            {
                effect = new DefaultEffect(this, this.SceneGraph, drawingObject);
            }

            drawingObject.Effect = effect;
            // The mirror effect is already in the effect list, so a mirror object is only
            // registered with it and not added again.
            if (effect == this.m_mirrorEffect)
            {
                this.m_mirrorEffect.AddMirror(drawingObject);
            }
            else
            {
                this.SceneGraph.DrawingEffects.Add(effect);
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="graphicsDeviceManager">Graphics device manager to be used.</param>
        public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            base.Initialize(graphicsDeviceManager);
            // Enabled follows the reflection setting as read at initialization.
            this.m_mirrorEffect.Enabled = (this.SceneGraph.Settings.Reflection & Settings.Reflection.StencilMirror) == Settings.Reflection.StencilMirror;
            this.SceneGraph.DrawingEffects.Add(this.m_mirrorEffect);
            this.m_drawingDeciders.Add(this.m_mirrorEffect);
        }

        /// <summary>
        /// Disposes of all owned resources.
        /// </summary>
        public override void Dispose()
        {
            // Clears the whole scene effect list, not only the effects this generation created.
            this.SceneGraph.DrawingEffects.Clear();
        }

        #endregion ISynchronizedObject Members
    }
}
