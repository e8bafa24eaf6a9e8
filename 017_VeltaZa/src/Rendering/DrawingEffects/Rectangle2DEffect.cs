/*
 * Draws a half-transparent black rectangle in screen space as a GUI element, using four
 * pre-transformed coloured vertices held in a Direct3D 9 vertex buffer. Setting Rectangle releases
 * the buffer and raises a rebuild flag. When Enabled, OnRender recreates the buffer while that
 * flag is set and then draws it as a two-triangle strip with the depth test and lighting off and
 * alpha blending on. The buffer lives in the default pool, so OnUnloadContent and Dispose release
 * it, and Initialize must supply the graphics device manager before the first render. The reported
 * bounds span the whole float range, and the effect is never pickable.
 */
using System.Collections.Generic;
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;
using VeltaZa.Core.CustomVertices;
using VeltaZa.Core.Rendering;
using SlimDX.Direct3D9;
using VeltaZa.Scene.Culling;
using VeltaZa.Tools;
using GalmeRel;
using VeltaZa.Scene;

namespace VeltaZa.Rendering.DrawingEffects
{
    public sealed class Rectangle2DEffect : IDrawingEffect
    {
        private GraphicsDeviceManager m_graphicsDeviceManager;

        private VertexBuffer 
            m_vertexBuffer;

        /// <summary>
        /// True while the buffer must be built or rebuilt. ReleaseVertexBuffer sets it, and
        /// OnRender checks it before drawing.
        /// </summary>
        private bool m_needUpdateGeometry = true;

        /// <summary>
        /// Defaults to false, so OnRender draws nothing until this is set.
        /// </summary>
        public bool Enabled { get; set; }

        private Rectangle m_rectangle;

        public Rectangle Rectangle
        {
            get { return m_rectangle; }
            set
            {
                m_rectangle = value;

                // Changing the rectangle drops the current buffer, so the next enabled OnRender
                // builds a new one from the new coordinates.
                ReleaseVertexBuffer();
            }
        }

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
            get { return DrawingEffectKind.Gui; }
        }

        public bool IsPickable
        {
            get { return false; }
        }

        #endregion

        #region IDrawingOrderableResource Members

        public DrawingOrderType DrawingOrderType
        {
            get { return DrawingOrderType.NeverMind; }
        }

        /// <summary>
        /// Passed to GetPipelineRangeForGui to place this element among the GUI effects.
        /// </summary>
        public float ZOrder { get ; set ; }

        #endregion

        #region IDrawingEffect Members

        public void OnUpdate(float elapsedTime)
        {
        }

        public void OnRender(ViewFrustum frustum)
        {
            if (Enabled)
            {
                Direct3D9Manager direct3D = m_graphicsDeviceManager.Direct3D9;
                if (m_needUpdateGeometry)
                {
                    ReleaseVertexBuffer();
                    m_vertexBuffer = CreateVertexBuffer(direct3D.Device, Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
                }

                // The previous depth, lighting and blend flags are saved and put back after the
                // draw. Multisample antialiasing is turned off for the draw and set to true
                // afterwards.
                bool oldZDepthValue = direct3D.ZEnable;
                direct3D.ZEnable = false;
                bool oldLightingValue = direct3D.Lighting;
                direct3D.Lighting = false;
                bool oldAlphaValue = direct3D.AlphaBlendEnable;
                direct3D.AlphaBlendEnable = true;

                direct3D.ResetShaders();
                direct3D.Device.SetRenderState(RenderState.MultisampleAntialias, false);
                // Stream 0 and the vertex format must match the TransformedColoredVertex layout
                // the buffer was written with. DrawPrimitives with a count of 2 draws two
                // triangles from the four vertices.
                direct3D.Device.SetStreamSource(0, m_vertexBuffer, 0, TransformedColoredVertex.SizeInBytes);
                direct3D.Device.VertexFormat = TransformedColoredVertex.Format;
                direct3D.Device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);

                direct3D.Device.SetRenderState(RenderState.MultisampleAntialias, true);

                direct3D.ZEnable = oldZDepthValue;
                direct3D.Lighting = oldLightingValue;
                direct3D.AlphaBlendEnable = oldAlphaValue;
            }
        }

        #endregion

        /// <summary>
        /// Vertices are laid out in triangle-strip order: bottom-left, top-left, bottom-right,
        /// top-right, in screen pixels with y growing downward. For x=10, y=20, width=100,
        /// height=50 they are (10,70), (10,20), (110,70), (110,20), and the two triangles cover the
        /// 100 by 50 area. Z and Rhw are 1, as pre-transformed vertices require.
        /// </summary>
        private static VertexBuffer CreateVertexBuffer(Device device, int x, int y, int width, int height)
        {
            TransformedColoredVertex[] vertices = new TransformedColoredVertex[4];
            // Black at half opacity, packed into one ARGB integer and shared by all four corners.
            int color = new Float4(0, 0, 0, 0.5f).ToArgb(false);
            vertices[0].X = x;
            vertices[0].Y = y + height;
            vertices[0].Z = 1;
            vertices[0].Rhw = 1;
            vertices[0].Color = color;
            vertices[1].X = x;
            vertices[1].Y = y;
            vertices[1].Z = 1;
            vertices[1].Rhw = 1;
            vertices[1].Color = color;
            vertices[2].X = x + width;
            vertices[2].Y = y + height;
            vertices[2].Z = 1;
            vertices[2].Rhw = 1;
            vertices[2].Color = color;
            vertices[3].X = x + width;
            vertices[3].Y = y;
            vertices[3].Z = 1;
            vertices[3].Rhw = 1;
            vertices[3].Color = color;
            VertexBuffer vb = new VertexBuffer(device, 
                4*TransformedColoredVertex.SizeInBytes,
                Usage.WriteOnly, TransformedColoredVertex.Format, Pool.Default);

            // Locking with offset 0 and size 0 maps the whole buffer. The vertices are copied in
            // and the buffer is unlocked before the stream is disposed.
            using(SlimDX.DataStream stream = vb.Lock(0, 0, LockFlags.None))
            {
                stream.WriteRange<TransformedColoredVertex>(vertices);
                vb.Unlock();
            }

            return vb;
        }

        /// <summary>
        /// Disposes the buffer only if one exists, but always raises the rebuild flag.
        /// </summary>
        private void ReleaseVertexBuffer()
        {
            if(m_vertexBuffer != null)
            {
                m_vertexBuffer.Dispose();
                m_vertexBuffer = null;
            }

            m_needUpdateGeometry = true;
        }

        #region IDrawingEffect Members

        /// <summary>
        /// This effect is not tied to a drawing object, so removal requests are ignored and the
        /// effect stays in place.
        /// </summary>
        public void RemoveDrawingObject(DrawingObject o)
        {
            // Ignore remove request
        }

        #endregion

        #region IDrawingEffect Members

        public int CalculatePipelineRange()
        {
            return DrawingEffectsRanger.GetPipelineRangeForGui(this, ZOrder);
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
        }

        public void OnLoadContent()
        {
        }

        /// <summary>
        /// Default-pool buffers do not survive a Direct3D 9 device reset, so the buffer is released
        /// here and rebuilt on the next enabled render.
        /// </summary>
        public void OnUnloadContent()
        {
            ReleaseVertexBuffer();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            ReleaseVertexBuffer();
        }

        #endregion
    }
}
