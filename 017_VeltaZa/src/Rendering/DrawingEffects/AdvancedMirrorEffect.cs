/*
 * Renders planar stencil-buffer reflections for scene objects whose material type is FlatMirror.
 * ProcessChange keeps the mirror manager's mirrors in step with scene changes. Each OnUpdate
 * collects up to Util.StencilMirrorMaxIndex visible mirror sets, with a reflection matrix, clip
 * plane and narrowed frustum for each. OnRender, which relies on the state OnUpdate built, copies
 * the scene into an offscreen target and writes one stencil mask per set. It then re-renders the
 * Pre, Opaque and Transparent effects through each reflection, optionally blurs the result, and
 * hands the texture to the mirrors' own effect. CanBeDrawn reads the per-frame ID cache and a
 * render-time flag to decide, for other passes, whether an object may be drawn.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using SlimDX.Direct3D9;
using VeltaZa.Core.Components;
using VeltaZa.Core.Rendering;
using VeltaZa.Rendering.Mirrors;
using VeltaZa.Rendering.ScreenSpace;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using VeltaZa.Scene.UpdateManagment;
using Settings = VeltaZa.Scene.Settings;
using VeltaZa.Tools;
using GalmeRel;

#endregion

namespace VeltaZa.Rendering.DrawingEffects
{
    /// <summary>
    /// The debugger display calls into the mirror manager, so showing this object in a debugger
    /// queries the current mirror count.
    /// </summary>
    [DebuggerDisplay("AdvancedMirrorEffect: {Kind}; {DrawingOrderType}; Mirrors = {m_mirrorManager.GetTotalMirrorsNumber()}")]
	public class AdvancedMirrorEffect : IDrawingEffect, IDrawingOrderableResource, IResource, IDisposable, IChangeProcessor, IDrawingDecider
	{
		#region Fields

		/// <summary>
		/// When false, OnUpdate leaves the active sets empty, so OnRender returns at once.
		/// </summary>
		public bool IsEnabled { get; set; }
		
		public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
		{
			return new BoundingSphere();
		}

		public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace()
		{
			return new BoundingBoxN<Float3>();
		}
	
		public DrawingEffectKind Kind
		{
			get { return DrawingEffectKind.Middle; }
		}

		public DrawingOrderType DrawingOrderType
		{
			get { return DrawingOrderType.First; }
		}
	
		public bool IsPickable
		{
			get { return false; }
		}

		private readonly SceneGraph m_sceneGraph;

		private readonly MirrorManager m_mirrorManager;

		/// <summary>
		/// Rebuilt on every OnUpdate; an entry's index in this list is the stencil index used for
		/// that set when masking and when reflecting.
		/// </summary>
		private readonly List<ActiveMirrorSet> m_activeMirrorSets = new List<ActiveMirrorSet>();

		/// <summary>
		/// Drawing object IDs of every mirror in the active sets, filled alongside
		/// m_activeMirrorSets and read by CanBeDrawn.
		/// </summary>
		private readonly List<int> m_activeMirrorSetsIDCache = new List<int>();
	
		private readonly AdvancedGeneration m_generation;
		
		private GaussianBlur m_gaussianBlurStencilMirror;

		private GraphicsDeviceManager m_graphicsDeviceManager;

		/// <summary>
		/// Highest glossiness amount among active mirrors this frame; 0 means OnRender skips the
		/// blur.
		/// </summary>
		private int m_maxMatAmount = 0;

		#endregion

		#region Constructors

		public AdvancedMirrorEffect(AdvancedGeneration generation, SceneGraph sceneGraph)
		{	
			m_sceneGraph = sceneGraph;
			m_generation = generation;
            // The manager is created here, so ProcessChange and AddMirror work before Initialize;
            // rendering needs Initialize first because the blur is made there.
            m_mirrorManager = new MirrorManager(generation);
            IsEnabled = true;
		}
		
		#endregion

		#region Methods

		public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
		{
			m_graphicsDeviceManager = graphicsDeviceManager;
			m_gaussianBlurStencilMirror = new GaussianBlur();
			m_gaussianBlurStencilMirror.Initialize(m_graphicsDeviceManager);
		}

		public void OnLoadContent()
		{
			m_gaussianBlurStencilMirror.OnLoadContent();
		}

		public void OnUnloadContent()
		{
            // Releasing resets m_lastSize to empty, so the next OnRender recreates the reflection
            // targets at the current size.
            ReleaseResources();
			m_gaussianBlurStencilMirror.OnUnloadContent();
		}
		
		public void OnUpdate(float elapsedTime)
		{
		    // State is cleared before the enable checks, so a disabled or unpermitted frame leaves
		    // no stale sets for OnRender or CanBeDrawn.
		    m_activeMirrorSets.Clear();
		    m_activeMirrorSetsIDCache.Clear();
		    m_maxMatAmount = 0;

			// Reflections need the effect to be enabled, the scene setting to include
			// StencilMirror, and the wrapper to permit the StencilMirror attribute.
			if (IsEnabled && (m_sceneGraph.Settings.Reflection & Settings.Reflection.StencilMirror) != 0 && 
				(m_generation.AdvancedWrapper.PermittedAttributes & AdvancedEffectAttributes.StencilMirror) != 0)
			{
				var viewMatrix = m_sceneGraph.Camera.ViewMatrix;
				var projectionMatrix = m_sceneGraph.Camera.ProjectionMatrix;

				// Only sets visible in the scene graph's last frustum are considered.
				foreach (var mirrorSet in m_mirrorManager.MirrorSets.Where(ms => ms.IsVisible(m_sceneGraph.LastFrustum)))
				{
                    var mirrorMatrix = mirrorSet.MirrorMatrix;

					Float4x4 reflectionMatrix;
					// Combines the set's mirror matrix with the camera view; the result serves as
					// the view matrix for the reflected passes.
					Float4x4.Multiply(ref mirrorMatrix, ref viewMatrix, out reflectionMatrix);

					Float4x4 reflectionViewMatrix;
					Float4x4.Multiply(ref reflectionMatrix, ref projectionMatrix, out reflectionViewMatrix);
					
					// The mirror plane is moved by the combined reflection and projection matrix,
					// and the result is the user clip plane that RenderReflection sets for this
					// set.
					var clipPlane = Plane.Transform(mirrorSet.MirrorPlane, reflectionViewMatrix);

					var viewFrustum = new ViewFrustum();
					viewFrustum.Init(ref reflectionMatrix, ref projectionMatrix);					
					var boundingBox = mirrorSet.GetBoundingSphere(m_sceneGraph.Camera).ToBoundingBox().ToAabb();
					// The reflected frustum is narrowed to the box around the set's bounding
					// sphere, so reflected passes cull against the mirror's extent.
					viewFrustum.Narrow(boundingBox);

					if ((m_sceneGraph.Settings.Reflection & Settings.Reflection.Glossiness) != 0)
					{
						// Where reads the field as it is updated, so this keeps a running maximum:
						// amounts 2, 1, 3 give 2, then skip 1, then 3.
						foreach (var matAmount in mirrorSet.Mirrors.Select(mirror => mirror.DrawingObject.GetStencilReflectionMatAmount()).Where(matAmount => m_maxMatAmount < matAmount))
						{
						    m_maxMatAmount = matAmount;
						}
					}

		            m_activeMirrorSets.Add(new ActiveMirrorSet(mirrorSet, reflectionMatrix, clipPlane, viewFrustum));

		            foreach (var mirror in mirrorSet.Mirrors)
		            {
		                m_activeMirrorSetsIDCache.Add(mirror.DrawingObject.ID);
		            }

				    // Checked after adding, so the list holds at most Util.StencilMirrorMaxIndex
				    // sets and any further visible sets are dropped this frame.
				    if (m_activeMirrorSets.Count >= Util.StencilMirrorMaxIndex)
				    {
                        return;
				    }
				}
			}
		}
		
		public void OnRender(ViewFrustum frustum)
		{
			if (m_activeMirrorSets.Count <= 0)
			{
				return;
			}

            // While set, CanBeDrawn answers true for every object, so the reflected passes below
            // are not filtered by it; it is reset to null at the end.
            m_canBeDrawn = true;
            
			var direct3d9Manager = m_graphicsDeviceManager.Direct3D9;
			var device = direct3d9Manager.Device;

			// Get current main buffer
			var mainRt = device.GetRenderTarget(0);
			// The main target's size, format and multisampling decide the shape of the reflection
			// resources.
			var rtDesc = mainRt.Description;
			var multisample = rtDesc.MultisampleType != MultisampleType.None;

			var rtSize = new Size(rtDesc.Width, rtDesc.Height);

			// Prepare rt for reflection
            if (m_lastSize != rtSize)
            {
                // Resources are recreated only when the target size changes, including after
                // ReleaseResources has reset m_lastSize.
                try
                {
                    ReleaseResources();

                    m_reflTexture = direct3d9Manager.CreateRenderTargetTexture(rtDesc.Width, rtDesc.Height, rtDesc.Format);
                    m_additionalDepthStencil = direct3d9Manager.CreateDepthBuffer(rtDesc.Width, rtDesc.Height, true);
                    m_lastSize = rtSize;

                    // Direct3D 9 cannot render multisampled into a texture, so with multisampling
                    // a separate multisampled surface is the render target and is resolved into
                    // m_reflTexture later; otherwise the texture's top level is rendered to
                    // directly.
                    m_reflRt = multisample ? direct3d9Manager.CreateRenderTarget(rtDesc.Width, rtDesc.Height, Format.A8R8G8B8, true) : m_reflTexture.GetSurfaceLevel(0);
                }
                catch (Direct3D9Exception ex)
                {
                    // On out-of-video-memory the frame's reflection is skipped and the main target
                    // reference is released; any other device error is rethrown.
                    if (Direct3D9Manager.IsOutOfVideoMemory(ex))
                    {
                        mainRt.Dispose();
                        return;
                    }
                    throw;
                }
            }

			// Copy scene into reflection rt
			device.StretchRectangle(mainRt, m_reflRt, TextureFilter.None);

			// The copy of the scene leaves non-mirror areas of the reflection target holding the
			// scene, and the reflected scene is drawn over it.
			device.SetRenderTarget(0, m_reflRt);
            device.DepthStencilSurface = m_additionalDepthStencil;
            // Depth and stencil of the private depth buffer are cleared to 0 so the masks start
            // from a known state.
            device.Clear(ClearFlags.ZBuffer | ClearFlags.Stencil, 0, 1, 0);

			// Enable stencil buffer
			direct3d9Manager.StencilEnable = true;
			direct3d9Manager.StencilFail = StencilOperation.Keep;
			direct3d9Manager.StencilZFail = StencilOperation.Keep;
			// With Always and Replace, every pixel a mirror covers gets that draw's reference
			// value written to the stencil.
			direct3d9Manager.StencilPass = StencilOperation.Replace;
			direct3d9Manager.StencilMask = 0xFF;
		    direct3d9Manager.StencilFunc = Compare.Always;

		    var currentAttributes = m_generation.AdvancedWrapper.PermittedAttributes;
		    // Only the StencilMirror attribute is permitted while masks are drawn; the previous
		    // value is kept for restoring.
		    m_generation.AdvancedWrapper.PermittedAttributes = AdvancedEffectAttributes.StencilMirror;

			for (int s = 0; s < m_activeMirrorSets.Count; s++)
			{
			    // Each set draws its mask with its own index, which lets the reflected passes tell
			    // the sets apart.
			    m_activeMirrorSets[s].MirrorSet.DrawStencilMask(frustum, s);
			}

            // Render reflected scene
			direct3d9Manager.StencilPass = StencilOperation.Keep;
			// From here the stencil is only tested: a pixel is drawn only where its masked stencil
			// value equals the current reference.
			direct3d9Manager.StencilFunc = Compare.Equal;

			// Depth left by the masks is cleared, but the stencil is kept.
			device.Clear(ClearFlags.ZBuffer, 0, 1, 0);

            // Reflected passes run with StencilMirror cleared from the saved attributes.
            m_generation.AdvancedWrapper.PermittedAttributes = currentAttributes & (~AdvancedEffectAttributes.StencilMirror);
            
			Cull prevCull = direct3d9Manager.CullMode;
			// Culling is inverted for the reflected passes and restored afterwards.
			direct3d9Manager.CullMode = prevCull.GetInverseCull();			

			direct3d9Manager.ClipPlaneEnable = 1;

			// Only the low six bits take part in the stencil comparison.
			direct3d9Manager.StencilMask = 0x3F; // 00111111
			
            // Pre and Opaque effects are drawn with blending as it stands; alpha blending is
            // enabled only for Transparent.
            RenderReflection(m_activeMirrorSets, m_sceneGraph.DrawingEffects.GetEffects(DrawingEffectKind.Pre));
            RenderReflection(m_activeMirrorSets, m_sceneGraph.DrawingEffects.GetEffects(DrawingEffectKind.Opaque));

            direct3d9Manager.AlphaBlendEnable = true;
		    direct3d9Manager.SourceBlend = Blend.SourceAlpha;
		    direct3d9Manager.DestinationBlend = Blend.InverseSourceAlpha;

            RenderReflection(m_activeMirrorSets, m_sceneGraph.DrawingEffects.GetEffects(DrawingEffectKind.Transparent));
                   
			direct3d9Manager.CullMode = prevCull;
			direct3d9Manager.ClipPlaneEnable = 0;
			direct3d9Manager.StencilEnable = false;

            // Copy multisampled rt to regular rt, for furthermore operations
			if (multisample)
			{
				// Resolves the multisampled reflection into the texture so it can be sampled by
				// the blur and the mirror effect.
				using (var reflSurface = m_reflTexture.GetSurfaceLevel(0))
					device.StretchRectangle(m_reflRt, reflSurface, TextureFilter.None);
			}

            // A nonzero maximum amount blurs the reflection: 1 uses the 1X mode, 2 the 2X mode, 3
            // the 8X mode, and any other positive value throws.
            if (m_maxMatAmount > 0)
            {
                GaussianBlurMode mode;
                switch (m_maxMatAmount)
                {
                    case 1:
                        mode = GaussianBlurMode.GaussianBlur1XStencilMirror;
                        break;
                    case 2:
                        mode = GaussianBlurMode.GaussianBlur2XStencilMirror;
                        break;
                    case 3:
                        mode = GaussianBlurMode.GaussianBlur8XStencilMirror;
                        break;
                    default:
                        throw new NotSupportedException();
                }
                m_gaussianBlurStencilMirror.Mode = mode;

                using (var quad = new RenderQuad(device, rtDesc.Width, rtDesc.Height))
                {
                    m_gaussianBlurStencilMirror.SetSceneTexture(m_reflTexture);
                    m_gaussianBlurStencilMirror.BeginScene();
                    m_gaussianBlurStencilMirror.Perform(quad);
                    m_gaussianBlurStencilMirror.EndScene();
                }

                // Obtain multisampled data again
                if (multisample)
                {
                    using (var reflSurface = m_reflTexture.GetSurfaceLevel(0))
                        device.StretchRectangle(m_reflRt, reflSurface, TextureFilter.None);
                }
            }

            // The attributes saved before masking are restored in full once reflection work is
            // done.
            m_generation.AdvancedWrapper.PermittedAttributes = currentAttributes;

			// The main depth buffer and render target are restored; the reference returned by
			// GetRenderTarget is then released.
			device.DepthStencilSurface = direct3d9Manager.ZBuffer;
			device.SetRenderTarget(0, mainRt);
			mainRt.Dispose();

            // Render mirror
            m_generation.AdvancedWrapper.SetStencilReflectionMap(m_reflTexture);
            foreach (var activeMirrorSet in m_activeMirrorSets)
            {
                activeMirrorSet.MirrorSet.DrawEffect(frustum);
            }

			direct3d9Manager.AlphaBlendEnable = false;

		    m_canBeDrawn = null;
		}

        /// <summary>
        /// The outer loop runs over effects and the inner over sets, so each effect renders once
        /// per set that does not contain it. A set is skipped for an effect used by one of its own
        /// mirrors.
        /// </summary>
        private void RenderReflection(IList<ActiveMirrorSet> activeMirrorSets, IEnumerable<IDrawingEffect> effects)
        {
            foreach (var effect in effects)
            {
                for (int s = 0; s < activeMirrorSets.Count; s++)
                {
                    if (!activeMirrorSets[s].MirrorSet.Mirrors.Any(m => m.DrawingObject.Effect == effect))
                    {
                        try
                        {
                            var reflectionMatrix = activeMirrorSets[s].ReflectionMatrix;
                            var projectionMatrix = m_sceneGraph.Camera.ProjectionMatrix;
                            // The camera is locked to the set's reflection view for this draw; the
                            // finally block unlocks it even when rendering throws.
                            m_sceneGraph.Camera.Lock(ref reflectionMatrix, ref projectionMatrix);
                            
                            m_graphicsDeviceManager.Direct3D9.Device.SetClipPlane(0, activeMirrorSets[s].ClipPlane.ToPritezaSlimDXPlane());
                            // The reference is derived from the set index s, the same index its
                            // mask was drawn with.
                            m_graphicsDeviceManager.Direct3D9.StencilRef = Util.GetStencilRef(s, 0);
                            
                            // The effect renders against the set's narrowed reflection frustum,
                            // not the frustum passed to OnRender.
                            effect.OnRender(activeMirrorSets[s].ViewFrustum);
                        }
                        finally
                        {
                            m_sceneGraph.Camera.Unlock();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes by drawing object ID; this only affects the mirror manager.
        /// </summary>
        public void RemoveDrawingObject(DrawingObject o)
		{
		    m_mirrorManager.RemoveMirror(o.ID);
		}
		
		public int CalculatePipelineRange()
		{
			return DrawingEffectsRanger.GetPipelineRange(this);
		}

		public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits)
		{
			// This effect never reports hits.
			hits = null;
		    return false;
		}

		public void ProcessChange(Change change)
		{
			switch (change.Kind)
			{
				case ChangeKind.ChangeObservableCollection:
					// When the scene's object collection changes as a whole, all mirrors are
					// rebuilt from the current objects with a FlatMirror material.
					if (change.Owner == m_sceneGraph.DrawingObjects)
					{
                        m_mirrorManager.RemoveAllMirrors();

                        foreach (var drawingObject in m_sceneGraph.DrawingObjects)
                        {
                            if (drawingObject.Material.Type == MaterialType.FlatMirror)
                            {
                                AddMirror(drawingObject);
                            }
                        }
					}
					break;
                case ChangeKind.ChangeObservableCollection_ItemManipulation:
					if (change.Owner == m_sceneGraph.DrawingObjects)
					{
						// Old and new items are handled separately: a replaced mirror is removed
						// and a new mirror object is added.
						var oldValue = change.OldValue as DrawingObject;

						if (oldValue != null && oldValue.Material.Type == MaterialType.FlatMirror)
						{
							RemoveMirror(oldValue);
						}

						var newValue = change.NewValue as DrawingObject;

						if (newValue != null && newValue.Material.Type == MaterialType.FlatMirror)
						{
							AddMirror(newValue);
						}
					}
					break;
            	case ChangeKind.DrawingObject_TransformMatrix:
					var dr1 = change.Owner as DrawingObject;
					// Only objects still in the scene with a registered mirror are updated; the
					// mirror is removed before its plane changes and added back afterwards.
					if (m_sceneGraph.DrawingObjects.Contains(dr1))
					{
					    var mirror = m_mirrorManager.GetMirrorByDrawingObjectID(dr1.ID);
                        if (mirror != null)
                        {
                            m_mirrorManager.RemoveMirror(mirror.DrawingObject.ID);
                            mirror.RecalculateMirrorPlane();
                            m_mirrorManager.AddMirror(mirror);
					    }
					}
					break;
				case ChangeKind.DrawingObject_Material_Type:
                    // A switch away from FlatMirror removes the mirror, a switch to FlatMirror
                    // adds one, and a change between other types does nothing.
                    var m = (MaterialType)change.OldValue;
                    if (m == MaterialType.FlatMirror)
                    {
						RemoveMirror(change.Owner as DrawingObject);
					}
				
					var n = (MaterialType)change.NewValue;
					if (n == MaterialType.FlatMirror)
                    {	
						AddMirror(change.Owner as DrawingObject);						
					}
					break;
				case ChangeKind.DrawingObject_Indices:
				case ChangeKind.DrawingObject_Points:
				case ChangeKind.DrawingObject_Normals:
					var dr2 = change.Owner as DrawingObject;
					if (m_sceneGraph.DrawingObjects.Contains(dr2))
					{
					    var mirror = m_mirrorManager.GetMirrorByDrawingObjectID(dr2.ID);
                        if (mirror != null)
                        {
                            // A geometry change needs the plane input data rebuilt before the
                            // plane is recalculated. As with a transform change, the mirror is
                            // taken out of the manager while its plane changes.
                            mirror.CalculateMirrorPlaneCalculationData(dr2.Points, dr2.Indices, dr2.Normals);
                            m_mirrorManager.RemoveMirror(mirror.DrawingObject.ID);
                            mirror.RecalculateMirrorPlane();
                            m_mirrorManager.AddMirror(mirror);
                        }
					}
					break;
			}
		}

		private void RemoveMirror(DrawingObject drawingObject)
		{
            m_mirrorManager.RemoveMirror(drawingObject.ID);
		}

        /// <summary>
        /// Any existing mirror for the object is removed first, so repeated calls leave one mirror
        /// per drawing object.
        /// </summary>
        public void AddMirror(DrawingObject dr)
		{
            RemoveMirror(dr);

            var mirror = new Mirror(dr, m_mirrorManager);

            var mirrorPlaneNormal = dr.Material.MirrorPlaneNormal;
            
            // A zero material normal keeps the plane normal the Mirror set up itself; any nonzero
            // component overrides it.
            if (mirrorPlaneNormal.X != 0 || mirrorPlaneNormal.Y != 0 || mirrorPlaneNormal.Z != 0)
            {
                mirror.PlaneNormal = mirrorPlaneNormal;
            }

            m_mirrorManager.AddMirror(mirror);
		}
        
        /// <summary>
        /// Does the same work as the geometry branch of ProcessChange, without the scene membership
        /// check; objects without a mirror are ignored.
        /// </summary>
        public void RecalculateMirrorTransformationData(DrawingObject drawingObject)
        {
            var mirror = m_mirrorManager.GetMirrorByDrawingObjectID(drawingObject.ID);
            if (mirror != null)
            {
                mirror.CalculateMirrorPlaneCalculationData(drawingObject.Points, drawingObject.Indices, drawingObject.Normals);
                m_mirrorManager.RemoveMirror(mirror.DrawingObject.ID);
                mirror.RecalculateMirrorPlane();
                m_mirrorManager.AddMirror(mirror);
            }
        }

        private SlimDX.Direct3D9.Texture m_reflTexture;
        private Surface m_reflRt;

        private Surface m_additionalDepthStencil;

        private Size m_lastSize;

        /// <summary>
        /// Each resource is disposed only when present, so calling this again is harmless; m_reflRt
        /// may be a surface level of m_reflTexture, hence the Disposed check.
        /// </summary>
        private void ReleaseResources()
        {
            if (m_reflTexture != null)
            {
                m_reflTexture.Dispose();
                m_reflTexture = null;
            }

            if (m_reflRt != null)
            {
                if (!m_reflRt.Disposed)
                {
                    m_reflRt.Dispose();
                }
                m_reflRt = null;
            }

            if (m_additionalDepthStencil != null)
            {
                m_additionalDepthStencil.Dispose();
                m_additionalDepthStencil = null;
            }

            // An empty size never matches a real target size, which forces recreation on the next
            // render.
            m_lastSize = Size.Empty;
        }

        /// <summary>
        /// The blur is disposed and cleared, so the effect needs a new Initialize before it is used
        /// again.
        /// </summary>
        public void Dispose()
        {
            ReleaseResources();
            m_gaussianBlurStencilMirror.Dispose();
            m_gaussianBlurStencilMirror = null;
        }
        
        #region IDrawingDecider

        private bool? m_canBeDrawn = null;

        /// <summary>
        /// Returns true during OnRender. Otherwise it returns null while any listed G-buffer
        /// attribute is current, null for objects that are not mirrors of an active set, and false
        /// for those mirrors.
        /// </summary>
        public bool? CanBeDrawn(DrawingObject drawingObject)
        {
            if (m_canBeDrawn != null)
            {
                return m_canBeDrawn;
            }

            const AdvancedEffectAttributes notAllowedAttributes = AdvancedEffectAttributes.GBufferPositionObjIDNormalMap |
                                                                     AdvancedEffectAttributes.GBufferPositionObjIDMap |
                                                                     AdvancedEffectAttributes.GBufferNormalMap;

            if ((m_generation.AdvancedWrapper.CurrentAttributes & notAllowedAttributes) != 0)
            {
                return null;
            }

            if (!m_activeMirrorSetsIDCache.Contains(drawingObject.ID))
            {
                return null;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Per-frame snapshot built by OnUpdate and read by OnRender and RenderReflection; its
        /// values do not change after construction.
        /// </summary>
        private class ActiveMirrorSet
	    {
	        public MirrorSet MirrorSet { get; private set; }
            public Float4x4 ReflectionMatrix { get; private set; }
            public Plane ClipPlane { get; private set; }
            public ViewFrustum ViewFrustum { get; private set; }

            public ActiveMirrorSet(MirrorSet mirrorSet, Float4x4 reflectionMatrix, Plane clipPlane, ViewFrustum viewFrustum)
            {
                MirrorSet = mirrorSet;
                ReflectionMatrix = reflectionMatrix;
                ClipPlane = clipPlane;
                ViewFrustum = viewFrustum;
            }
	    }

        #endregion
	}
}
