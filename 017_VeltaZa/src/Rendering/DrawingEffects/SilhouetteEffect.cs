using System;
using System.Collections.Generic;
using GalmeRel;
using VeltaZa.Core.Rendering;
using VeltaZa.Mediate;
using VeltaZa.Rendering.Sas;
using VeltaZa.Rendering.Sas.Parameters;
using VeltaZa.Rendering.ScreenSpace;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using VeltaZa.Tools;

namespace VeltaZa.Rendering.DrawingEffects {
    /// <summary>
    /// Draws a silhouette outline around one drawing object, using the Silhouette2 technique of the
    /// PostProcess.fx Sas effect.
    /// </summary>
    public class SilhouetteEffect : IDrawingEffect {
        #region Constructor
        /// <summary>
        /// Initialize a new instance of <see cref="SilhouetteEffect"/> class
        /// </summary>
        /// <param name="generation">The generation with contains the effect</param>
        /// <param name="drawingObject">The drawing object where the effect is performed on</param>
        public SilhouetteEffect(AdvancedGeneration generation, DrawingObject drawingObject) {
            m_generation = generation;
            m_drawingObject = drawingObject;
            // The effect is created in the constructor, but Dispose never releases it.
            m_effect = PritezaEngine.Instance.EffectManager.CreateSasEffect("PostProcess.fx");
            Scale = 0.01f;
            Softness = 8;
        }
        #endregion

        #region IDrawingOrderableResource Implementation
        /// <summary>
        /// Ordered Last so that the object itself has already been drawn into the back buffer and
        /// z-buffer before the outline pass.
        /// </summary>
        public DrawingOrderType DrawingOrderType => DrawingOrderType.Last;
        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera) {
            return m_drawingObject.GetBoundingSphereInWorldSpace(camera);
        }
        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace() {
            return m_drawingObject.GetBoundingBoxInWorldSpace();
        }
        #endregion

        #region IDrawingEffect Implementation
        public DrawingEffectKind Kind => DrawingEffectKind.Gui;
        public bool IsPickable => false;
        public float Scale { get; set; }
        public float Softness { get; set; }
        #endregion

