using System;
using System.Collections.Generic;
using System.Linq;
using GalmeRel;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using SlimDX.Direct3D9;
using VeltaZa.Core.Rendering;
using VeltaZa.Tools;
using VeltaZa.Core.CustomVertices;
using VeltaZa.Core.Components;

namespace VeltaZa.Rendering.DrawingEffects
{
    /// <summary>
    /// Provides the possibility to draw a cone in 3D space.
    /// </summary>
    public class Cone3DEffect : IDrawingEffect
    {
        #region Private memebers

        private GraphicsDeviceManager m_graphicsDeviceManager;
        private SceneGraph m_sceneGraph;
        private VertexBuffer m_vertexBuffer;
        private int m_numberSegments;
        private bool m_isBufferInvalid = true;

        #endregion

        #region IDrawingOrderedResource Members

        public DrawingOrderType DrawingOrderType
        {
            get { return DrawingOrderType.NeverMind; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This is the circumradius of the triangle formed by the apex and a base diameter. With
        /// slant length L = sqrt(r² + h²), temp equals r·h and the radius equals L²/(2h). For
        /// example, r = 3 and h = 4 give L = 5, temp = 12 and radius = 25·6/48 = 3.125. The sphere
        /// is centered on the axis, at that radius from ApexPoint towards BasePoint.
        /// </summary>
        private BoundingSphere GetBoundingSphereInWorldSpaceInternal()
        {
            var distance = Float3.Distance(BasePoint, ApexPoint);
            var originalRadius = MathF.Sqrt(BaseRadius * BaseRadius + distance * distance);
            var diameter = BaseRadius * 2;
            var temp = diameter / 2 * MathF.Sqrt(originalRadius * originalRadius - diameter * diameter / 4);
            var radius = originalRadius * diameter * originalRadius / (4 * temp);
            var center = ApexPoint + Float3.Multiply((BasePoint - ApexPoint).Normalize(), radius);
            return new BoundingSphere(center, radius);
        }

        private AxisAlignedBoundingBox CalculateAabb()
        {
            return AxisAlignedBoundingBox.Absolute;
        }

        #endregion

        #region IDrawingEffect Members

        /// <summary>
        /// Tries to calculate the most efficient BoundingSphere in the world space
        /// that can bound given effect.
        /// </summary>
        /// <param name="camera">The Camera</param>
        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
        {
            return GetBoundingSphereInWorldSpaceInternal();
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
            var s = GetBoundingSphereInWorldSpaceInternal();
            return new BoundingBoxN<Float3>(
                new Float3(s.Center.X - s.Radius,
                                 s.Center.Y - s.Radius,
                                 s.Center.Z - s.Radius),
                new Float3(s.Center.X + s.Radius,
                                 s.Center.Y + s.Radius,
                                 s.Center.Z + s.Radius));
        }

        /// <summary>
        /// Determines the type of the drawing effect. Drawing effects will be sorted
        /// according to this property.
        /// <seealso cref="DrawingEffectKind"/>
        /// </summary>
        public DrawingEffectKind Kind
        {
            // The cone always sorts and blends as a GUI effect.
            get { return DrawingEffectKind.Gui; }
        }

        /// <summary>
        /// Gets whether this DrawingEffect is pickable or not.
        /// </summary>
        public bool IsPickable
        {
            // The cone is never picked, and Pick always reports no hits.
            get { return false; }
        }

        /// <summary>
        /// Gets or sets whether this drawing effect is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the apex point of the cone.
        /// </summary>
        public Float3 ApexPoint
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the base point of the cone.
        /// </summary>
        public Float3 BasePoint
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the radius of the cone.
        /// </summary>
        public float BaseRadius
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of segments calculated while drawing.
        /// Large values will increase the calculation time but will return
        /// the better output.
        /// </summary>
        public int NumberSegments
        {
            get { return m_numberSegments; }
            // Changing the segment count drops the vertex buffer, so the next render creates one
            // of the new size.
            set
            {
                m_numberSegments = value;
                ReleaseVertexBuffer();
            }
        }

        /// <summary>
        /// Gets or sets vertex color of the cone
        /// </summary>
        public Float4 Color
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether z-buffer test will be enabled for this effect.
        /// </summary>
        public bool IsZBufferEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets z-order of this DrawingObject. The smaller value
        /// means drawing earlier.
        /// </summary>
        public float ZOrder
        {
            get;
            set;
        }

        #endregion

        #region Constructor and Destructor

        public Cone3DEffect(SceneGraph sceneGraph)
        {
            m_sceneGraph = sceneGraph;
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
            if (!IsEnabled)
                return;

            var manager = m_graphicsDeviceManager.Direct3D9;
            // The buffer is recreated only when it is marked invalid. The vertices are rewritten
            // every frame because the outline depends on the camera position.
            if (m_isBufferInvalid)
                RecreateVertexBuffer();
            UpdateVertexBuffer();

            // Set the RenderState
            var enableZ = manager.ZEnable;
            manager.ZEnable = IsZBufferEnabled;
            var enableLight = manager.Lighting;
            manager.Lighting = false;
            var blend = manager.AlphaBlendEnable;
            manager.AlphaBlendEnable = true;
            manager.Device.SetRenderState(RenderState.AntialiasedLineEnable, true);
            manager.ResetShaders();
            manager.Device.SetTexture(0, null);

            // The vertices are already in world space, so the world transform is identity.
            manager.Device.SetTransform(TransformState.World, SlimDX.Matrix.Identity);
            manager.Device.SetTransform(TransformState.View, m_sceneGraph.Camera.ViewMatrix.ToSlimDXMatrix());
            manager.Device.SetTransform(TransformState.Projection,
                            m_sceneGraph.Camera.ProjectionMatrix.ToSlimDXMatrix());
            manager.Device.SetStreamSource(0, m_vertexBuffer, 0,
                                    PositionColoredVertex.SizeInBytes);
            manager.Device.VertexFormat = PositionColoredVertex.Format;
            // This draws NumberSegments separate lines, and the buffer holds two vertices per
            // line.
            manager.Device.DrawPrimitives(PrimitiveType.LineList, 0, NumberSegments);

            // Restore states
            manager.ZEnable = enableZ;
            manager.Lighting = enableLight;
            manager.AlphaBlendEnable = blend;
            manager.Device.SetRenderState(RenderState.AntialiasedLineEnable, false);
        }

        private void RecreateVertexBuffer()
        {
            ReleaseVertexBuffer();
            // The buffer lives in the default pool and is released on unload. Its size is two
            // vertices per segment, for example 10 segments give 20 vertices.
            m_vertexBuffer = new VertexBuffer(m_graphicsDeviceManager.Direct3D9.Device,
               NumberSegments * 2 * PositionColoredVertex.SizeInBytes, Usage.WriteOnly, PositionColoredVertex.Format, Pool.Default);
        }

        private void UpdateVertexBuffer()
        {
            PositionColoredVertex[] vertices = new PositionColoredVertex[NumberSegments * 2];

            // Directional vector
            var direction = ApexPoint - BasePoint;
            direction = direction.Normalize();

            // The color to be determined
            int color = Color.ToArgb(false);

            // Camera to base directional ray
            var cameraDirection = BasePoint - m_sceneGraph.Camera.Position;
            cameraDirection = cameraDirection.Normalize();
            // The vector right is perpendicular to both the view ray and the cone axis. The two
            // side lines from the apex to BasePoint ± right·BaseRadius therefore form the outline
            // the camera sees.
            var right = Float3.Cross(-cameraDirection, direction);
            right = right.Normalize();
            var right1 = BasePoint + Float3.Multiply(right, BaseRadius);
            // Vertex slots 0 to 3 hold the two side lines. The base circle starts at slot 4.
            vertices[0].X = ApexPoint.X;
            vertices[0].Y = ApexPoint.Y;
            vertices[0].Z = ApexPoint.Z;
            vertices[0].Color = color;
            vertices[1].X = right1.X;
            vertices[1].Y = right1.Y;
            vertices[1].Z = right1.Z;
            vertices[1].Color = color;

            var right2 = BasePoint + Float3.Multiply(-right, BaseRadius);
            vertices[2].X = ApexPoint.X;
            vertices[2].Y = ApexPoint.Y;
            vertices[2].Z = ApexPoint.Z;
            vertices[2].Color = color;
            vertices[3].X = right2.X;
            vertices[3].Y = right2.Y;
            vertices[3].Z = right2.Z;
            vertices[3].Color = color;

            // dest bisects -Z and the axis. A half turn about it carries the XY circle's normal
            // onto the axis, so the base circle lies perpendicular to the cone.
            var dest = (-Float3.UnitZ) - direction;
            dest = dest.Normalize();

            var b = Float4x4.RotationAxis(dest, (float)Math.PI) * Float4x4.Translation(BasePoint);

            // The full circle is split into NumberSegments - 2 arcs. For example, 10 segments give
            // 8 arcs of 45 degrees.
            var angle = (float)Math.PI * 2 / (NumberSegments - 2);

            // The loop starts at 2 so that it writes slots 2i and 2i+1 without touching the side
            // lines.
            for (int i = 2; i < NumberSegments; i++)
            {
                // Create i'th point
                var angle1 = i * angle;
                var x_i = (float)Math.Cos(angle1) * BaseRadius;
                var y_i = (float)Math.Sin(angle1) * BaseRadius;
                var p_i = new Float3(x_i, y_i, 0);
                p_i = Float3.TransformCoordinate(p_i, b);

                // Create (i+1)'th point
                var angle2 = (i + 1) * angle;
                var x_i1 = (float)Math.Cos(angle2) * BaseRadius;
                var y_i1 = (float)Math.Sin(angle2) * BaseRadius;
                var p_i1 = new Float3(x_i1, y_i1, 0);
                p_i1 = Float3.TransformCoordinate(p_i1, b);

                vertices[2 * i] = new PositionColoredVertex(p_i.X, p_i.Y, p_i.Z, color);
                vertices[2 * i + 1] = new PositionColoredVertex(p_i1.X, p_i1.Y, p_i1.Z, color);
            }

            // Offset and size 0 lock the whole buffer.
            using (var stream = m_vertexBuffer.Lock(0, 0, LockFlags.None))
            {
                stream.WriteRange(vertices);
                m_vertexBuffer.Unlock();
            }
        }

        private void ReleaseVertexBuffer()
        {
            if (m_vertexBuffer != null)
            {
                m_vertexBuffer.Dispose();
                m_vertexBuffer = null;
            }
            // The flag is set even when no buffer existed, so the next render always creates one.
            m_isBufferInvalid = true;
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
            return DrawingEffectsRanger.GetPipelineRangeForGui(this, ZOrder);
        }

        /// <summary>
        /// Takes given X and Y positions and rayDirection and rayOrigin
        /// determines whether ray hits the IDrawingEffect or not.
        /// </summary>
        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits)
        {
            hits = null;
            return false;
        }

        /// <summary>
        /// Initializes the effect.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        /// <summary>
        /// Called when graphics resources are created. For example
        /// at that point we can create structured buffers associated
        /// with Direct3D device.
        /// </summary>
        public void OnLoadContent()
        {
        }

        /// <summary>
        /// Called when resources should be unloaded. For example at that
        /// point we can release structured buffers associated with Direct3D
        /// device.
        /// </summary>
        public void OnUnloadContent()
        {
            ReleaseVertexBuffer();
        }

        /// <summary>
        /// Releases the resources
        /// </summary>
        public void Dispose()
        {
            ReleaseVertexBuffer();
        }

        #endregion
    }
}
