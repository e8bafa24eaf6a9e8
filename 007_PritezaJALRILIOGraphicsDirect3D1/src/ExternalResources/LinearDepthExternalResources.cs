/*
 * Allocates one single-channel 32-bit float texture per buffer slot, plus the pixel shader that
 * fills it, and releases both in Dispose. The constructor sizes the token array with
 * GetNumberSeparatedBuffers and builds each description from GetDefaultDescription with R32_Float
 * formats and shader-resource, render-target and unordered-access binding. GetBuffer and
 * LinearizeDepthPS resolve their tokens through the caches on every access.
 * LinearDepthExternalResourcesAllocator creates an instance when a render view has either the HBAO
 * or the SSLR flag. Construction errors are logged and reported as a false result.
 */
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System;
using Rectangle = GalmeRel.Rectangle;
using BindFlags = SharpDX.Direct3D11.BindFlags;
using Format = SharpDX.DXGI.Format;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class LinearDepthExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// Holds one RenderTexture2DCache token per slot.
        /// </summary>
        private readonly ICachedResourceToken[] m_linearDepthBuffersTokens;
        /// <summary>
        /// A single shader token is shared by all slots.
        /// </summary>
        private readonly ICachedResourceToken m_linearizeDepthPSToken;

        public PixelShader LinearizeDepthPS => m_resourceManager.PixelShadersCache[m_linearizeDepthPSToken];

       

        /// <summary>
        /// An index outside the token array throws IndexOutOfRangeException before the cache
        /// lookup.
        /// </summary>
        public RenderTexture2D GetBuffer(int viewportIndex) => m_resourceManager.RenderTexture2DCache[m_linearDepthBuffersTokens[viewportIndex]];

        public LinearDepthExternalResources(Direct3D11ResourceManager resourceManager, Rectangle[] viewports, bool isSimultaneousViewportsPass) : base(resourceManager, viewports)
        {
            int numBuffers = GetNumberSeparatedBuffers(viewports, isSimultaneousViewportsPass);
            m_linearDepthBuffersTokens = new ICachedResourceToken[numBuffers];

            for (int viewportIndex = 0; viewportIndex < numBuffers; viewportIndex++)
            {
                // Starts from the default description for the slot and overrides every format with
                // one 32-bit float channel.
                RenderBuffer2DDescription bufferDesc = GetDefaultDescription(viewports, viewportIndex, isSimultaneousViewportsPass);
                bufferDesc.ResourceFormat = Format.R32_Float;
                bufferDesc.RtvFormat = Format.R32_Float;
                bufferDesc.SrvFormat = Format.R32_Float;
                bufferDesc.UavFormat = Format.R32_Float;
                bufferDesc.BindFlags = BindFlags.ShaderResource | BindFlags.RenderTarget | BindFlags.UnorderedAccess;
                // The slot index alone is the id here, so slot 0 uses id 0 and slot 1 uses id 1.
                m_linearDepthBuffersTokens[viewportIndex] = m_resourceManager.RenderTexture2DCache.Allocate(bufferDesc, viewportIndex, "LinZ", "");
            }

            // Allocated once after all textures, and freed last in Dispose.
            m_linearizeDepthPSToken = m_resourceManager.PixelShadersCache.Allocate("DepthBufferLinearizer.hlsl", "LinearizeDepthPS");
        }

        /// <summary>
        /// Frees each texture token and nulls its entry, then frees the shader.
        /// </summary>
        public override void Dispose()
        {
            for (int viewportIndex = 0; viewportIndex < m_linearDepthBuffersTokens.Length; viewportIndex++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_linearDepthBuffersTokens[viewportIndex]);
                m_linearDepthBuffersTokens[viewportIndex] = null;
            }
            m_resourceManager.PixelShadersCache.Free(m_linearizeDepthPSToken);
        }
    }

    public class LinearDepthExternalResourcesAllocator : RenderViewExternalResourcesAllocatorBase
    {
        private readonly Direct3D11ResourceManager m_resourceManager;

        public LinearDepthExternalResourcesAllocator(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        /// <summary>
        /// Creates an instance when either flag is present. Without a flag, or if construction
        /// throws, it returns false with a null out value.
        /// </summary>
        public override bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources)
        {
            try
            {
                if (AreResourcesAvailable(info))
                {
                    bool isSimultaneousViewportsPass = info.ViewportsPassMode == ViewportsPassMode.Parallel;

                    externalResources = new LinearDepthExternalResources(m_resourceManager, info.Viewports, isSimultaneousViewportsPass);
                    return true;
                }
            }
            catch (Exception error)
            {
                // Logs the message and swallows the exception.
                VE2Logger.WriteLine("TonemapperExternalResource creation failed. Error: " + error.Message);
            }

            externalResources = null;
            return false;
        }

        protected override bool AreResourcesAvailable(IRenderViewInfo info)
        {
            RenderViewFlags renderViewFlags = (RenderViewFlags)info.Flags;

            // Either flag is enough, so one instance is created whether HBAO, SSLR or both are
            // enabled.
            return renderViewFlags.HasHbaoFlag() || renderViewFlags.HasSslrFlag();
        }

        protected override bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources)
        {
            // Matches its own output by type.
            return resources is LinearDepthExternalResources;
        }
    }
}