        #region Public Methods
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
            // Marks a named region for graphics debuggers. It must be paired with the EndEvent
            // below on every path.
            SlimDX.Performance.BeginEvent(new SlimDX.Color4(), "SilhouetteEffect::OnRender(ViewFrustum)");
            var box = m_drawingObject.GetBoundingSphereInWorldSpace(m_generation.SceneGraph.Camera);
            // Skips hidden objects and objects whose bounding sphere lies outside the frustum.
            if (m_drawingObject.Visible && frustum.IsSphereInside(box)) {
                Float4x4 world = m_drawingObject.TransformMatrix;
                Float4x4 view = m_generation.SceneGraph.Camera.ViewMatrix;
                Float4x4 proj = m_generation.SceneGraph.Camera.ProjectionMatrix;

                Float4x4 wv;
                Float4x4.Multiply(ref world, ref view, out wv);

                Float4x4 wvp;
                Float4x4.Multiply(ref wv, ref proj, out wvp);

                float halfFov = m_generation.SceneGraph.Camera.AngleOfView / 2;
                // The sphere is already in world space, so only the view transform moves it into
                // view space.
                Float3 centerInViewSpace = Float3.TransformCoordinate(box.Center, view);
                float distanceToCenter = centerInViewSpace.Length();
                // Distance to the sphere's nearest side, times tan(fov/2), gives roughly the
                // half-height of the view at that depth.
                float approxDistance = (distanceToCenter - box.Radius) * (float)Math.Tan(halfFov);
                // SmoothStep maps the distance into 0..1 across 1..150000. The floor at
                // float.Epsilon stops division by zero, so very near objects get a very large
                // scale.
                float scale = Scale / (float)Math.Max(float.Epsilon, Util.SmoothStep(1, 150000, approxDistance));
                // Scale for the down- and up-sampling pass, clamped so it never goes below 1. For
                // example, Softness 8 and scale 0.5 give max(1, 1) = 1.
                float downUpScale = (float)Math.Max(Softness * scale * 0.25f, 1);

                // Technique
                foreach (SasTechnique t in m_effect.Techniques) {
                    if (t.Name == "Silhouette2") {
                        m_effect.Technique = t;
                        break;
                    }
                }
                // The render-target size, not the viewport size, sets the quad size, so the passes
                // cover the whole target.
                SlimDX.Direct3D9.SurfaceDescription sd;
                using (var renderTarget = m_graphicsDeviceManager.Direct3D9.Device.GetRenderTarget(0))
                    sd = renderTarget.Description;

                foreach (SasParameter p in m_effect.Parameters) {
                    switch (p.Name) {
                        case "gClearColor":
                            Float4 materialColor = m_drawingObject.Material.Color;
                            // Clears with the material's color but with alpha 0.
                            p.SetValue(new Float4(materialColor.R, materialColor.G, materialColor.B, 0));
                            break;
                        case "gWvpXf":
                            p.SetValue(wvp);
                            break;
                        case "gSilhouette2VisibleColor":
                            materialColor = m_drawingObject.Material.Color;
                            p.SetValue(new Float4(materialColor.R, materialColor.G, materialColor.B, materialColor.A));
                            break;
                        case "gSilhouette2InvisibleColor":
                            materialColor = m_drawingObject.Material.Color;
                            // Parts of the object hidden behind other geometry are drawn dark
                            // gray, keeping the material's alpha.
                            p.SetValue(new Float4(0.1f, 0.1f, 0.1f, materialColor.A));
                            break;
                        case "gSilhouette2ImageHVScale":
                            p.SetValue(scale);
                            break;
                        case "gSilhouette2DownUpScale":
                            p.SetValue(downUpScale);
                            break;
                    }
                }
                using (var renderQuad = new RenderQuad(m_graphicsDeviceManager.Direct3D9.Device, sd.Width, sd.Height)) {
                    // Draws with the generation's back buffer and z-buffer, so depth already in
                    // place decides which color each part of the outline gets.
                    m_effect.BeginScene(m_generation.BackBuffer, m_generation.ZBuffer);
                    m_effect.Draw(renderQuad, m_drawingObject.Mesh);
                    m_effect.EndScene();
                }
            }
            SlimDX.Performance.EndEvent();
        }
        #endregion

        #region IDrawingOrderableResource Implementation
        /// <summary>
        /// Called when a drawing object this the effect is attached is deleted
        /// </summary>
        /// <param name="o">The object to delete</param>
        public void RemoveDrawingObject(DrawingObject o) {
            // Only the bound object may remove this effect, so any other object raises an
            // ArgumentException.
            if (!ReferenceEquals(o, m_drawingObject)) {
                throw new ArgumentException("Try to remove effect on wrong object detected", nameof(o));
            }
            m_generation.SceneGraph.DrawingEffects.Remove(this);
        }
        /// <summary>
        /// Calculate the pipeline range
        /// </summary>
        /// <returns>One of the possible values of <see cref="DrawingEffectsRanger"/></returns>
        public int CalculatePipelineRange() {
            return DrawingEffectsRanger.GetPipelineRange(this, m_drawingObject);
        }
        /// <summary>
        /// Picking is not supported by the silhouette effect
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
        #endregion

        #region IDrawingEffect Implementation
        /// <summary>
        /// Called when the drawing effect is added to a <see cref="GraphicsDeviceManager"/>
        /// </summary>
        /// <param name="graphicsDeviceManager">The device manager</param>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager) {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }
        /// <summary>
        /// Called when the drawing effect has to load its content
        /// </summary>
        public void OnLoadContent() {
        }
        /// <summary>
        /// Called when the drawing effect works on a device lost event
        /// </summary>
        public void OnUnloadContent() {
            // Do nothing
        }
        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Dispose the device object
        /// </summary>
        public void Dispose() {
        }
        #endregion

        readonly DrawingObject m_drawingObject;
        readonly AdvancedGeneration m_generation;
        readonly SasEffect m_effect;
        GraphicsDeviceManager m_graphicsDeviceManager;
    }
}
