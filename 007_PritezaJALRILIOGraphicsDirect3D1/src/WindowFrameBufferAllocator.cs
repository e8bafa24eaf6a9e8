/*
 * Creates and checks window frame buffers for render views. Only WindowRenderViewInfo is handled;
 * for other info types, TryAllocate returns false.
 */
using System;

using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    public class WindowFrameBufferAllocator:IFrameBufferAllocator
    {
        private readonly GraphicsDeviceManager m_graphicsDeviceManager;

        public WindowFrameBufferAllocator(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        /// <summary>
        /// Builds a WindowFrameBuffer from the window handle, viewports and flags. For any other
        /// info type, or null, it returns false with a null buffer.
        /// </summary>
        public bool TryAllocate(IRenderViewInfo info, out IFrameBuffer frameBuffer)
        {
            WindowRenderViewInfo castedInfo = info as WindowRenderViewInfo;
            if (castedInfo != null)
            {
                frameBuffer = new WindowFrameBuffer(m_graphicsDeviceManager, castedInfo.Handle, castedInfo.Viewports, (RenderViewFlags)castedInfo.Flags);
                return true;
            }
            else
            {
                frameBuffer = null;
                return false;
            }
        }

        /// <summary>
        /// Window info with a window buffer gives ReallocationRequired if the viewports differ,
        /// else NoChangesRequired. Window info without one gives AllocationRequired. Other info
        /// with a window buffer gives DisposingRequired, and with none gives NoChangesRequired.
        /// </summary>
        public RenderViewResourceRelativityState CheckFrameBufferIsRelativeToInfo(IRenderViewInfo info, IFrameBuffer frameBuffer)
        {
            var castedInfo = info as WindowRenderViewInfo;
            var castedFrameBuffer = frameBuffer as WindowFrameBuffer;
            if (castedInfo != null)
            {
                if (castedFrameBuffer != null)
                {
                    if (!Tools.CameraUtil.AreViewportsEqual(info.Viewports, castedFrameBuffer.Viewports))
                        return RenderViewResourceRelativityState.ReallocationRequired;

                    return RenderViewResourceRelativityState.NoChangesRequired;
                }
                else
                {
                    return RenderViewResourceRelativityState.AllocationRequired;
                }
            }
            else
            {
                if (castedFrameBuffer == null)
                {
                    return RenderViewResourceRelativityState.NoChangesRequired;
                }
                else
                {
                    return RenderViewResourceRelativityState.DisposingRequired;
                }
            }
        }
    }
}
