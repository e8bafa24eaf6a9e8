/*
 * Draws one drawing object with Direct3D 9 alpha testing, so pixels whose alpha falls below a
 * reference value are discarded rather than blended. OnRender first asks the effects generation
 * whether the object may be drawn, counts it in the scene graph's totals and culls it against the
 * frustum by its bounding sphere. It then switches render states according to the object's
 * material, draws the mesh between the generation wrapper's Begin and End, and sets those states
 * back. Device access goes through the engine singleton, not through the manager passed to
 * Initialize, so the resource methods have nothing to set up.
 */
using System.Collections.Generic;
using System.Diagnostics;
using SlimDX.Direct3D9;
using VeltaZa.Core.Rendering;
using VeltaZa.Mediate;
using VeltaZa.Scene.Culling;
using VeltaZa.Scene;
using VeltaZa.Tools;
using GalmeRel;

namespace VeltaZa.Rendering.DrawingEffects
{
    [DebuggerDisplay("AlphaTestEffect: {Kind}; {DrawingOrderType}; {m_drawingObject.ID}; {m_drawingObject.TextureHolder}; {m_drawingObject.Material}")]
    public class AlphaTestEffect : IDrawingEffect
    {
        private readonly SceneGraph m_sceneGraph;
        private readonly DrawingObject m_drawingObject;
        private readonly EffectsGeneration m_generation;
        /// <summary>
        /// Reference value compared against each pixel's alpha. The constructor sets it to 128, and
        /// AlphaReference can change it between frames.
        /// </summary>
        private int m_alphaReference;

        #region IDrawingEffect Members

        #region IDrawingEffect Members

        /// <summary>
        /// Delegates to the drawing object, passing the scene graph's camera instead of the camera
        /// argument.
        /// </summary>
        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
        {
            return m_drawingObject.GetBoundingSphereInWorldSpace(m_sceneGraph.Camera);
        }

        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace()
        {
            return m_drawingObject.GetBoundingBoxInWorldSpace();
        }

        /// <summary>
        /// Opaque unless the scene's work mode makes this object effect-transparent. The first out
        /// value from DetermineWorkModeOptions is ignored here, and material or texture alpha do
        /// not affect the result.
        /// </summary>
        public DrawingEffectKind Kind
        {
            get
            {
                bool isEffectTransparent;
                bool isTransparent;

                Util.DetermineWorkModeOptions(m_sceneGraph, m_drawingObject, out isTransparent, out isEffectTransparent);

                if (!isEffectTransparent)
                    return DrawingEffectKind.Opaque;

                return DrawingEffectKind.Transparent;
            }
        }

        #endregion

        #region IDrawingOrderableResource Members

        public DrawingOrderType DrawingOrderType
        {
            get { return DrawingOrderType.NeverMind; }
        }

        #endregion

        #endregion

        public AlphaTestEffect(EffectsGeneration generation, SceneGraph graph, DrawingObject dr)
        {
            m_generation = generation;
            m_sceneGraph = graph;
            m_drawingObject = dr;
            m_alphaReference = 128;
        }

        public int AlphaReference
        {
            get { return m_alphaReference; }
            set { m_alphaReference = value; }
        }
        #region IDrawingEffect Members

