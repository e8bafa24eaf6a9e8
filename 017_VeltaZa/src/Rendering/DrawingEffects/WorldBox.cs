/*
 * Draws a cube of side Size centered on Center, each of its six faces showing its own texture,
 * through the fixed-function pipeline with culling, lighting and shaders turned off. Create
 * supplies the six textures and Initialize the device manager, and both are needed before the
 * first render. Create, the Color, Size and Center setters and a device reset only mark the
 * geometry stale. OnRender then rebuilds the 24-vertex buffer when marked, binds one texture per
 * face and draws each face as a two-triangle strip. It restores the device states it turns off,
 * and it reports bounds spanning the whole float range.
 */
using System;
using System.Collections.Generic;
using GalmeRel;
using VeltaZa.Core.Components;
using VeltaZa.Core.CustomVertices;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using SlimDX.Direct3D9;
using VeltaZa.Tools;
using Device = SlimDX.Direct3D9.Device;

namespace VeltaZa.Rendering.DrawingEffects
{
    [System.Diagnostics.DebuggerDisplay("WorldBox: {Kind}; {DrawingOrderType}; Enabled:{Enabled}")]
    public class WorldBox : IDrawingEffect
    {
        #region Fields

        /// <summary>
        /// Four vertices for each of six faces; the same constant sizes the buffer and gives the
        /// polygon count, 24 / 2 = 12 triangles.
        /// </summary>
        private const int NUMBER_VERTICES = 24;
        /// <summary>
        /// Starts true so the first render builds the buffer; set again by Create, OnLoadContent
        /// and the Color, Size and Center setters.
        /// </summary>
        private bool m_needCreateGeometry = true;

        private readonly SceneGraph m_sceneGraph;
        private readonly EffectWrapper m_wrapper;

        private GraphicsDeviceManager m_graphicsDeviceManager;
        private Float4 m_color;
        private float m_size;
        private Float3 m_center;
        private VertexBuffer m_geometry;
        #endregion

        #region IDrawingEffect Members

        /// <summary>
        /// Get's the bouding sphere.
        /// </summary>
        /// <param name="camera"></param>
        /// <returns></returns>
        public GalmeRel.BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
        {
            // Centered at the origin with radius Single.MaxValue, so the box is reported as
            // enclosing everything, whatever the camera.
            return new GalmeRel.BoundingSphere(Float3.Zero, Single.MaxValue);
        }

        // Get the bounding box of this object in unit world space.
        public GalmeRel.BoundingBoxN<Float3> GetBoundingBoxInWorldSpace()
        {
            // Spans the full float range on every axis, matching the unbounded sphere.
            return new BoundingBoxN<Float3>(
                new Float3(Single.MinValue, Single.MinValue, Single.MinValue),
                new Float3(Single.MaxValue, Single.MaxValue, Single.MaxValue));
        }

        // privides type of this Box (is always DrawingEffectKind.Opaque)
        public DrawingEffectKind Kind
        {
            get { return DrawingEffectKind.Opaque; }
        }


        public DrawingOrderType DrawingOrderType
        {
            get { return VeltaZa.Rendering.DrawingOrderType.Last; }
        }

        /// <summary>
        /// Face textures, one per axis direction. Only Create sets them and every render reads
        /// them, so Create must run before the first render.
        /// </summary>
        public Texture2DHolder PX { get; private set; }
        public Texture2DHolder NX { get; private set; }
        public Texture2DHolder PY { get; private set; }
        public Texture2DHolder NY { get; private set; }
        public Texture2DHolder PZ { get; private set; }
        public Texture2DHolder NZ { get; private set; }
        /// <summary>
        /// Color, Size and Center are baked into the vertices, so each setter only flags a rebuild
        /// and the buffer changes on the next render.
        /// </summary>
        public Float4 Color
        {
            get { return m_color; }
            set
            {
                m_color = value;
                m_needCreateGeometry = true;
            }
        }

        public float Size
        {
            get { return m_size; }
            set
            {
                m_size = value;
                m_needCreateGeometry = true;
            }
        }

