using System.Collections.Generic;
using System.Linq;
using SlimDX.Direct3D9;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using VeltaZa.Rendering.ScreenSpace;
using VeltaZa.Core.Components;
using GalmeRel;

namespace VeltaZa.Rendering.DrawingEffects
{
    /// <summary>
    /// Provides GBuffer generation.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("GBufferGenerator: {Kind}; {DrawingOrderType}")]
    public class GBufferGenerator : IDrawingEffect
    {
        #region Private memebers

        private readonly AdvancedGeneration m_generation;
        private readonly SceneGraph m_sceneGraph;
        private GraphicsDeviceManager m_graphicsDeviceManager;

        #endregion

        #region IDrawingEffect members
        /// <summary>
        /// Tries to calculate the most efficient BoundingSphere in the world space
        /// that can bound given effect.
        /// </summary>
        /// <param name="camera">The Camera</param>
        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
        {
            return default(BoundingSphere);
        }

        /// <summary>
        /// Tries to calculate the most efficient BoundingBox in the world space
        /// that can bound this DrawingObject.
        /// <returns>
        /// This method can return null, otherwise method returns efficient BoundingBox
        /// in the world space for this effect.
        /// </returns>
        /// </summary>
        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace()
        {
            return default(BoundingBoxN<Float3>);
        }

        /// <summary>
        /// Determines the type of the drawing effect. Drawing effects will be sorted
        /// according to this property.
        /// <seealso cref="DrawingEffectKind"/>
        /// </summary>
        public DrawingEffectKind Kind
        {
            get { return DrawingEffectKind.Services; }
        }

        /// <summary>
        /// Indicates which drawing effect should come first. This may human interavation.
        ///Be sure you know what you are doing while changing the value of this member.
        /// </summary>
        public DrawingOrderType DrawingOrderType
        {
            get
            {
                // The G-buffer pass is ordered first, so later screen effects read this frame's
                // data.
                return DrawingOrderType.First;
            }
        }


        /// <summary>
        /// Gets whether this DrawingEffect is pickable or not.
        /// </summary>
        public bool IsPickable
        {
            get { return false; }
        }
        #endregion

        #region Constructor and Destructor

        public GBufferGenerator(AdvancedGeneration generation)
        {
            m_generation = generation;
            m_sceneGraph = generation.SceneGraph;
        }

        #endregion

        #region IDrawingEffect Members

        /// <summary>
        /// The update method for this drawing effect. When this method is called you
        /// should update the intern state of the drawing object.
        /// </summary>
        /// <param name="elapsedTime">The elapsed time since last call</param>
        public void OnUpdate(float elapsedTime)
        {
        }

        /// <summary>
        /// The render method for this drawing effect. When this method is called you
        /// should render the drawing effect
        /// </summary>
        public void OnRender(ViewFrustum frustum)
        {
            // Without a G-buffer the pass does nothing and leaves all render state unchanged.
            var buffer = m_generation.GBuffer;
            if (buffer == null)
                return;
            var device = m_graphicsDeviceManager.Direct3D9.Device;
            AdvancedEffectAttributes permittedAttributes = m_generation.AdvancedWrapper.PermittedAttributes;
            buffer.Clear();
            // The world box and world sphere are switched off for this pass so they never enter
            // the G-buffer. They are switched back on at the end.
            var box = (WorldBox)m_sceneGraph.DrawingEffects.FirstOrDefault(e => e is WorldBox);
            if (box != null)
                box.Enabled = false;
            var s = (WorldSphere)m_sceneGraph.DrawingEffects.FirstOrDefault(e => e is WorldSphere);
            if (s != null)
                s.IsEnabled = false;
            // During the pass only texture and alpha attributes are permitted. The saved value is
            // restored afterward.
            m_generation.AdvancedWrapper.PermittedAttributes = AdvancedEffectAttributes.Texture |
                                                                  AdvancedEffectAttributes.AlphaChannel;
            var multisampleType = m_graphicsDeviceManager.CurrentSettings.MultisampleType;
            // Without multisampling, position and normal are written in one pass to two render
            // targets. With multisampling the scene is drawn twice, once per target.
            if (multisampleType == MultisampleType.None)
            {
                m_generation.AdvancedWrapper.ObsessiveAttributes = AdvancedEffectAttributes.GBufferPositionObjIDNormalMap;
                device.SetRenderTarget(0, buffer.PositionRt);
                device.SetRenderTarget(1, buffer.NormalRt);
                m_sceneGraph.DrawingEffects.OnRender(frustum, DrawingEffectKind.Opaque);
                m_sceneGraph.DrawingEffects.OnRender(frustum,
                    DrawingEffectKind.Transparent);
                // Slot 1 is unbound so that later draws write only to the back buffer.
                device.SetRenderTarget(1, null);
            }
            else
            {
                // Generate position
                m_generation.AdvancedWrapper.ObsessiveAttributes = AdvancedEffectAttributes.GBufferPositionObjIDMap;
                device.SetRenderTarget(0, buffer.PositionRt);
                m_sceneGraph.DrawingEffects.OnRender(frustum, DrawingEffectKind.Opaque);
                m_sceneGraph.DrawingEffects.OnRender(frustum,
                    DrawingEffectKind.Transparent);
                // Generate normal
                m_generation.AdvancedWrapper.ObsessiveAttributes = AdvancedEffectAttributes.GBufferNormalMap;
                device.SetRenderTarget(0, buffer.NormalRt);
                m_sceneGraph.DrawingEffects.OnRender(frustum, DrawingEffectKind.Opaque);
                m_sceneGraph.DrawingEffects.OnRender(frustum,
                    DrawingEffectKind.Transparent);
            }
            // The back buffer and the saved attributes must be restored before the other effects
            // render.
            device.SetRenderTarget(0, m_generation.BackBuffer);
            m_generation.AdvancedWrapper.PermittedAttributes = permittedAttributes;
            m_generation.AdvancedWrapper.ObsessiveAttributes = AdvancedEffectAttributes.Unknown;
            if (box != null)
                box.Enabled = true;
            if (s != null)
                s.IsEnabled = true;
            // The depth buffer is cleared so the following passes do not test against depth left
            // by this pass.
            device.Clear(ClearFlags.ZBuffer, 0, 1.0f, 0);
        }

        /// <summary>
        /// Initializes the effect.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        /// <summary>
        /// Called when graphics resources are created.
        /// </summary>
        public void OnLoadContent()
        {
        }

        /// <summary>
        /// Called when resources are unloaded.
        /// </summary>
        public void OnUnloadContent()
        {
        }

        /// <summary>
        /// Removes given drawing object from this drawing effect
        /// </summary>
        public void RemoveDrawingObject(DrawingObject o)
        { }

        /// <summary>
        /// Calculates pipeline range of this drawing effect to be used while
        /// sorting.
        /// </summary>
        /// <returns>Pipeline range of this DrawingObject</returns>
        public int CalculatePipelineRange()
        {
            return DrawingEffectsRanger.GetPipelineRange(this, null);
        }

        /// <summary>
        /// Takes given X and Y positions and rayDirection and rayOrigin
        /// determines whether ray hits the IDrawingEffect or not .
        /// </summary>
        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits)
        {
            hits = null;
            return false;
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
