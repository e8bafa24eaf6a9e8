/*
 * Allocates diagnostic render textures, one per viewport, for each diagnostics flag set on a
 * monoscopic render view, and hands them out by flag and viewport index. The constructor builds a
 * texture description for each viewport from the depth, G-buffer or shadow-map description
 * helpers. It allocates each texture in the resource manager's RenderTexture2DCache and keeps only
 * the returned tokens. The getters resolve a token back to the cached texture on every call.
 * Dispose frees every token and empties the map, after which no flag can be found.
 */
using System;
using System.Collections.Generic;
using GalmeRel;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;
using Priteza.JALRILIO.Portals;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class DiagnosticsBufferExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// Maps each allocated diagnostics flag to one cache token per viewport, indexed in the
        /// same order as info.Viewports; flags not set on the view have no entry.
        /// </summary>
        private readonly Dictionary<RenderViewFlags, ICachedResourceToken[]> m_buffersMapsTokens;

        /// <summary>
        /// Throws KeyNotFoundException if kind was not allocated, and IndexOutOfRangeException if
        /// viewportIndex is outside the viewport array.
        /// </summary>
        public RenderTexture2D GetDiagnosticsBuffer(int viewportIndex, RenderViewFlags kind)
        {
            return m_resourceManager.RenderTexture2DCache[m_buffersMapsTokens[kind][viewportIndex]];
        }

        /// <summary>
        /// Only the flag is checked: an unknown kind returns false with a null buffer, but an
        /// out-of-range viewportIndex for a known kind still throws.
        /// </summary>
        public bool TryGetDiagnosticsBuffer(int viewportIndex, RenderViewFlags kind, out RenderTexture2D buffer)
        {
            ICachedResourceToken[] tokens;
            if (m_buffersMapsTokens.TryGetValue(kind, out tokens))
            {
                buffer = m_resourceManager.RenderTexture2DCache[tokens[viewportIndex]];
                return true;
            }
            else
            {
                buffer = null;
                return false;
            }
        }

        public DiagnosticsBufferExternalResources(Direct3D11ResourceManager resourceManager, IRenderViewInfo info)
            : base(resourceManager, info.Viewports)
        {
            // The allocator's AreResourcesAvailable tests the same condition before it constructs
            // this class.
            if (info.MultiViewportMode != MultiViewportMode.Monoscopic)
                throw new ArgumentException("Monoscopic mode is only supported!", "info");

            m_buffersMapsTokens = new Dictionary<RenderViewFlags, ICachedResourceToken[]>();

            var viewports = info.Viewports;
            var flags = (RenderViewFlags)info.Flags;
            int id = 0;
            // Each enum value is masked with the view's flags, and a case matches only when the
            // result equals one of the diagnostics flags; any other result goes to default, which
            // continues without creating an entry.
            foreach (RenderViewFlags flag in Enum.GetValues(typeof(RenderViewFlags)))
            {
                var buffers = new RenderBuffer2DDescription[viewports.Length];
                switch (flag & flags)
                {
                    case RenderViewFlags.DiagnosticsBufferZBuffer:
                        for (int i = 0; i < viewports.Length; i++)
                            buffers[i] = DepthBufferExternalResources.GetDepthBufferDesc(viewports, i, false);
                        break;
                    case RenderViewFlags.DiagnosticsBufferGBuffer1:
                        for (int i = 0; i < viewports.Length; i++)
                            buffers[i] = GBufferExternalResources.GetBuffer0Desc(viewports, i, false);
                        break;
                    case RenderViewFlags.DiagnosticsBufferGBuffer2:
                        for (int i = 0; i < viewports.Length; i++)
                            buffers[i] = GBufferExternalResources.GetBuffer1Desc(viewports, i, false);
                        break;
                    case RenderViewFlags.DiagnosticsBufferGBuffer3:
                        for (int i = 0; i < viewports.Length; i++)
                            buffers[i] = GBufferExternalResources.GetBuffer2Desc(viewports, i, false);
                        break;
                    // Every viewport gets the same shadow-map description, built from the quality
                    // and the HQ shadow flag rather than from the viewport.
                    case RenderViewFlags.DiagnosticsBufferShadowMap0:
                        for (int i = 0; i < viewports.Length; i++)
                            buffers[i] = ShadowMapsExternalResources.GetMapDesc(
                                1,
                                info.Quality,
                                flags.HasShadowMapHqFlag());
                        break;
                    // Both feature buffers use the GetBuffer2Desc description, the same one as
                    // DiagnosticsBufferGBuffer3.
                    case RenderViewFlags.DiagnosticsBufferFeature1:
                    case RenderViewFlags.DiagnosticsBufferFeature2:
                        for (int i = 0; i < viewports.Length; i++)
                            buffers[i] = GBufferExternalResources.GetBuffer2Desc(viewports, i, false);
                        break;
                    default:
                        continue;
                }

                m_buffersMapsTokens[flag] = new ICachedResourceToken[viewports.Length];
                for (int i = 0; i < viewports.Length; i++)
                {
                    // id is shared across all flags and counts down, so the ids rise: the first
                    // buffer gets int.MaxValue - 44, the second int.MaxValue - 43, and the 45th
                    // reaches int.MaxValue.
                    int renderChainUniqueId = int.MaxValue - 44 - id--;
                    m_buffersMapsTokens[flag][i] = m_resourceManager.RenderTexture2DCache.Allocate(
                        buffers[i],
                        renderChainUniqueId,
                        debugName: ("diagBuff:" + flag + "#" + renderChainUniqueId));
                }
            }
        }

        /// <summary>
        /// Returns every token to the cache and clears the map; afterwards GetDiagnosticsBuffer
        /// throws and TryGetDiagnosticsBuffer returns false for every kind.
        /// </summary>
        public override void Dispose()
        {
            foreach (var tokens in m_buffersMapsTokens.Values)
                foreach (var token in tokens)
                    m_resourceManager.RenderTexture2DCache.Free(token);
            m_buffersMapsTokens.Clear();
        }
    }
}
