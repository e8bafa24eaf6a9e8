using SharpDX;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    /// <summary>
    /// Four render targets per separated buffer (buffer 0 to buffer 3), taken from the shared
    /// texture cache.
    /// </summary>
    public class GBufferExternalResources : Direct3D11ExternalResources
    {
        public const int PREV_LEVEL_BUFFER_INDEX = 4;

        private readonly ICachedResourceToken[] m_buffer0Tokens;
        private readonly ICachedResourceToken[] m_buffer1Tokens;
        private readonly ICachedResourceToken[] m_buffer2Tokens;
        private readonly ICachedResourceToken[] m_buffer3Tokens;

        /// <summary>
        /// Returns the GBuffer0 for the specified viewport. Note that depending on whether the view is in simultaneous or separated pass mode the Gbuffer may be shared between multiple viewports
        /// So viewport[i] may not have a dedicated GBuffer.
        /// View <see cref="GetNumberSeparatedBuffers(GalmeRel.Rectangle[], bool)"/>.
        /// </summary>
        /// <param name="viewportIndex"></param>
        /// <returns></returns>
        public RenderTexture2D GetBuffer0(int viewportIndex) { return m_resourceManager.RenderTexture2DCache[m_buffer0Tokens[viewportIndex]]; }

        /// <summary>
        /// Returns the GBuffer1 for the specified viewport. Note that depending on whether the view is in simultaneous or separated pass mode the Gbuffer may be shared between multiple viewports
        /// So viewport[i] may not have a dedicated GBuffer.
        /// View <see cref="GetNumberSeparatedBuffers(GalmeRel.Rectangle[], bool)"/>.
        /// </summary>
        /// <param name="viewportIndex"></param>
        /// <returns></returns>
        public RenderTexture2D GetBuffer1(int viewportIndex) { return m_resourceManager.RenderTexture2DCache[m_buffer1Tokens[viewportIndex]]; }

        /// <summary>
        /// Returns the GBuffer2 for the specified viewport. Note that depending on whether the view is in simultaneous or separated pass mode the Gbuffer may be shared between multiple viewport
        /// So viewport[i] may not have a dedicated GBuffer.
        /// View <see cref="GetNumberSeparatedBuffers(GalmeRel.Rectangle[], bool)"/>.
        /// </summary>
        /// <param name="viewportIndex"></param>
        /// <returns></returns>
        public RenderTexture2D GetBuffer2(int viewportIndex) { return m_resourceManager.RenderTexture2DCache[m_buffer2Tokens[viewportIndex]]; }

        /// <summary>
        /// Returns the GBuffer3 for the specified viewport. Note that depending on whether the view is in simultaneous or separated pass mode the Gbuffer may be shared between multiple viewports
        /// So viewport[i] may not have a dedicated GBuffer.
        /// View <see cref="GetNumberSeparatedBuffers(GalmeRel.Rectangle[], bool)"/>.
        /// </summary>
        /// <param name="viewportIndex"></param>
        /// <returns></returns>
        public RenderTexture2D GetBuffer3(int viewportIndex) { return m_resourceManager.RenderTexture2DCache[m_buffer3Tokens[viewportIndex]]; }

        public GBufferExternalResources(Direct3D11ResourceManager resourceManager, GalmeRel.Rectangle[] viewports, bool isSimultaneousViewportsPass) : base(resourceManager, viewports)
        {
            int numBuffers = GetNumberSeparatedBuffers(viewports, isSimultaneousViewportsPass);

            m_buffer0Tokens = new ICachedResourceToken[numBuffers];
            m_buffer1Tokens = new ICachedResourceToken[numBuffers];
            m_buffer2Tokens = new ICachedResourceToken[numBuffers];
            m_buffer3Tokens = new ICachedResourceToken[numBuffers];

            for (int i = 0; i < numBuffers; i++)
            {
                RenderBuffer2DDescription desc = GetBuffer0Desc(viewports, i, isSimultaneousViewportsPass);
                // Priorities step down by 4 between buffers 0 to 3 and by i × numBuffers per
                // viewport; for example, with 2 buffers, viewport 1 buffer 0 gets MaxValue - 2.
                // The steps can repeat priorities across viewports.
                int cachePriority = int.MaxValue - i * numBuffers;
                m_buffer0Tokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc, cachePriority, "G-Buffer0#" + cachePriority);

                desc = GetBuffer1Desc(viewports, i, isSimultaneousViewportsPass);
                cachePriority = int.MaxValue - 4 - i * numBuffers;
                m_buffer1Tokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc, cachePriority, "G-Buffer1#" + cachePriority);

                desc = GetBuffer2Desc(viewports, i, isSimultaneousViewportsPass);
                cachePriority = int.MaxValue - 8 - i * numBuffers;
                m_buffer2Tokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc, cachePriority, "G-Buffer2#" + cachePriority);

                desc = GetBuffer3Desc(viewports, i, isSimultaneousViewportsPass);
                cachePriority = int.MaxValue - 12 - i * numBuffers;
                m_buffer3Tokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(desc, cachePriority, "G-Buffer3#" + cachePriority);
            }
        }

        public static RenderBuffer2DDescription GetBuffer0Desc(GalmeRel.Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
        {
            RenderBuffer2DDescription bufferDescription = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
            // 8-bit normalized RGBA.
            bufferDescription.ResourceFormat = SharpDX.DXGI.Format.R8G8B8A8_UNorm;
            bufferDescription.RtvFormat = SharpDX.DXGI.Format.R8G8B8A8_UNorm;
            bufferDescription.SrvFormat = SharpDX.DXGI.Format.R8G8B8A8_UNorm;
            return bufferDescription;
        }

        public static RenderBuffer2DDescription GetBuffer1Desc(GalmeRel.Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
        {
            RenderBuffer2DDescription bufferDescription = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
            // Unsigned integer channels, which shaders must read with Load because they cannot be
            // filtered.
            bufferDescription.ResourceFormat = SharpDX.DXGI.Format.R16G16B16A16_UInt;
            bufferDescription.RtvFormat = SharpDX.DXGI.Format.R16G16B16A16_UInt;
            bufferDescription.SrvFormat = SharpDX.DXGI.Format.R16G16B16A16_UInt;
            return bufferDescription;
        }

        public static RenderBuffer2DDescription GetBuffer2Desc(GalmeRel.Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
        {
            RenderBuffer2DDescription bufferDescription = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
            // Signed normalized channels; this layout is also reused for the cube map normal
            // textures.
            bufferDescription.ResourceFormat = SharpDX.DXGI.Format.R16G16B16A16_SNorm;
            bufferDescription.RtvFormat = SharpDX.DXGI.Format.R16G16B16A16_SNorm;
            bufferDescription.SrvFormat = SharpDX.DXGI.Format.R16G16B16A16_SNorm;
            return bufferDescription;
        }

        public static RenderBuffer2DDescription GetBuffer3Desc(GalmeRel.Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
        {
            RenderBuffer2DDescription bufferDescription = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
            // Single 8-bit unsigned integer channel.
            bufferDescription.ResourceFormat = SharpDX.DXGI.Format.R8_UInt;
            bufferDescription.RtvFormat = SharpDX.DXGI.Format.R8_UInt;
            bufferDescription.SrvFormat = SharpDX.DXGI.Format.R8_UInt;
            return bufferDescription;
        }

        /// <summary>
        /// Returns every token to the cache and clears the slots.
        /// </summary>
        public override void Dispose()
        {
            for (int i = 0; i < m_buffer0Tokens.Length; i++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_buffer0Tokens[i]);
                m_buffer0Tokens[i] = default;
            }

            for (int i = 0; i < m_buffer1Tokens.Length; i++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_buffer1Tokens[i]);
                m_buffer1Tokens[i] = default;
            }

            for (int i = 0; i < m_buffer2Tokens.Length; i++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_buffer2Tokens[i]);
                m_buffer2Tokens[i] = default;
            }

            for (int i = 0; i < m_buffer3Tokens.Length; i++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_buffer3Tokens[i]);
                m_buffer3Tokens[i] = default;
            }
        }
    }
}
