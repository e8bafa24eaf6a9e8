/*
 * Owns a Direct3D 9 mesh built from point positions with optional indices, normals and texture
 * coordinates, and supports drawing, ray picking, tangent-frame generation and reading the
 * geometry back. Create chooses a vertex layout from the optional arrays that are present and
 * usable, allocates a managed mesh with 16- or 32-bit indices depending on the overload, and
 * writes the vertices. It then writes either the given indices or a sequential list; any exception
 * in that work still returns the holder, but with IsValid false. Render, Intersects,
 * RetrieveGeometryData and CalculateTangentBinormal check IsValid first, and Dispose makes a
 * holder invalid. The counts and flags set at creation drive both Render and RetrieveGeometryData.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.ComponentModel;

using System.IO;

using SlimDX;
using SlimDX.Direct3D9;
using VeltaZa.Core.CustomVertices;
using IntersectInformation = SlimDX.Direct3D9.IntersectInformation;
using VeltaZa.Tools;

using GalmeRel;
using GalmeRel.Shapes2;


using VeltaZa.Core.Rendering;

namespace VeltaZa.Scene
{
    /// <summary>
    /// Класс, который хранит указатель на геометрию
    /// </summary>
    public class MeshHolder : IDisposable
    {
        /// <summary>
        /// Each instance takes the current s_idCounter value and increments it, so IDs start at 0
        /// and rise by one per constructed holder, including holders whose mesh failed.
        /// </summary>
        private readonly int m_id = s_idCounter++;
        /// <summary>
        /// Идентификатор для внутренних нужд.
        /// </summary>
        public int ID
        {
            get
            {
                return m_id;
            }
        }

        private static int s_idCounter = 0;


        /// <summary>
        /// Кол-во вершин в геометрии.
        /// </summary>
        public int VertexCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Кол-во полигонов в геометрии.
        /// </summary>
        public int PolygonsCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Имеет ли MeshHolder индексированную геометрию.
        /// </summary>
        public bool HasIndexes
        {
            get;
            private set;
        }

        /// <summary>
        /// Содержит ли MeshHolder информацию о нормалях.
        /// </summary>
        public bool HasNormals
        {
            get;
            private set;
        }

        /// <summary>
        /// Содержит ли MeshHolder информацию о текстурных координатах.
        /// </summary>
        public bool HasTextureCoordinates
        {
            get;
            private set;
        }


        /// <summary>
        /// The device the mesh was created on; Render issues raw draw calls on it directly.
        /// </summary>
        private Device m_device;

        private Mesh m_mesh;

        public bool IsValid
        {
            get;
            private set;
        }

        /// <summary>
        /// The vertex declaration matching the current mesh layout. CalculateTangentBinormal
        /// replaces it together with the mesh, and RetrieveGeometryData reads element offsets from
        /// it.
        /// </summary>
        private VertexElement[] m_vertexElements;

        /// <summary>
        /// Создает MeshHolder из входных параметров.
        /// </summary>
        /// <param name="device">Устройство, на котором будет создан ресурс MeshHolder.</param>
        /// <param name="indexes">Массив индексов.</param>
        /// <param name="points">Массив точек.</param>
        /// <param name="normals">Массив нормалей.</param>
        /// <param name="texCoords">Массив текстурных координат.</param>
        /// <returns>Новый ресурс MeshHolder.</returns>

        public static MeshHolder Create(Device device, ushort[] indexes, Float3[] points, Float3[] normals, Float2[] texCoords)
        {
            // An empty index array is treated like null. Normals or texture coordinates are used
            // only when their length equals the point count, and are otherwise ignored rather than
            // rejected.
            bool hasIndexes = indexes != null && indexes.Length > 0;
            bool hasNormals = normals != null && normals.Length == points.Length;
            bool hasTexCoords = texCoords != null && texCoords.Length == points.Length;

            // Triangles are counted from the indices when present, else from the points, using
            // integer division; for example, 8 indices give 2 triangles.
            int polygonsCount = (hasIndexes ? indexes.Length : points.Length) / 3;
            int vertexesCount = points.Length;

            MeshHolder result = new MeshHolder() { m_device = device, HasIndexes = hasIndexes, HasNormals = hasNormals, HasTextureCoordinates = hasTexCoords, PolygonsCount = polygonsCount, VertexCount = vertexesCount };

            // FindVertexType decides the layout, and its vertex elements are stored so the
            // declaration can be read back later.
            Type vertexType = FindVertexType(hasTexCoords, hasNormals);
            result.m_vertexElements = Direct3D9Manager.GetVertexElements(vertexType);
            try
            {
                // The mesh is sized by triangle count and point count and uses 16-bit indices in
                // this overload. MeshFlags.Managed places the buffers in the managed pool, which
                // keeps a system-memory copy.
                result.m_mesh = new Mesh(device, result.PolygonsCount, points.Length, MeshFlags.Managed, result.m_vertexElements);

                FillVertices(points, normals, texCoords, result.m_mesh, vertexType);

                // Without indexes the index buffer gets sequential entries, so each triangle uses
                // three consecutive vertices.
                if (hasIndexes)
                {
                    FillIndexes(indexes, result.m_mesh);
                }
                else
                {
                    // For example, 7 points give 2 triangles and indices 0 to 5, so the seventh
                    // point is left out of the index buffer.
                    ushort[] sequential = new ushort[polygonsCount * 3];
                    for (int i = 0; i < sequential.Length; ++i)
                    {
                        sequential[i] = (ushort)i;
                    }
                    FillIndexes(sequential, result.m_mesh);
                }
                result.IsValid = true;
            }
            catch (Exception)
            {
                // Any failure while creating or filling the mesh is swallowed here; callers learn
                // of it only by testing IsValid.
                result.IsValid = false;
            }
            return result;
        }

        /// <summary>
        /// Создает MeshHolder из входных параметров.
        /// </summary>
        /// <param name="device">Устройство, на котором будет создан ресурс MeshHolder.</param>
        /// <param name="indexes">Массив индексов.</param>
        /// <param name="points">Массив точек.</param>
        /// <param name="normals">Массив нормалей.</param>
        /// <param name="texCoords">Массив текстурных координат.</param>
        /// <returns>Новый ресурс MeshHolder.</returns>

        public static MeshHolder Create(Device device, uint[] indexes, Float3[] points, Float3[] normals, Float2[] texCoords)
        {
            // Throws ArgumentNullException before anything is allocated; later failures are
            // reported only through IsValid.
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            bool hasIndexes = indexes != null && indexes.Length > 0;
            bool hasNormals = normals != null && normals.Length == points.Length;
            bool hasTexCoords = texCoords != null && texCoords.Length == points.Length;

            int polygonsCount = (hasIndexes ? indexes.Length : points.Length) / 3;
            int vertexesCount = points.Length;

            MeshHolder result = new MeshHolder() { m_device = device, HasIndexes = hasIndexes, HasNormals = hasNormals, HasTextureCoordinates = hasTexCoords, PolygonsCount = polygonsCount, VertexCount = vertexesCount };

            Type vertexType = FindVertexType(hasTexCoords, hasNormals);
            result.m_vertexElements = Direct3D9Manager.GetVertexElements(vertexType);
            try
            {
                // Use32Bit makes the index buffer hold uint entries, and RetrieveGeometryData
                // checks this flag to know the index width.
                result.m_mesh = new Mesh(device, result.PolygonsCount, points.Length, MeshFlags.Use32Bit | MeshFlags.Managed, result.m_vertexElements);

                FillVertices(points, normals, texCoords, result.m_mesh, vertexType);

                if (hasIndexes)
                {
                    FillIndexes(indexes, result.m_mesh);
                }
                else
                {
                    uint[] sequential = new uint[polygonsCount * 3];
                    for (int i = 0; i < sequential.Length; ++i)
                    {
                        sequential[i] = (uint)i;
                    }
                    FillIndexes(sequential, result.m_mesh);
                }
                result.IsValid = true;
            }
            catch (Exception)
            {
                result.IsValid = false;
            }
            return result;
        }

        /// <summary>
        /// Maps the two flags to a vertex struct: texture coordinates with normals give
        /// PositionNormalTexturedVertex, texture coordinates alone give PositionTexturedVertex,
        /// normals alone give PositionNormalTexturedTangentBinormalVertex, and neither gives
        /// PositionVertex.
        /// </summary>
        private static Type FindVertexType(bool hasTexCoords, bool hasNormals)
        {
            Type vertexType;
            if (hasTexCoords)
            {
                vertexType = hasNormals ? typeof(PositionNormalTexturedVertex) : typeof(PositionTexturedVertex);
            }
            else
            {
                vertexType = hasNormals ? typeof(PositionNormalTexturedTangentBinormalVertex) : typeof(PositionVertex);
            }
            return vertexType;
        }

        /// <summary>
        /// Copies the whole array into the locked index buffer from offset 0. The finally block
        /// closes the stream and unlocks the buffer even if the write throws, so a failed write
        /// does not leave the buffer locked.
        /// </summary>
        private static void FillIndexes(ushort[] indices, Mesh mesh)
        {
            DataStream stream = null;
            try
            {
                stream = mesh.LockIndexBuffer(0);
                stream.WriteRange(indices);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }

                mesh.UnlockIndexBuffer();
            }
        }

        /// <summary>
        /// Same as the 16-bit version, for meshes created with Use32Bit.
        /// </summary>
        private static void FillIndexes(uint[] indices, Mesh mesh)
        {
            DataStream stream = null;
            try
            {
                stream = mesh.LockIndexBuffer(0);
                stream.WriteRange(indices);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }

                mesh.UnlockIndexBuffer();
            }
        }

        /// <summary>
        /// Locks the vertex buffer, builds one struct of the chosen layout per point and writes
        /// them all in a single WriteRange call. Normals and texCoords are indexed by point index,
        /// which is why Create selects those layouts only when the array lengths equal the point
        /// count.
        /// </summary>
        private static void FillVertices(Float3[] points, Float3[] normals, Float2[] texCoords, Mesh mesh, Type vertexType)
        {
            DataStream stream = null;

            try
            {
                stream = mesh.LockVertexBuffer(0);

                if (vertexType == typeof(PositionVertex))
                {
                    PositionVertex[] vertexes = new PositionVertex[points.Length];
                    for (int i = 0; i < points.Length; ++i)
                    {
                        vertexes[i] = new PositionVertex(points[i].X, points[i].Y, points[i].Z);
                    }
                    stream.WriteRange(vertexes);
                }
                else if (vertexType == typeof(PositionNormalTexturedTangentBinormalVertex))
                {
                    PositionNormalTexturedTangentBinormalVertex[] vertexes = new PositionNormalTexturedTangentBinormalVertex[points.Length];
                    for (int i = 0; i < points.Length; ++i)
                    {
                        // Only position and normal are passed here; CalculateTangentBinormal can
                        // compute the tangent frame afterwards.
                        vertexes[i] = new PositionNormalTexturedTangentBinormalVertex(points[i].X, points[i].Y, points[i].Z, normals[i]);
                    }
                    stream.WriteRange(vertexes);
                }
                else if (vertexType == typeof(PositionNormalTexturedVertex))
                {
                    PositionNormalTexturedVertex[] vertexes = new PositionNormalTexturedVertex[points.Length];
                    for (int i = 0; i < points.Length; ++i)
                    {
                        vertexes[i] = new PositionNormalTexturedVertex(points[i].X, points[i].Y, points[i].Z, normals[i], texCoords[i].X, texCoords[i].Y);
                    }
                    stream.WriteRange(vertexes);
                }
            }
            finally
            {
                mesh.UnlockVertexBuffer();
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Вычисление касательных векторов, бинормалей и обновление геометрии.
        /// </summary>
        public void CalculateTangentBinormal()
        {
            if (!IsValid)
            {
                return;
            }
            // The mesh is cloned into the PositionNormalTexturedTangentBinormalVertex declaration
            // so that it has room for tangent and binormal data before ComputeTangentFrame runs.
            VertexElement[] elements = Direct3D9Manager.GetVertexElements(typeof(PositionNormalTexturedTangentBinormalVertex));
            Mesh mesh = null;
            try
            {
                mesh = this.m_mesh.Clone(this.m_mesh.Device, this.m_mesh.CreationOptions, elements);

                // The old mesh is released as soon as the clone exists, and ComputeTangentFrame
                // returns another new mesh. The intermediate clone is disposed in finally, so only
                // the result stays owned.
                this.m_mesh.Dispose();
                this.m_mesh = mesh.ComputeTangentFrame(5, 0, 6, 0, 7, 0, 3, 0, TangentOptions.None, -1.01f, -0.01f, -1.01f);
                this.m_vertexElements = elements;

                IsValid = true;
            }
            catch (Exception)
            {
                // A failure marks the holder invalid, so later calls to Render, Intersects and
                // RetrieveGeometryData return early.
                IsValid = false;
            }
            finally
            {
                if (mesh != null)
                {
                    mesh.Dispose();
                }
            }
        }

        /// <summary>
        /// Отрисовка геометрии на устройстве.
        /// </summary>
        public void Render()
        {
            // Always draws through the mesh's own subset path, because the flag starts out false.
            bool geometryLoaded = false;
            Render(ref geometryLoaded);
        }

        /// <summary>
        /// Отрисовка всей геометрии целиком или по подгруппам.
        /// </summary>
        /// <param name="geometryLoaded">false, чтобы нарисовать все подгруппы, true - для того чтобы нарисовать все заново.</param>
        public void Render(ref bool geometryLoaded)
        {
            // The flag lets a caller draw the same holder several times. With false, subset 0 is
            // drawn through the mesh and the flag is set to true. With true, the device draws
            // directly with VertexCount and PolygonsCount, relying on the buffers left bound by an
            // earlier DrawSubset.
            if (!IsValid)
            {
                return;
            }

            try
            {
                if (geometryLoaded)
                {
                    // Holders created without indexes still have a sequential index buffer, but
                    // here they use DrawPrimitives, which reads vertices in order and so draws the
                    // same triangles.
                    if (this.HasIndexes)
                    {
                        this.m_device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, this.VertexCount, 0, this.PolygonsCount);
                    }
                    else
                    {
                        this.m_device.DrawPrimitives(PrimitiveType.TriangleList, 0, this.PolygonsCount);
                    }
                }
                else
                {
                    this.m_mesh.DrawSubset(0);
                    geometryLoaded = true;
                }
            }
            catch (Direct3D9Exception e)
            {
                // Only out-of-video-memory errors are swallowed, which leaves the frame without
                // this geometry; every other Direct3D error is rethrown.
                if (!Direct3D9Manager.IsOutOfVideoMemory(e)) throw;
            }
        }

        /// <summary>
        /// Пересечение луча с геометрией.
        /// </summary>
        /// <param name="ray">Рэй, в системе координат геометрического объекта.</param>
        /// <param name="distace">Расстояние до пересечения.</param>
        /// <param name="faceIndex">Индекс полигона, с которым произошло пересечение.</param>
        /// <param name="allHits">Массив всех пересечений с геометрией.</param>
        public void Intersects(Ray<Float3> ray, out float distace, out int faceIndex, out IntersectInformation[] allHits)
        {
            // The ray must be in the object's local space. An invalid holder reports no hit:
            // distance 0, face -1 and an empty hit array.
            if (IsValid)
            {
                m_mesh.Intersects(ray.ToSlimDXRay(), out distace, out faceIndex, out allHits);
            }
            else
            {
                distace = 0;
                faceIndex = -1;
                allHits = new IntersectInformation[0];
            }
        }

        /// <summary>
        /// Заполнение данных о геометрии.
        /// </summary>
        /// <param name="indexes">массив индексов</param>
        /// <param name="points">массив позиций вершин.</param>
        /// <param name="normals">массив нормалей.</param>
        /// <param name="texCoords">массив текстурных координат.</param>
        public void RetrieveGeometryData(out uint[] indexes, out Float3[] points,
            out Float3[] normals, out Float2[] texCoords)
        {
            if (IsValid)
            {
                DataStream stream = null;

                // Indices are returned only when the holder was created with real indexes;
                // otherwise indexes is null, even though the mesh holds a sequential index buffer.
                if (HasIndexes)
                {
                    try
                    {
                        stream = this.m_mesh.LockIndexBuffer(LockFlags.ReadOnly);
                        // The index width follows the mesh's creation flags. 16-bit entries are
                        // widened to uint so callers always get one array type, PolygonsCount * 3
                        // entries long.
                        if ((this.m_mesh.CreationOptions & MeshFlags.Use32Bit) != 0)
                        {
                            indexes = stream.ReadRange<uint>(PolygonsCount * 3);
                        }
                        else
                        {
                            ushort[] sixteenBitID = stream.ReadRange<ushort>(PolygonsCount * 3);
                            indexes = Array.ConvertAll(sixteenBitID, i => (uint)i);
                        }
                    }
                    finally
                    {
                        this.m_mesh.UnlockIndexBuffer();

                        if (stream != null)
                        {
                            stream.Close();
                            stream.Dispose();
                            stream = null;
                        }
                    }
                }
                else
                {
                    indexes = null;
                }

                bool positionExists = false;
                bool normalExists = false;
                bool textCoordExists = false;

                // Collects the position element (usage index 0), the normal element (usage index
                // 0) and the texture-coordinate element, in declaration order. Their order and
                // offsets drive the per-vertex walk below.
                List<VertexElement> activeElements = new List<VertexElement>();

                foreach (VertexElement element in this.m_vertexElements)
                {
                    if (element.Usage == DeclarationUsage.Position && element.UsageIndex == 0)
                    {
                        positionExists = true;
                        activeElements.Add(element);
                    }
                    else if (element.Usage == DeclarationUsage.Normal && element.UsageIndex == 0)
                    {
                        normalExists = true;
                        activeElements.Add(element);
                    }
                    else if (element.Usage == DeclarationUsage.TextureCoordinate && element.UsageIndex == 1)
                    {
                        textCoordExists = true;
                        activeElements.Add(element);
                    }
                }


                // Output arrays exist only for attributes found in the declaration; missing ones
                // are returned as null.
                points = positionExists ? new Float3[this.VertexCount] : null;
                normals = normalExists ? new Float3[this.VertexCount] : null;
                texCoords = textCoordExists ? new Float2[this.VertexCount] : null;

                if (activeElements.Count > 0)
                {
                    // offset skips the bytes before the first active element, offset1 and offset2
                    // are the distances between consecutive active elements, and tailOffset is
                    // what remains of the vertex after the last one. Texture coordinates are taken
                    // as 8 bytes and other elements as 12. For elements at 0, 12 and 24 in a
                    // 32-byte vertex, this gives offset 0, offset1 12, offset2 12 and tail 32 - 0
                    // - 12 - 12 - 8 = 0.
                    int offset = activeElements[0].Offset;
                    int offset1 = activeElements.Count > 1 ? activeElements[1].Offset - activeElements[0].Offset : 0;
                    int offset2 = activeElements.Count > 2 ? activeElements[2].Offset - activeElements[1].Offset : 0;

                    int tailOffset = m_mesh.BytesPerVertex - offset - offset1 - offset2 - (activeElements[activeElements.Count - 1].Usage == DeclarationUsage.TextureCoordinate ? 8 : 12);

                    try
                    {
                        stream = this.m_mesh.LockVertexBuffer(LockFlags.ReadOnly);
                        for (int k = 0; k < VertexCount; k++)
                        {

                            // Each vertex is read relative to the current position: skip to the
                            // first element and read it, then seek by the gap minus the size just
                            // read to land on the next element.
                            stream.Seek((long)offset, SeekOrigin.Current);
                            switch (activeElements[0].Usage)
                            {
                                case DeclarationUsage.Position:
                                    points[k] = stream.Read<Float3>();
                                    break;
                                case DeclarationUsage.Normal:
                                    normals[k] = stream.Read<Float3>();
                                    break;
                                case DeclarationUsage.TextureCoordinate:
                                    texCoords[k] = stream.Read<Float2>();
                                    break;
                            }

                            if (activeElements.Count > 1)
                            {
                                stream.Seek((long)(offset1 - (activeElements[0].Usage == DeclarationUsage.TextureCoordinate ? 8 : 12)), SeekOrigin.Current);

                                switch (activeElements[1].Usage)
                                {
                                    case DeclarationUsage.Position:
                                        points[k] = stream.Read<Float3>();
                                        break;
                                    case DeclarationUsage.Normal:
                                        normals[k] = stream.Read<Float3>();
                                        break;
                                    case DeclarationUsage.TextureCoordinate:
                                        texCoords[k] = stream.Read<Float2>();
                                        break;
                                }

                                if (activeElements.Count > 2)
                                {
                                    stream.Seek((long)(offset2 - (activeElements[1].Usage == DeclarationUsage.TextureCoordinate ? 8 : 12)), SeekOrigin.Current);

                                    switch (activeElements[2].Usage)
                                    {
                                        case DeclarationUsage.Position:
                                            points[k] = stream.Read<Float3>();
                                            break;
                                        case DeclarationUsage.Normal:
                                            normals[k] = stream.Read<Float3>();
                                            break;
                                        case DeclarationUsage.TextureCoordinate:
                                            texCoords[k] = stream.Read<Float2>();
                                            break;
                                    }
                                }

                            }
                            // The tail seek is skipped when it would reach the end of the buffer,
                            // which happens after the last vertex when the tail is non-zero.
                            if (stream.Position + (long)tailOffset < stream.Length)
                            {
                                stream.Seek((long)tailOffset, SeekOrigin.Current);
                            }
                        }
                    }
                    finally
                    {
                        // Unlocked in finally so a read error does not leave the vertex buffer
                        // locked.
                        this.m_mesh.UnlockVertexBuffer();

                        if (stream != null)
                        {
                            stream.Close();
                            stream.Dispose();
                        }
                    }
                }
            }
            else
            {

                // An invalid or disposed holder returns all four outputs as null.
                indexes = null;
                points = null;
                normals = null;
                texCoords = null;
            }

        }

        #region IDisposable Members

        /// <summary>
        /// Уничтожение ресурсов.
        /// </summary>
        public void Dispose()
        {
            // A second call finds m_mesh null and only clears IsValid again; after Dispose,
            // Render, Intersects, RetrieveGeometryData and CalculateTangentBinormal return early.
            if (m_mesh != null)
            {
                if (!this.m_mesh.Disposed)
                {
                    this.m_mesh.Dispose();
                }
                this.m_mesh = null;
            }

            IsValid = false;

        }
        #endregion
    }
}
