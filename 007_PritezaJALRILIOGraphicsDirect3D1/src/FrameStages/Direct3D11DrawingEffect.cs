/*
 * Base for Direct3D 11 drawing effects. It keeps the shared per-frame data and the index of the
 * viewport it draws. It turns that viewport's rectangle from RenderRect into SharpDX viewports.
 */
using GalmeRel;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using static Priteza.JALRILIO.Graphics.Direct3D11.Util;
using Viewport = SharpDX.Viewport;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages
{
    public abstract class Direct3D11DrawingEffect : DrawingEffect
    {
        protected readonly Direct3D11FrameStagesCommonData m_commonData;
        protected readonly int m_viewportIndex;
        protected Direct3D11DrawingEffect(Direct3D11FrameStagesCommonData commonData,
            Profiling.FrameProfiler.FrameProfilingSession profilingSession, Views.FrameCancellationToken cancellationToken, int viewportIndex) :
            base(profilingSession, cancellationToken)
        {
            m_commonData = commonData;
            m_viewportIndex = viewportIndex;
        }
        /// <summary>
        /// Uses only the rectangle's size and sets the origin to zero. A rect at (100, 50) sized
        /// 640x480 gives (0, 0, 640, 480).
        /// </summary>
        protected Viewport GetScreenBufferViewport()
        {
            Rectangle rect = m_commonData.RenderRect[m_viewportIndex];
            return new Viewport(0,0, rect.Width, rect.Height);
        }
        /// <summary>
        /// Keeps the rectangle's offset, so the same rect gives (100, 50, 640, 480) and the
        /// viewport sits at its own position within the whole target.
        /// </summary>
        protected Viewport GetFrameBufferViewport()
        {
            Rectangle rect = m_commonData.RenderRect[m_viewportIndex];
            return new Viewport(rect.X, rect.Y, rect.Width, rect.Height);
        }
    }
}
