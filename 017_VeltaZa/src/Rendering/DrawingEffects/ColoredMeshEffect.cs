using System;
using System.Collections.Generic;
using System.Linq;
using GalmeRel;
using GalmeRel.Shapes2;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using SlimDX.Direct3D9;
using VeltaZa.Core.Rendering;
using VeltaZa.Core.CustomVertices;
using VeltaZa.Core.Components;
using VeltaZa.Tools;
using IntersectInformation = SlimDX.Direct3D9.IntersectInformation;

namespace VeltaZa.Rendering.DrawingEffects
{
    /// <summary>
    /// Provides the possibility to draw colored mesh give by indices , points and color.
    /// </summary>
    public class ColoredMeshEffect : IDrawingEffect
    {
        #region Private memebers

        private GraphicsDeviceManager m_graphicsDeviceManager;
        private SceneGraph m_sceneGraph;
        private VertexDeclaration m_vertexDeclaration;
        private Mesh m_mesh;
        private uint[] m_indices;
        private Float3[] m_points;
        private int m_color;
        private BoundingSphere m_modelSpaceBoundingSphere;

        #endregion

        #region IDrawingOrderedResource Members

        public DrawingOrderType DrawingOrderType
        {
            get { return DrawingOrderType.NeverMind; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The center goes through the full transformation, and the radius is multiplied by the
        /// largest axis scale of that transformation.
        /// </summary>
        private BoundingSphere GetBoundingSphereInWorldSpaceInternal()
        {
            return m_modelSpaceBoundingSphere.Transform(CalculateTransformation());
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
            // The box is the cube around the world sphere. For example, center (1, 2, 3) with
            // radius 2 gives corners (-1, 0, 1) and (3, 4, 5).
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
            get;
            private set;
        }

        /// <summary>
        /// Gets whether this DrawingEffect is pickable or not.
        /// </summary>
        public bool IsPickable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the transformation matrix of this object.
        /// </summary>
        public Float4x4 Transform
        {
            get;
            set;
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
        /// Gets or sets whether z-buffer test will be enabled for this effect.
        /// </summary>
        public bool IsZBufferEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets drawing objects that will cause occlusion on this effect
        /// </summary>
        public DrawingObject[] UnoccludableDrawingObjects
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether picture is facing to camera always.
        /// </summary>
        public bool IsFacedToCamera
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets rotation axis when picture is facing to camera.
        /// </summary>
        public Float3 RotationAxis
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

        /// <summary>
        /// Indices form a triangle list, three per triangle. An empty index array makes the points
        /// themselves be read as consecutive triangles. The color is converted to ARGB once and
        /// written into every vertex when content is loaded.
        /// </summary>
        public ColoredMeshEffect(SceneGraph sceneGraph, DrawingEffectKind kind,
            uint[] indices, Float3[] points, Float4 color)
        {
            m_sceneGraph = sceneGraph;
            m_indices = indices;
            m_points = points;
            m_color = color.ToArgb(false);
            Kind = kind;
            Transform = Float4x4.Identity;
            // The model-space sphere is built once from the given points and is used for culling
            // and for the first picking test.
            m_modelSpaceBoundingSphere = BoundingSphere.FromPoints(points);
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
            // The mesh is null before OnLoadContent, after OnUnloadContent, or when mesh creation
            // threw, so nothing is drawn in those cases.
            if (!IsEnabled || m_mesh == null)
                return;

            // Culling uses the world sphere, so an effect whose sphere lies outside the frustum
            // skips every state change below.
            if (!frustum.IsSphereInside(GetBoundingSphereInWorldSpace(m_sceneGraph.Camera)))
                return;

            var manager = m_graphicsDeviceManager.Direct3D9;
            // Set the RenderState
            var enableZ = manager.ZEnable;
            manager.ZEnable = IsZBufferEnabled;
            var enableLight = manager.Lighting;
            manager.Lighting = false;
            var blend = manager.AlphaBlendEnable;
            manager.ResetShaders();
            manager.Device.SetTexture(0, null);

            manager.Device.SetTransform(TransformState.View, m_sceneGraph.Camera.ViewMatrix.ToSlimDXMatrix());
            manager.Device.SetTransform(TransformState.Projection,
                            m_sceneGraph.Camera.ProjectionMatrix.ToSlimDXMatrix());

            #region Occlusion
            // Stencil masking is done in two steps. First the listed objects are drawn into the
            // stencil only, writing reference 7 wherever they cover. Then the stencil test is set
            // to NotEqual 7, so the mesh is not drawn on those pixels.
            if (UnoccludableDrawingObjects != null && UnoccludableDrawingObjects.Length > 0)
            {
                var oldZFunc = manager.ZFunc;
                // Compare.Always marks the objects' full coverage no matter what is already in the
                // depth buffer.
                manager.ZFunc = Compare.Always;
                manager.StencilEnable = true;
                manager.StencilFail = StencilOperation.Keep;
                manager.StencilZFail = StencilOperation.Keep;
                manager.StencilPass = StencilOperation.Replace;
                manager.StencilMask = 0xFF;
                manager.StencilFunc = Compare.Always;
                manager.StencilRef = 7;
                // The stencil is cleared to 0 so that only the objects drawn in this call carry
                // the value 7.
                manager.Device.Clear(ClearFlags.Stencil, 0, 0f, 0);
                manager.AlphaBlendEnable = false;
                // Turn off color & alpha writes
                manager.Device.SetRenderState(RenderState.ColorWriteEnable, 0);
                foreach (var element in UnoccludableDrawingObjects)
                {
                    manager.Device.SetTransform(TransformState.World,
                        element.TransformMatrix.ToSlimDXMatrix());
                    element.Mesh.Render();
                }
                // 0x0F turns red, green, blue and alpha writes back on.
                manager.Device.SetRenderState(RenderState.ColorWriteEnable, 0x0F);
                manager.ZFunc = oldZFunc;
                // Keep leaves the stencil unchanged while the mesh is drawn, so the mask stays the
                // same for the whole draw.
                manager.StencilPass = StencilOperation.Keep;
                manager.StencilFunc = Compare.NotEqual;
            }
            #endregion

            // Blending is on only for the Transparent and Gui kinds; every other kind draws
            // opaque.
            manager.AlphaBlendEnable = Kind == DrawingEffectKind.Transparent ||
                                            Kind == DrawingEffectKind.Gui;

            // Set world transformation
            var m = CalculateTransformation();
            manager.Device.SetTransform(TransformState.World, m.ToSlimDXMatrix());
            manager.Device.Indices = m_mesh.IndexBuffer;
            manager.Device.SetStreamSource(0, m_mesh.VertexBuffer, 0,
                                    PositionColoredVertex.SizeInBytes);
            manager.Device.VertexFormat = PositionColoredVertex.Format;
            manager.Device.VertexDeclaration = m_vertexDeclaration;
            // Primitive counts are whole triangles. For example, 12 indices give 4 triangles, and
            // 9 points without indices give 3 triangles.
            if (m_indices.Length > 0)
            {
                manager.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0,
                    m_points.Length, 0, m_indices.Length / 3);
            }
            else
            {
                manager.Device.DrawPrimitives(PrimitiveType.TriangleList, 0, m_points.Length / 3);
            }
            // Restore states
            manager.ZEnable = enableZ;
            manager.Lighting = enableLight;
            manager.AlphaBlendEnable = blend;
            // The stencil is switched off in every case. The depth function was already put back
            // inside the occlusion block.
            manager.StencilEnable = false;
        }

        /// <summary>
        /// When IsFacedToCamera is set, the stored Transform is combined with a rotation about
        /// RotationAxis toward the current camera. Otherwise Transform is used unchanged.
        /// </summary>
        public Float4x4 CalculateTransformation()
        {
            return !IsFacedToCamera ? Transform : Tools.Util.CalculateTransformation(Transform, RotationAxis,
                m_sceneGraph.Camera);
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
            // Effects are ordered like GUI effects, by ZOrder.
            return DrawingEffectsRanger.GetPipelineRangeForGui(this, ZOrder);
        }

        /// <summary>
        /// The ray is moved into model space with the inverse transformation. The direction goes
        /// through TransformNormal, so translation does not affect it.
        /// </summary>
        private void GetModelSpaceRay(Float3 rayOrigin,
            Float3 rayDirection, out Float3 finalRayOrigin, out Float3 finalRayDirection)
        {
            Float4x4 inverseTransformationMatrix = CalculateTransformation();
            inverseTransformationMatrix.Invert();
            finalRayOrigin = Float3.TransformCoordinate(rayOrigin,
                inverseTransformationMatrix);
            finalRayDirection = Float3.TransformNormal(rayDirection,
                inverseTransformationMatrix);
        }

        /// <summary>
        /// Takes given X and Y positions and rayDirection and rayOrigin
        /// determines whether ray hits the IDrawingEffect or not.
        /// </summary>
        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits)
        {
            var hitList = new List<IntersectHit>();
            float resultDistance;
            Float3 finalRayOrigin, finalRayDirection;
            GetModelSpaceRay(rayOrigin, rayDirection, out finalRayOrigin,
                out finalRayDirection);
            Ray<Float3> finalRay = new Ray<Float3>(finalRayOrigin, finalRayDirection);
            // The cheap sphere test comes first, so the per-face mesh test runs only for rays that
            // can reach the mesh.
            if (m_mesh != null && BoundingSphere.Intersects(m_modelSpaceBoundingSphere, finalRay, out resultDistance))
            {
                int faceIndex;
                IntersectInformation[] intersections;
                m_mesh.Intersects(finalRay.ToSlimDXRay(),
                    out resultDistance, out faceIndex, out intersections);
                // Check whether intersect information is null.
                if (intersections != null)
                {
                    // Every intersection the mesh reports becomes a hit, not only the nearest one.
                    for (int i = 0; i < intersections.Length; i++)
                    {
                        IntersectHit hit = new IntersectHit(this, -1, intersections[i].FaceIndex,
                            intersections[i].U, intersections[i].V, intersections[i].Distance);
                        hitList.Add(hit);
                    }
                }
            }
            hits = hitList;
            return hitList.Count > 0;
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
            var device = m_graphicsDeviceManager.Direct3D9.Device;

            VertexElement[] elements = new VertexElement[]
                                           {
                                               new VertexElement(0, 0, DeclarationType.Float3, 
                                                   DeclarationMethod.Default, DeclarationUsage.Position, 0),
                                               new VertexElement(0, 12, DeclarationType.Color, 
                                                   DeclarationMethod.Default, DeclarationUsage.Color, 0),
                                               VertexElement.VertexDeclarationEnd
                                           };

            m_vertexDeclaration = new VertexDeclaration(device, elements);

            // Meshes with 65535 or more points get 32-bit indices. Smaller meshes keep 16-bit
            // indices.
            var useManaged = m_points.Length >= 65535;

            // The managed pool keeps the mesh contents across device resets.
            MeshFlags flags = MeshFlags.Managed;
            if (useManaged)
            {
                flags |= MeshFlags.Use32Bit;
            }

            try
            {
                // The face count is indices divided by three, for example 36 indices give 12
                // faces. Without indices it is points divided by three.
                m_mesh = new Mesh(device,
                                m_indices.Length > 0 ? m_indices.Length / 3 : m_points.Length / 3,
                                m_points.Length,
                                flags, elements);
                {
                    PositionColoredVertex[] vertices = new PositionColoredVertex[m_points.Length];
                    for (int i = 0; i < m_points.Length; i++)
                    {
                        vertices[i].X = m_points[i].X;
                        vertices[i].Y = m_points[i].Y;
                        vertices[i].Z = m_points[i].Z;
                        vertices[i].Color = m_color;
                    }
                    using (var stream = m_mesh.LockVertexBuffer(LockFlags.NoSystemLock))
                    {
                        stream.WriteRange(vertices);
                        m_mesh.UnlockVertexBuffer();
                    }
                }
                // Without indices the triangles take consecutive points, as DrawPrimitives draws
                // them, so that picking finds them.
                uint[] meshIndices = m_indices.Length > 0 ? m_indices
                    : Enumerable.Range(0, m_points.Length / 3 * 3).Select(i => (uint)i).ToArray();
                if (meshIndices.Length > 0)
                {
                    using (var stream = m_mesh.LockIndexBuffer(LockFlags.NoSystemLock))
                    {
                        if (useManaged)
                        {
                            stream.WriteRange(meshIndices);
                        }
                        else
                        {
                            // In the 16-bit path each index is narrowed to ushort. Any value above
                            // 65535 would wrap.
                            var indices = Array.ConvertAll(meshIndices,
                                input =>
                                {
                                    return (ushort)input;
                                });
                            stream.WriteRange(indices);
                        }
                        m_mesh.UnlockIndexBuffer();
                    }
                }
            }
            catch (SlimDX.SlimDXException){}
        }

        /// <summary>
        /// Called when resources should be unloaded. For example at that
        /// point we can release structured buffers associated with Direct3D
        /// device.
        /// </summary>
        public void OnUnloadContent()
        {
            if (m_vertexDeclaration != null)
            {
                m_vertexDeclaration.Dispose();
                m_vertexDeclaration = null;
            }

            // OnUnloadContent and Dispose release the same two resources, so calling both in
            // either order is harmless.
            if (m_mesh != null)
            {
                m_mesh.Dispose();
                m_mesh = null;
            }
        }

        /// <summary>
        /// Releases the resources
        /// </summary>
        public void Dispose()
        {
            if (m_vertexDeclaration != null)
            {
                m_vertexDeclaration.Dispose();
                m_vertexDeclaration = null;
            }

            if (m_mesh != null)
            {
                m_mesh.Dispose();
                m_mesh = null;
            }
        }

        #endregion
    }
}
