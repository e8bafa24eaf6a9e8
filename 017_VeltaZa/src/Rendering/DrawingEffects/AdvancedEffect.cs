/*
 * Draws one drawing object with a shader effect whose features are chosen on each draw from the
 * object's mesh, textures and material and from the scene settings. OnRender first asks the owning
 * generation whether the object may be drawn, then culls it against the frustum. It turns the
 * chosen attributes into an effect through the generation's wrapper and runs the effect's passes,
 * changing device states per pass by name and restoring them after each pass. Kind and
 * DrawingOrderType let the scene sort the effect into opaque or transparent lists and into drawing
 * order. Removing the object also drops its mirror from the generation's mirror effect.
 */
namespace VeltaZa.Rendering.DrawingEffects
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Core;
    using Core.Rendering;
    using Scene;
    using Scene.Culling;
    using Scene.Settings;
    using SlimDX.Direct3D9;
    using Tools;
    using GalmeRel;
    using Cull = SlimDX.Direct3D9.Cull;
    using Material = Scene.Material;

    #endregion

    [DebuggerDisplay("AdvancedEffect: {Kind}; {DrawingOrderType}; {m_drawingObject.ID}; {m_drawingObject.TextureHolder}; {m_drawingObject.Material}")]
    public class AdvancedEffect : IDrawingEffect, IDrawingOrderableResource
    {
        /// <summary>
        /// Bounds come straight from the wrapped drawing object; the effect keeps no geometry of
        /// its own.
        /// </summary>
        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
        {
            return m_drawingObject.GetBoundingSphereInWorldSpace(camera);
        }

        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace()
        {
            return m_drawingObject.GetBoundingBoxInWorldSpace();
        }

        #region Fields

        /// <summary>
        /// Taken from the generation in the constructor; it supplies settings, camera, draw
        /// statistics and the list of effects this one removes itself from.
        /// </summary>
        private readonly SceneGraph m_sceneGraph;
        private readonly DrawingObject m_drawingObject;
        /// <summary>
        /// Owning generation: it gives the drawing decision, the device manager, the shader wrapper
        /// and the mirror effect used during removal.
        /// </summary>
        private readonly AdvancedGeneration m_generation;

        #endregion

        #region Properties

        /// <summary>
        /// Recomputed on every read, so a change to the material, the texture or the work mode can
        /// move the effect to another kind.
        /// </summary>
        public DrawingEffectKind Kind
        {
            get
            {
                switch (m_drawingObject.Type)
                {
                    case DrawingObjectType.Gui:
                        return DrawingEffectKind.Gui;
                    case DrawingObjectType.Dynamic:
                        return DrawingEffectKind.Dynamic;
                    default:
                        Util.DetermineWorkModeOptions(m_sceneGraph, m_drawingObject, out _, out bool transparencyWorkMode);
                        // A non-Gui, non-Dynamic object is Opaque only when transparency work mode
                        // is off, the material alpha is at least 1, and there is no texture or the
                        // texture has no alpha channel. Example: a material alpha of 0.5, or a
                        // texture with an alpha channel, gives Transparent.
                        if (transparencyWorkMode == false && m_drawingObject.Material.Color.A >= 1.0f && (m_drawingObject.TextureHolder == null || m_drawingObject.TextureHolder.HasAlphaChannel == false))
                        {
                            return DrawingEffectKind.Opaque;
                        }
                        return DrawingEffectKind.Transparent;
                }
            }
        }

        public DrawingOrderType DrawingOrderType
        {
            get
            {
                // Only construction-face materials with an alpha-channel texture ask to be ordered
                // first; every other object leaves the order open.
                if (m_drawingObject.Material.Type == MaterialType.ConstructionFace &&
                    m_drawingObject.TextureHolder != null &&
                    m_drawingObject.TextureHolder.HasAlphaChannel)
                {
                    return DrawingOrderType.First;
                }
                else
                {
                    return DrawingOrderType.NeverMind;
                }
            }
        }

        public bool IsPickable { get { return true; } }

        #endregion

        #region Public constructors

        public AdvancedEffect(AdvancedGeneration generation, DrawingObject drawingObject)
        {
            m_generation = generation;
            // The generation is read here at once, so it must not be null.
            m_sceneGraph = m_generation.SceneGraph;
            m_drawingObject = drawingObject;
        }


        #endregion

        #region IDrawingEffect Members

        public void OnUpdate(float elapsedTime)
        {
        }

        /// <summary>
        /// Builds the attribute flags that the wrapper turns into an effect. Position is always
        /// set, and Normal only if the mesh has normals. drawInGray removes texture, alpha channel,
        /// stencil mirror, environment map, reflection map and bump map, while wireframe, normals
        /// and the transparency volume flag depend only on their own tests.
        /// </summary>
        private AdvancedEffectAttributes GetActualAttributes(bool drawInGray, bool allmostInvisible)
        {
            AdvancedEffectAttributes retval = AdvancedEffectAttributes.Position;

            if (m_drawingObject.Mesh.HasNormals)
            {
                retval |= AdvancedEffectAttributes.Normal;
            }
            Material material = m_drawingObject.Material;

            if (drawInGray == false && m_drawingObject.TextureHolder != null) //texture
            {
                // A texture needs coordinates, except for chrome, which uses it without them;
                // AlphaChannel is only ever added together with Texture. Example: an alpha texture
                // with no TexCoords on a non-chrome material adds neither flag.
                if ((m_drawingObject.TexCoords != null) || (m_drawingObject.Material.Type == MaterialType.Chrome))
                {
                    retval |= AdvancedEffectAttributes.Texture;
                    if (m_drawingObject.TextureHolder.HasAlphaChannel)
                    {
                        retval |= AdvancedEffectAttributes.AlphaChannel;
                    }
                }
            }
            // The stencil mirror and the ceramics environment map are further gated on the scene's
            // Reflection flags; the chrome environment map is not.
            switch (material.Type)
            {
                case MaterialType.FlatMirror:
                    if (drawInGray == false && (m_sceneGraph.Settings.Reflection & Reflection.StencilMirror) != 0) //reflection
                    {
                        retval |= AdvancedEffectAttributes.StencilMirror;
                    }
                    break;
                case MaterialType.Chrome:
                    if (drawInGray == false)
                    {
                        retval |= AdvancedEffectAttributes.EnvironmentMap;
                    }
                    break;
                case MaterialType.Ceramics:
                    if (drawInGray == false && (m_sceneGraph.Settings.Reflection & Reflection.Ceramics) != 0) //reflection
                    {
                        retval |= AdvancedEffectAttributes.EnvironmentMap;
                    }
                    break;
            }
            if (drawInGray == false && m_drawingObject.ReflectionMapHolder != null)
            {
                retval |= AdvancedEffectAttributes.ReflectionMap;
            }
            if (drawInGray == false && m_drawingObject.BumpMapHolder != null)
            {
                retval |= AdvancedEffectAttributes.BumpMap;
            }
            // Either the scene-wide switch or the per-object switch is enough to add the flag.
            if (m_sceneGraph.Settings.DrawWireframe || m_drawingObject.DrawWireframe)
            {
                retval |= AdvancedEffectAttributes.Wireframe;
            }
            if (m_sceneGraph.Settings.DrawNormals || m_drawingObject.DrawNormals)
            {
                retval |= AdvancedEffectAttributes.Normals;
            }
            // TransparencyVolume is added when the second argument is false; OnRender passes its
            // transparency work mode there, so objects outside that mode get the flag.
            if (allmostInvisible == false)
            {
                retval |= AdvancedEffectAttributes.TransparencyVolume;
            }
            return retval;
        }

        public void OnRender(ViewFrustum frustum)
        {
            // The generation can veto drawing before anything is counted.
            if (!m_generation.CanBeDrawn(m_drawingObject))
            {
                return;
            }
            // The total counters grow before the frustum test, while the actual counters at the
            // end grow only for objects really drawn, so the difference shows how many were
            // culled.
            m_sceneGraph.m_TotalDrawedObjects++;
            m_sceneGraph.m_TotalDrawedPolygons += m_drawingObject.Mesh.PolygonsCount;
            // Culled objects leave before any device or effect state is touched, so this path
            // needs no restore.
            if (!frustum.IsSphereInside(m_drawingObject.GetBoundingSphereInWorldSpace(m_sceneGraph.Camera)))
            {
                return;
            }

            Direct3D9Manager graphicsDevice = m_generation.GraphicsDeviceManager.Direct3D9;

            AdvancedWrapper advancedWrapper = m_generation.AdvancedWrapper;

            // The same work-mode helper that Kind uses decides gray drawing and transparency here.
            Util.DetermineWorkModeOptions(m_sceneGraph, m_drawingObject, out bool drawInGray, out bool transparencyWorkMode);
            AdvancedEffectAttributes actualAttributes = GetActualAttributes(drawInGray, transparencyWorkMode);
            // SetAttributes runs before Begin on the wrapper and on the effect, because the effect
            // it returns is the one whose passes are walked below.
            Effect effect = advancedWrapper.SetAttributes(actualAttributes);

            advancedWrapper.Begin(m_sceneGraph, m_drawingObject);

            // With DoNotSaveState the effect does not restore device state itself, which is why
            // every state changed below is saved in a nullable and put back by hand.
            int passesNumber = effect.Begin(FX.DoNotSaveState);
            bool alredySetTransform = false;
            bool? oldAlphaBlendEnable = null;
            // Blending is switched on in transparency work mode only when ObsessiveAttributes
            // contain none of the shadow-map or G-buffer flags; the old value is restored after
            // the effect ends.
            if (transparencyWorkMode && (m_generation.AdvancedWrapper.ObsessiveAttributes & (AdvancedEffectAttributes.MakeShadowMap | AdvancedEffectAttributes.GBufferPositionObjIDNormalMap | AdvancedEffectAttributes.GBufferPositionObjIDMap | AdvancedEffectAttributes.GBufferNormalMap)) == 0)
            {
                oldAlphaBlendEnable = graphicsDevice.AlphaBlendEnable;
                graphicsDevice.AlphaBlendEnable = true;
            }
            for (int pass = 0; pass < passesNumber; pass++)
            {
                // Each saved value stays null unless this pass changes that state, and only
                // non-null values are restored after the pass, so untouched states keep their
                // current values.
                bool? oldAlphaTestEnable = null;
                int? oldAlphaRefEnable = null;
                Compare? oldAlphaFuncEnable = null;
                bool? oldZEnable = null;
                bool? oldZWriteEnable = null;
                FillMode? oldFillMode = null;
                Cull? oldCullMode = null;
                PassDescription passDescription = advancedWrapper.GetPassDescription(pass);
                // Passes are chosen by name: unknown names are skipped without BeginPass,
                // DrawNormals draws lines on its own, and the remaining names render the mesh.
                switch (passDescription.Name)
                {
                    case "Color":
                        #region

                        if (m_drawingObject.TextureHolder != null)
                        {
                            // The alpha test is enabled for textures with an alpha channel or
                            // flagged IsBh16, but the reference and compare function are set only
                            // for alpha-channel textures that are not IsBh16. Example: an IsBh16
                            // texture without alpha enables the test and keeps the AlphaRef and
                            // AlphaFunc the device already has.
                            bool transparencyInAlpha =
                                m_drawingObject.TextureHolder.HasAlphaChannel ||
                                m_drawingObject.TextureHolder.IsBh16;
                            bool usualAlphaBlend =
                                m_drawingObject.TextureHolder.HasAlphaChannel &&
                                !m_drawingObject.TextureHolder.IsBh16;

                            if (transparencyInAlpha)
                            {
                                oldAlphaTestEnable = graphicsDevice.AlphaTestEnable;
                                graphicsDevice.AlphaTestEnable = true;
                            }
                            if (usualAlphaBlend)
                            {
                                oldAlphaRefEnable = graphicsDevice.AlphaRef;
                                // With reference 0 and NotEqual, only pixels whose alpha is
                                // exactly 0 fail the test and are discarded.
                                graphicsDevice.AlphaRef = 0x000;
                                oldAlphaFuncEnable = graphicsDevice.AlphaFunc;
                                graphicsDevice.AlphaFunc = Compare.NotEqual;
                            }
                        }
                        // Always-on-top turns off depth testing, phantom stops depth writes and
                        // double-sided disables culling, each only for this pass.
                        if (m_drawingObject.Material.AllwaysOnTop)
                        {
                            oldZEnable = graphicsDevice.ZEnable;
                            graphicsDevice.ZEnable = false;
                        }

                        if (m_drawingObject.Material.Phantom)
                        {
                            oldZWriteEnable = graphicsDevice.ZWriteEnable;
                            graphicsDevice.ZWriteEnable = false;
                        }
                        
                        if (m_drawingObject.Material.Doublesided)
                        {
                            oldCullMode = graphicsDevice.CullMode;
                            graphicsDevice.CullMode = Cull.None;
                        }
                        break; //Color
                    #endregion

                    case "DrawNormals":
                        #region
                        // Normals are drawn by PrimitiveRenderer rather than by the effect; an
                        // object with no normals draws nothing in this pass.
                        if (m_drawingObject.Normals != null)
                        {
                            PrimitiveRenderer.RenderNormals(graphicsDevice.Device, m_drawingObject.Normals, m_drawingObject.Points,
                                                            m_drawingObject.TransformMatrix, 20f, unchecked((int)0x7F0000FF),
                                                            unchecked((int)0x7FEE82EE));
                        }
                        // The flag is reset so a later pass's mesh render is told the transform is
                        // not set. The continue skips BeginPass, EndPass and the restore block,
                        // and this case saves no state.
                        alredySetTransform = false;
                        continue; //DrawNormals
                    #endregion

                    case "DrawWireframe":
                        #region
                        oldFillMode = graphicsDevice.FillMode;
                        graphicsDevice.FillMode = FillMode.Wireframe;
                        break; //DrawWireframe
                    #endregion

                    // Shadow-map and G-buffer passes render the mesh with no extra device state.
                    case "MakeShadowMap":
                    case "GBufferPositionObjIDNormalMap":
                    case "GBufferPositionObjIDMap":
                    case "GBufferNormalMap":
                        break;

                    default:
                        continue;
                }

                effect.BeginPass(pass);
                // The flag is shared across all passes of this call, so the mesh can tell whether
                // an earlier pass already set its transform.
                m_drawingObject.Mesh.Render(ref alredySetTransform);
                effect.EndPass();

                #region

                if (oldAlphaTestEnable != null)
                {
                    graphicsDevice.AlphaTestEnable = oldAlphaTestEnable.Value;
                }
                if (oldAlphaRefEnable != null)
                {
                    graphicsDevice.AlphaRef = oldAlphaRefEnable.Value;
                }
                if (oldAlphaFuncEnable != null)
                {
                    graphicsDevice.AlphaFunc = oldAlphaFuncEnable.Value;
                }
                if (oldZEnable != null)
                {
                    graphicsDevice.ZEnable = oldZEnable.Value;
                }
                if (oldZWriteEnable != null)
                {
                    graphicsDevice.ZWriteEnable = oldZWriteEnable.Value;
                }
                if (oldFillMode != null)
                {
                    graphicsDevice.FillMode = oldFillMode.Value;
                }
                if (oldCullMode != null)
                {
                    graphicsDevice.CullMode = oldCullMode.Value;
                }
                #endregion
            }

            // The effect and the wrapper end in reverse order of beginning, and alpha blending is
            // restored only after both.
            effect.End();

            advancedWrapper.End();

            if (oldAlphaBlendEnable != null)
            {
                graphicsDevice.AlphaBlendEnable = oldAlphaBlendEnable.Value;
            }

            m_sceneGraph.m_ActualDrawedObjects++;
            m_sceneGraph.m_ActualDrawedPolygons += m_drawingObject.Mesh.PolygonsCount;
        }

        /// <summary>
        /// Remove
        /// </summary>
        public void RemoveDrawingObject(DrawingObject dr)
        {
            // Compared as objects, so only the very same instance passes, never an equal one.
            if ((Object)dr != (Object)m_drawingObject)
                throw new ArgumentException("Try to remove effect on wrong object detected", "dr");

            // Removes this effect from the scene and also tells the generation's mirror effect to
            // drop any mirror built on the object.
            m_sceneGraph.DrawingEffects.Remove(this);

            m_generation.MirrorEffect.RemoveDrawingObject(m_drawingObject);
        }

        #endregion

        #region IDrawingOrderableResource Members

        public int CalculatePipelineRange()
        {
            return DrawingEffectsRanger.GetPipelineRange(this, m_drawingObject);
        }

        #endregion

        #region IPickableResource members

        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits)
        {
            // Picking tests the wrapped object against the ray, using the scene camera.
            return Util.PickDrawingObject(rayDirection, rayOrigin, m_drawingObject, m_sceneGraph.Camera, out hits);
        }

        #endregion

        #region IResource members

        /// <summary>
        /// The resource hooks are empty; the effect holds no device resources of its own.
        /// </summary>
        public void OnUnloadContent()
        {
        }

        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
        }

        public void OnLoadContent()
        {
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