        /// <summary>
        /// Objects refused by CanBeDrawn are counted nowhere. Objects culled by the frustum count
        /// only in the Total counters. Objects that are rendered count in both Total and Actual, so
        /// the gap between them shows how much the frustum removed.
        /// </summary>
        public void OnRender(ViewFrustum frustum)
        {
            if (!m_generation.CanBeDrawn(m_drawingObject))
            {
                return;
            }

            ++m_sceneGraph.m_TotalDrawedObjects;
            m_sceneGraph.m_TotalDrawedPolygons += m_drawingObject.Mesh.PolygonsCount;

            if (!frustum.IsSphereInside(m_drawingObject.GetBoundingSphereInWorldSpace(m_sceneGraph.Camera)))
            {
                return;
            }

            Direct3D9Manager direct3D = PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9;
            Device device = PritezaEngine.Instance.GraphicsDeviceManager.Direct3D9.Device;
            // The cull mode is saved so that a double-sided material can draw both faces and the
            // previous mode can be put back after the draw.
            Cull oldCullMode = direct3D.CullMode;
            if (m_drawingObject.Material.Doublesided)
            {
                direct3D.CullMode = Cull.None;
            }

            // AllwaysOnTop turns off depth testing and Phantom turns off depth writes; after the
            // draw both flags are set to true.
            if (m_drawingObject.Material.AllwaysOnTop)
            {
                direct3D.ZEnable = false;
            }

            if (m_drawingObject.Material.Phantom)
            {
                direct3D.ZWriteEnable = false;
            }

            bool isEffectWorkMode;
            bool isTransparent;

            Util.DetermineWorkModeOptions(m_sceneGraph, m_drawingObject, out isTransparent, out isEffectWorkMode);

            // Holds the previous blend flag only when the work mode forces blending on. Null means
            // blending was left alone, so the restore step below skips it.
            bool? old = null;
            if (isEffectWorkMode)
            {
                old = direct3D.AlphaBlendEnable;
                direct3D.AlphaBlendEnable = true;
            }
            // With GreaterEqual and the default reference of 128, a pixel with alpha 128 is kept
            // and one with alpha 127 is discarded. A reference of 0 keeps every pixel.
            direct3D.AlphaTestEnable = true;
            direct3D.AlphaFunc = Compare.GreaterEqual;
            direct3D.AlphaRef = m_alphaReference;

            // Stage 0's alpha operation is BlendCurrentAlpha for the duration of this draw;
            // afterwards it is set to Disable.
            device.SetTextureStageState(0, TextureStage.AlphaOperation, (int)TextureOperation.BlendCurrentAlpha);

            m_generation.Wrapper.Begin(m_sceneGraph, m_drawingObject);
            m_drawingObject.Mesh.Render();
            
            m_generation.Wrapper.End();

            if (m_drawingObject.Material.Doublesided)
            {
                direct3D.CullMode = oldCullMode;
            }

            if (m_drawingObject.Material.AllwaysOnTop)
            {
                direct3D.ZEnable = true;
            }

            if (m_drawingObject.Material.Phantom)
            {
                direct3D.ZWriteEnable = true;
            }

            if (old.HasValue)
            {
                direct3D.AlphaBlendEnable = old.Value;
            }

            // The object is counted as actually drawn only after the wrapper has ended and the
            // states have been put back.
            ++m_sceneGraph.m_ActualDrawedObjects;
            m_sceneGraph.m_ActualDrawedPolygons += m_drawingObject.Mesh.PolygonsCount;

            // Alpha testing is switched off and stage 0's alpha operation is disabled, so effects
            // drawn after this one start without either.
            direct3D.AlphaTestEnable = false;
            device.SetTextureStageState(0, TextureStage.AlphaOperation, (int)TextureOperation.Disable);
        }

        public void OnUpdate(float elapsedTime)
        {
        }

        /// <summary>
        /// Throws when asked to detach from any object other than the one this effect was built
        /// for; otherwise removes the effect from the scene graph's effect list.
        /// </summary>
        public void RemoveDrawingObject(DrawingObject dr)
        {
            if (dr != m_drawingObject)
            {
                throw new System.ArgumentException("Try to remove effect on wrong object detected", "dr");
            }

            m_sceneGraph.DrawingEffects.Remove(this);
        }

        #endregion

        #region IDrawingEffect Members

        public int CalculatePipelineRange()
        {
            return DrawingEffectsRanger.GetPipelineRange(this, m_drawingObject);
        }

        /// <summary>
        /// Tests the ray against the wrapped drawing object with the scene graph's camera; the x
        /// and y screen coordinates are not passed on.
        /// </summary>
        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits)
        {
            return Util.PickDrawingObject(rayDirection, rayOrigin, m_drawingObject, m_sceneGraph.Camera, out hits);
        }

        #endregion

        public bool IsPickable
        {
            get { return true; }
        }

        #region IResource Members

        public void OnUnloadContent()
        {
        }

        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
        }

        public void OnLoadContent()
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // No managed resources to dispose
        }

        #endregion
    }
}
