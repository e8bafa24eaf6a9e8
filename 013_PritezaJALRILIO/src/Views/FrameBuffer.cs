/*
 * Declares the contracts for render-view frame buffers and the enums they use. An IRenderViewInfo
 * is passed to an IFrameBufferAllocator, which can create a frame buffer for it or compare it with
 * an existing one. That comparison returns a RenderViewResourceRelativityState. Frame buffers get
 * begin and end calls tagged with a frame index.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System;
using SharpDX;
using GalmeRel;


namespace Priteza.JALRILIO.Views
{
    public interface IFrameBuffer : IDisposable
    {
        string DeviceStatistics
        {
            get;
        }

        /// <summary>
        /// The viewports and flags have the same types as IRenderViewInfo's Viewports and Flags.
        /// </summary>
        void Update(GalmeRel.Rectangle[] viewports, uint flags);
        void OnBeginRender(ulong frameIndex);
        void OnEndRender(ulong frameIndex, FrameCancellationToken cancellationToken);

        void CopyToBitmap(Bitmap bmp);
    }

    public interface IFrameBufferAllocator
    {
        /// <summary>
        /// TryAllocate reports success through its return value, so check the bool before using
        /// frameBuffer.
        /// </summary>
        bool TryAllocate(IRenderViewInfo info, out IFrameBuffer frameBuffer);
        RenderViewResourceRelativityState CheckFrameBufferIsRelativeToInfo(IRenderViewInfo info, IFrameBuffer frameBuffer);
    }

    public interface IRenderViewExternalResources : IDisposable
    {
        GalmeRel.Rectangle[] Viewports
        {
            get;
        }
    }

    public enum RenderViewResourceRelativityState
    {
        NoChangesRequired,
        AllocationRequired,
        DisposingRequired,
        ReallocationRequired
    }

    /// <summary>
    /// The ImmutableObject attribute only tells designers not to edit the properties; it does not
    /// enforce immutability.
    /// </summary>
    [System.ComponentModel.ImmutableObject(true)]
    public interface IRenderViewInfo
    {
        GalmeRel.Rectangle[] Viewports
        {
            get;
        }

        uint Flags
        {
            get;
        }

        ResourceQuality Quality
        {
            get;
        }

        MultiViewportMode MultiViewportMode
        {
            get;
        }

        ViewportsPassMode ViewportsPassMode
        {
            get;
        }
        string ViewID
        {
            get;
        }
    }

    public enum ResourceQuality
    {
        Low,
        Medium,
        High,
        Ultra
    }

    public enum MultiViewportMode
    {
        Monoscopic,
        StereoscopicSideBySide,
        StereoscopicTopAndBottom,
    }

    public enum ViewportsPassMode
    {
        Serial,
        Parallel
    }
}
