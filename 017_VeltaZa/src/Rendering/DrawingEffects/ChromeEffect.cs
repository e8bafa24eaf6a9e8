/*
 * Draws one drawing object with a chrome look by having Direct3D 9 generate stage-0 texture
 * coordinates instead of reading them from the mesh. Initialize must run before OnRender. It
 * stores the graphics device manager and caches two flags read from the device's vertex-processing
 * caps. OnRender uses those flags to choose sphere-map generation, reflection-vector generation,
 * or, when generation is unsupported, drawing with stage 0's colour and alpha operations disabled.
 * Each render saves the states it changes and sets them back after drawing the mesh between the
 * generation wrapper's Begin and End, and it updates the scene graph's object and polygon
 * counters.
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
    [DebuggerDisplay("ChromeEffect: {Kind}; {DrawingOrderType}; {m_drawingObject.ID}; {m_drawingObject.TextureHolder}; {m_drawingObject.Material}")]
    public class ChromeEffect : IDrawingEffect
    {
        /// <summary>
        /// Written as stage 0's TexCoordIndex value to request the coordinate-generation mode each
        /// name gives. OnRender writes 0 back afterwards, which returns the stage to the mesh's
        /// first coordinate set.
        /// </summary>
        private const int TexCoordIndexSphereMap = 0x40000;
        private const int TexCoordIndexCameraSpaceReflectionVector = 0x30000;

        private readonly SceneGraph m_sceneGraph;
        private readonly DrawingObject m_drawingObject;
        private float m_chromeAmount = 0.2F;
        /// <summary>
        /// Both flags are set by Initialize from the device's vertex-processing caps. The sphere
        /// flag only takes effect when the general generation flag is also set.
        /// </summary>
        private bool m_isShpereTexGenSupported;
        private bool m_isTexGenSupported;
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
        /// Opaque only when all three hold: the work mode does not make the object
        /// effect-transparent, the material colour's alpha is at least 1, and the object has no
        /// texture or a texture without an alpha channel. For example, material alpha 0.5 gives
        /// Transparent even when effect transparency is off.
        /// </summary>
        public DrawingEffectKind Kind
        {
            get
            {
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

        #endregion

        #region IDrawingOrderableResource Members

        public DrawingOrderType DrawingOrderType
        {
            get { return DrawingOrderType.NeverMind; }
        }

        #endregion

        public ChromeEffect(EffectsGeneration generation, SceneGraph sceneGraph, DrawingObject dr)
        {
            m_generation = generation;
            m_sceneGraph = sceneGraph;
            m_drawingObject = dr;
        }

        public float ChromeAmount
        {
            get { return m_chromeAmount; }
            set { m_chromeAmount = value; }
        }

        #region IDrawingEffect Members

        /// <summary>
        /// The Total counters are bumped before the frustum test, so a culled object appears in
        /// Total but not in Actual.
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

            // The manager stored by Initialize is used here, so OnRender depends on Initialize
            // having run.
            Direct3D9Manager direct3D = m_graphicsDeviceManager.Direct3D9;
            Device device = direct3D.Device;

            Cull oldCullMode = direct3D.CullMode;
            if (m_drawingObject.Material.Doublesided)
            {
                direct3D.CullMode = Cull.None;
            }

            int texGen = 0;
            // The current colour operation is saved because the path without texture generation
            // disables it and has to put it back after the draw.
            TextureOperation texOriginalOp = device.GetTextureStageState<TextureOperation>(0, TextureStage.ColorOperation);

            // With generation support the sphere map is preferred and the reflection vector is the
            // fallback. Without support, texGen stays 0 so the mesh's own first coordinate set is
            // used, and stage 0's colour and alpha operations are disabled.
            if(m_isTexGenSupported)
            {
                texGen = m_isShpereTexGenSupported ? TexCoordIndexSphereMap 
                                                   : TexCoordIndexCameraSpaceReflectionVector;
            }
            else
            {
                device.SetTextureStageState(0, TextureStage.ColorOperation, (int) TextureOperation.Disable);
                device.SetTextureStageState(0, TextureStage.AlphaOperation, (int) TextureOperation.Disable);
            }

            bool isEffectWorkMode;
            bool isTransparent;

            Util.DetermineWorkModeOptions(m_sceneGraph, m_drawingObject, out isTransparent, out isEffectWorkMode);

            // Null means the work mode did not force blending on, so the restore step leaves the
            // blend flag alone.
            bool? old = null;
            if (isEffectWorkMode)
            {
                old = direct3D.AlphaBlendEnable;
                direct3D.AlphaBlendEnable = true;
            }
            
            // This is written on both paths; on the unsupported path the value is 0.
            device.SetTextureStageState(0, TextureStage.TexCoordIndex, texGen);

            m_generation.Wrapper.Begin(m_sceneGraph, m_drawingObject);
            // An object without its own texture gets the engine's chrome texture through the
            // wrapper, after Begin and before the mesh is rendered.
            if(m_drawingObject.TextureHolder == null)
            {
                m_generation.Wrapper.SetTexture(m_sceneGraph, PritezaEngine.Instance.TextureManager.ChromeTexture);
            }
            
            m_drawingObject.Mesh.Render();
            
            m_generation.Wrapper.End();

            // Undoes whichever path was taken above: generated coordinates are switched back to
            // set 0, or the saved colour operation is reinstated. Only the colour operation is
            // reinstated on the second path.
            if (m_isTexGenSupported)
            {
                device.SetTextureStageState(0, TextureStage.TexCoordIndex, 0);
            }
            else
            {
                device.SetTextureStageState(0, TextureStage.ColorOperation, texOriginalOp);
            }

            if (old != null)
            {
                direct3D.AlphaBlendEnable = old.Value;
            }

            if (m_drawingObject.Material.Doublesided)
            {
                direct3D.CullMode = oldCullMode;
            }

            // Actual counters are bumped only for objects that passed CanBeDrawn and the frustum
            // test and were rendered.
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
        public void RemoveDrawingObject(DrawingObject o)
        {
            if (o != m_drawingObject)
            {
                throw new System.ArgumentException("Try to remove effect on wrong object detected", "o");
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

        public bool IsPickable
        {
            get { return true; }
        }

        #endregion

        #region IResource Members

        public void OnUnloadContent()
        {
        }

        /// <summary>
        /// Stores the manager that OnRender reads the device from and caches the two capability
        /// flags. This must run before the first OnRender.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
            
            Device device = m_graphicsDeviceManager.Direct3D9.Device;
            m_isShpereTexGenSupported = ((device.Capabilities.VertexProcessingCaps) & VertexProcessingCaps.TextureGenerationSphere) != 0;
            m_isTexGenSupported = ((device.Capabilities.VertexProcessingCaps) & VertexProcessingCaps.TextureGeneration) != 0;
        }

        public void OnLoadContent()
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // No unmanaged resources to dispose
        }

        #endregion
    }
}
