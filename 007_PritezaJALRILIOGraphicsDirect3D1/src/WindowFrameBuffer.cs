/*
 * Renders into a window through a DXGI swap chain created for the given handle. The constructor
 * sizes the swap chain from the viewports and picks a linear format for advanced rendering or an
 * sRGB one otherwise. It wraps buffer 0 in a texture and a render target view that every viewport
 * shares. OnEndRender presents the frame, UpdateInternal rebuilds the buffer and view after a
 * resize, and Dispose releases the swap chain, the view and the texture.
 */
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System;
using GalmeRel;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;
using Resource = SharpDX.Direct3D11.Resource;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public class WindowFrameBuffer : FrameBufferBase
    {
        private readonly GraphicsDeviceManager m_graphicsDeviceManager;
        private readonly SwapChain m_swapChain;
        private readonly bool m_isVSyncEnabled;
        private RenderTargetView m_backBufferRTV;
        private Texture2D m_backBufferTexture;

        public override string DeviceStatistics => GetDeviceStats(m_swapChain.Description, m_isVSyncEnabled);

        public WindowFrameBuffer(GraphicsDeviceManager graphicsDeviceManager, IntPtr handle, Rectangle[] viewports, RenderViewFlags flags)
            : base(graphicsDeviceManager, viewports, flags)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
            // Read once here, so later VSync setting changes do not reach an existing frame
            // buffer.
            m_isVSyncEnabled = m_graphicsDeviceManager.CurrentSettings.EnableVSync;

            D3D11Tools.GetDimensionsFromViewports(viewports, out var width, out var height);

            var format = flags.HasAdvancedRenderingFlag() ? Format.R8G8B8A8_UNorm : Format.R8G8B8A8_UNorm_SRgb.ToSRgbFormat();

            // Advanced rendering gets one sample; otherwise the swap chain takes its multisampling
            // from FindMsaaSampleDescriptionForSimpleRendering.
            var sampleDescription = FindMsaaSampleDescriptionForSimpleRendering(graphicsDeviceManager, flags);

            var swapChainDescription = m_graphicsDeviceManager.CurrentSettings.Direct3D11.SwapChainDescription;
            swapChainDescription.ModeDescription.Width = width;
            swapChainDescription.ModeDescription.Height = height;
            swapChainDescription.ModeDescription.Format = format;
            swapChainDescription.OutputHandle = handle;
            swapChainDescription.SampleDescription = sampleDescription;
            // Always windowed, whatever the stored settings say.
            swapChainDescription.IsWindowed = true;
            m_swapChain = new SwapChain(Direct3D11.GraphicsDeviceManager.Factory, graphicsDeviceManager.ResourceManager.Device, swapChainDescription);

            var backbuffer = Resource.FromSwapChain<Texture2D>(m_swapChain, 0);
            m_backBufferRTV = new RenderTargetView(m_graphicsDeviceManager.ResourceManager.Device, backbuffer);
            m_backBufferTexture = backbuffer;

            m_swapChain.DebugName = $"WindowFrameBuffer [{width}x{height}]#{handle.ToInt32()}";
            m_backBufferTexture.DebugName = "WindowFrameBuffer:Texture";
        }

        public static SampleDescription FindMsaaSampleDescriptionForSimpleRendering(GraphicsDeviceManager graphicsDeviceManager, RenderViewFlags flags)
        {
            SampleDescription guiSampleDesc;

            if (flags.HasAdvancedRenderingFlag())
            {
                guiSampleDesc = new SampleDescription(1, 0);
            }
            else
            {
                // The request is raised to 8 samples, and the sample description is taken from the
                // settings that FindValidSettings returns.
                var currentSettings = graphicsDeviceManager.CurrentSettings;
                currentSettings.MultisampleCount = 8;
                var settingsForGUI = DeviceSettings.FindValidSettings(currentSettings);
                guiSampleDesc = settingsForGUI.Direct3D11.SwapChainDescription.SampleDescription;
            }

            return guiSampleDesc;
        }

        public override void OnBeginRender(ulong frameIndex)
        {

        }

        public override void OnEndRender(ulong frameIndex, FrameCancellationToken cancellationToken)
        {
            try
            {
                // Sync interval 1 waits for one vertical blank when VSync is on, and 0 presents at
                // once. A cancelled frame adds DoNotWait so Present returns instead of blocking on
                // a busy queue.
                m_swapChain.Present(m_isVSyncEnabled ? 1 : 0, cancellationToken.IsCancellationRequested ? PresentFlags.DoNotWait : PresentFlags.None);
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so one failed present does not end the
                // render loop.
                VE2Logger.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// viewportIndex is ignored because the single back buffer covers all viewports.
        /// </summary>
        public override Texture2D GetBackBufferTexture(int viewportIndex)
        {
            return m_backBufferTexture;
        }

        public override RenderTargetView GetBackBufferRTV(int viewportIndex)
        {
            return m_backBufferRTV;
        }

        protected override void UpdateInternal()
        {
            var format = Format.R8G8B8A8_UNorm;
            // Same format choice as the constructor: sRGB unless the advanced rendering flag is
            // set.
            if ((m_flags & RenderViewFlags.AdvancedRendering) == 0)
                format = format.ToSRgbFormat();

            // The view and texture hold references to the swap chain's buffer and must be released
            // before ResizeBuffers, which fails while such references remain.
            m_backBufferRTV.Dispose();
            m_backBufferTexture.Dispose();

            D3D11Tools.GetDimensionsFromViewports(Viewports, out var width, out var height);

            // Resized to one buffer with the new viewport extent.
            m_swapChain.ResizeBuffers(1, width, height, format, SwapChainFlags.None);

            Texture2D backbuffer = Resource.FromSwapChain<Texture2D>(m_swapChain, 0);
            m_backBufferRTV = new RenderTargetView(m_graphicsDeviceManager.ResourceManager.Device, backbuffer);
            m_backBufferTexture = backbuffer;
        }

        public override void Dispose()
        {
            m_swapChain.Dispose();
            m_backBufferRTV.Dispose();
            m_backBufferTexture.Dispose();
        }
    }
}
