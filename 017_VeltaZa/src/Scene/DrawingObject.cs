using System;
using VeltaZa.Core.Components;
using GalmeRel;
using VeltaZa.Core.Rendering;
using VeltaZa.Rendering.DrawingEffects;
using VeltaZa.Scene.UpdateManagment;

namespace VeltaZa.Scene {
    public class DrawingObject : IResource, IDisposable {
        readonly SceneGraph m_sceneGraph;

        /// <summary>
        /// Gets or sets the visible flag.
        /// </summary>
        public bool Visible {
            get { return m_visible; }
            set {
                if (m_visible != value) {
                    bool oldValue = m_visible;
                    m_visible = value;
                    m_sceneGraph.NotifyChange(new Change(m_sceneGraph, this, ChangeKind.DrawingObject_Visible, oldValue,
                        m_visible));
                }
            }
        }

        public DrawingObjectType Type {
            get;
            set;
        }

        public int ID { get; set; }

        /// <summary>
        /// returns true if object is disposed.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// Gets or sets the effect.
        /// </summary>
        public IDrawingEffect Effect { get; set; } // по идее effect может быть только один .

        /// <summary>
        /// ключевая ветвь: т.к если обьект не статичен,
        /// его положение в пространстве меняется.
        /// </summary>
        /// <value>The transform matrix.</value>
        public Float4x4 TransformMatrix {
            get {
                return m_transformMatrix;
            }
            set {
                if (m_transformMatrix != value) {
                    Float4x4 oldValue = m_transformMatrix;
                    m_transformMatrix = value;
                    // Clears the cached world box so the next GetBoundingBoxInWorldSpace rebuilds
                    // it with the new matrix.
                    m_worldSpaceBoundingBox = null;
                    m_sceneGraph.NotifyChange(new Change(m_sceneGraph, this, ChangeKind.DrawingObject_TransformMatrix,
                        oldValue, m_transformMatrix));
                }
            }
        }

        /// <summary>
        /// Gets or sets the material.
        /// </summary>
        public Material Material { get; private set; }

        /// <summary>
        /// Gets or sets the texture.
        /// </summary>
        public Texture2DHolder TextureHolder {
            get {
                return m_textureHolder;
            }
            set {
                if (m_textureHolder != value) {
                    Texture2DHolder oldValue = m_textureHolder;
                    m_textureHolder = value;
                    m_sceneGraph.NotifyChange(new Change(m_sceneGraph, this, ChangeKind.DrawingObject_TextureHolder,
                        oldValue, m_textureHolder));
                }
            }
        }
        /// <summary>
        /// Gets or sets cube texture
        /// </summary>
        public CubeTextureHolder CubeTextureHolder { get; set; }
        public Texture2DHolder ReflectionMapHolder { get; set; }
        public BumpMapHolder BumpMapHolder { get; set; }

        protected GraphicsDeviceManager m_graphicsDeviceManager;

        /// <summary>
        /// Gets or sets the mesh.
        /// </summary>
        public virtual MeshHolder Mesh { get; protected set; }

        /// <summary>
        /// Gets the index.
        /// </summary>
        public uint[] Indices { get; private set; }
        /// <summary>
        /// Gets or sets the points.
        /// </summary>
        public Float3[] Points {
            get {
                return m_points;
            }
            set {
                m_points = value;
                // The model-space sphere follows the points; the cached world-space box is
                // cleared so it is rebuilt from them.
                m_modelSpaceBoundingSphere = BoundingSphere.FromPoints(Points);
                m_worldSpaceBoundingBox = null;
            }
        }

        /// <summary>
        /// Gets the normals.
        /// </summary>
        public Float3[] Normals { get; private set; }

        /// <summary>
        /// Gets the tex coords.
        /// </summary>
        public Float2[] TexCoords { get; private set; }

        public bool DrawNormals { get; set; }

        public bool DrawWireframe { get; set; }

        public bool CastShadow { get; set; }

        public bool ReceiveShadows { get; set; }

        public bool IsBillboard { get; set; }

        public Float3 BillboardRotationAxis { get; set; }

        bool m_visible;

        BoundingSphere m_modelSpaceBoundingSphere;
        BoundingBoxN<Float3>? m_worldSpaceBoundingBox;
        Texture2DHolder m_textureHolder;

        protected Float4x4 m_transformMatrix;
        internal DrawingObject(SceneGraph sceneGraph) {
            m_sceneGraph = sceneGraph;
            ID = 0;
            // load default material with default color.
            Material = new Material();
            Material.Changed += OnMaterial_Changed;
            m_transformMatrix = Float4x4.Identity;
            CastShadow = true;
            ReceiveShadows = true;
        }

