/*
 * Draws one drawing object in the plain way, changing only the render states its material asks
 * for. Kind classifies the object for the pipeline by its drawing-object type and, for other
 * types, by transparency. DrawingOrderType asks for ordered drawing only for construction faces
 * with alpha textures. Initialize must supply the graphics device manager before OnRender runs.
 * OnRender filters through the effects generation, counts the object, culls it by bounding sphere,
 * adjusts cull, depth and blend states, draws the mesh between the wrapper's Begin and End, and
 * then undoes those changes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene.Culling;
using VeltaZa.Scene;
using VeltaZa.Tools;
using GalmeRel;

namespace VeltaZa.Rendering.DrawingEffects
{
    [DebuggerDisplay("DefaultEffect: {Kind}; {DrawingOrderType}; {m_drawingObject.ID}; {m_drawingObject.TextureHolder}; {m_drawingObject.Material}")]
    public class DefaultEffect : IDrawingEffect
    {
        private readonly SceneGraph m_sceneGraph;
        private readonly DrawingObject m_drawingObject;
        private readonly EffectsGeneration m_generation;
        private GraphicsDeviceManager m_graphicsDeviceManager;

        #region IDrawingEffect Members

        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
        {
            return m_drawingObject.GetBoundingSphereInWorldSpace(camera);
        }

        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace()
        {
            return m_drawingObject.GetBoundingBoxInWorldSpace();
        }

        /// <summary>
        /// Gui and Dynamic objects are classified by type alone, before any transparency check. Any
        /// other type is Opaque only when it is not effect-transparent, the material alpha is at
        /// least 1, and it has no texture or a texture without an alpha channel. For instance, an
        /// object with material alpha 1 and an alpha-channel texture is Transparent.
        /// </summary>
        public DrawingEffectKind Kind
        {
            get
            {
                DrawingObjectType type = m_drawingObject.Type;

                switch (type)
                {
                    case DrawingObjectType.Gui:
                        return DrawingEffectKind.Gui;
                    case DrawingObjectType.Dynamic:
                        return DrawingEffectKind.Dynamic;
                    default:
                        bool isEffectTransparent;
                        bool isTransparent;

                        Util.DetermineWorkModeOptions(m_sceneGraph, m_drawingObject, out isTransparent, out isEffectTransparent);

                        if (
                            !isEffectTransparent
                            && ((m_drawingObject.Material.Color.A >= 1.0f)
                                && ((m_drawingObject.TextureHolder == null)
                                    || (!m_drawingObject.TextureHolder.HasAlphaChannel)))
                            )
                            return DrawingEffectKind.Opaque;

                        return DrawingEffectKind.Transparent;
                }
            }
        }

        #endregion

        #region IDrawingOrderableResource Members

        /// <summary>
        /// Only a ConstructionFace material whose texture has an alpha channel gets First. The null
        /// check makes an untextured construction face fall through to NeverMind instead of
        /// throwing.
        /// </summary>
        public DrawingOrderType DrawingOrderType
        {
            get
            {
                if ((m_drawingObject.Material.Type == MaterialType.ConstructionFace)&&
                ( (m_drawingObject.TextureHolder != null)&&(m_drawingObject.TextureHolder.HasAlphaChannel)))
                {
                    return DrawingOrderType.First; //We need mesh z-sorted if it has alpha.
                }

                return DrawingOrderType.NeverMind; // nope, we can draw it in any order
            }
        }

        #endregion

        public DefaultEffect(EffectsGeneration generation, SceneGraph graph, DrawingObject dr)
        {
            m_generation = generation;
            m_sceneGraph = graph;
            m_drawingObject = dr;
        }

        #region IDrawingEffect Members

        /// <summary>
        /// Objects refused by CanBeDrawn are counted nowhere. Objects culled by the frustum count
        /// only in the Total counters. Objects that are drawn count in both Total and Actual.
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

            Direct3D9Manager direct3D = m_graphicsDeviceManager.Direct3D9;
            
            // For two-side materials we disable the backface culling of D3D9
            var oldCullMode = direct3D.CullMode;
            if (m_drawingObject.Material.Doublesided)
            {
                direct3D.CullMode = SlimDX.Direct3D9.Cull.None;
            }

            // AllwaysOnTop disables the depth test, so the mesh is drawn over what is already
            // there. Phantom stops depth writes, so the mesh does not hide anything drawn later.
            // Both flags are switched back on after the draw.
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

            // Keeps the previous blend flag only when the work mode forces blending on, so the
            // restore below touches the flag only in that case.
            bool? old = null;
            if (isEffectWorkMode)
            {
                old = direct3D.AlphaBlendEnable;
                direct3D.AlphaBlendEnable = true;
            }

            // Begin and End bracket the mesh render, and Begin receives both the scene graph and
            // this object.
            m_generation.Wrapper.Begin(m_sceneGraph, m_drawingObject);
            m_drawingObject.Mesh.Render();
            m_generation.Wrapper.End();

            // Each state changed above is reverted under the same material condition that changed
            // it. The cull mode goes back to its saved value.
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

            if (old != null)
            {
                direct3D.AlphaBlendEnable = old.Value;
            }

            // Counted as actually drawn only after rendering and state restore have completed.
            ++m_sceneGraph.m_ActualDrawedObjects;
            m_sceneGraph.m_ActualDrawedPolygons += m_drawingObject.Mesh.PolygonsCount;
        }

        public void OnUpdate(float elapsedTime)
        {
        }

        #endregion

        #region IDrawingEffect Members

        /// <summary>
        /// Throws ArgumentException for any object other than the wrapped one; otherwise removes
        /// this effect from the scene graph's effect list.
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

        /// <summary>
        /// Must be called before OnRender, which reads the device manager stored here.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        public void OnLoadContent()
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
