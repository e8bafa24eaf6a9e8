using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// Builds frame buffers only for off-screen render views; any other view info type is declined
    /// so another allocator can handle it.
    /// </summary>
    public class OffscreenFrameBufferAllocator : IFrameBufferAllocator
    {
        private readonly GraphicsDeviceManager m_graphicsDeviceManager;

        public OffscreenFrameBufferAllocator(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        public bool TryAllocate(IRenderViewInfo info, out IFrameBuffer frameBuffer)
        {
            if (info is OffscreenRenderViewInfo castedInfo)
            {
                frameBuffer = new OffscreenFrameBuffer(m_graphicsDeviceManager, castedInfo.Viewports, (RenderViewFlags)castedInfo.Flags);
                return true;
            }

            frameBuffer = null;
            return false;
        }

        /// <summary>
        /// An off-screen info needs an off-screen buffer of its viewports; a buffer of this kind
        /// left under another info has to be disposed.
        /// </summary>
        public RenderViewResourceRelativityState CheckFrameBufferIsRelativeToInfo(IRenderViewInfo info, IFrameBuffer frameBuffer)
        {
            var castedFrameBuffer = frameBuffer as OffscreenFrameBuffer;
            if (info is OffscreenRenderViewInfo)
            {
                if (castedFrameBuffer == null)
                    return RenderViewResourceRelativityState.AllocationRequired;

                return Tools.CameraUtil.AreViewportsEqual(info.Viewports, castedFrameBuffer.Viewports)
                    ? RenderViewResourceRelativityState.NoChangesRequired
                    : RenderViewResourceRelativityState.ReallocationRequired;
            }

            return castedFrameBuffer == null ? RenderViewResourceRelativityState.NoChangesRequired : RenderViewResourceRelativityState.DisposingRequired;
        }
    }
}