        public Float3 Center
        {
            get { return m_center; }
            set
            {
                m_center = value;
                m_needCreateGeometry = true;
            }
        }

        public bool Enabled { get; set; }

        public bool IsPickable
        {
            get
            {
                return false;
            }
        }

        #endregion End of Properties

        #region Constructor

        /// <summary>
        /// Creates the box with the specified node.
        /// </summary>
        /// <param name="graph">Contains object rendering states.</param>
        /// <param name="wrapper"></param>
        public WorldBox(SceneGraph graph, EffectWrapper wrapper)
        {
            m_sceneGraph = graph;
            m_wrapper = wrapper;
            Enabled = true;
        }

        #endregion

        /// <summary>
        /// Only stores the holders and flags a rebuild; it runs no checks and always returns true.
        /// </summary>
        public bool Create(Texture2DHolder posXTexture2D,
            Texture2DHolder posYTexture2D,
            Texture2DHolder posZTexture2D,
            Texture2DHolder negXTexture2D,
            Texture2DHolder negYTexture2D,
            Texture2DHolder negZTexture2D)

        {
            PX = posXTexture2D;
            PY = posYTexture2D;
            PZ = posZTexture2D;
            NX = negXTexture2D;
            NY = negYTexture2D;
            NZ = negZTexture2D;

            m_needCreateGeometry = true;
            return true;
        }

