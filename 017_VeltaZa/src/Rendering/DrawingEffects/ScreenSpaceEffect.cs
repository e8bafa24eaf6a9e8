using System;
using System.Collections.Generic;
using System.Diagnostics;
using SlimDX.Direct3D9;
using GalmeRel;
using VeltaZa.Core.Rendering;
using VeltaZa.Rendering.ScreenSpace;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using VeltaZa.Scene.UpdateManagment;

namespace VeltaZa.Rendering.DrawingEffects {
    /// <summary>
    /// Class representing a screen space effect and thanks to it a collection of screen space processes
    /// When rendered it call all screen space processes to perform the effect
    /// </summary>
    [DebuggerDisplay("ScreenSpaceEffect: {Kind}; {DrawingOrderType}; Post-processes:{PostProcesses.Count}")]
    public class ScreenSpaceEffect : IDrawingEffect {
        public ScreenSpaceEffect(ScreenSpaceEffectType screenSpaceEffectType) {
            m_screenSpaceEffectType = screenSpaceEffectType;
            // Processes run in the order the collection gives, and every one draws onto the same
            // quad.
            Processes = new DrawingOrderableCollection<ScreenSpaceProcess>();
        }

        #region IDrawingOrderableResource Implementation
        /// <summary>
        /// Returns empty bounds, since a screen-space pass has no world-space extent.
        /// </summary>
        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera) {
            return new BoundingSphere();
        }
        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace() {
            return new BoundingBoxN<Float3>();
        }
        #endregion

        #region IDrawingEffect Implementation
        /// <summary>
        /// Gets the type of the this effect
        /// </summary>
        public DrawingEffectKind Kind => m_screenSpaceEffectType == ScreenSpaceEffectType.Post ? DrawingEffectKind.Post : DrawingEffectKind.Pre;
        /// <summary>
        /// Gets or sets a value indicating whether the drawing effect allows the picking
        /// </summary>
        public bool IsPickable => false;
        /// <summary>
        /// Gets the drawing order type
        /// </summary>
        public DrawingOrderType DrawingOrderType => DrawingOrderType.NeverMind;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the collection of post processes
        /// </summary>
        public DrawingOrderableCollection<ScreenSpaceProcess> Processes { get; private set; }
        #endregion

        #region Rendering
        /// <summary>
        /// Called every frame by VeltaZa Engine to update objects
        /// </summary>
        /// <param name="elapsedTime">Time from the last call</param>
        public void OnUpdate(float elapsedTime) {
        }
        /// <summary>
        /// Called every frame by VeltaZa Engine to render the drawing
        /// </summary>
        /// <param name="frustum">The view frustum of the camera</param>
        public void OnRender(ViewFrustum frustum) {
            // Returns early with no processes, so no RenderQuad is created for an empty chain.
            var nones = Processes.Count;
            if (nones <= 0) {
                return;
            }
            Device device = m_graphicsDeviceManager.Direct3D9.Device;
            var viewport = device.Viewport;
            // The quad matches the current viewport size and is made and disposed each frame, so
            // it follows viewport changes.
            using (var renderQuad = new RenderQuad(m_graphicsDeviceManager.Direct3D9.Device, viewport.Width, viewport.Height)) {
                foreach (var process in Processes) {
                    process.Perform(renderQuad);
                }
            }
        }
        #endregion
        #region IDrawingEffect Implementation


        /// <summary>
        /// Called when the drawing effect is initialized by the <see cref="GraphicsDeviceManager"/>
        /// </summary>
        /// <param name="graphicsDeviceManager">The Graphics device manager</param>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager) {
            m_graphicsDeviceManager = graphicsDeviceManager;
            Processes.Initialize(m_graphicsDeviceManager);
        }
        /// <summary>
        /// Called when the drawing effect needs to load content
        /// </summary>
        public void OnLoadContent() {
            Processes.OnLoadContent();
        }
        /// <summary>
        /// Called when the drawing effect needs to unload content
        /// </summary>
        public void OnUnloadContent() {
            Processes.OnUnloadContent();
        }
        #endregion

        #region IDrawingOrderableResource Implementation
        /// <summary>
        /// Called when a drawing object this the effect is attached is deleted
        /// </summary>
        /// <param name="o">The object to delete</param>
        public void RemoveDrawingObject(DrawingObject o) {
            // Removes the process bound to o from both the process list and the binding map,
            // keeping them in step. An unbound object is ignored.
            if (m_bindings.ContainsKey(o)) {
                Processes.Remove(m_bindings[o]);
                m_bindings.Remove(o);
            }
        }
        /// <summary>
        /// Calculate the pipeline range
        /// </summary>
        /// <returns>One of the possible values of <see cref="DrawingEffectsRanger"/></returns>
        public int CalculatePipelineRange() {
            return DrawingEffectsRanger.GetPipelineRange(this, null);
        }
        /// <summary>
        /// Picking is not supported by screen space effects
        /// </summary>
        /// <param name="x">Screen position x</param>
        /// <param name="y">Screen position y</param>
        /// <param name="rayDirection">Ray direction</param>
        /// <param name="rayOrigin">Ray origin</param>
        /// <param name="hits">Out list of hits</param>
        /// <returns>Always false</returns>
        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits) {
            hits = null;
            return false;
        }
        public void HookChange(Change change) {

        }
        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Dispose this device object
        /// </summary>
        public void Dispose() {
            Processes.Dispose();
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Passes the scene start to each process in collection order. EndScene does the same at
        /// the scene end.
        /// </summary>
        public void BeginScene() {
            foreach (var process in Processes) {
                process.BeginScene();
            }
        }
        public void EndScene() {
            foreach (var process in Processes) {
                process.EndScene();
            }
        }
        /// <summary>
        /// Bind a drawing object with a post process
        /// </summary>
        /// <param name="drawingObject">The drawing object this effect must operate on</param>
        /// <param name="screenSpaceProcess">The post process that creates the effect</param>
        /// <remarks>This function is used to delete post processess without removing the whole ScreenSpaceEffect</remarks>
        /// <exception cref="ArgumentException">When specified drawing object has been already bound to a post process</exception>
        public void Bind(DrawingObject drawingObject, ScreenSpaceProcess screenSpaceProcess) {
            // Checks before changing anything, so a rejected bind leaves both the map and the
            // process list untouched.
            if (m_bindings.ContainsKey(drawingObject)) {
                throw new ArgumentException("This drawing object is already bound to another post-process", nameof(drawingObject));
            }
            m_bindings.Add(drawingObject, screenSpaceProcess);
            Processes.Add(screenSpaceProcess);
        }
        #endregion

        private readonly Dictionary<DrawingObject, ScreenSpaceProcess> m_bindings = new Dictionary<DrawingObject, ScreenSpaceProcess>();
        readonly ScreenSpaceEffectType m_screenSpaceEffectType;
        GraphicsDeviceManager m_graphicsDeviceManager;
    }
}
