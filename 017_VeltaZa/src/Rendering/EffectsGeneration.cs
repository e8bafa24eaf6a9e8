namespace VeltaZa.Rendering
{
    using System.Collections.Generic;
    using DrawingEffects;
    using Scene;
    using Scene.UpdateManagment;
    using Tools;
    using VeltaZa.Core.Rendering;
    using VeltaZa.Mediate;

    using SceneLight = Scene.Light;

    /// <summary>
    ///   This class is absrtact base class for applying 3D effects to the drawing objects
    ///   in the scene graph.
    /// </summary>
    public abstract class EffectsGeneration : IEffectsGenerationBridge
    {
        /// <summary>
        ///   List of the things which implements <see cref="IChangeProcessor" /> and
        ///   want to process all raised changes.
        /// </summary>
        protected readonly List<IChangeProcessor> m_changeProcessors;

        /// <summary>
        ///   List of the objects being passed to determine if some drawing object can be drawn or not.
        /// </summary>
        protected readonly List<IDrawingDecider> m_drawingDeciders;

        /// <summary>
        ///   Gets the scene.
        /// </summary>
        public SceneGraph SceneGraph { get; private set; }

        /// <summary>
        ///   Gets effect wrapper which is used.
        /// </summary>
        public abstract EffectWrapper Wrapper { get; }

        /// <summary>
        ///   Gets <see cref="GraphicsDeviceManager" /> in use.
        /// </summary>
        public GraphicsDeviceManager GraphicsDeviceManager { get; private set; }

        /// <summary>
        ///   Initializes a new instance of the <see cref="EffectsGeneration" /> class. Protected.
        /// </summary>
        /// <param name="sceneGraph"> The scene graph. </param>
        protected EffectsGeneration(SceneGraph sceneGraph)
        {
            this.SceneGraph = sceneGraph;
            this.m_changeProcessors = new List<IChangeProcessor>();
            this.m_drawingDeciders = new List<IDrawingDecider>();
        }

        /// <summary>
        ///   Sets the effect.
        /// </summary>
        /// <param name="drawingObject"> The drawing object. </param>
        public abstract void SetEffect(DrawingObject drawingObject);

        /// <summary>
        /// Gets backbuffer in use.
        /// </summary>
        public SlimDX.Direct3D9.Surface BackBuffer { get; protected set; }

        /// <summary>
        /// Gets depth stencil buffer in use.
        /// </summary>
        public SlimDX.Direct3D9.Surface ZBuffer { get; protected set; }

        #region IEffectGeneration Members

        /// <summary>
        ///   Begins the scene. Should be called before scene changes (if any).
        /// </summary>
        /// <param name="backBuffer"> The back buffer surface. </param>
        /// <param name="depthStencil"> The depth stencil. </param>
        public virtual void BeginScene(SlimDX.Direct3D9.Surface backBuffer, SlimDX.Direct3D9.Surface depthStencil)
        {
            this.BackBuffer = backBuffer;
            this.ZBuffer = depthStencil;
            var device = PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Device;
            device.DepthStencilSurface = depthStencil;
            device.SetRenderTarget(0, backBuffer);
            // Clears color, depth to 1 and stencil to 0 every frame, which the stencil mirror
            // depends on.
            device.Clear(
                SlimDX.Direct3D9.ClearFlags.ZBuffer | SlimDX.Direct3D9.ClearFlags.Stencil
                | SlimDX.Direct3D9.ClearFlags.Target, this.SceneGraph.Settings.ClearColor.ToSlimDXColor4(), 1.0f /*depth*/,
                0 /*stencil*/);
        }

        /// <summary>
        ///   Ends the scene. Should be called after scene changes (if any).
        /// </summary>
        public virtual void EndScene()
        {
        }

        /// <summary>
        ///   Called each frame.
        /// </summary>
        public virtual void OnUpdate()
        {
        }

        /// <summary>
        ///   Processes the change.
        /// </summary>
        /// <param name="change"> The change. </param>
        public virtual void ProcessChange(Change change)
        {
            // The light check comes first, so a change with light bits set never reaches the later
            // branches.
            if ((change.Kind & ChangeKind.Light) != 0)
            {
                // flags are much faster than switches or ors
                var light = change.Owner as SceneLight;
                // Changes from lights not in the scene are ignored by this generation, but are
                // still passed to the change processors below.
                if (this.SceneGraph.Lights.Contains(light))
                {
                    LightData data = GetLightData(change.Kind);
                    this.Wrapper.SetLight(this.SceneGraph, light, data);
                }
            }
            else if ((change.Kind & ChangeKind.ChangeObservableCollection) != 0)
            {
                // Any change to a light collection invalidates cached wrapper state. Other
                // collection types are ignored here.
                if (change.Owner is ChangeObservableCollection<SceneLight>)
                {
                    this.Wrapper.ResetCache();
                }
            }
            else if (change.Kind == ChangeKind.SceneGraph_Settings_GlobalAmbient)
            {
                // global ambient changed, must send to effects
                this.Wrapper.SetGlobalAbmientColor(this.SceneGraph, this.SceneGraph.Settings.GlobalAmbient);
            }
            else if (change.Kind == ChangeKind.DrawingObject_Material_Type
                || change.Kind == ChangeKind.DrawingObject_Material_Diffuse
                || (change.Kind & ChangeKind.DrawingObject) == ChangeKind.DrawingObject)
            {
                // when the material type is changed, recalculates the effect which is to be used
                var drawingObject = change.Owner as DrawingObject;
                if (this.SceneGraph.DrawingObjects.Contains(drawingObject))
                {
                    this.SetEffect(drawingObject);
                }
            }

            foreach (IChangeProcessor processor in this.m_changeProcessors)
            {
                processor.ProcessChange(change);
            }
        }

        /// <summary>
        /// Gets lgiht data according to the change kind.
        /// </summary>
        /// <param name="changeKind">Kind of change.</param>
        /// <returns>Light data.</returns>
        private static LightData GetLightData(ChangeKind changeKind)
        {
            // Matches exact kinds only. A combined or unknown light kind falls back to sending the
            // whole light.
            switch (changeKind)
            {
                case ChangeKind.Light:
                    return LightData.Whole;

                case ChangeKind.Light_Enabled:
                    return LightData.Enabled;

                case ChangeKind.Light_Type:
                    return LightData.Type;

                case ChangeKind.Light_Color:
                    return LightData.Color;

                case ChangeKind.Light_Position:
                    return LightData.Position;

                case ChangeKind.Light_Direction:
                    return LightData.Direction;

                case ChangeKind.Light_ConstAttenuation:
                    return LightData.ConstAttenuation;

                case ChangeKind.Light_LinearAttenuation:
                    return LightData.LinearAttenuation;

                case ChangeKind.Light_QuadraticAttenuation:
                    return LightData.QuadraticAttenuation;

                case ChangeKind.Light_InnerConeAngle:
                    return LightData.InnerConeAngle;

                case ChangeKind.Light_OuterConeAngle:
                    return LightData.OuterConeAngle;

                default:
                    return LightData.Whole;
            }
        }

        /// <summary>
        ///   Initializes this instance.
        /// </summary>
        /// <param name="graphicsDeviceManager"> Graphics device manager to be used. </param>
        public virtual void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            this.GraphicsDeviceManager = graphicsDeviceManager;
        }

        /// <summary>
        /// Determines whether the drawing object can be drawn on the screen or not.
        /// </summary>
        /// <param name="drawingObject">Drawing object.</param>
        /// <returns><see langword="true"/> if object can be drawn.</returns>
        public virtual bool CanBeDrawn(DrawingObject drawingObject)
        {
            // The first decider with a firm answer wins, in registration order. If none decides,
            // the object's Visible flag is used.
            foreach (IDrawingDecider decider in this.m_drawingDeciders)
            {
                bool? v = decider.CanBeDrawn(drawingObject);
                if (v != null)
                {
                    return v == true;
                }
            }

            return drawingObject.Visible;
        }
        #endregion

        public virtual void OnLoadContent()
        {
        }

        public virtual void OnUnloadContent()
        {
        }

        /// <summary>
        ///   Disposes of all owned resources.
        /// </summary>
        public virtual void Dispose()
        {
        }

        public virtual void EvictRecreatableResources()
        {
        }
    }
}