        /// <summary>
        /// Rebuilds the vertex buffer from Center, Size and Color, using the device manager set by
        /// Initialize. Faces are stored in the order +X, +Y, +Z, -X, -Y, -Z, four vertices each,
        /// which matches the order OnRender binds PX, PY, PZ, NX, NY, NZ.
        /// </summary>
        private void CreateGeometry()
        {
            // Example: Size 10 and Center (0, 0, 0) give half 5, so the corners sit at ±5 on each
            // axis; a Size of 0 collapses every face to the center point.
            float half = m_size/2;
            int soffset = NUMBER_VERTICES*PositionColoredTexturedVertex.SizeInBytes;

            // The old buffer is released before it is replaced, so repeated rebuilds do not pile
            // up buffers.
            if (m_geometry != null)
                m_geometry.Dispose();

            // The buffer declares no vertex format; the format is set on the device at draw time
            // instead.
            m_geometry = new VertexBuffer(m_graphicsDeviceManager.Direct3D9.Device, soffset, Usage.WriteOnly,
                SlimDX.Direct3D9.VertexFormat.None, Pool.Managed);

            // An offset and size of 0 lock the whole buffer.
            using (SlimDX.DataStream stream = m_geometry.Lock(0, 0, LockFlags.None))
            {
                PositionColoredTexturedVertex[] vertices = new PositionColoredTexturedVertex[NUMBER_VERTICES];
                int color = m_color.ToArgb(false);
                // +X face, where every vertex has x = Center.X + half. Each face uses texture
                // coordinates (0,1), (0,0), (1,1), (1,0), so its two strip triangles cover the
                // full texture once.
                vertices[0 + (0*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y - half, m_center.Z + half, color, 0f, 1f);
                vertices[1 + (0*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y + half, m_center.Z + half, color, 0f, 0f);
                vertices[2 + (0*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y - half, m_center.Z - half, color, 1f, 1f);
                vertices[3 + (0*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y + half, m_center.Z - half, color, 1f, 0f);

                // +Y face, all vertices at Center.Y + half.
                vertices[0 + (1*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y + half, m_center.Z + half, color, 0f, 1f);
                vertices[1 + (1*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y + half, m_center.Z - half, color, 0f, 0f);
                vertices[2 + (1*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y + half, m_center.Z + half, color, 1f, 1f);
                vertices[3 + (1*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y + half, m_center.Z - half, color, 1f, 0f);

                // +Z face, all vertices at Center.Z + half.
                vertices[0 + (2*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y - half, m_center.Z + half, color, 0f, 1f);
                vertices[1 + (2*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y + half, m_center.Z + half, color, 0f, 0f);
                vertices[2 + (2*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y - half, m_center.Z + half, color, 1f, 1f);
                vertices[3 + (2*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y + half, m_center.Z + half, color, 1f, 0f);

                // -X face, all vertices at Center.X - half.
                vertices[0 + (3*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y - half, m_center.Z - half, color, 0f, 1f);
                vertices[1 + (3*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y + half, m_center.Z - half, color, 0f, 0f);
                vertices[2 + (3*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y - half, m_center.Z + half, color, 1f, 1f);
                vertices[3 + (3*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y + half, m_center.Z + half, color, 1f, 0f);

                // -Y face, all vertices at Center.Y - half.
                vertices[0 + (4*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y - half, m_center.Z - half, color, 0f, 1f);
                vertices[1 + (4*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y - half, m_center.Z + half, color, 0f, 0f);
                vertices[2 + (4*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y - half, m_center.Z - half, color, 1f, 1f);
                vertices[3 + (4*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y - half, m_center.Z + half, color, 1f, 0f);

                // -Z face, all vertices at Center.Z - half.
                vertices[0 + (5*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y - half, m_center.Z - half, color, 0f, 1f);
                vertices[1 + (5*4)] = new PositionColoredTexturedVertex(m_center.X + half, m_center.Y + half, m_center.Z - half, color, 0f, 0f);
                vertices[2 + (5*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y - half, m_center.Z - half, color, 1f, 1f);
                vertices[3 + (5*4)] = new PositionColoredTexturedVertex(m_center.X - half, m_center.Y + half, m_center.Z - half, color, 1f, 0f);

                stream.WriteRange(vertices);
                m_geometry.Unlock();
            }

            // Cleared only after the buffer is filled, so an exception above leaves the flag set
            // and the next render tries again.
            m_needCreateGeometry = false;
        }

        #region Methods

        public void OnRender(ViewFrustum frustum) 
        {
            if (!Enabled)
                return;

            // The rebuild is lazy, so several property changes between frames cost a single
            // rebuild.
            if (m_needCreateGeometry)
                CreateGeometry();

            Direct3D9Manager manager = m_graphicsDeviceManager.Direct3D9;
            Device graphicsDevice = manager.Device;
            m_wrapper.Begin(m_sceneGraph, null);

            // The vertices already sit around Center in world coordinates, so the world matrix is
            // identity; view and projection come from the scene camera.
            graphicsDevice.SetTransform(TransformState.World, SlimDX.Matrix.Identity);
            graphicsDevice.SetTransform(TransformState.View, m_sceneGraph.Camera.ViewMatrix.ToSlimDXMatrix());
            graphicsDevice.SetTransform(TransformState.Projection, m_sceneGraph.Camera.ProjectionMatrix.ToSlimDXMatrix());

            Cull cullMode = manager.CullMode;
            // With no culling, each face shows from inside or outside the box regardless of the
            // strip winding.
            manager.CullMode = Cull.None;

            VertexShader oldVS = graphicsDevice.VertexShader;
            // Null shaders switch to the fixed-function pipeline, which uses the vertex format set
            // below; the old shaders are kept so they can be restored.
            graphicsDevice.VertexShader = null;

            PixelShader oldPS = graphicsDevice.PixelShader;
            graphicsDevice.PixelShader = null;

            bool oldLighting = manager.Lighting;
            // Lighting is off so scene lights do not shade the faces.
            manager.Lighting = false;

            TextureOperation oldOperation = graphicsDevice.GetTextureStageState<TextureOperation>(0, TextureStage.ColorOperation);
            // SelectArg1 makes stage 0 output its first color argument alone, without combining it
            // with a second.
            graphicsDevice.SetTextureStageState(0, TextureStage.ColorOperation, TextureOperation.SelectArg1);

            graphicsDevice.SetSamplerState(0, SamplerState.MagFilter, TextureFilter.Linear);
            graphicsDevice.SetSamplerState(0, SamplerState.MinFilter, TextureFilter.Linear);
            graphicsDevice.SetSamplerState(0, SamplerState.MipFilter, TextureFilter.Linear);

            // Clamp stops edge samples from wrapping to the opposite side of the texture, which
            // would show seams where faces meet.
            graphicsDevice.SetSamplerState(0, SamplerState.AddressU, TextureAddress.Clamp);
            graphicsDevice.SetSamplerState(0, SamplerState.AddressV, TextureAddress.Clamp);

            // The stride must match the vertex structure written in CreateGeometry.
            graphicsDevice.SetStreamSource(0, m_geometry, 0, PositionColoredTexturedVertex.SizeInBytes);
            graphicsDevice.VertexFormat = PositionColoredTexturedVertex.Format;

            graphicsDevice.SetTexture(0, PX.Texture);
            // Each call draws one face: start vertex 4 × face index, two triangles from a
            // four-vertex strip, paired with that face's texture.
            graphicsDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);

            graphicsDevice.SetTexture(0, PY.Texture);
            graphicsDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 4, 2);

            graphicsDevice.SetTexture(0, PZ.Texture);
            graphicsDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 8, 2);

            graphicsDevice.SetTexture(0, NX.Texture);
            graphicsDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 12, 2);

            graphicsDevice.SetTexture(0, NY.Texture);
            graphicsDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 16, 2);

            graphicsDevice.SetTexture(0, NZ.Texture);
            graphicsDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 20, 2);

            // Puts back the saved color operation, then the cull mode, shaders and lighting below.
            // Addressing is set to Wrap and the linear filters stay as set.
            graphicsDevice.SetTextureStageState(0, TextureStage.ColorOperation, oldOperation);
            graphicsDevice.SetSamplerState(0, SamplerState.AddressU, TextureAddress.Wrap);
            graphicsDevice.SetSamplerState(0, SamplerState.AddressV, TextureAddress.Wrap);

            manager.CullMode = cullMode;
            graphicsDevice.VertexShader = oldVS;
            graphicsDevice.PixelShader = oldPS;
            manager.Lighting = oldLighting;
            // Unbinds the face texture from both the device and the wrapper before End.
            graphicsDevice.SetTexture(0, null);
            m_wrapper.SetTexture(m_sceneGraph, null);
            m_wrapper.End();

            // Adds 24 / 2 = 12 triangles, two per face, to both counters.
            m_sceneGraph.m_TotalDrawedPolygons += NUMBER_VERTICES / 2;
            m_sceneGraph.m_ActualDrawedPolygons += NUMBER_VERTICES / 2;
        }

        #endregion

        #region IDrawingUpdatable Members

        public void OnUpdate(float elapsedTime)
        {
        }

        #endregion

        #region IDrawingEffect Members

        public void RemoveDrawingObject(DrawingObject o)
        {
            // Removes this effect itself from the scene graph's effect list, whatever object is
            // passed.
            m_sceneGraph.DrawingEffects.Remove(this);
        }

        public int CalculatePipelineRange()
        {
            return DrawingEffectsRanger.GetPipelineRange(this);
        }


        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits)
        {
            hits = null;
            return false;
        }

        #endregion

        #region IResource Members

        public void OnUnloadContent()
        {
            // The Disposed check avoids disposing twice. Clearing the field, together with the
            // flag set in OnLoadContent, makes the next render build a new buffer.
            if (m_geometry != null && !m_geometry.Disposed)
                m_geometry.Dispose();
            m_geometry = null;
        }

        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            // Only stores the manager; the buffer is built lazily on the first render.
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        public void OnLoadContent()
        {
            // After a device reset the buffer is rebuilt on the next render, not here.
            m_needCreateGeometry = true;
        }

        public void Dispose()
        {
            // Hands all six face textures back to the scene graph's texture manager, then releases
            // the buffer.
            m_sceneGraph.TextureManager.RemoveTexture(PX);
            m_sceneGraph.TextureManager.RemoveTexture(PY);
            m_sceneGraph.TextureManager.RemoveTexture(PZ);
            m_sceneGraph.TextureManager.RemoveTexture(NX);
            m_sceneGraph.TextureManager.RemoveTexture(NY);
            m_sceneGraph.TextureManager.RemoveTexture(NZ);
            if (m_geometry != null)
            {
                m_geometry.Dispose();
                m_geometry = null;
            }
        }

        #endregion
    }
}
