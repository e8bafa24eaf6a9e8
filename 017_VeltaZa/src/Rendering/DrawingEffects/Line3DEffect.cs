using System.Collections.Generic;
using SlimDX.Direct3D9;
using GalmeRel;
using VeltaZa.Core.CustomVertices;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using VeltaZa.Tools;

namespace VeltaZa.Rendering.DrawingEffects {
    /// <summary>
    /// Rendering simple 3D lines
    /// It can be used to render 3D grid or for debug drawings
    /// </summary>
    public class Line3DEffect : IDrawingEffect {
        /// <summary>
        /// Initialize a new instance of <see cref="Line3DEffect"/> class
        /// </summary>
        /// <param name="sceneGraph">Scene graph passed to access to camera</param>
        public Line3DEffect(SceneGraph sceneGraph) {
            // The sphere stays empty until the first AddLines, since the bounding-sphere flag
            // starts false and only AddLines and RemoveLines set it.
            m_sceneGraph = sceneGraph;
            m_modelSpaceBoundingSphere = new BoundingSphere();
        }

        #region IDrawingOrderableResource Implementation
        public DrawingOrderType DrawingOrderType => DrawingOrderType.NeverMind;
        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera) {
            return GetBoundingSphereInWorldSpaceInternal();
        }
        /// <summary>
        /// Get the bounding sphere in world space
        /// </summary>
        /// <returns>The bounding sphere in world space</returns>
        BoundingSphere GetBoundingSphereInWorldSpaceInternal() {
            BoundingSphere boundingSphereInWorldSpace;
            // The flag is never cleared here, so once lines have changed, the sphere is rebuilt
            // from every endpoint on each later call.
            if (m_isBoundingSphereInvalid) {
                List<Float3> points = new List<Float3>();
                foreach (Line3D l in m_lines) {
                    points.Add(l.StartPoint);
                    points.Add(l.EndPoint);
                }
                // Each line gives two points, so 3 lines give 6 points. With no lines the array is
                // empty.
                m_modelSpaceBoundingSphere = BoundingSphere.FromPoints(points.ToArray());
            }
            if (!IsCameraFaced) {
                boundingSphereInWorldSpace = m_modelSpaceBoundingSphere;
            }
            else {
                // The sphere center is moved by the same camera-facing transform used for drawing,
                // but the radius is kept unchanged.
                var transformation = Util.CalculateTransformation(Float4x4.Translation(FaceToCameraRotationPoint), Float3.Zero, m_sceneGraph.Camera);
                Float3 center = Float3.TransformCoordinate(m_modelSpaceBoundingSphere.Center, transformation);
                boundingSphereInWorldSpace = new BoundingSphere(center, m_modelSpaceBoundingSphere.Radius);
            }

            return boundingSphereInWorldSpace;
        }
        /// <summary>
        /// Gets the bounding box in world space
        /// </summary>
        /// <returns>The bounding box in world space</returns>
        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace() {
            var worldSphere = GetBoundingSphereInWorldSpaceInternal();
            // The box encloses the sphere. For center (1,2,3) and radius 2 it runs from (-1,0,1)
            // to (3,4,5).
            return new BoundingBoxN<Float3>(new Float3(worldSphere.Center.X - worldSphere.Radius, worldSphere.Center.Y - worldSphere.Radius, worldSphere.Center.Z - worldSphere.Radius),
                                            new Float3(worldSphere.Center.X + worldSphere.Radius, worldSphere.Center.Y + worldSphere.Radius, worldSphere.Center.Z + worldSphere.Radius));
        }
        #endregion

