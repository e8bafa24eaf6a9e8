/*
 * Gives the render system frame buffers for OpenVR render views: TryAllocate builds an
 * OpenVRFrameBuffer only when the view info is an OpenVRRenderViewInfo, reusing the device manager
 * and OpenVRCore passed in at construction.
 */
using System;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.OpenVirtualReality;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Evdanor.OpenVirtualReality
{
    public class OpenVRFrameBufferAllocator : IFrameBufferAllocator
    {
        private readonly GraphicsDeviceManager _graphicsDeviceManager;
        private readonly OpenVRCore _openVRCore;

        public OpenVRFrameBufferAllocator(GraphicsDeviceManager graphicsDeviceManager, OpenVRCore openVRCore)
        {
            _graphicsDeviceManager = graphicsDeviceManager;
            _openVRCore = openVRCore;
        }

        /// <summary>
        /// Any other info type yields false and a null buffer, and so does an exception thrown
        /// while building the buffer; the exception message is logged and the exception is not
        /// propagated.
        /// </summary>
        public bool TryAllocate(IRenderViewInfo info, out IFrameBuffer frameBuffer)
        {
            OpenVRRenderViewInfo OpenVRinfo = info as OpenVRRenderViewInfo;

            try
            {
                if (OpenVRinfo != null)
                {
                    frameBuffer = new OpenVRFrameBuffer(_graphicsDeviceManager, _openVRCore, info.Viewports,
                      (RenderViewFlags)info.Flags);
                    return true;
                }
            }
            catch (Exception e)
            {
                VE2Logger.WriteLine("OpenVRExternalResourcesAllocator::TryAllocate. Reason: " + e.Message);
            }

            frameBuffer = null;
            return false;
        }

        /// <summary>
        /// Always reports that the existing buffer still fits, whatever the info holds.
        /// </summary>
        public RenderViewResourceRelativityState CheckFrameBufferIsRelativeToInfo(IRenderViewInfo info,
          IFrameBuffer frameBuffer)
        {
            return RenderViewResourceRelativityState.NoChangesRequired;
        }
    }
}
