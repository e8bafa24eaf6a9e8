/*
 * Keeps a mirror for every flat-mirror drawing object and draws the scene reflected in them with
 * the stencil buffer. ProcessChange follows scene changes (reflection setting, collection resets
 * and edits, transform, material type and geometry) and adds, removes or re-files mirrors in the
 * MirrorManager. OnRender marks each visible mirror set in the stencil buffer with its own value,
 * then draws the scene through a reflected view limited to that value and clipped at the mirror
 * plane. During that loop m_makeDrawingDecision is raised, so CanBeDrawn answers true; otherwise
 * it returns null. Initialize must run before OnRender draws, because it supplies the device
 * manager.
 */
namespace VeltaZa.Rendering.DrawingEffects
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Core;
    using Core.Components;
    using Core.Rendering;
    using Rendering.Mirrors;
    using Scene;
    using Scene.Culling;
    using Scene.Settings;
    using Scene.UpdateManagment;
    using SlimDX.Direct3D9;
    using Tools;
    using TransformState = SlimDX.Direct3D9.TransformState;
    using Cull = SlimDX.Direct3D9.Cull;
    using GalmeRel;

    #endregion

    [DebuggerDisplay("MirrorEffect: {Kind}; {DrawingOrderType}; Mirrors = {m_mirrorManager.GetTotalMirrorsNumber()}")]
    public class MirrorEffect : IDrawingEffect, IDrawingOrderableResource, IChangeProcessor, IDrawingDecider
    {
        /// <summary>
        /// This effect has no bounds of its own: both methods return default-constructed values
        /// rather than bounds covering the mirrors.
        /// </summary>
        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
        {
            return new BoundingSphere();
        }

        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace()
        {
            return new BoundingBoxN<Float3>();
        }

        #region Fields

        private readonly SceneGraph m_sceneGraph;
        private readonly MirrorManager m_mirrorManager;
        /// <summary>
        /// Set only in Initialize; OnRender reads it as soon as any mirror set is visible.
        /// </summary>
        private GraphicsDeviceManager m_graphicsDeviceManager;
        /// <summary>
        /// True only inside the per-mirror loop of OnRender; CanBeDrawn reads it.
        /// </summary>
        private bool m_makeDrawingDecision;

        #endregion

        #region Properties

        public DrawingEffectKind Kind
        {
            get { return DrawingEffectKind.Middle; }
        }

        public DrawingOrderType DrawingOrderType
        {
            get { return DrawingOrderType.First; }
        }

        /// <summary>
        /// Starts true; ProcessChange rewrites it from the scene's StencilMirror flag whenever the
        /// reflection settings change.
        /// </summary>
        public bool Enabled { get; set; }

        public int NumberMirrorsTotal
        {
            get { return m_mirrorManager.GetTotalMirrorsNumber(); }
        }

        public bool IsPickable { get { return true; } }

        #endregion

        #region Public constructors

        public MirrorEffect(EffectsGeneration generation, SceneGraph sceneGraph)
        {
            m_sceneGraph = sceneGraph;
            m_mirrorManager = new MirrorManager(generation);
            Enabled = true;
        }

        #endregion

        #region Public methods

        public Mirror GetMirrorByDrawingObjectID(int id)
        {
            return m_mirrorManager.GetMirrorByDrawingObjectID(id);
        }

        public void AddMirror(DrawingObject dr)
        {
            Mirror mirror = new Mirror(dr, m_mirrorManager);
            Float3 normalToSet = dr.Material.MirrorPlaneNormal;
            // A zero MirrorPlaneNormal on the material means none was given, so the mirror keeps
            // the normal it works out itself; any non-zero vector replaces it.
            if (normalToSet.X != 0 || normalToSet.Y != 0 || normalToSet.Z != 0)
            {
                mirror.PlaneNormal = normalToSet;
            }
            m_mirrorManager.AddMirror(mirror);
        }

        public void RemoveMirror(int drawingObjectID)
        {
            m_mirrorManager.RemoveMirror(drawingObjectID);
        }

        /// <summary>
        /// Renders mirrored scene using stencil buffer
        /// </summary>
        /// <param name="frustum">Camera frustum</param>
        public void OnRender(ViewFrustum frustum)
        {
            List<MirrorSet> visibleMirrorSets = new List<MirrorSet>();
            List<MirrorSet> invisibleMirrorSets = new List<MirrorSet>();

            // Sets are split only when the effect is enabled and the StencilMirror flag is on;
            // otherwise both lists stay empty and the else branch draws the mirrors as plain
            // opaque objects.
            if (Enabled && (m_sceneGraph.Settings.Reflection & Reflection.StencilMirror) != 0) //is enabled
            {
                for (int i = 0; i < m_mirrorManager.MirrorSets.Count; i++)
                {
                    MirrorSet mirrorSet = m_mirrorManager.MirrorSets[i];
                    if (mirrorSet.IsVisible(frustum)) visibleMirrorSets.Add(mirrorSet);
                    else invisibleMirrorSets.Add(mirrorSet);
                }
            }

            if (visibleMirrorSets.Count > 0)
            {
                //render mirrors to stencil

                Direct3D9Manager graphicsDevice = m_graphicsDeviceManager.Direct3D9;
                Device device = graphicsDevice.Device;

                graphicsDevice.Lighting = false;
                // The stencil is cleared to 0 first; with Always and Replace on pass, set i writes
                // i+1 wherever it is drawn and passes depth. Example: three visible sets leave 1,
                // 2 and 3 in the stencil and 0 elsewhere. Lighting is off for this marking draw.
                device.Clear(ClearFlags.Stencil, m_sceneGraph.Settings.ClearColor.ToSlimDXColor4(), 0.0f, 0);
                graphicsDevice.StencilEnable = true;
                graphicsDevice.StencilFail = StencilOperation.Keep;
                graphicsDevice.StencilZFail = StencilOperation.Keep;
                graphicsDevice.StencilPass = StencilOperation.Replace;
                graphicsDevice.StencilMask = 0xff;
                graphicsDevice.StencilFunc = Compare.Always;

                for (int i = 0; i < visibleMirrorSets.Count; i++)
                {
                    MirrorSet mirrorSet = visibleMirrorSets[i];
                    graphicsDevice.StencilRef = i + 1;
                    mirrorSet.DrawOpaque(frustum);
                }

                // On the second pass over the sets, Equal with Keep redraws each set only over its
                // own stencil value, and ZFunc Always ignores the depth already stored. MinZ 1
                // maps the depth written there to the far end of the range, so reflected geometry
                // later drawn with LessEqual can pass at those pixels.
                Viewport vp = device.Viewport;
                vp.MinZ = 1.0f;
                device.Viewport = vp;

                for (int i = 0; i < visibleMirrorSets.Count; i++)
                {
                    MirrorSet mirrorSet = visibleMirrorSets[i];
                    graphicsDevice.ZFunc = Compare.Always;
                    graphicsDevice.StencilPass = StencilOperation.Keep;
                    graphicsDevice.StencilFunc = Compare.Equal;
                    graphicsDevice.StencilRef = i + 1;
                    mirrorSet.DrawOpaque(frustum);
                }
                // The depth compare, the viewport depth range and lighting go back to normal
                // before the reflected scene is drawn; StencilFunc stays Equal for the loop below.
                graphicsDevice.ZFunc = Compare.LessEqual;

                graphicsDevice.AlphaBlendEnable = false;
                vp.MinZ = 0.0f;
                device.Viewport = vp;

                //restore lighting
                graphicsDevice.Lighting = true;

                //render scene reflections using stencil buffer

                Float4x4 cameraMatrix = m_sceneGraph.Camera.ViewMatrix;

                for (int i = 0; i < visibleMirrorSets.Count; i++)
                {
                    MirrorSet mirrorSet = visibleMirrorSets[i];
                    // Raised for the reflected draws so CanBeDrawn lets every object through; it
                    // is lowered again at the end of the iteration.
                    m_makeDrawingDecision = true;
                    graphicsDevice.StencilZFail = StencilOperation.Keep;
                    graphicsDevice.StencilPass = StencilOperation.Keep;
                    // Each set draws only where the stencil holds its own value, so its reflection
                    // stays inside that set's outline.
                    graphicsDevice.StencilRef = i + 1;
                    // The reflected view is the mirror matrix times the camera view captured
                    // before the loop; clip plane 0 at the mirror plane removes geometry on the
                    // far side of the mirror.
                    Float4x4 mirrorReflectionMatrix = mirrorSet.MirrorMatrix * cameraMatrix;
                    graphicsDevice.ClipPlaneEnable = 1;
                    device.SetClipPlane(0, mirrorSet.MirrorPlane.ToPritezaSlimDXPlane());
                    // The reflected frustum uses the current projection and is narrowed to the box
                    // around the set's bounding sphere, so only objects seen through this mirror
                    // pass culling.
                    ViewFrustum mirroredFrustum = new ViewFrustum();
                    Float4x4 projectionMatrix = device.GetTransform(TransformState.Projection).ToGalmeRelFloat4x4();
                    mirroredFrustum.Init(ref mirrorReflectionMatrix, ref projectionMatrix);
                    BoundingSphere sphere = mirrorSet.GetBoundingSphere(m_sceneGraph.Camera);
                    AxisAlignedBoundingBox mirrorAABB = sphere.ToBoundingBox().ToAabb();
                    mirroredFrustum.Narrow(mirrorAABB);
                    device.SetTransform(TransformState.View, mirrorReflectionMatrix.ToSlimDXMatrix());

                    // Locking the camera makes code that reads it during the reflected draws see
                    // the reflected matrices; Unlock below comes before the normal view is put
                    // back.
                    m_sceneGraph.Camera.Lock(ref mirrorReflectionMatrix, ref projectionMatrix); //lock
                    Cull cull = graphicsDevice.CullMode;
                    // A reflection reverses triangle winding, so the cull mode is flipped for the
                    // reflected draws and restored afterwards. Example: Clockwise becomes
                    // Counterclockwise, and any other mode, None included, becomes Clockwise.
                    Cull newCull = (cull == Cull.Clockwise ? Cull.Counterclockwise : Cull.Clockwise);
                    graphicsDevice.CullMode = newCull;

                    // Other mirror sets are drawn as opaque surfaces into this reflection, then
                    // the opaque scene effects, then the transparent ones with source-alpha
                    // blending.
                    m_mirrorManager.DrawOpaqueExcept(device, mirrorSet, mirroredFrustum);
                    m_sceneGraph.DrawingEffects.OnRender(mirroredFrustum, DrawingEffectKind.Opaque);
                    //now draw transparent effects
                    graphicsDevice.AlphaBlendEnable = true;
                    graphicsDevice.SourceBlend = Blend.SourceAlpha;
                    graphicsDevice.DestinationBlend = Blend.InverseSourceAlpha;
                    m_sceneGraph.DrawingEffects.OnRender(mirroredFrustum, DrawingEffectKind.Transparent);

                    graphicsDevice.AlphaBlendEnable = false;
                    graphicsDevice.CullMode = cull;

                    graphicsDevice.ClipPlaneEnable = 0;
                    // With Zero on pass and on depth fail, drawing the set's transparent part in
                    // the normal view resets its stencil values to 0; each iteration sets Keep
                    // again at its start.
                    graphicsDevice.StencilZFail = StencilOperation.Zero;
                    graphicsDevice.StencilPass = StencilOperation.Zero;
                    m_sceneGraph.Camera.Unlock();
                    device.SetTransform(TransformState.View, m_sceneGraph.Camera.ViewMatrix.ToSlimDXMatrix());
                    mirrorSet.DrawTransparent(frustum); //transparency
                    m_makeDrawingDecision = false;
                }
                //restore stencil
                graphicsDevice.StencilEnable = false;
                // After all sets the stencil test is switched off and the color operation of
                // texture stage 0 is set to Modulate.
                device.SetTextureStageState(0, TextureStage.ColorOperation, (int)TextureOperation.Modulate);
            }
            else
            {
                m_mirrorManager.DrawOpaqueAll(frustum); //opaque
            }
        }

        /// <summary>
        /// Expects the object to have a mirror, since no null check is made here, unlike in
        /// ProcessChange. The mirror is taken out of the manager, its plane is recalculated, and it
        /// is added back, the same order ProcessChange uses.
        /// </summary>
        public void RecalculateMirrorPlane(DrawingObject drawingObject)
        {
            int id = drawingObject.ID;
            Mirror mirror = m_mirrorManager.GetMirrorByDrawingObjectID(id);
            m_mirrorManager.RemoveMirror(id);
            mirror.RecalculateMirrorPlane();
            m_mirrorManager.AddMirror(mirror);
        }

        /// <summary>
        /// Rebuilds the plane data from the object's points, indices and normals and recalculates
        /// the plane, without removing and re-adding the mirror.
        /// </summary>
        public void CalculateMirrorPlaneCalculationData(DrawingObject drawingObject)
        {
            Mirror mirror = m_mirrorManager.GetMirrorByDrawingObjectID(drawingObject.ID);
            mirror.CalculateMirrorPlaneCalculationData(drawingObject.Points, drawingObject.Indices, drawingObject.Normals);
            mirror.RecalculateMirrorPlane();
        }

        #endregion

        #region IDrawingEffect Members

        public void OnUpdate(float elapsedTime)
        {
        }

        /// <summary>
        /// Remove
        /// </summary>
        public void RemoveDrawingObject(DrawingObject dr)
        {
            // The object ID is the key for every mirror lookup and removal here.
            m_mirrorManager.RemoveMirror(dr.ID);
        }

        #endregion

        #region IDrawingOrderableResource Members

        public int CalculatePipelineRange()
        {
            return DrawingEffectsRanger.GetPipelineRange(this, null);
        }

        #endregion

        #region IPickableResource members

        /// <summary>
        /// Collects hits from every mirror of every set; returns true if at least one hit is found,
        /// and otherwise hands back an empty list.
        /// </summary>
        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits)
        {
            List<IntersectHit> retVal = new List<IntersectHit>();
            foreach (MirrorSet mirrorSet in m_mirrorManager.MirrorSets)
            {
                foreach (Mirror mirror in mirrorSet.Mirrors)
                {
                    IEnumerable<IntersectHit> mirrorHits;
                    if (Util.PickDrawingObject(rayDirection, rayOrigin, mirror.DrawingObject, m_sceneGraph.Camera, out mirrorHits))
                    {
                        retVal.AddRange(mirrorHits);
                    }
                }
            }
            hits = retVal;
            return retVal.Count > 0;
        }

        #endregion

        #region IResource members

        public void OnUnloadContent()
        {
        }

        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        public void OnLoadContent()
        {
        }

        public void Dispose()
        {
        }

        #endregion

        #region IProcessChanges members

        public void ProcessChange(Change change)
        {
            switch (change.Kind)
            {
                case ChangeKind.SceneGraph_Settings_Reflection:
                    // Enabled follows the StencilMirror bit, so turning reflections off also makes
                    // OnRender fall back to drawing mirrors as opaque.
                    Enabled = (m_sceneGraph.Settings.Reflection & Reflection.StencilMirror) != 0;
                    break;
                case ChangeKind.ChangeObservableCollection:
                    // Compared as objects, so only the scene's own DrawingObjects collection
                    // counts; a reset discards all mirrors and rebuilds one for each flat-mirror
                    // object.
                    if ((Object)change.Owner == (Object)m_sceneGraph.DrawingObjects) //DrawingObjects
                    {
                        m_mirrorManager.RemoveAllMirrors();
                        foreach (DrawingObject drawingObject in m_sceneGraph.DrawingObjects)
                        {
                            if (drawingObject.Material.Type == MaterialType.FlatMirror)
                            {
                                AddMirror(drawingObject);
                            }
                        }
                    }
                    break;
                case ChangeKind.ChangeObservableCollection_ItemManipulation: //DrawingObjects manipulation
                    if ((Object)change.Owner == (Object)m_sceneGraph.DrawingObjects) //DrawingObjects
                    {
                        // A replaced item can run both branches: the old object's mirror is
                        // removed, then one is added for the new object.
                        DrawingObject oldDr = change.OldValue as DrawingObject;
                        if (oldDr != null && oldDr.Material.Type == MaterialType.FlatMirror)
                        {
                            RemoveMirror(oldDr.ID);
                        }
                        DrawingObject newDr = change.NewValue as DrawingObject;
                        if (newDr != null && newDr.Material.Type == MaterialType.FlatMirror)
                        {
                            AddMirror(newDr);
                        }
                    }
                    break;
                case ChangeKind.DrawingObject_TransformMatrix:
                    {
                        DrawingObject drawingObject = change.Owner as DrawingObject;
                        // Only objects still in the scene that already have a mirror are re-filed;
                        // all others are ignored.
                        if (m_sceneGraph.DrawingObjects.Contains(drawingObject))
                        {
                            Mirror mirror = m_mirrorManager.GetMirrorByDrawingObjectID(drawingObject.ID);
                            if (mirror != null)
                            {
                                m_mirrorManager.RemoveMirror(mirror.DrawingObject.ID);
                                mirror.RecalculateMirrorPlane();
                                m_mirrorManager.AddMirror(mirror);
                            }
                        }
                        break;
                    }
                case ChangeKind.DrawingObject_Material_Type:
                    {
                        DrawingObject drawingObject = change.Owner as DrawingObject;
                        // The old and new material types are checked separately, so switching to
                        // or from FlatMirror adds or removes the mirror, and FlatMirror to
                        // FlatMirror removes and re-adds it.
                        if ((MaterialType)change.OldValue == MaterialType.FlatMirror)
                        {
                            RemoveMirror(drawingObject.ID);
                        }
                        if ((MaterialType)change.NewValue == MaterialType.FlatMirror)
                        {
                            AddMirror(drawingObject);
                        }
                        break;
                    }
                case ChangeKind.DrawingObject_Points:
                case ChangeKind.DrawingObject_Indices:
                case ChangeKind.DrawingObject_Normals:
                    {
                        DrawingObject drawingObject = change.Owner as DrawingObject;
                        if (m_sceneGraph.DrawingObjects.Contains(drawingObject))
                        {
                            Mirror mirror = m_mirrorManager.GetMirrorByDrawingObjectID(drawingObject.ID);
                            if (mirror != null)
                            {
                                // The plane data is rebuilt from the new geometry before the
                                // mirror is re-filed with its recalculated plane.
                                mirror.CalculateMirrorPlaneCalculationData(drawingObject.Points, drawingObject.Indices, drawingObject.Normals);
                                m_mirrorManager.RemoveMirror(mirror.DrawingObject.ID);
                                mirror.RecalculateMirrorPlane();
                                m_mirrorManager.AddMirror(mirror);
                            }
                        }
                        break;
                    }
            }
        }

        #endregion

        #region IDrawingDecider Members

        /// <summary>
        /// Returns null, meaning no decision, outside the reflection loop and true inside it; it
        /// never returns false.
        /// </summary>
        public bool? CanBeDrawn(DrawingObject drawingObject)
        {
            if (!m_makeDrawingDecision)
            {
                return null; //non existent
            }
            return true;
        }

        #endregion
    }
}