        #region IDrawingEffect Implementation
        /// <summary>
        /// Gets the kind of the effect
        /// </summary>
        public DrawingEffectKind Kind => DrawingEffectKind.Gui;
        /// <summary>
        /// Gets or sets a value indicating whether is pickable
        /// </summary>
        public bool IsPickable { get; set; }
        /// <summary>
        /// Gets or sets the pick radius in pixels
        /// </summary>
        public float PickRadius { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether it is enabled
        /// </summary>
        public bool IsEnabled { get; set; }
        /// <summary>
        /// Gets or sets a value indicating is the z buffer is enabled
        /// </summary>
        public bool IsZBufferEnabled { get; set; }
        /// <summary>
        /// Gets or sets the z order of the line
        /// </summary>
        public float ZOrder { get; set; }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets a value indicating whether is camera faced
        /// </summary>
        public bool IsCameraFaced { get; set; }
        /// <summary>
        /// Gets or sets the point where the line(s) must face to the camera
        /// </summary>
        public Float3 FaceToCameraRotationPoint { get; set; }
        /// <summary>
        /// Gets the number of lines
        /// </summary>
        public int LinesCount => m_lines.Count;
        #endregion

        #region Public Methods
        /// <summary>
        /// Add lines to the line collection
        /// </summary>
        /// <param name="line3Ds">Lines to add</param>
        public void AddLines(IEnumerable<Line3D> line3Ds) {
            // Both caches are marked stale before any lines are added, so the next render rebuilds
            // the sphere and resizes the buffer.
            m_isBoundingSphereInvalid = true;
            m_areBuffersInvalid = true;
            foreach (Line3D l in line3Ds) {
                m_lines.AddLast(l);
            }
        }
        /// <summary>
        /// Remove the lines from the line collection
        /// </summary>
        /// <param name="line3Ds">The lines to remove</param>
        /// <returns>True if all lines are removed from collection</returns>
        public bool RemoveLines(IEnumerable<Line3D> line3Ds) {
            int counter = 0;
            int succeededCounter = 0;
            m_isBoundingSphereInvalid = true;
            m_areBuffersInvalid = true;
            LinkedListNode<Line3D> lastNode = null;
            foreach (Line3D l in line3Ds) {
                counter++;
                // When the lines to remove come in list order, this step looks only at the node
                // after the last match and skips a full Find. Find returns the first equal node,
                // so duplicates are removed one at a time starting from the front.
                if (lastNode != null && lastNode.Next != null && lastNode.Next.Value == l) {
                    m_lines.Remove(lastNode);
                    succeededCounter++;
                }
                else {
                    if ((lastNode = m_lines.Find(l)) != null) {
                        m_lines.Remove(lastNode);
                        succeededCounter++;
                    }
                }
            }
            // Returns true only if every requested line was found. An empty input counts 0 of 0
            // and returns true.
            return succeededCounter == counter;
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// A linked list keeps insertion order, and that order is the vertex order in the buffer.
        /// Indexed access walks the list, so it costs time linear in the index.
        /// </summary>
        private readonly LinkedList<Line3D> m_lines = new LinkedList<Line3D>();
        #endregion
        #region Rendering
        /// <summary>
        /// Called every frame by VeltaZa Engine to update objects
        /// </summary>
        /// <param name="elapsedTime">Time from the last call</param>
        public void OnUpdate(float elapsedTime) {
        }
        /// <summary>
        /// Called every frame by VeltaZa Engine to render the drawing
        /// </summary>
        /// <param name="frustum">The view frustum of the camera</param>
        public void OnRender(ViewFrustum frustum) {
            // Returns before touching the device when there are no lines, so an empty effect never
            // creates a zero-size vertex buffer.
            if (IsEnabled && m_lines.Count > 0) {
                var device = m_graphicsDeviceManager.Direct3D9;
                if (m_areBuffersInvalid) {
                    // The buffer is sized for the current line count, so it has to be recreated
                    // before UpdateVertexBuffer writes count * 2 vertices into it.
                    RecreateVertexBuffer();
                }
                // Vertices are rewritten every frame even when nothing changed, so edits to a
                // Line3D's points or color show up without calling AddLines.
                UpdateVertexBuffer();
                // Z, lighting and alpha-blend states are saved here and restored after the draw.
                // Antialiasing is not restored; it is always set back to false.
                bool prevZEnable = device.ZEnable;
                device.ZEnable = IsZBufferEnabled;
                bool prevLighting = device.Lighting;
                device.Lighting = false;
                bool prevAlphaBlendEnable = device.AlphaBlendEnable;
                device.AlphaBlendEnable = true;
                device.Device.SetRenderState(RenderState.AntialiasedLineEnable, true);
                device.ResetShaders();
                device.Device.SetTexture(0, null);
                // A camera-facing effect is billboarded around FaceToCameraRotationPoint.
                // Otherwise line coordinates are used directly as world coordinates.
                Float4x4 worldMatrix = IsCameraFaced ?
                     Float4x4.Billboard(FaceToCameraRotationPoint, m_sceneGraph.Camera.Position, m_sceneGraph.Camera.UpVector, m_sceneGraph.Camera.CameraForward) :
                     Float4x4.Identity;
                device.Device.SetTransform(TransformState.World, worldMatrix.ToSlimDXMatrix());
                device.Device.SetTransform(TransformState.View, m_sceneGraph.Camera.ViewMatrix.ToSlimDXMatrix());
                device.Device.SetTransform(TransformState.Projection, m_sceneGraph.Camera.ProjectionMatrix.ToSlimDXMatrix());
                device.Device.SetStreamSource(0, m_vertexBuffer, 0, PositionColoredVertex.SizeInBytes);
                device.Device.VertexFormat = PositionColoredVertex.Format;
                // A line list takes two vertices per primitive, so the primitive count equals the
                // line count.
                device.Device.DrawPrimitives(SlimDX.Direct3D9.PrimitiveType.LineList, 0, m_lines.Count);
                device.ZEnable = prevZEnable;
                device.Lighting = prevLighting;
                device.AlphaBlendEnable = prevAlphaBlendEnable;
                device.Device.SetRenderState(RenderState.AntialiasedLineEnable, false);
            }
        }
        #endregion
        #region Rendering Support
        /// <summary>
        /// Recreate the vertex buffer to allow the bigger one in order to contains the necessary vertices
        /// </summary>
        private void RecreateVertexBuffer() {
            ReleaseVertexBuffer();
            // The size in bytes is lines * 2 * vertex size. The buffer lives in the default pool,
            // so it must be released on device loss; OnUnloadContent does this.
            m_vertexBuffer = new VertexBuffer(m_graphicsDeviceManager.Direct3D9.Device,
                                            m_lines.Count * 2 * PositionColoredVertex.SizeInBytes,
                                            Usage.WriteOnly,
                                            PositionColoredVertex.Format,
                                            Pool.Default);

        }
        /// <summary>
        /// Update the vertex buffer
        /// </summary>
        void UpdateVertexBuffer() {
            var vertices = new PositionColoredVertex[m_lines.Count * 2];
            int vertexCount = 0;
            foreach (Line3D l in m_lines) {
                // Both endpoints share one packed color, so a line has no color gradient.
                var col = l.Color.ToArgb(false);
                Float3 start = l.StartPoint;
                vertices[vertexCount].X = start.X;
                vertices[vertexCount].Y = start.Y;
                vertices[vertexCount].Z = start.Z;
                vertices[vertexCount++].Color = col;
                Float3 end = l.EndPoint;
                vertices[vertexCount].X = end.X;
                vertices[vertexCount].Y = end.Y;
                vertices[vertexCount].Z = end.Z;
                vertices[vertexCount++].Color = col;
            }
            // Passing zero offset and zero size locks the whole buffer. Unlock is called inside
            // the using block, before the stream is disposed.
            using (var dataStream = m_vertexBuffer.Lock(0, 0, LockFlags.None)) {
                dataStream.WriteRange(vertices);
                m_vertexBuffer.Unlock();
            }
        }
        /// <summary>
        /// Release the vertex buffer
        /// </summary>
        private void ReleaseVertexBuffer() {
            if (m_vertexBuffer != null) {
                m_vertexBuffer.Dispose();
                m_vertexBuffer = null;
            }
            // Marks the buffer stale so the next render recreates it, which covers recovery after
            // a device loss.
            m_areBuffersInvalid = true;
        }
        #endregion

        #region IDrawingOrderableResource Implementation
        /// <summary>
        /// Called when a drawing object this the effect is attached is deleted
        /// </summary>
        /// <param name="o">The object to delete</param>
        public void RemoveDrawingObject(DrawingObject o) {
            // Do nothing
        }
        /// <summary>
        /// Calculate the pipeline range
        /// </summary>
        /// <returns>One of the possible values of <see cref="DrawingEffectsRanger"/></returns>
        public int CalculatePipelineRange() {
            return DrawingEffectsRanger.GetPipelineRangeForGui(this, ZOrder);
        }
        /// <summary>
        /// Pick an cylinder shaped object using ray intersection
        /// </summary>
        /// <param name="x">Screen position x</param>
        /// <param name="y">Screen position y</param>
        /// <param name="rayDirection">Ray direction</param>
        /// <param name="rayOrigin">Ray origin</param>
        /// <param name="hits">Out list of hits</param>
        /// <returns>True whether a hit happens</returns>
        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits) {
            // A PickRadius of 0 means unset and falls back to 20. Despite the pixel wording, the
            // radius is used as a world-space distance in the tests below.
            float pickRadius = 20;
            if (PickRadius != 0) {
                pickRadius = PickRadius;
            }

            // Cheap first pass: each line's box is grown by the radius on every axis. If the ray
            // misses every box, the cylinder tests are skipped.
            bool foundBoxIntersection = false;
            foreach (Line3D l in m_lines) {
                float minX = MathF.Min(l.StartPoint.X - pickRadius, l.EndPoint.X - pickRadius);
                float minY = MathF.Min(l.StartPoint.Y - pickRadius, l.EndPoint.Y - pickRadius);
                float minZ = MathF.Min(l.StartPoint.Z - pickRadius, l.EndPoint.Z - pickRadius);
                float maxX = MathF.Max(l.StartPoint.X + pickRadius, l.EndPoint.X + pickRadius);
                float maxY = MathF.Max(l.StartPoint.Y + pickRadius, l.EndPoint.Y + pickRadius);
                float maxZ = MathF.Max(l.StartPoint.Z + pickRadius, l.EndPoint.Z + pickRadius);
                var boundingBox = new BoundingBoxN<Float3>(new Float3(minX, minY, minZ), new Float3(maxX, maxY, maxZ));
                if (GalmeRel.Intersect.Intersects(new GalmeRel.Shapes2.Ray<Float3>(rayOrigin, rayDirection), boundingBox)) {
                    foundBoxIntersection = true;
                    break;
                }
            }

            if (!foundBoxIntersection) {
                hits = null;
                return false;
            }

            double distance = 0;
            Float3 normal = new Float3();
            // Returns the first line in list order that the cylinder test hits, not the nearest
            // one. The hit carries only the distance along the ray.
            foreach (Line3D l in m_lines) {
                if (CylinderVSline(rayOrigin, rayDirection, l.StartPoint, l.EndPoint, pickRadius, false, out distance, normal)) {
                    IntersectHit hit = new IntersectHit(this, -1, 0, 0, 0, (float)distance);
                    hits = new IntersectHit[] { hit };
                    return true;
                }
            }

            hits = null;
            return false;


        }
        /// <summary>
        /// Intersect a ray with a cylinder
        /// </summary>
        /// <param name="start">Ray start point</param>
        /// <param name="dir">Ray direction</param>
        /// <param name="A">Point A of cylinder</param>
        /// <param name="B">Point B of cylinder</param>
        /// <param name="r">Radius of cylinder</param>
        /// <param name="optimize">True to perform optimization</param>
        /// <param name="t">Distance of intersection</param>
        /// <returns>True if the ray intersects the cylinder</returns>
        private static bool CylinderVSline(Float3 start, Float3 dir, Float3 A, Float3 B, double r, bool optimize, out double t, Float3 normal) {
            // find an optimised AABB and test that first
            t = double.NaN;

            double minZ, minY, minX;
            double maxZ, maxY, maxX;

            // Builds the endpoint box grown by r on each axis. It is used only when optimize is
            // set.
            if (A.Z < B.Z) {
                minZ = A.Z - r;
                maxZ = B.Z + r;
            }
            else {
                minZ = B.Z - r;
                maxZ = A.Z + r;
            }
            if (A.Y < B.Y) {
                minY = A.Y - r;
                maxY = B.Y + r;
            }
            else {
                minY = B.Y - r;
                maxY = A.Y + r;
            }
            if (A.X < B.X) {
                minX = A.X - r;
                maxX = B.X + r;
            }
            else {
                minX = B.X - r;
                maxX = A.X + r;
            }

            if (optimize) {
                // Rejects the ray when the start point and start + dir both lie beyond the same
                // face. This treats dir as reaching over the whole box.
                if ((start.Z >= maxZ) && ((start.Z + dir.Z) > maxZ)) {
                    return false;
                }
                if ((start.Z <= minZ) && ((start.Z + dir.Z) < minZ)) {
                    return false;
                }
                if ((start.Y >= maxY) && ((start.Y + dir.Y) > maxY)) {
                    return false;
                }
                if ((start.Y <= minY) && ((start.Y + dir.Y) < minY)) {
                    return false;
                }
                if ((start.X >= maxX) && ((start.X + dir.X) > maxX)) {
                    return false;
                }
                if ((start.X <= minX) && ((start.X + dir.X) < minX)) {
                    return false;
                }
            }

            Float3 AB = B - A;
            Float3 AO = start - A;
            // Cross products with AB measure distance from the infinite line AB. The squared
            // distance from the ray point at t to the axis, times |AB|², gives the quadratic a t²
            // + b t + c = 0.
            Float3 AOxAB = Float3.Cross(AO, AB);
            Float3 VxAB = Float3.Cross(dir, AB);
            double ab2 = Float3.Dot(AB, AB);
            double a = Float3.Dot(VxAB, VxAB);
            double b = 2 * Float3.Dot(VxAB, AOxAB);
            double c = Float3.Dot(AOxAB, AOxAB) - (r * r * ab2);

            // A negative discriminant means the ray never comes within r of the infinite axis
            // line.
            double d = b * b - 4 * a * c;
            if (d < 0) {
                // no intersection
                return false;
            }

            // The smaller root is the entry point. A negative value means the entry lies behind
            // the ray start, and that case is treated as no hit.
            double hitDistance = (-b - System.Math.Sqrt(d)) / (2 * a);
            if (hitDistance < 0) {
                return false;
            }

            // Converting hitDistance to float for the multiplication may lose precision on long
            // rays.
            Float3 ip = start + Float3.Multiply(dir, (float)hitDistance);
            Float3 H = (A + Float3.Multiply(AB, (float)((Float3.Dot(AB, ip - A)) / ab2)));
            var h = H - A;
            if (Float3.Dot(h, AB) >= 0 && Float3.Dot(B - H, AB) >= 0) {
                normal = ip - H;
                normal = normal.Normalize();
                t = hitDistance;
                return true;
            }

            return false;
        }
        #endregion

        #region IDrawingOrderableResource Implementation


        /// <summary>
        /// Gets the zero-based index of the specified line
        /// </summary>
        /// <param name="line3D">The line to find</param>
        /// <returns>Zero-based index, or -1 if the line is not found</returns>
        public int IndexOf(Line3D line3D) {
            // Compares by reference, unless Line3D overloads ==, and returns the first match.
            int index = 0;
            LinkedListNode<Line3D> node = m_lines.First;
            while (node != null) {
                if (node.Value == line3D) {
                    return index;
                }
                index++;
                node = node.Next;
            }
            return -1;
        }
        /// <summary>
        /// Get the line at a specified position
        /// </summary>
        /// <param name="index">Specified index</param>
        /// <param name="line3D">Out line if index is valid</param>
        /// <returns>True if index is valid</returns>
        public bool TryGetLineByIndex(uint index, out Line3D line3D) {
            // Walks index steps from the head. An index equal to or past the count leaves node
            // null, and the method returns false.
            LinkedListNode<Line3D> node = m_lines.Count > 0 ? m_lines.First : null;
            while (index > 0 && node != null) {
                node = node.Next;
                index--;
            }
            if (node == null) {
                line3D = null;
                return false;
            }
            line3D = node.Value;
            return true;
        }
        #endregion

        #region IDrawingEffect Implementation


        /// <summary>
        /// Called when the drawing effect is added to a <see cref="GraphicsDeviceManager"/>
        /// </summary>
        /// <param name="graphicsDeviceManager">The device manager</param>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager) {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }
        /// <summary>
        /// Called when the drawing effect has to load its content
        /// </summary>
        public void OnLoadContent() {

        }
        /// <summary>
        /// Called when the drawing effect works on a device lost event
        /// </summary>
        public void OnUnloadContent() {
            ReleaseVertexBuffer();
        }
        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Dispose the device object
        /// </summary>
        public void Dispose() {
            ReleaseVertexBuffer();
        }
        #endregion

        // Fields
        GraphicsDeviceManager m_graphicsDeviceManager;
        readonly SceneGraph m_sceneGraph;
        BoundingSphere m_modelSpaceBoundingSphere;
        VertexBuffer m_vertexBuffer;
        private bool m_areBuffersInvalid = true;
        private bool m_isBoundingSphereInvalid;

    }
}
