/*
 * Renders into a GPU texture that is not attached to any window. One RGBA8 back buffer, sized from
 * all viewports, is shared by every viewport index. It is rebuilt whenever the base class reports
 * changed viewports or flags. Ending a frame only flushes the immediate context, since there is
 * nothing to present.
 */
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public class OffscreenFrameBuffer : FrameBufferBase
    {
        /// <summary>
        /// A second reference to the manager, because the base class keeps its own field private.
        /// </summary>
        private readonly GraphicsDeviceManager m_graphicsDeviceManager;
        private RenderTexture2D m_backBuffer;

        public override string DeviceStatistics => "Off-screen frame buffer";

        public OffscreenFrameBuffer(GraphicsDeviceManager graphicsDeviceManager, GalmeRel.Rectangle[] viewports, RenderViewFlags flags) : base(graphicsDeviceManager, viewports, flags)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
            CreateBackBuffer();
        }

        /// <summary>
        /// Ignores both arguments and always returns one sample at quality 0, meaning no
        /// multisampling.
        /// </summary>
        public static SampleDescription FindMsaaSampleDescriptionForSimpleRendering(GraphicsDeviceManager graphicsDeviceManager, RenderViewFlags flags)
        {
            return new SampleDescription(1, 0);
        }

        public override void OnBeginRender(ulong frameIndex)
        {

        }

        public override void OnEndRender(ulong frameIndex, FrameCancellationToken cancellationToken)
        {
            m_graphicsDeviceManager.ResourceManager.Context.Flush();
        }

        /// <summary>
        /// viewportIndex is ignored because all viewports share one texture; each viewport is
        /// located inside it by its rectangle.
        /// </summary>
        public override Texture2D GetBackBufferTexture(int viewportIndex)
        {
            return m_backBuffer.Texture;
        }

        public override RenderTargetView GetBackBufferRTV(int viewportIndex)
        {
            return m_backBuffer.GetRTV();
        }

        protected override void UpdateInternal()
        {
            // Releases the old texture and its views before allocating a new texture sized from
            // the updated Viewports.
            m_backBuffer.Dispose();
            CreateBackBuffer();
        }

        private void CreateBackBuffer()
        {
            // Width and height come from D3D11Tools, which derives them from Viewports.
            D3D11Tools.GetDimensionsFromViewports(Viewports, out var imgWidth, out var imgHeight);
            // This is one of the two formats that FrameBufferBase.CopyToBitmap accepts.
            const Format format = Format.R8G8B8A8_UNorm;

            // Starts from the shared default so that only the size and view formats are overridden
            // here.
            var description = RenderBuffer2DDescription.Default;
            description.Width = imgWidth;
            description.Height = imgHeight;
            description.ResourceFormat = format;
            description.RtvFormat = format;
            description.SrvFormat = format;
            description.UavFormat = format;

            m_backBuffer = new RenderTexture2D(m_graphicsDeviceManager.ResourceManager.Device, description, "OffscreenFrameBuffer");
        }

        public override void Dispose()
        {
            m_backBuffer.Dispose();
        }
    }
}
