/*
 * Draws a textured sphere mesh around the scene as a backdrop, placed by Center, sized by Scale
 * and turned by YawAngle. Initialize must run first: it stores the graphics device manager and
 * loads the mesh from a model embedded in the calling assembly's resources. When enabled, OnRender
 * sets the world transform from its own properties and the view and projection transforms from the
 * scene graph camera. It then switches to fixed-function, unlit, cull-free drawing with linear
 * clamped sampling, draws the mesh's first subset with Texture, and restores or resets the states
 * it touched. The bounds span the whole float range, the sphere is never pickable, and it is
 * ordered Last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using VeltaZa.Core.CustomVertices;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using SlimDX.Direct3D9;
using VeltaZa.Scene.Culling;
using VeltaZa.Mediate;
using VeltaZa.Tools;
using GalmeRel;
using System.Reflection;
using System.IO;

namespace VeltaZa.Rendering.DrawingEffects
{
    [DebuggerDisplay("WorldSphere: {Kind}; {DrawingOrderType}; Enabled:{Enabled}")]
    public class WorldSphere : IDrawingEffect
    {
        #region IDrawingEffect Members

        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
        {
            return new BoundingSphere(GalmeRel.Float3.Zero, float.MaxValue);
        }

        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace()
        {
            return new BoundingBoxN<Float3>(
                new GalmeRel.Float3(float.MinValue, float.MinValue, float.MinValue),
                new GalmeRel.Float3(float.MaxValue, float.MaxValue, float.MaxValue));
        }

        public DrawingEffectKind Kind
        {
            get { return DrawingEffectKind.Opaque; }
        }

        #endregion

        #region IDrawingOrderableResource Members

        public DrawingOrderType DrawingOrderType
        {
            get { return DrawingOrderType.Last; }
        }

        #endregion

        private readonly SceneGraph m_sceneGraph;
        private readonly EffectWrapper m_wrapper;
        private GraphicsDeviceManager m_graphicsDeviceManager;
        private Mesh m_mesh;

        /// <summary>
        /// OnRender binds this holder's Texture directly, so it must be set before the first
        /// enabled render.
        /// </summary>
        public Texture2DHolder Texture { get; set; }

        public float Scale { get; set; }

        public Float3 Center { get; set; }

        public float YawAngle { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsPickable
        {
            get { return false; }
        }

        /// <summary>
        /// The sphere starts enabled with a scale of 1.
        /// </summary>
        public WorldSphere(SceneGraph graph, EffectWrapper wrapper)
        {
            m_sceneGraph = graph;
            m_wrapper = wrapper;
            IsEnabled = true;
            Scale = 1f;
        }

        public void OnRender(ViewFrustum frustum)
        {
            if (!IsEnabled)
                return;

            Direct3D9Manager direct3D = m_graphicsDeviceManager.Direct3D9;
            Device device = direct3D.Device;
            // Begin receives a null drawing object because the sphere is not tied to one.
            m_wrapper.Begin(m_sceneGraph, null);

            // The world matrix is the product of a uniform scale, a quarter-turn of minus pi over
            // 2 about X, the yaw about Y, and a translation to Center, multiplied in that order.
            Float4x4 world =
                Float4x4.Scaling(Scale, Scale, Scale)
                *Float4x4.RotationX(-(float)(Math.PI / 2))
                *Float4x4.RotationY(YawAngle)
                * Float4x4.Translation(Center);
            device.SetTransform(TransformState.World, world.ToSlimDXMatrix());
            device.SetTransform(TransformState.View, m_sceneGraph.Camera.ViewMatrix.ToSlimDXMatrix());
            device.SetTransform(TransformState.Projection, m_sceneGraph.Camera.ProjectionMatrix.ToSlimDXMatrix());

            // Culling is turned off so faces show whatever their winding, including from inside
            // the sphere. Shaders are cleared so the fixed-function pipeline is used, and lighting
            // and user clip planes are switched off. Each previous value is saved for restore.
            Cull oldCullMode = direct3D.CullMode;
            direct3D.CullMode = Cull.None;
            VertexShader oldShader = device.VertexShader;
            device.VertexShader = null;
            PixelShader oldPShader = device.PixelShader;
            device.PixelShader = null;
            bool oldLightingValue = direct3D.Lighting;
            direct3D.Lighting = false;
            int oldZDepthValue = direct3D.ClipPlaneEnable;
            direct3D.ClipPlaneEnable = 0;

            // Stage 0's colour operation is saved and then set to SelectArg1, so colour comes from
            // argument 1 alone. Filtering becomes linear and addressing clamps at the texture
            // edges.
            TextureOperation textureOperation = device.GetTextureStageState<TextureOperation>(0, TextureStage.ColorOperation);
            device.SetTextureStageState(0, TextureStage.ColorOperation, (int)TextureOperation.SelectArg1);
            device.SetSamplerState(0, SamplerState.MagFilter, (int)TextureFilter.Linear);
            device.SetSamplerState(0, SamplerState.MinFilter, (int)TextureFilter.Linear);
            device.SetSamplerState(0, SamplerState.MipFilter, (int)TextureFilter.Linear);
            device.SetSamplerState(0, SamplerState.AddressU, (int)TextureAddress.Clamp);
            device.SetSamplerState(0, SamplerState.AddressV, (int)TextureAddress.Clamp);

            device.SetTexture(0, Texture.Texture);

            m_mesh.DrawSubset(0);

            // The colour operation, cull mode, shaders, lighting and clip planes get their saved
            // values back. Addressing is set to Wrap and the texture is unbound rather than taken
            // from saved values.
            device.SetTextureStageState(0, TextureStage.ColorOperation, textureOperation);
            device.SetSamplerState(0, SamplerState.AddressU, (int)TextureAddress.Wrap);
            device.SetSamplerState(0, SamplerState.AddressV, (int)TextureAddress.Wrap);

            direct3D.CullMode = oldCullMode;
            device.VertexShader = oldShader;
            device.PixelShader = oldPShader;
            direct3D.Lighting = oldLightingValue;
            direct3D.ClipPlaneEnable = oldZDepthValue;

            device.SetTexture(0, null);
            m_wrapper.SetTexture(m_sceneGraph, null);
            m_wrapper.End();

            // Adds the same fixed polygon count to both the Total and Actual counters, since no
            // frustum test is made.
            m_sceneGraph.m_TotalDrawedPolygons += 12;
            m_sceneGraph.m_ActualDrawedPolygons += 12;
        }

        public void OnUpdate(float elapsedTime)
        {
        }

        #region IDrawingEffect Members

        /// <summary>
        /// Removes this effect from the scene graph's list whatever object is passed.
        /// </summary>
        public void RemoveDrawingObject(DrawingObject o)
        {
            m_sceneGraph.DrawingEffects.Remove(this);
        }

        #endregion

        #region IDrawingEffect Members

        public int CalculatePipelineRange()
        {
            // No drawing object is passed when computing the pipeline range.
            return DrawingEffectsRanger.GetPipelineRange(this, null);
        }

        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits)
        {
            hits = null;
            return false;
        }

        #endregion

        #region IResource Members

        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
            // GetCallingAssembly returns the assembly whose method called Initialize, and the
            // model resource is looked up there. The mesh is created in the managed pool, which
            // Direct3D keeps across device resets, and OnUnloadContent leaves it in place.
            Assembly asm = Assembly.GetCallingAssembly();
            using (Stream model = asm.GetManifestResourceStream("VeltaZa.Resources.Models.WorldSphere.X"))
            {
                m_mesh = Mesh.FromStream(m_graphicsDeviceManager.Direct3D9.Device, model, MeshFlags.Managed);
                model.Close();
            }
        }

        public void OnLoadContent()
        {
        }

        public void OnUnloadContent()
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Requires that Initialize has run, since m_mesh is assigned only there.
            m_mesh.Dispose();
        }

        #endregion
    }
}
