/*
 * Keeps per-viewport state that a velocity pass carries from one frame to the next. This includes
 * an R16G16_Float render target from the shared texture cache, previous-frame camera view and
 * projection matrices, the previous jitter offset, and three dictionaries of previous
 * world-view-projection matrices keyed by string. Every array has one slot per viewport, filled at
 * the same index i in the constructor. Only the render targets are held through cache tokens, so
 * Dispose frees just those. The matrix data is plain managed state that other code reads and
 * overwrites through the getters.
 */
using SharpDX.DXGI;
using GalmeRel;
using System.Collections.Generic;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class VelocityExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// Each element is created empty in the constructor, so lookups start with no entries.
        /// </summary>
        public Dictionary<string, Float4x4>[] CameraPrevFrameWorldViewProjectionMatrices { get; }
        public Dictionary<string, Float4x4>[] PM1PrevFrameWorldViewProjectionMatrices { get; }
        public Dictionary<string, Float4x4>[] PM2PrevFrameWorldViewProjectionMatrices { get; }

        public Float4x4[] CameraPrevFrameViewMatrices { get; }
        public Float4x4[] CameraPrevFrameProjMatrices { get; }

        /// <summary>
        /// Settable as a whole. The constructor sizes it to the viewport count with zeroed entries.
        /// </summary>
        public Float2[] PrevJitterOffset { get; set; }
        /// <summary>
        /// Not set in the constructor, so it starts at 0.
        /// </summary>
        public uint LastFrameIndex { get; set; }

        private readonly ICachedResourceToken[] m_velocityTargetTokens;

        public RenderTexture2D GetVelocityTarget(int viewportIndex)
        {
            return m_resourceManager.RenderTexture2DCache[m_velocityTargetTokens[viewportIndex]];
        }

        public VelocityExternalResources(Direct3D11ResourceManager resourceManager, Rectangle[] viewports,
            bool reuseBuffersAmongViewports) : base(resourceManager, viewports)
        {
            // The target count equals the viewport count. The reuse flag only affects each
            // target's description.
            m_velocityTargetTokens = new ICachedResourceToken[viewports.Length];

            CameraPrevFrameWorldViewProjectionMatrices = new Dictionary<string, Float4x4>[viewports.Length];

            PM1PrevFrameWorldViewProjectionMatrices = new Dictionary<string, Float4x4>[viewports.Length];
            PM2PrevFrameWorldViewProjectionMatrices = new Dictionary<string, Float4x4>[viewports.Length];

            CameraPrevFrameViewMatrices = new Float4x4[viewports.Length];
            CameraPrevFrameProjMatrices = new Float4x4[viewports.Length];

            PrevJitterOffset = new Float2[viewports.Length];

            for (int i = 0; i < viewports.Length; i++)
            {
                var velocityRTDesc = GetVelocityTargetDescription(viewports, i, reuseBuffersAmongViewports);
                m_velocityTargetTokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(velocityRTDesc, i, "Velocity", "");

                CameraPrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>();

                PM1PrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>();
                PM2PrevFrameWorldViewProjectionMatrices[i] = new Dictionary<string, Float4x4>();
            }
        }

         private static RenderBuffer2DDescription GetVelocityTargetDescription(Rectangle[] viewports, int viewportIndex,
            bool reuseBuffersAmongViewports)
        {
            // Starts from the shared default description, which takes the reuse flag, then forces
            // this viewport's own size and format.
            var velocityTargetDescription = GetDefaultDescription(viewports, viewportIndex, reuseBuffersAmongViewports);

            // For example, an 800x600 viewport gives an 800x600 target, whatever size the default
            // description held.
            velocityTargetDescription.Width = viewports[viewportIndex].Width;
            velocityTargetDescription.Height = viewports[viewportIndex].Height;

            // Two 16-bit float channels, applied alike to the resource, the render target view and
            // the shader resource view.
            velocityTargetDescription.ResourceFormat = Format.R16G16_Float;
            velocityTargetDescription.RtvFormat = Format.R16G16_Float;
            velocityTargetDescription.SrvFormat = Format.R16G16_Float;

            return velocityTargetDescription;
        }

        public override void Dispose()
        {
            // Only the cached targets are released. Tokens are nulled so the array keeps no freed
            // handles.
            for (int i = 0; i < m_velocityTargetTokens.Length; i++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_velocityTargetTokens[i]);
                m_velocityTargetTokens[i] = null;
            }
        }
    }
}