        private Float4x4 GetFinalTransform(Camera camera, ref Float4x4 world) {
            if (IsBillboard) {
                Float4x4 rotation;
                // Only the translation of world survives for billboards; its rotation and scale
                // are replaced by the camera-facing rotation.
                Float3 position = Float3.Zero.TransformCoordinate(world);
                if (BillboardRotationAxis == Float3.Zero) {
                    rotation = Float4x4.Billboard(position, camera.Position, camera.UpVector,
                        camera.CameraForward);
                }
                else {
                    rotation = Float4x4.AxisAlignedBillboard(camera.Position, camera.UpVector, position,
                        -BillboardRotationAxis);
                    // Negating all axes turns the axis-aligned result around so the billboard
                    // faces the camera.
                    rotation = Float4x4.Scaling(-1, -1, -1) * rotation;
                }
                world = rotation;
            }
            return world;
        }

        /// <summary>
        /// Gets the final transformation of world matrices in use.
        /// </summary>
        public Float4x4 GetWorldSpaceFinalTransform(Camera camera) {
            Float4x4 world = TransformMatrix;
            return GetFinalTransform(camera, ref world);
        }

        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace() {
            if (m_worldSpaceBoundingBox == null) {
                Float4x4 world = TransformMatrix;
                // With no points the box collapses to the transformed origin.
                if (Points.Length == 0) {
                    Float3 p = Float3.TransformCoordinate(Float3.Zero, world);
                    m_worldSpaceBoundingBox = new BoundingBoxN<Float3>(p, p);
                }
                else {
                    Float3 minPoint = Float3.TransformCoordinate(Points[0], world);
                    Float3 maxPoint = minPoint;
                    for (int i = 1; i < Points.Length; i++) {
                        Float3 p = Float3.TransformCoordinate(Points[i], world);
                        if (minPoint.X > p.X) {
                            minPoint = new Float3(p.X, minPoint.Y, minPoint.Z);
                        }
                        if (minPoint.Y > p.Y) {
                            minPoint = new Float3(minPoint.X, p.Y, minPoint.Z);
                        }
                        if (minPoint.Z > p.Z) {
                            minPoint = new Float3(minPoint.X, minPoint.Y, p.Z);
                        }
                        if (maxPoint.X < p.X) {
                            maxPoint = new Float3(p.X, maxPoint.Y, maxPoint.Z);
                        }
                        if (maxPoint.Y < p.Y) {
                            maxPoint = new Float3(maxPoint.X, p.Y, maxPoint.Z);
                        }
                        if (maxPoint.Z < p.Z) {
                            maxPoint = new Float3(maxPoint.X, maxPoint.Y, p.Z);
                        }
                    }
                    m_worldSpaceBoundingBox = new BoundingBoxN<Float3>(minPoint, maxPoint);
                }
            }
            return m_worldSpaceBoundingBox.Value;
        }

        /// <summary>
        /// Gets the bouding sphere in world space.
        /// </summary>
        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera) {
            return m_modelSpaceBoundingSphere.Transform(GetWorldSpaceFinalTransform(camera));
        }

        public BoundingSphere GetBoundingSphereInModelSpace(Camera camera) {
            Float4x4 world = Float4x4.Identity;
            // Starts from identity so only the billboard rotation is applied and TransformMatrix
            // is ignored.
            Float4x4 result = GetFinalTransform(camera, ref world);
            Float3 position = Float3.TransformCoordinate(m_modelSpaceBoundingSphere.Center, result);
            return new BoundingSphere(position, m_modelSpaceBoundingSphere.Radius);
        }

        /// <summary>
        /// Gets the bouding sphere radius.
        /// </summary>
        public float GetBoundingSphereRadius() {
            return m_modelSpaceBoundingSphere.Radius;
        }

        /// <summary>
        /// Sets the geometry.
        /// </summary>
        /// <param name="indices">The indices.</param>
        /// <param name="points">The points.</param>
        /// <param name="normals">The normals.</param>
        /// <param name="texCoords">The tex coords.</param>
        public virtual void SetGeometry(uint[] indices, Float3[] points, Float3[] normals, Float2[] texCoords) {
            if (points == null) {
                throw new ArgumentNullException("points", "cant be null");
            }
            Indices = indices;
            Points = points;
            Normals = normals;
            TexCoords = texCoords;

            // Создайте индексы для веришин если они не созданы
            if (Indices == null) {
                // Deduplication replaces Points, Normals and TexCoords with unique vertices, so
                // the arrays given by the caller are no longer the ones stored.
                Reindex();
            }

            // уничтожим старую геометрию если она есть.
            if (Mesh != null) {
                Mesh.Dispose();
            }
            // в зависимости от того что длинее
            // то ли количество точек, то ли количество индексов
            // создаем 32 битный или 16 битный индекс

            if (Indices.Length / 3 >= ushort.MaxValue || points.Length >= ushort.MaxValue) {
                // создайте 32-битные индексы, для того чтобы удовлетворить текущим условиям
                Mesh = MeshHolder.Create(m_graphicsDeviceManager.Direct3D9.Device, Indices, Points, Normals, TexCoords);
                return;
            }
            // преобразуйте индексы из uint в usort
            var ushortIndices = Array.ConvertAll(Indices, index32 => (ushort)index32);
            Mesh = MeshHolder.Create(m_graphicsDeviceManager.Direct3D9.Device, ushortIndices, Points,
                Normals, TexCoords);
        }

