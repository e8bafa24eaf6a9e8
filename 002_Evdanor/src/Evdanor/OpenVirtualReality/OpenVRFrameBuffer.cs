/*
 * Backs the OpenVR render view with one R8G8B8A8 render texture that spans all of its viewports.
 * The same texture and its render target view are handed out for every viewport index. When a
 * frame has been rendered, OnEndRender passes the texture's native pointer to OpenVRCore, which
 * submits it to the compositor as two eye halves. When the base class requests an update, the
 * texture is disposed and rebuilt from the current viewports.
 */
using Priteza.JALRILIO.Graphics.Direct3D11;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Views;
using System;
using Format = SharpDX.DXGI.Format;
using Priteza.JALRILIO.Tools;
using GalmeRel;
using Priteza.JALRILIO.OpenVirtualReality;

namespace Evdanor.OpenVirtualReality
{
    public class OpenVRFrameBuffer : FrameBufferBase
    {
        private readonly GraphicsDeviceManager _graphicsDeviceManager;
        private RenderTexture2D _renderTexture;
        private readonly OpenVRCore _openVRCore;

        public OpenVRFrameBuffer(GraphicsDeviceManager graphicsDeviceManager, OpenVRCore openVRCore,
          Rectangle[] viewports, RenderViewFlags flags) : base(graphicsDeviceManager, viewports, flags)
        {
            _graphicsDeviceManager = graphicsDeviceManager;
            _openVRCore = openVRCore;
            Init();
        }

        public override string DeviceStatistics
        {
            get
            {
                return "OpenVR. VSync: " + (GetVSyncIsEnabled() ? "1" : "0") + "  " +
                    _renderTexture.Texture.Description.Width + "x" + _renderTexture.Texture.Description.Height;
            }
        }

        private bool GetVSyncIsEnabled()
        {
            return _openVRCore.GetVSyncIsEnabled();
        }

        public override void OnBeginRender(ulong frameIndex)
        {
        }

        public override void OnEndRender(ulong frameIndex, Priteza.JALRILIO.Views.FrameCancellationToken cancellationToken)
        {
            // OpenVRCore ignores this pointer while it is uninitialized or suspended, so the frame
            // still renders but nothing reaches the headset.
            IntPtr texPtr = _renderTexture.Texture.NativePointer;
            _openVRCore.Submit_DirectX(texPtr);
        }

        /// <summary>
        /// viewportIndex is ignored because both eyes share one texture; the side-by-side split
        /// comes from the viewports, not from separate buffers.
        /// </summary>
        public override Texture2D GetBackBufferTexture(int viewportIndex)
        {
            return _renderTexture.Texture;
        }

        public override RenderTargetView GetBackBufferRTV(int viewportIndex)
        {
            return _renderTexture.GetRTV();
        }

        /// <summary>
        /// The old texture is released before Init allocates its replacement from the updated
        /// Viewports, so only one texture is held at a time.
        /// </summary>
        protected override void UpdateInternal()
        {
            _renderTexture.Dispose();
            Init();
        }

        private void Init()
        {
            // The size covers all viewports together, giving one texture that Submit_DirectX later
            // hands to the compositor split at u = 0.5.
            D3D11Tools.GetDimensionsFromViewports(Viewports, out int width, out int height);
            Format format = Format.R8G8B8A8_UNorm;
            var desc = RenderBuffer2DDescription.Default;
            desc.Width = width;
            desc.Height = height;
            desc.ResourceFormat = format;
            desc.RtvFormat = format;
            desc.SrvFormat = format;
            desc.UavFormat = format;
            _renderTexture = new RenderTexture2D(_graphicsDeviceManager.ResourceManager.Device, desc,
              nameof(OpenVRFrameBuffer));
        }

        public override void Dispose()
        {
            _renderTexture.Dispose();
        }
    }
}
