/*
 * Holders for device buffers, textures and views that the graphics code uses for meshes, lines,
 * fonts and bump maps. Each holder owns what it is given and releases it in Dispose, with views
 * released before the resource they view. MeshResource can also exchange its buffers later, under
 * a lock shared with Dispose.
 */
using System;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Buffer = SharpDX.Direct3D11.Buffer;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// Indexed triangle mesh on the device: vertex and index buffers, and after tessellation a
    /// per-triangle density buffer.
    /// </summary>
    public class MeshResource : IDisposable
    {
        /// <summary>
        /// Serializes SetDensityMapBufferData and Dispose, so a replacement and a disposal never
        /// interleave.
        /// </summary>
        private readonly object m_locker = new object();

        public Buffer IndexBuffer { get; private set; }
        public Buffer VertexBuffer { get; private set; }
        public int IndexCount { get; private set; }
        public int StrideBytes { get; }
        public Format IndicesFormat { get; private set; }
        public Buffer DensityMapBuffer { get; private set; }
        public ShaderResourceView DensityMapBufferShaderResourceView { get; private set; }
        /// <summary>
        /// Set only by Dispose; after that, SetDensityMapBufferData throws.
        /// </summary>
        public bool IsDisposed { get; private set; }

        public MeshResource(Buffer indexBuffer, Buffer vertexBuffer, int indexCount, int strideBytes, Format indicesFormat)
        {
            IndexBuffer = indexBuffer;
            VertexBuffer = vertexBuffer;
            IndexCount = indexCount;
            StrideBytes = strideBytes;
            IndicesFormat = indicesFormat;
        }

        /// <summary>
        /// Replaces the geometry by its tessellated form with its density buffer; the replaced
        /// buffers are released.
        /// </summary>
        public void SetDensityMapBufferData(Buffer indexBuffer, Buffer vertexBuffer, Buffer densityMapBuffer, ShaderResourceView densityMapBufferShaderResourceView, int indexCount, Format indicesFormat)
        {
            lock (m_locker)
            {
                if (IsDisposed)
                    throw new ObjectDisposedException(nameof(MeshResource));

                // The old buffers are released before the new ones are stored, so the mesh owns
                // only what it was last given. StrideBytes keeps its constructor value.
                ReleaseBuffers();
                IndexBuffer = indexBuffer;
                VertexBuffer = vertexBuffer;
                DensityMapBuffer = densityMapBuffer;
                DensityMapBufferShaderResourceView = densityMapBufferShaderResourceView;
                IndexCount = indexCount;
                IndicesFormat = indicesFormat;
            }
        }

        public void Dispose()
        {
            lock (m_locker)
            {
                if (IsDisposed)
                    return;

                ReleaseBuffers();
                IsDisposed = true;
            }
        }

        /// <summary>
        /// Releases the views before their buffers and nulls every field, so a second release
        /// disposes nothing.
        /// </summary>
        private void ReleaseBuffers()
        {
            DensityMapBufferShaderResourceView?.Dispose();
            DensityMapBuffer?.Dispose();
            IndexBuffer?.Dispose();
            VertexBuffer?.Dispose();
            DensityMapBufferShaderResourceView = null;
            DensityMapBuffer = null;
            IndexBuffer = null;
            VertexBuffer = null;
        }
    }

    /// <summary>Line list on the device: position and color per vertex.</summary>
    public class LinesResource : IDisposable
    {
        public Buffer VertexBuffer { get; private set; }
        public int VertexCount { get; }
        public int StrideBytes { get; }

        public LinesResource(Buffer vertexBuffer, int vertexCount, int strideBytes)
        {
            VertexBuffer = vertexBuffer;
            VertexCount = vertexCount;
            StrideBytes = strideBytes;
        }

        /// <summary>
        /// Nulls the field, so repeated calls do nothing after the first.
        /// </summary>
        public void Dispose()
        {
            VertexBuffer?.Dispose();
            VertexBuffer = null;
        }
    }

    /// <summary>Bitmap font: its glyph description and the texture array of its pages.</summary>
    public class FontResource : IDisposable
    {
        public Glyph.Glyph Glyph { get; }
        public Texture2D Texture { get; private set; }
        public ShaderResourceView ShaderResourceView { get; private set; }

        public FontResource(Glyph.Glyph glyph, Texture2D texture)
        {
            Glyph = glyph;
            Texture = texture;
            // The font creates its own view of the texture and therefore disposes it as well.
            ShaderResourceView = new ShaderResourceView(texture.Device, texture);
        }

        public void Dispose()
        {
            ShaderResourceView?.Dispose();
            Texture?.Dispose();
            ShaderResourceView = null;
            Texture = null;
        }
    }

    /// <summary>Bump map: the normal map texture and the density map derived from the height map.</summary>
    public class BumpMapResource : Texture2DResource
    {
        public Texture2D DensityMapTexture { get; private set; }
        public ShaderResourceView DensityMapShaderResourceView { get; private set; }
        public float BumpFactor { get; }

        public BumpMapResource(Texture2D texture, Texture2D densityMapTexture, string name, float bumpFactor)
            : base(texture, name)
        {
            DensityMapTexture = densityMapTexture;
            DensityMapShaderResourceView = new ShaderResourceView(densityMapTexture.Device, densityMapTexture);
            BumpFactor = bumpFactor;
        }

        /// <summary>
        /// Releases the density view and texture before the base class releases the normal map.
        /// </summary>
        public override void Dispose()
        {
            DensityMapShaderResourceView?.Dispose();
            DensityMapTexture?.Dispose();
            DensityMapShaderResourceView = null;
            DensityMapTexture = null;
            base.Dispose();
        }
    }
}