        /// <summary>
        /// Reindex all points.
        /// </summary>
        private void Reindex() {
            // объект классифицирующий вершины и обеспечивающий
            // быстрый поиск идентифицирующих вершин.
            VerticesTree vTree = new VerticesTree();
            // список уникальных вершин
            System.Collections.ArrayList vList = new System.Collections.ArrayList();

            // One index per input point; Normals and TexCoords, when given, must be at least as
            // long as Points.
            Indices = new uint[Points.Length];
            for (int i = 0; i < Points.Length; i++) {
                Vertex v = new Vertex {Position = Points[i]};
                if (Normals != null) {
                    v.Normal = Normals[i];
                }
                if (TexCoords != null) {
                    v.TexCoord = TexCoords[i];
                }

                // пытаемся вставить вершину в дерево
                int index = vTree.Insert(v);

                // если индекс больше количества вершин в u_points, значит вершина уникальна.
                if (index >= vList.Count) {
                    vList.Add(v);
                    // если вершина уникальна то она добавляется в
                    // вершинный буффер и индексируется
                }

                Indices[i] = (uint)index;
            }


            // резервируем буферы в буфферующем пространстве для кэширования uniqueVertices.
            Float3[] points = new Float3[vList.Count];
            for (int i = 0; i < points.Length; i++) {
                points[i] = ((Vertex)vList[i]).Position;
            }
            Points = points;
            if (Normals != null) {
                Float3[] normals = new Float3[vList.Count];
                for (int i = 0; i < normals.Length; i++) {
                    normals[i] = ((Vertex)vList[i]).Normal;
                }
                Normals = normals;
            }
            if (TexCoords != null) {
                Float2[] texCoords = new Float2[vList.Count];
                for (int i = 0; i < texCoords.Length; i++) {
                    texCoords[i] = ((Vertex)vList[i]).TexCoord;
                }
                TexCoords = texCoords;
            }
        }

        public void Dispose() {
            if (Effect != null) {
                Effect.RemoveDrawingObject(this);
            }
            // Every holder, null or not, is passed to the texture manager.
            m_sceneGraph.TextureManager.RemoveTexture(TextureHolder);
            m_sceneGraph.TextureManager.RemoveTexture(ReflectionMapHolder);
            m_sceneGraph.TextureManager.RemoveTexture(BumpMapHolder);
            m_sceneGraph.TextureManager.RemoveTexture(CubeTextureHolder);

            if (Mesh != null) {
                Mesh.Dispose();
            }

            Disposed = true;
        }

        public override string ToString() {
            return string.Format("ID:{0};Material:[{1}];Effect:{2};BS:[{3}]", ID, Material, Effect,
                m_modelSpaceBoundingSphere);
        }
        #region Realization IResource
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager) {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        public void OnLoadContent() { }

        public void OnUnloadContent() { }
        #endregion

        private void OnMaterial_Changed(object sender, ChangedEventArgs e) {
            // The material does not know its drawing object, so ownership is filled in before the
            // change is forwarded.
            e.Change.Owner = this;
            m_sceneGraph.NotifyChange(e.Change);
        }

        public void CalculateBumpMapData() {
            // Needs a mesh, so geometry must be set before this is called.
            Mesh.CalculateTangentBinormal();
        }
        public void GetModelSpaceRay(Float3 rayOrigin, Float3 rayDirection, Camera camera, out Float3 finalRayOrigin,
            out Float3 finalRayDirection) {
            Float4x4 m;
            if (IsBillboard) {
                m = GetWorldSpaceFinalTransform(camera);
            }
            else {
                m = TransformMatrix;
            }
            Float4x4 invWorld = m;
            // The ray direction is transformed by the inverse too, so it is not renormalized and
            // hit distances are in model units.
            invWorld.Invert();
            finalRayOrigin = rayOrigin.TransformCoordinate(invWorld);
            finalRayDirection = Float3.TransformNormal(rayDirection, invWorld);
        }

        private Float3[] m_points;
    }
}
