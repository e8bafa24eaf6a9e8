/*
 * Builds Direct3D 11 GPU resources through SharpDX for fonts, meshes, lines, plain textures, HDR
 * textures, bump maps, reflection maps and glossiness maps. Each Allocate*Internal override checks
 * its input, fills buffers or textures using the device and immediate context taken from the
 * GraphicsDeviceManager's ResourceManager, and returns the result wrapped in a resource object
 * typed as IDisposable. The name-based overloads find a file on disk or an embedded resource and
 * pass the opened stream to the stream-based overloads. For tessellation,
 * CreateTesselationTask16/32 package the mesh and height-map bytes for
 * CalculateHeightMapDensityBufferCallback. That callback tessellates the mesh and builds a
 * per-triangle density buffer through CreateDensityBufferForMeshFromHeightMap and
 * GetMaximumDensityAlongEdge, then hands the new buffers to the target mesh inside the token's
 * barrier.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using GalmeRel;
    using Priteza.JALRILIO.Assets;
    using Priteza.JALRILIO.Tools;
    using Priteza.JALRILIO.Glyph;
    using Priteza.JALRILIO.Core;

    public class Direct3D11AssetManager : AssetManager
    {
        /// <summary>
        /// 32 and 126 are the first and last printable ASCII codes, space and tilde.
        /// </summary>
        public const Int32 ALLOWED_CHARACTER_START_INDEX = 32;
        public const Int32 ALLOWED_CHARACTER_END_INDEX = 126;
        /// <summary>
        /// Evaluates to 126 - 32 = 94.
        /// </summary>
        public const Int32 NUMBER_ALLOWED_CHARACTERS = ALLOWED_CHARACTER_END_INDEX - ALLOWED_CHARACTER_START_INDEX;

        /// <summary>
        /// Every allocation reads Device and Context from this manager's ResourceManager at call
        /// time; the device and context are not cached on this instance.
        /// </summary>
        private readonly GraphicsDeviceManager m_graphicsDeviceManager;

        public Direct3D11AssetManager(GraphicsDeviceManager graphicsDeviceManager)
            : base()
        {
            this.m_graphicsDeviceManager = graphicsDeviceManager;
        }

        /// <summary>
        /// Packs every glyph page into one texture array of ScaleW x ScaleH texels with one slice
        /// per page. RenderTarget binding and the GenerateMipMaps flag are both required for the
        /// GenerateMips call below. MipLevels is left at 0, so Direct3D allocates the full mip
        /// chain.
        /// </summary>
        protected override IDisposable AllocateFontInternal(Glyph glyph)
        {
            var device = this.m_graphicsDeviceManager.ResourceManager.Device;
            var context = this.m_graphicsDeviceManager.ResourceManager.Context;
            var texture2DDescription = new SharpDX.Direct3D11.Texture2DDescription()
            {
                Width = glyph.Common.ScaleW,
                Height = glyph.Common.ScaleH,
                ArraySize = glyph.Common.Pages,
                BindFlags = SharpDX.Direct3D11.BindFlags.RenderTarget | SharpDX.Direct3D11.BindFlags.ShaderResource,
                Format = SharpDX.DXGI.Format.R8G8B8A8_UNorm,
                Usage = SharpDX.Direct3D11.ResourceUsage.Default,
                SampleDescription = new SharpDX.DXGI.SampleDescription(1, 0),
                OptionFlags = SharpDX.Direct3D11.ResourceOptionFlags.GenerateMipMaps
            };
            SharpDX.Direct3D11.Texture2D texture2D = null;

            try
            {
                texture2D = new SharpDX.Direct3D11.Texture2D(device, texture2DDescription);
                // The real mip count is read back from the created texture because the description
                // passed in asked for 0, which means the full chain. This count is needed to
                // compute subresource indices.
                var mipLevels = texture2D.Description.MipLevels;

                for (Int32 i = 0; i < glyph.Common.Pages; ++i)
                {
                    using (var stream = GlyphLoader.OpenPageFile(glyph, i))
                    {
                        var texture2DFromStream = TextureLoader.Instance.FromStream(device, stream, false, 0, SharpDX.Direct3D11.CpuAccessFlags.None, SharpDX.Direct3D11.ResourceUsage.Default, false, string.Empty);
                        // A texture array's subresource index is slice * mipLevels + mip, so i *
                        // mipLevels targets mip 0 of slice i. For example, with 3 pages and 9
                        // mips, page 2 lands in subresource 18.
                        context.CopySubresourceRegion(texture2DFromStream, 0, null, texture2D, i * mipLevels, 0, 0, 0);
                        // The temporary per-page texture is released as soon as it has been
                        // copied.
                        texture2DFromStream.Dispose();
                        texture2DFromStream = null;
                        stream.Close();
                    }
                }

                FontResource ret = new FontResource(glyph.Clone(), texture2D);
                // Mips are generated only after every page has been copied into level 0. Each
                // slice's lower levels are then built from its own level 0.
                context.GenerateMips(ret.ShaderResourceView);

                VE2Logger.WriteLine(string.Format("Font allocated: {0} {1}", glyph.Info.Face, glyph.Info.Size));
                return ret;
            }
            catch
            {
                // On any failure the array texture created here is released before the exception
                // is rethrown.
                if (texture2D != null)
                    texture2D.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Interleaves the vertex attributes into a 44-byte layout: position 12 bytes, normal 12,
        /// texture coordinate 8 and tangent 12. Missing attributes are written as zeros, so the
        /// stride stays the same whether or not normals and texture coordinates are supplied. This
        /// overload builds a 16-bit index buffer.
        /// </summary>
        protected override IDisposable AllocateMeshInternal(UInt16[] indices, Float3[] vertexes, Float3[] normals, Float2[] texCoords)
        {
            var device = this.m_graphicsDeviceManager.ResourceManager.Device;

            // Indices and vertices are required. Normals and texture coordinates are optional, but
            // when present they must have exactly one entry per vertex.
            if (indices == null || indices.Length == 0)
            {
                throw new ArgumentException("A number of indices should be greater than zero.", "indices");
            }
            if (vertexes == null || vertexes.Length == 0)
            {
                throw new ArgumentException("A number of vertices should be greater than zero.", "indices");
            }
            bool hasNormals;
            if (normals != null)
            {
                if (normals.Length != vertexes.Length)
                {
                    throw new ArgumentException("A length of the vertices and normals should be the same.", "normals");
                }
                hasNormals = true;
            }
            else
            {
                hasNormals = false;
            }
            bool hasTexCoords;
            if (texCoords != null)
            {
                if (texCoords.Length != vertexes.Length)
                {
                    throw new ArgumentException("A length of the vertices and texture coordinates should be the same.", "texCoords");
                }
                hasTexCoords = true;
            }
            else
            {
                hasTexCoords = false;
            }

            Float3[] tangents = null;
            bool TangentsAssigned = false;
            // Tangents can only be computed when both normals and texture coordinates exist;
            // otherwise every tangent slot is zero.
            if (hasNormals && hasTexCoords)
            {
                Util.CalculateTangent(vertexes, normals, texCoords, indices, out tangents);
                TangentsAssigned = true;
            }

            SharpDX.Direct3D11.Buffer vertexBuffer;
            // The stream holds 11 floats per vertex, so 100 vertices take 44 * 100 = 4400 bytes.
            // It is write-only from the CPU side.
            using (var vertexDataStream = new SharpDX.DataStream((3 + 3 + 2 + 3) * sizeof(Single) /* space + normal + tex_coord + tangent */ * vertexes.Length, false, true))
            {
                for (var i = 0; i < vertexes.Length; ++i)
                {
                    vertexDataStream.Write(vertexes[i]);
                    vertexDataStream.Write(hasNormals ? normals[i] : Float3.Zero);
                    vertexDataStream.Write(hasTexCoords ? texCoords[i] : Float2.Zero);
                    vertexDataStream.Write(TangentsAssigned ? tangents[i] : Float3.Zero);
                }
                // The buffer constructor uploads from the stream's current position, so the
                // position must be rewound after writing. Without this the upload would start at
                // the end of the data.
                vertexDataStream.Seek(0, SeekOrigin.Begin);

                var vertexBufferDescription = new SharpDX.Direct3D11.BufferDescription()
                {
                    Usage = SharpDX.Direct3D11.ResourceUsage.Default,
                    SizeInBytes = (int)vertexDataStream.Length,
                    BindFlags = SharpDX.Direct3D11.BindFlags.VertexBuffer,
                    CpuAccessFlags = SharpDX.Direct3D11.CpuAccessFlags.None,
                    OptionFlags = SharpDX.Direct3D11.ResourceOptionFlags.None
                };
                vertexBuffer = new SharpDX.Direct3D11.Buffer(device, vertexDataStream, vertexBufferDescription);
            }

            // Created from the caller's array as an immutable-from-CPU index buffer with default
            // usage.
            SharpDX.Direct3D11.Buffer indexBuffer = SharpDX.Direct3D11.Buffer.Create<UInt16>(device, SharpDX.Direct3D11.BindFlags.IndexBuffer, indices, 0, SharpDX.Direct3D11.ResourceUsage.Default, SharpDX.Direct3D11.CpuAccessFlags.None, SharpDX.Direct3D11.ResourceOptionFlags.None, 0);

            VE2Logger.WriteLine(string.Format("Mesh allocated: indices {0}", indices.Length));
            // The stride passed here must match the 44-byte layout written above. R16_UInt matches
            // the UInt16 index element type.
            return new MeshResource(indexBuffer, vertexBuffer, indices.Length, (3 + 3 + 2 + 3) * sizeof(Single) /* space + normal + tex_coord + tangent */, SharpDX.DXGI.Format.R16_UInt);
        }

        /// <summary>
        /// Same as the UInt16 overload except that indices are 32-bit, so the index buffer is built
        /// from Int32 and tagged R32_UInt.
        /// </summary>
        protected override IDisposable AllocateMeshInternal(Int32[] indices, Float3[] vertexes, Float3[] normals, Float2[] texCoords)
        {
            var device = this.m_graphicsDeviceManager.ResourceManager.Device;

            // Same preconditions as the 16-bit overload: non-empty indices and vertices, and
            // optional per-vertex normals and texture coordinates.
            if (indices == null || indices.Length == 0)
            {
                throw new ArgumentException("A number of indices should be greater than zero.", "indices");
            }
            if (vertexes == null || vertexes.Length == 0)
            {
                throw new ArgumentException("A number of vertices should be greater than zero.", "indices");
            }
            bool hasNormals;
            if (normals != null)
            {
                if (normals.Length != vertexes.Length)
                {
                    throw new ArgumentException("A length of the vertices and normals should be the same.", "normals");
                }
                hasNormals = true;
            }
            else
            {
                hasNormals = false;
            }
            bool hasTexCoords;
            if (texCoords != null)
            {
                if (texCoords.Length != vertexes.Length)
                {
                    throw new ArgumentException("A length of the vertices and texture coordinates should be the same.", "texCoords");
                }
                hasTexCoords = true;
            }
            else
            {
                hasTexCoords = false;
            }

            Float3[] tangents = null;
            bool TangentsAssigned = false;
            // Tangents again require both normals and texture coordinates; otherwise zero tangents
            // are written.
            if (hasNormals && hasTexCoords)
            {
                Util.CalculateTangent(vertexes, normals, texCoords, indices, out tangents);
                TangentsAssigned = true;
            }

            SharpDX.Direct3D11.Buffer vertexBuffer;
            // Same 44-byte-per-vertex interleaved layout as the 16-bit overload.
            using (var vertexDataStream = new SharpDX.DataStream((3 + 3 + 2 + 3) * sizeof(Single) /* space + normal + tex_coord + tangent */ * vertexes.Length, false, true))
            {
                for (var i = 0; i < vertexes.Length; ++i)
                {
                    vertexDataStream.Write(vertexes[i]);
                    vertexDataStream.Write(hasNormals ? normals[i] : Float3.Zero);
                    vertexDataStream.Write(hasTexCoords ? texCoords[i] : Float2.Zero);
                    vertexDataStream.Write(TangentsAssigned ? tangents[i] : Float3.Zero);
                }
                // Rewound so the buffer upload reads from the first byte.
                vertexDataStream.Seek(0, SeekOrigin.Begin);

                var vertexBufferDescription = new SharpDX.Direct3D11.BufferDescription()
                {
                    Usage = SharpDX.Direct3D11.ResourceUsage.Default,
                    SizeInBytes = (int)vertexDataStream.Length,
                    BindFlags = SharpDX.Direct3D11.BindFlags.VertexBuffer,
                    CpuAccessFlags = SharpDX.Direct3D11.CpuAccessFlags.None,
                    OptionFlags = SharpDX.Direct3D11.ResourceOptionFlags.None
                };
                vertexBuffer = new SharpDX.Direct3D11.Buffer(device, vertexDataStream, vertexBufferDescription);
            }
            
            // 32-bit indices; the format passed to MeshResource below must agree with this element
            // size.
            SharpDX.Direct3D11.Buffer indexBuffer = SharpDX.Direct3D11.Buffer.Create<Int32>(device, SharpDX.Direct3D11.BindFlags.IndexBuffer, indices, 0, SharpDX.Direct3D11.ResourceUsage.Default, SharpDX.Direct3D11.CpuAccessFlags.None, SharpDX.Direct3D11.ResourceOptionFlags.None, 0);

            VE2Logger.WriteLine(string.Format("Mesh allocated: indices {0}", indices.Length));
            return new MeshResource(indexBuffer, vertexBuffer, indices.Length, (3 + 3 + 2 + 3) * sizeof(Single) /* space + normal + tex_coord + tangent */, SharpDX.DXGI.Format.R32_UInt);
        }

        /// <summary>
        /// A null height map throws. Missing or empty normals or texture coordinates return null
        /// and no task is created, because the callback needs both to compute tangents. The whole
        /// stream is copied into a byte array, so the task does not depend on the caller's stream
        /// after this method returns.
        /// </summary>
        public IFrameTaskInterface CreateTesselationTask16(UInt16[] indices, Float3[] vertexes, Float3[] normals, Float2[] texCoords, Stream heightMapStream, Boolean heightMapNegativeFactor, MeshResource targetMesh)
        {
            if (heightMapStream == null) throw new ArgumentNullException("heightMapStream");
            if (normals == null || normals.Length == 0) return null;
            if (texCoords == null || texCoords.Length == 0) return null;

            SharpDX.Direct3D11.Device device = this.m_graphicsDeviceManager.ResourceManager.Device;
            byte[] fileData = new byte[heightMapStream.Length];
            heightMapStream.Seek(0, SeekOrigin.Begin);
            // Reads Length bytes from the start; the array is sized to the full stream length.
            heightMapStream.Read(fileData, 0, (int)heightMapStream.Length);
            // Only Indices16 is set here. The callback tests Indices16 for null to choose which
            // index array to use. TessellationMaxLength is fixed at 70 for this path.
            var argsPack = new HeightMapDensityBufferCalculationArgs()
            {
                Device = device,
                TessellationMaxLength = 70,
                Indices16 = indices,
                Vertexes = vertexes,
                Normals = normals,
                TexCoords = texCoords,
                HeightMapData = fileData,
                HeightMapNegativeFactor = heightMapNegativeFactor,
                TargetMesh = targetMesh
            };

            // The callback returns MeshResource, which binds to a Func returning Object through
            // delegate return-type covariance.
            Func<HeightMapDensityBufferCalculationArgs, RenderTaskSynchronizationToken, Object> act = CalculateHeightMapDensityBufferCallback;

            // The callback and argument pack are handed to FrameTask as an asynchronous render
            // task. The task is returned to the caller and is not run here.
            var task = FrameTask<HeightMapDensityBufferCalculationArgs, Object>.CreateAsynchronousRenderTask(act, argsPack);
            return task;
        }

        /// <summary>
        /// 32-bit index twin of CreateTesselationTask16, with the same null checks and the same
        /// full copy of the height-map stream.
        /// </summary>
        public IFrameTaskInterface CreateTesselationTask32(Int32[] indices, Float3[] vertexes, Float3[] normals, Float2[] texCoords, Stream heightMapStream, Boolean heightMapNegativeFactor, MeshResource targetMesh)
        {
            if (heightMapStream == null) throw new ArgumentNullException("heightMapStream");
            if (normals == null || normals.Length == 0) return null;
            if (texCoords == null || texCoords.Length == 0) return null;

            SharpDX.Direct3D11.Device device = this.m_graphicsDeviceManager.ResourceManager.Device;
            byte[] fileData = new byte[heightMapStream.Length];
            heightMapStream.Seek(0, SeekOrigin.Begin);
            heightMapStream.Read(fileData, 0, (int)heightMapStream.Length);
            // Only Indices32 is set, so Indices16 stays null and the callback takes its 32-bit
            // branches.
            var argsPack = new HeightMapDensityBufferCalculationArgs()
            {
                Device = device,
                TessellationMaxLength = 70,
                Indices32 = indices,
                Vertexes = vertexes,
                Normals = normals,
                TexCoords = texCoords,
                HeightMapData = fileData,
                HeightMapNegativeFactor = heightMapNegativeFactor,
                TargetMesh = targetMesh
            };

            Func<HeightMapDensityBufferCalculationArgs, RenderTaskSynchronizationToken, Object> act = CalculateHeightMapDensityBufferCallback;

            var task = FrameTask<HeightMapDensityBufferCalculationArgs, Object>.CreateAsynchronousRenderTask(act, argsPack);
            return task;
        }

        /// <summary>
        /// Carries everything the callback needs between task creation and execution. Exactly one
        /// of Indices16 or Indices32 is filled by the creating method.
        /// </summary>
        private class HeightMapDensityBufferCalculationArgs
        {
            public SharpDX.Direct3D11.Device Device;
            public Int32 TessellationMaxLength;
            public UInt16[] Indices16;
            public Int32[] Indices32;
            public Float3[] Vertexes;
            public Float3[] Normals;
            public Float2[] TexCoords;
            public byte[] HeightMapData;
            public Boolean HeightMapNegativeFactor;
            public MeshResource TargetMesh;
        }

        /// <summary>
        /// Does the CPU-heavy work (edge detection, tessellation, density analysis, tangents and
        /// buffer creation) without holding the synchronization barrier. Only the final
        /// check-and-assign to the target mesh is guarded by the barrier.
        /// CreateDensityBufferForMeshFromHeightMap takes the barrier separately around its own
        /// context use.
        /// </summary>
        private MeshResource CalculateHeightMapDensityBufferCallback(HeightMapDensityBufferCalculationArgs args, RenderTaskSynchronizationToken syncToken)
        {
            var device = args.Device;
            var indices16 = args.Indices16;
            var indices32 = args.Indices32;
            var vertexes = args.Vertexes;
            var normals = args.Normals;
            var texCoords = args.TexCoords;
            var heightMapData = args.HeightMapData;
            // The copied height-map bytes are wrapped in a fresh stream so the loader can read
            // them like a file.
            var heightMapStream = new MemoryStream(heightMapData);
            var heightMapNegativeFactor = args.HeightMapNegativeFactor;
            var tessellationMaxLength = args.TessellationMaxLength;
            var targetMesh = args.TargetMesh;

            SharpDX.Direct3D11.Buffer densityBuffer;
            SharpDX.Direct3D11.ShaderResourceView densityBufferSRV;

            // Edge kinds are detected on the original mesh, choosing the 32-bit overload whenever
            // the 16-bit array is absent.
            TriangularMeshEdgeKind[] edges = indices16 == null ? 
                MeshEdgeDetector.DetectForIndexedTriangularMesh(indices32, vertexes) : 
                MeshEdgeDetector.DetectForIndexedTriangularMesh(indices16, vertexes);

            Int32[] indices;
            Float3[] points;
            Float3[] normalsT;
            Float2[] texCoordsT;
            TriangularMeshEdgeKind[] edgesT;

            // Both Tessellate overloads produce Int32 indices, so everything after this point
            // works on 32-bit indices regardless of the input width.
            if (indices16 == null)
                TriangleTessolvenixr.Tessellate(tessellationMaxLength, indices32, vertexes, normals, texCoords, edges, out indices, out points, out normalsT, out texCoordsT, out edgesT);
            else
                TriangleTessolvenixr.Tessellate(tessellationMaxLength, indices16, vertexes, normals, texCoords, edges, out indices, out points, out normalsT, out texCoordsT, out edgesT);

            // The density buffer is built from the tessellated triangles, with one float4 per
            // output triangle, using the tessellated texture coordinates and per-triangle edge
            // kinds.
            CreateDensityBufferForMeshFromHeightMap(indices, texCoordsT, edgesT, heightMapStream, heightMapNegativeFactor, out densityBuffer, out densityBufferSRV, syncToken);

            Float3[] tangents;
            // Tangents are recomputed because tessellation produced new vertices, normals and
            // texture coordinates.
            Util.CalculateTangent(points, normalsT, texCoordsT, indices, out tangents);

            SharpDX.Direct3D11.Buffer vertexBuffer;
            // Same 44-byte layout as the plain mesh path. Every attribute is real here because
            // normals and texture coordinates were required when the task was created.
            using (var vertexDataStream = new SharpDX.DataStream((3 + 3 + 2 + 3) * sizeof(Single) /* space + normal + tex_coord + tangent */ * points.Length, false, true))
            {
                for (var i = 0; i < points.Length; ++i)
                {
                    vertexDataStream.Write(points[i]);
                    vertexDataStream.Write(normalsT[i]);
                    vertexDataStream.Write(texCoordsT[i]);
                    vertexDataStream.Write(tangents[i]);
                }
                vertexDataStream.Seek(0, SeekOrigin.Begin);

                var vertexBufferDescription = new SharpDX.Direct3D11.BufferDescription()
                {
                    Usage = SharpDX.Direct3D11.ResourceUsage.Default,
                    SizeInBytes = (int)vertexDataStream.Length,
                    BindFlags = SharpDX.Direct3D11.BindFlags.VertexBuffer,
                    CpuAccessFlags = SharpDX.Direct3D11.CpuAccessFlags.None,
                    OptionFlags = SharpDX.Direct3D11.ResourceOptionFlags.None
                };
                vertexBuffer = new SharpDX.Direct3D11.Buffer(device, vertexDataStream, vertexBufferDescription);
            }

            SharpDX.DXGI.Format format;
            SharpDX.Direct3D11.Buffer indexBuffer;
            // The narrower format is used when every vertex index fits in 16 bits. Each index is
            // below points.Length, so points.Length <= 65535 guarantees that. For example, 60000
            // points give an R16_UInt buffer and 70000 points an R32_UInt one.
            if (points.Length <= UInt16.MaxValue)
            {
                UInt16[] indices16x = new UInt16[indices.Length];
                // The narrowing cast is lossless because of the bound checked above.
                for (var i = 0; i < indices.Length; ++i) indices16x[i] = (UInt16)indices[i];
                indexBuffer = SharpDX.Direct3D11.Buffer.Create<UInt16>(device, SharpDX.Direct3D11.BindFlags.IndexBuffer, indices16x, 0, SharpDX.Direct3D11.ResourceUsage.Default, SharpDX.Direct3D11.CpuAccessFlags.None, SharpDX.Direct3D11.ResourceOptionFlags.None, 0);
                format = SharpDX.DXGI.Format.R16_UInt;
            }
            else
            {
                indexBuffer = SharpDX.Direct3D11.Buffer.Create<Int32>(device, SharpDX.Direct3D11.BindFlags.IndexBuffer, indices, 0, SharpDX.Direct3D11.ResourceUsage.Default, SharpDX.Direct3D11.CpuAccessFlags.None, SharpDX.Direct3D11.ResourceOptionFlags.None, 0);
                format = SharpDX.DXGI.Format.R32_UInt;
            }

            try
            {
                // The disposal check and the hand-over must not interleave with other holders of
                // the same token, so both happen inside the barrier.
                syncToken.EnterBarrier();

                // If the target mesh was disposed while this task ran, the freshly created GPU
                // objects are released here so nothing is left unowned.
                if (targetMesh.IsDisposed)
                {
                    indexBuffer.Dispose();
                    vertexBuffer.Dispose();
                    densityBuffer.Dispose();
                    densityBufferSRV.Dispose();
                }
                else
                {
                    targetMesh.SetDensityMapBufferData(indexBuffer, vertexBuffer, densityBuffer, densityBufferSRV, indices.Length, format);
                }
            }
            finally
            {
                // The barrier is always released, even if the hand-over throws.
                syncToken.ExitBarrier();
            }

            // The target mesh is returned in both branches, including when it has been disposed.
            return targetMesh;
        }

        /// <summary>
        /// Loads the height map into CPU memory and turns it into a per-texel tessellation density
        /// map. It then writes one float4 per triangle: the maximum density along each of the three
        /// edges, plus the triangle's edge-kind bits. The output is a buffer with a shader resource
        /// view whose element count is the triangle count.
        /// </summary>
        private void CreateDensityBufferForMeshFromHeightMap(Int32[] indexes, GalmeRel.Float2[] texCoords, GalmeRel.TriangularMeshEdgeKind[] meshEdges, Stream heightMapStream, Boolean negativeFactor, out SharpDX.Direct3D11.Buffer densityBuffer, out SharpDX.Direct3D11.ShaderResourceView densityBufferSRV, RenderTaskSynchronizationToken argsWrapper)
        {
            var device = this.m_graphicsDeviceManager.ResourceManager.Device;
            var context = this.m_graphicsDeviceManager.ResourceManager.Context;
            // The density sum is scaled by 25. Second differences below 2/255, about 0.0078 or two
            // 8-bit steps, are ignored.
            const Single tessellationFactor = 25.0f;
            const Single threshold = 2.0f / 255.0f;

            heightMapStream.Seek(0, SeekOrigin.Begin);

            var fileData = new Byte[0];
            var rowPitch = 0;

            SharpDX.Direct3D11.Texture2DDescription texture2DDescription;
            SharpDX.Direct3D11.Texture2D initialTexture = null;
            try
            {
                // The immediate context is used to map the staging texture, so loading, mapping
                // and copying all happen inside the token's barrier. The staging texture is
                // disposed in the finally block whether or not this step succeeds.
                argsWrapper.EnterBarrier();

                // The texture is loaded as a staging resource with CPU read access, so its first
                // mip can be mapped and copied out.
                initialTexture = TextureLoader.Instance.FromStream(this.m_graphicsDeviceManager.ResourceManager.Device, heightMapStream, false, 1, SharpDX.Direct3D11.CpuAccessFlags.Read, SharpDX.Direct3D11.ResourceUsage.Staging, true, string.Empty);
                texture2DDescription = initialTexture.Description;

                SharpDX.DataBox dataBox = context.MapSubresource(initialTexture, 0, SharpDX.Direct3D11.MapMode.Read, SharpDX.Direct3D11.MapFlags.None);
                // SlicePitch is the byte size of the mapped level. RowPitch can exceed width * 4
                // because of row padding, which is why texel addresses are later computed from
                // rowPitch.
                Int32 size = dataBox.SlicePitch;
                rowPitch = dataBox.RowPitch;
                fileData = new Byte[size];

                Marshal.Copy(dataBox.DataPointer, fileData, 0, size);

                context.UnmapSubresource(initialTexture, 0);
            }
            finally
            {
                argsWrapper.ExitBarrier();
                if (initialTexture != null)
                {
                    initialTexture.Dispose();
                }
            }

            // The description is only reached when the try block completed, so it is always
            // assigned at this point.
            var width = texture2DDescription.Width;
            var height = texture2DDescription.Height;

            var heightMapInFloat = new Single[width, height];
            for (var j = 0; j < height; ++j)
                for (var i = 0; i < width; ++i)
                {
                    var startingIndex = Util.CalculateDataBoxIndex(i, j, rowPitch, 4);
                    // Only the first byte of each 4-byte texel is used. It is normalized to 0..1
                    // and raised to 1/2.2. For example, byte 128 gives 0.502, which becomes about
                    // 0.731.
                    var density = fileData[startingIndex] / 255.0f;
                    density = (Single)Math.Pow(density, 1.0f / 2.2f);

                    if (negativeFactor)
                    {
                        // Negative factor flips heights, so 0.731 becomes 0.269.
                        density = 1.0f - density;
                    }

                    heightMapInFloat[i, j] = density;
                }

            var densityTessellationArray = new Single[width, height];
            for (var j = 0; j < height; ++j)
                for (var i = 0; i < width; ++i)
                {
                    Single density;
                    // Border texels get the maximum density of 1 because they lack a full 3x3
                    // neighbourhood.
                    if (i == 0 || j == 0 || i == width - 1 || j == height - 1)
                    {
                        density = 1.0f;
                    }
                    else
                    {
                        // z5 is the centre texel. z10 and z2 are its left and right neighbours, z8
                        // and z11 are above and below, z4 and z17 lie on one diagonal and z14 and
                        // z16 on the other.
                        var z5 = heightMapInFloat[i, j];
                        var z4 = heightMapInFloat[MathF.Clamp(i - 1, 0, width - 1), MathF.Clamp(j - 1, 0, height - 1)];
                        var z10 = heightMapInFloat[MathF.Clamp(i - 1, 0, width - 1), MathF.Clamp(j, 0, height - 1)];
                        var z16 = heightMapInFloat[MathF.Clamp(i - 1, 0, width - 1), MathF.Clamp(j + 1, 0, height - 1)];
                        var z11 = heightMapInFloat[MathF.Clamp(i, 0, width - 1), MathF.Clamp(j + 1, 0, height - 1)];
                        var z17 = heightMapInFloat[MathF.Clamp(i + 1, 0, width - 1), MathF.Clamp(j + 1, 0, height - 1)];
                        var z2 = heightMapInFloat[MathF.Clamp(i + 1, 0, width - 1), MathF.Clamp(j, 0, height - 1)];
                        var z14 = heightMapInFloat[MathF.Clamp(i + 1, 0, width - 1), MathF.Clamp(j - 1, 0, height - 1)];
                        var z8 = heightMapInFloat[MathF.Clamp(i, 0, width - 1), MathF.Clamp(j - 1, 0, height - 1)];

                        density = 0.0f;

                        // Each D is the absolute second difference across the centre, such as z2 -
                        // 2*z5 + z10 for the horizontal axis, with D3 and D4 taken along the
                        // diagonals. A flat or evenly sloped neighbourhood gives 0.
                        var D1 = Math.Abs(z2 - z5 - (z5 - z10));
                        var D2 = Math.Abs(z11 - z5 - (z5 - z8));
                        var D3 = Math.Abs(z14 - z5 - (z5 - z16));
                        var D4 = Math.Abs(z17 - z5 - (z5 - z4));

                        // The axis terms are weighted 0.293 and the diagonal terms 0.207, and the
                        // four weights sum to 1.0. For example, z10 = 0.4, z5 = 0.5 and z2 = 0.7
                        // give D1 = 0.1, which adds 0.0293.
                        if (D1 >= threshold)
                        {
                            density += 0.293f * D1;
                        }
                        if (D2 >= threshold)
                        {
                            density += 0.293f * D2;
                        }
                        if (D3 >= threshold)
                        {
                            density += 0.207f * D3;
                        }
                        if (D4 >= threshold)
                        {
                            density += 0.207f * D4;
                        }

                        // Continuing the example, 0.0293 * 25 = 0.7325. The clamp keeps every
                        // interior value between 1/255 (about 0.0039, which flat areas get) and 1.
                        density *= tessellationFactor;
                        density = MathF.Clamp(density, 1.0f / 255.0f, 1.0f);
                    }

                    densityTessellationArray[i, j] = density;
                }

            // Each triangle takes 3 indices and produces 16 bytes (four 4-byte values) in the
            // density stream.
            Int32 indexCount = indexes.Length / 3;
            var densityBufferData = new SharpDX.DataStream(sizeof(Single) * 4 * indexCount, false, true);

            // Texture coordinates must be non-empty, since the bounding box starts from element 0.
            var globalTexCoordXMin = texCoords[0].X;
            var globalTexCoordXMax = texCoords[0].X;
            var globalTexCoordYMin = texCoords[0].Y;
            var globalTexCoordYMax = texCoords[0].Y;
            for (var i = 1; i < texCoords.Length; ++i)
            {
                Float2 Item = texCoords[i];
                if (globalTexCoordXMin > Item.X)
                    globalTexCoordXMin = Item.X;
                if (globalTexCoordXMax < Item.X)
                    globalTexCoordXMax = Item.X;
                if (globalTexCoordYMin > Item.Y)
                    globalTexCoordYMin = Item.Y;
                if (globalTexCoordYMax < Item.Y)
                    globalTexCoordYMax = Item.Y;
            }

            // The minima are floored so that whole tiling offsets can be stripped from every
            // coordinate while fractional positions are kept.
            globalTexCoordXMin = (Single)Math.Floor(globalTexCoordXMin);
            globalTexCoordYMin = (Single)Math.Floor(globalTexCoordYMin);

            for (var i = 0; i < indexCount; ++i)
            {
                var index1 = indexes[i * 3 + 0];
                var index2 = indexes[i * 3 + 1];
                var index3 = indexes[i * 3 + 2];

                Float2 texCoord1 = texCoords[index1];
                Float2 texCoord2 = texCoords[index2];
                Float2 texCoord3 = texCoords[index3];

                // Each coordinate is wrapped into [0, 1). Every value is at least the floored
                // minimum, so the difference is non-negative and integer truncation acts as floor.
                // For example, a minimum X of 1.3 floors to 1, and X = 2.75 becomes 1.75 and then
                // 0.75.
                texCoord1 = new Float2
                {
                    X = texCoord1.X - globalTexCoordXMin - (Int32)(texCoord1.X - globalTexCoordXMin),
                    Y = texCoord1.Y - globalTexCoordYMin - (Int32)(texCoord1.Y - globalTexCoordYMin)
                };
                texCoord2 = new Float2
                {
                    X = texCoord2.X - globalTexCoordXMin - (Int32)(texCoord2.X - globalTexCoordXMin),
                    Y = texCoord2.Y - globalTexCoordYMin - (Int32)(texCoord2.Y - globalTexCoordYMin)
                };
                texCoord3 = new Float2
                {
                    X = texCoord3.X - globalTexCoordXMin - (Int32)(texCoord3.X - globalTexCoordXMin),
                    Y = texCoord3.Y - globalTexCoordYMin - (Int32)(texCoord3.Y - globalTexCoordYMin)
                };

                // The edges are sampled in the order 1-2, 2-3 and 3-1, and the three maxima fill
                // the first three components of the triangle's float4.
                var e1 = GetMaximumDensityAlongEdge(densityTessellationArray, width, height, texCoord1, texCoord2);
                var e2 = GetMaximumDensityAlongEdge(densityTessellationArray, width, height, texCoord2, texCoord3);
                var e3 = GetMaximumDensityAlongEdge(densityTessellationArray, width, height, texCoord3, texCoord1);
                densityBufferData.Write(e1);
                densityBufferData.Write(e2);
                densityBufferData.Write(e3);
                // The fourth component stores the edge kind's integer bits, not a float value,
                // even though the view below is typed R32G32B32A32_Float. meshEdges is indexed by
                // triangle here.
                densityBufferData.Write((UInt32)meshEdges[i]);
            }

            var densityBufferDescription = new SharpDX.Direct3D11.BufferDescription()
            {
                Usage = SharpDX.Direct3D11.ResourceUsage.Default,
                SizeInBytes = indexCount * sizeof(Single) * 4,
                BindFlags = SharpDX.Direct3D11.BindFlags.ShaderResource,
                CpuAccessFlags = SharpDX.Direct3D11.CpuAccessFlags.None,
                OptionFlags = SharpDX.Direct3D11.ResourceOptionFlags.None
            };
            // Rewound so the buffer constructor uploads from the first written byte.
            densityBufferData.Seek(0, SeekOrigin.Begin);
            densityBuffer = new SharpDX.Direct3D11.Buffer(device, densityBufferData, densityBufferDescription);
            // The staging stream is no longer needed once the buffer has been created from it.
            densityBufferData.Close();
            densityBufferData.Dispose();

            // Each view element is one float4, so ElementCount equals the triangle count and
            // element i is triangle i.
            var densityBufferSRDescription = new SharpDX.Direct3D11.ShaderResourceViewDescription()
            {
                Dimension = SharpDX.Direct3D.ShaderResourceViewDimension.Buffer,
                Format = SharpDX.DXGI.Format.R32G32B32A32_Float,
                Buffer =
                {
                    ElementCount = indexCount,
                    ElementOffset = 0
                }
            };
            densityBufferSRV = new SharpDX.Direct3D11.ShaderResourceView(device, densityBuffer, densityBufferSRDescription);
        }

        /// <summary>
        /// Converts both wrapped texture coordinates to texel positions by scaling by size - 1 and
        /// rounding. It then walks the line between them with one sample per texel along the longer
        /// axis and returns the highest density seen. For example, on a 257 x 257 map, (0, 0) to
        /// (0.5, 0.25) spans texels (0, 0) to (128, 64), which gives 129 samples.
        /// </summary>
        private Single GetMaximumDensityAlongEdge(Single[,] heightMapData, Int32 dwWidth, Int32 dwHeight, Float2 fTexcoord0, Float2 fTexcoord1)
        {
            var U0 = Util.TexRound(fTexcoord0.X * (dwWidth - 1));
            var V0 = Util.TexRound(fTexcoord0.Y * (dwHeight - 1));
            var U1 = Util.TexRound(fTexcoord1.X * (dwWidth - 1));
            var V1 = Util.TexRound(fTexcoord1.Y * (dwHeight - 1));

            // The modulo keeps the texel positions inside the map for the non-negative inputs
            // produced by the wrapping step.
            U0 %= dwWidth;
            V0 %= dwHeight;
            U1 %= dwWidth;
            V1 %= dwHeight;

            // The sample count is the larger of the two axis distances plus 1, so both endpoints
            // are always included.
            var dwSampleCount = Math.Max(Math.Abs(U1 - U0), Math.Abs(V1 - V0)) + 1;

            var density = 0.0f;

            for (var i = 0; i < dwSampleCount; ++i)
            {
                // Dividing by at least 1 avoids division by zero when both ends fall on the same
                // texel. In that case there is one sample with parameter 0.
                var u = MathF.Lerp(U0, U1, i / Math.Max((Single)(dwSampleCount - 1), 1.0f));
                var v = MathF.Lerp(V0, V1, i / Math.Max((Single)(dwSampleCount - 1), 1.0f));

                var U = Util.TexRound(u);
                var V = Util.TexRound(v);

                // The array is indexed [u, v], matching how the density array was filled as [i, j]
                // with i along the width. Because every stored density is at least 1/255, the
                // result is never left at the initial 0.
                density = Math.Max(density, heightMapData[U, V]);
            }

            return density;
        }

        /// <summary>
        /// An existing file path is opened through Util.Decoder.GetJpgStream. Otherwise the name is
        /// looked up as an embedded resource under the Textures namespace prefix. Either stream is
        /// closed after the stream overload returns, so that overload must finish reading before
        /// returning.
        /// </summary>
        protected override IDisposable AllocateTexture2DInternal(String name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Value cannot be null or white spaces");
            }

            Stream stream = null;

            try
            {
                if (File.Exists(name))
                {
                    stream = Util.Decoder.GetJpgStream(name);
                }
                else
                {
                    // Embedded textures are looked up in the assembly that defines
                    // Direct3D11RenderSystem.
                    var VE2Asm = System.Reflection.Assembly.GetAssembly(typeof(Direct3D11RenderSystem));
                    var path = "Priteza.JALRILIO.Graphics.Direct3D11.Resources.Textures." + name;
                    stream = VE2Asm.GetManifestResourceStream(path);
                }
                // GetManifestResourceStream returns null for an unknown resource name, which is
                // turned into FileNotFoundException carrying the requested name.
                if (stream == null)
                {
                    throw new FileNotFoundException(name);
                }
                return this.AllocateTexture2DInternal(name, stream);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// The caller's stream is rewound but not closed here. Only the temporary stream converted
        /// from a "_bh16.jpg" source is disposed by this method. The profiler section opened here
        /// is closed in the finally block on every path.
        /// </summary>
        protected override IDisposable AllocateTexture2DInternal(String name, Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            TimeProfiler.Start("AllocateTexture2DInternal: " + name);
            stream.Seek(0, SeekOrigin.Begin);

            MemoryStream bh16Stream = null;
            Nullable<Boolean> alphaChannelUsage = new Nullable<Boolean>();

            try
            {
                if (name.EndsWith("_bh16.jpg"))
                {
                    // Names ending in "_bh16.jpg" are converted by Util.GetBh16Stream, and the
                    // result replaces the source stream for the rest of the method.
                    bh16Stream = Util.GetBh16Stream(stream);
                    stream = bh16Stream;
                }

                var saveInSrgb = Util.CheckImageSavedInSrgbProfile(name);
                var isDds = Util.CheckImageIsDds(name);

                SharpDX.Direct3D11.Texture2D texture;
                // A cached entry takes priority. The texture is then read from the cache's DDS
                // file and the supplied stream is not read at all. The cache lookup also supplies
                // the alpha-channel flag.
                if (TextureFileCacheManager.Instance.Contains(name))
                {
                    texture = TextureLoader.Instance.FromDDSFile(this.m_graphicsDeviceManager.ResourceManager.Device, TextureFileCacheManager.Instance.GetCacheFilePath(name, out alphaChannelUsage));
                }
                else if (isDds)
                {
                    // DDS sources are loaded as they are and leave alphaChannelUsage unset (null).
                    texture = TextureLoader.Instance.FromDDSStream(this.m_graphicsDeviceManager.ResourceManager.Device, stream);
                }
                else
                {
                    // Mip generation is skipped for names ending in "_NoCompress.png" or ".hdr";
                    // every other source gets mips.
                    var generateMips = !name.EndsWith("_NoCompress.png") && !name.EndsWith(".hdr");

                    texture = TextureLoader.Instance.FromStream(this.m_graphicsDeviceManager.ResourceManager.Device, stream, out alphaChannelUsage, saveInSrgb && !isDds /*DDS file do not need sRGB*/, 0, SharpDX.Direct3D11.CpuAccessFlags.None, SharpDX.Direct3D11.ResourceUsage.Default, generateMips, name);
                }

                Texture2DResource ret = new Texture2DResource(texture, name, alphaChannelUsage);
                return ret;
            }
            finally
            {
                if (bh16Stream != null)
                {
                    bh16Stream.Close();
                    bh16Stream.Dispose();
                }
                TimeProfiler.End();
            }
        }

        /// <summary>
        /// A null or empty name throws ArgumentNullException in both cases. The texture is loaded
        /// directly from the file named, and the profiler section is closed even if loading fails.
        /// </summary>
        protected override IDisposable AllocateHDRTextureInternal(String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            TimeProfiler.Start("AllocateHDRTextureInternal: " + name);
            SharpDX.Direct3D11.Texture2D texture;
            try
            {
                texture = TextureLoader.Instance.FromHDRFile(this.m_graphicsDeviceManager.ResourceManager.Device, name);
            }
            finally
            {
                TimeProfiler.End();
            }

            // No alpha-channel information is passed for HDR textures.
            Texture2DResource ret = new Texture2DResource(texture, name);
            return ret;
        }

        /// <summary>
        /// Uses the same disk-or-embedded-resource lookup as the texture overload. The found stream
        /// is closed once the stream-based bump-map overload returns.
        /// </summary>
        protected override IDisposable AllocateBumpMapInternal(String name, Single bumpFactor, Boolean isNormalMapCalculated = false)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Value cannot be null or white spaces");
            }

            Stream stream = null;

            try
            {
                if (File.Exists(name))
                {
                    stream = Util.Decoder.GetJpgStream(name);
                }
                else
                {
                    var VE2Asm = System.Reflection.Assembly.GetAssembly(typeof(Direct3D11RenderSystem));
                    var path = "Priteza.JALRILIO.Graphics.Direct3D11.Resources.Textures." + name;
                    stream = VE2Asm.GetManifestResourceStream(path);
                }
                if (stream == null)
                {
                    throw new FileNotFoundException(name);
                }
                return this.AllocateBumpMapInternal(name, stream, bumpFactor, isNormalMapCalculated);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Same lookup and stream lifetime as the other name-based overloads, forwarding to the
        /// stream-based reflection-map overload.
        /// </summary>
        protected override IDisposable AllocateReflectionMapInternal(String name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Value cannot be null or white spaces");
            }

            Stream stream = null;

            try
            {
                if (File.Exists(name))
                {
                    stream = Util.Decoder.GetJpgStream(name);
                }
                else
                {
                    var VE2Asm = System.Reflection.Assembly.GetAssembly(typeof(Direct3D11RenderSystem));
                    var path = "Priteza.JALRILIO.Graphics.Direct3D11.Resources.Textures." + name;
                    stream = VE2Asm.GetManifestResourceStream(path);
                }
                if (stream == null)
                {
                    throw new FileNotFoundException(name);
                }
                return this.AllocateReflectionMapInternal(name, stream);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// The stream is rewound before use. A cache hit loads the cached DDS file and ignores the
        /// stream.
        /// </summary>
        protected override IDisposable AllocateReflectionMapInternal(String name, Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            TimeProfiler.Start("AllocateReflectionMapInternal: " + name);
            stream.Seek(0, SeekOrigin.Begin);

            try
            {
                Nullable<Boolean> alphaChannelUsage = new Nullable<Boolean>();

                if (TextureFileCacheManager.Instance.Contains(name))
                {
                    var texture = TextureLoader.Instance.FromDDSFile(this.m_graphicsDeviceManager.ResourceManager.Device, TextureFileCacheManager.Instance.GetCacheFilePath(name, out alphaChannelUsage));
                    var ret = new Texture2DResource(texture, name, alphaChannelUsage);
                    return ret;
                }
                else
                {
                    // Without a cache entry, the stream is decoded with BC1_UNorm passed as both
                    // format arguments, sRGB chosen from the name, and mip generation on.
                    var formatMips = SharpDX.DXGI.Format.BC1_UNorm;
                    var saveInSrgb = Util.CheckImageSavedInSrgbProfile(name);

                    var texture = TextureLoader.Instance.FromStream(this.m_graphicsDeviceManager.ResourceManager.Device, stream, formatMips, formatMips, out alphaChannelUsage, saveInSrgb, 0, SharpDX.Direct3D11.CpuAccessFlags.None, SharpDX.Direct3D11.ResourceUsage.Default, true, name);
                    var ret = new Texture2DResource(texture, name, alphaChannelUsage);
                    return ret;
                }
            }
            finally
            {
                TimeProfiler.End();
            }
        }

        /// <summary>
        /// Follows the same cache-or-BC1 path as the reflection map, including the profiler section
        /// closed in the finally block.
        /// </summary>
        protected override IDisposable AllocateGlossinessMapInternal(String name, Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            TimeProfiler.Start("AllocateGlossinessMapInternal: " + name);
            stream.Seek(0, SeekOrigin.Begin);

            try
            {
                Nullable<Boolean> alphaChannelUsage = null;

                if (TextureFileCacheManager.Instance.Contains(name))
                {
                    var texture = TextureLoader.Instance.FromDDSFile(this.m_graphicsDeviceManager.ResourceManager.Device, TextureFileCacheManager.Instance.GetCacheFilePath(name, out alphaChannelUsage));
                    var ret = new Texture2DResource(texture, name, alphaChannelUsage);
                    return ret;
                }
                else
                {
                    var formatMips = SharpDX.DXGI.Format.BC1_UNorm;
                    var saveInSrgb = Util.CheckImageSavedInSrgbProfile(name);

                    var texture = TextureLoader.Instance.FromStream(this.m_graphicsDeviceManager.ResourceManager.Device, stream, formatMips, formatMips, out alphaChannelUsage, saveInSrgb, 0, SharpDX.Direct3D11.CpuAccessFlags.None, SharpDX.Direct3D11.ResourceUsage.Default, true, name);
                    var ret = new Texture2DResource(texture, name, alphaChannelUsage);
                    return ret;
                }
            }
            finally
            {
                TimeProfiler.End();
            }
        }

        /// <summary>
        /// Converts a height map into an RGBA8 normal texture with a full, generated mip chain,
        /// plus a separate density texture. Both are wrapped in a BumpMapResource that keeps the
        /// original bumpFactor.
        /// </summary>
        protected override IDisposable AllocateBumpMapInternal(String name, Stream stream, Single bumpFactor, Boolean isNormalMapCalculated = false)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Value cannot be null or white spaces");
            }
            if (stream == null) throw new ArgumentNullException("stream");
            stream.Seek(0, SeekOrigin.Begin);

            var device = this.m_graphicsDeviceManager.ResourceManager.Device;
            var context = this.m_graphicsDeviceManager.ResourceManager.Context;

            // The magnitude is scaled by 0.1 and its sign becomes an inversion flag. For example,
            // bumpFactor -3 gives factor 0.3 with inverted true.
            var factor = bumpFactor * 0.1f;
            var inverted = bumpFactor < 0;
            if (inverted)
                factor *= -1;

            const Single tessellationFactor = 25.0f;
            const Single threshold = 2.0f / 255.0f;

            SharpDX.Direct3D11.Texture2D initialTexture = null;
            SharpDX.Direct3D11.Texture2D normalMap = null;

            try
            {
                // The source is loaded as a staging texture with CPU read and write access, so its
                // bytes can be edited in place and written back.
                initialTexture = TextureLoader.Instance.FromStream(this.m_graphicsDeviceManager.ResourceManager.Device, stream, false, 1, SharpDX.Direct3D11.CpuAccessFlags.Read | SharpDX.Direct3D11.CpuAccessFlags.Write, SharpDX.Direct3D11.ResourceUsage.Staging, false, String.Empty);
                var texture2DDescription = initialTexture.Description;
                texture2DDescription.CpuAccessFlags = SharpDX.Direct3D11.CpuAccessFlags.Write;
                // A second staging texture with the same size and format receives the density
                // bytes, which are later copied into a GPU texture.
                normalMap = new SharpDX.Direct3D11.Texture2D(this.m_graphicsDeviceManager.ResourceManager.Device, texture2DDescription);

                SharpDX.DataBox dataBox = context.MapSubresource(initialTexture, 0, SharpDX.Direct3D11.MapMode.ReadWrite, SharpDX.Direct3D11.MapFlags.None);
                Int32 size = dataBox.SlicePitch;
                // fileData and densityData have the same byte size and rowPitch-based layout, so
                // one index addresses the same texel in both. When the normal map is marked as
                // already calculated, densityData stays all zeros.
                Byte[] fileData = new Byte[size];
                Byte[] densityData = new Byte[size];
                Marshal.Copy(dataBox.DataPointer, fileData, 0, size);

                if (!isNormalMapCalculated)
                {
                    Int32 width = texture2DDescription.Width;
                    Int32 height = texture2DDescription.Height;

                    bool saveInSrgb = Util.CheckImageSavedInSrgbProfile(name);

                    // The first pass stores each texel's height, taken from its first byte and
                    // flipped when inverted, into that texel's fourth byte.
                    for (Int32 j = 0; j < height; ++j)
                        for (Int32 i = 0; i < width; ++i)
                        {
                            var startingIdx = Util.CalculateDataBoxIndex(i, j, dataBox.RowPitch, 4);   // Calculate startingIdx according to 4 bytes per element.
                            var normalizedHeight = fileData[startingIdx + 0] / 255.0d;

                            if (inverted) normalizedHeight = 1.0d - normalizedHeight;

                            fileData[startingIdx + 3] = (Byte)(normalizedHeight * 255);
                        }

                    for (Int32 j = 0; j < height; ++j)
                        for (Int32 i = 0; i < width; ++i)
                        {
                            var startingIdx = Util.CalculateDataBoxIndex(i, j, dataBox.RowPitch, 4);   // Calculate startingIdx according to 4 bytes per element.

                            Float3 normal;
                            Single density;
                            // A near-zero factor (below 1E-05) gives a flat normal pointing along
                            // +Y and zero density instead of calling the helper.
                            if (Math.Abs(factor) < 1E-05)
                            {
                                normal = Float3.UnitY;
                                density = 0.0f;
                            }
                            else
                            {
                                Util.CalculateDeviationNormalAndTessellationDensityFromHeightMap(i, j, fileData, width, height, dataBox.RowPitch, factor, tessellationFactor, threshold, out normal, out density);
                            }
                            // Each normal component is mapped from [-1, 1] to bytes with (n + 1) *
                            // 127, so the flat normal (0, 1, 0) becomes 127, 254, 127.
                            fileData[startingIdx + 0] = (Byte)((normal.X + 1.0f) * 127);
                            fileData[startingIdx + 1] = (Byte)((normal.Y + 1.0f) * 127);
                            fileData[startingIdx + 2] = (Byte)((normal.Z + 1.0f) * 127);
                            // Density 0..1 is written as one byte to the first byte of the texel's
                            // 4-byte slot in densityData.
                            densityData[startingIdx] = (Byte)(density * 255);
                        }
                }

                // The edited bytes are written back before unmapping, so the staging texture now
                // holds the normals and heights.
                Marshal.Copy(fileData, 0, dataBox.DataPointer, size);

                context.UnmapSubresource(initialTexture, 0);

                var densityDataBox = context.MapSubresource(normalMap, 0, SharpDX.Direct3D11.MapMode.Write, SharpDX.Direct3D11.MapFlags.None);
                Marshal.Copy(densityData, 0, densityDataBox.DataPointer, size);
                context.UnmapSubresource(normalMap, 0);

                // The same description is reused for a default-usage texture that can be sampled
                // and rendered to. MipLevels 0 requests the full chain, and the GenerateMipMaps
                // flag together with RenderTarget binding allows GenerateMips.
                texture2DDescription.CpuAccessFlags = SharpDX.Direct3D11.CpuAccessFlags.None;
                texture2DDescription.OptionFlags = SharpDX.Direct3D11.ResourceOptionFlags.GenerateMipMaps;
                texture2DDescription.Usage = SharpDX.Direct3D11.ResourceUsage.Default;
                texture2DDescription.BindFlags = SharpDX.Direct3D11.BindFlags.ShaderResource | SharpDX.Direct3D11.BindFlags.RenderTarget;
                texture2DDescription.Format = SharpDX.DXGI.Format.R8G8B8A8_UNorm;
                texture2DDescription.MipLevels = 0;

                var outputTexture = new SharpDX.Direct3D11.Texture2D(device, texture2DDescription);
                // Only level 0 is copied from staging; GenerateMips then builds the lower levels
                // through a temporary view that is disposed right after.
                context.CopySubresourceRegion(initialTexture, 0, null, outputTexture, 0, 0, 0, 0);

                using (var srv = new SharpDX.Direct3D11.ShaderResourceView(device, outputTexture))
                {
                    context.GenerateMips(srv);
                }

                // The density texture drops the mip-generation flag and the render-target binding
                // and is filled by copying level 0 from the density staging texture.
                texture2DDescription.OptionFlags = SharpDX.Direct3D11.ResourceOptionFlags.None;
                texture2DDescription.Usage = SharpDX.Direct3D11.ResourceUsage.Default;
                texture2DDescription.BindFlags = SharpDX.Direct3D11.BindFlags.ShaderResource;
                var densityMapTexture = new SharpDX.Direct3D11.Texture2D(device, texture2DDescription);
                context.CopySubresourceRegion(normalMap, 0, null, densityMapTexture, 0, 0, 0, 0);

                Texture2DResource ret = new BumpMapResource(outputTexture, densityMapTexture, name, bumpFactor);
                VE2Logger.WriteLine("Bump map allocated: " + name);
                return ret;
            }
            finally
            {
                // Both staging textures are released in every case; the output and density
                // textures belong to the returned resource.
                if (initialTexture != null)
                {
                    initialTexture.Dispose();
                }
                if (normalMap != null)
                {
                    normalMap.Dispose();
                }
            }
        }


        /// <summary>
        /// Builds a line-list vertex buffer of 28 bytes per vertex: a 12-byte position followed by
        /// a 16-byte colour. Points must come in pairs with one colour each. For example, 4 points
        /// make 2 segments and a 112-byte buffer.
        /// </summary>
        protected override IDisposable AllocateLinesInternal(Float3[] points, Float4[] colors)
        {
            var device = this.m_graphicsDeviceManager.ResourceManager.Device;

            if (points == null || points.Length == 0 || (points.Length % 2) != 0)
            {
                throw new ArgumentException("A number of points should be greater than zero and two fold.", "points");
            }
            if (colors == null || colors.Length != points.Length)
            {
                throw new ArgumentException("A number of points and colors should match.", "colors");
            }

            SharpDX.Direct3D11.Buffer vertexBuffer;
            using (var vertexDataStream = new SharpDX.DataStream((3 + 4) * sizeof(Single) /* space + color */ * points.Length, false, true))
            {
                for (var i = 0; i < points.Length; ++i)
                {
                    vertexDataStream.Write(points[i]);
                    vertexDataStream.Write(colors[i]);
                }
                // Rewound so the buffer constructor uploads from the start of the written data.
                vertexDataStream.Seek(0, SeekOrigin.Begin);

                var vertexBufferDescription = new SharpDX.Direct3D11.BufferDescription()
                {
                    Usage = SharpDX.Direct3D11.ResourceUsage.Default,
                    SizeInBytes = (int)vertexDataStream.Length,
                    BindFlags = SharpDX.Direct3D11.BindFlags.VertexBuffer,
                    CpuAccessFlags = SharpDX.Direct3D11.CpuAccessFlags.None,
                    OptionFlags = SharpDX.Direct3D11.ResourceOptionFlags.None
                };
                vertexBuffer = new SharpDX.Direct3D11.Buffer(device, vertexDataStream, vertexBufferDescription);
            }

            VE2Logger.WriteLine(string.Format("Lines allocated: {0} points", points.Length));
            // The vertex count and 28-byte stride passed here must match the layout written above.
            return new LinesResource(vertexBuffer, points.Length, (3 + 4) * sizeof(Single) /* space + color */);
        }
    }
}
