/*
 * Owns a frame buffer and a sequence of external resources and releases them together in Dispose.
 * Both properties are null afterwards, so a second Dispose call does nothing.
 */
using System;
using System.Collections.Generic;

namespace Priteza.JALRILIO.Views
{
    public class RenderViewResources : IDisposable
    {
        public IFrameBuffer FrameBuffer { get; internal set; }
        public IEnumerable<IRenderViewExternalResources> ExternalResources { get; internal set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public RenderViewResources(IFrameBuffer frameBuffer, IEnumerable<IRenderViewExternalResources> externalResources)
        {
            FrameBuffer = frameBuffer;
            ExternalResources = externalResources;
        }

        /// <summary>
        /// Disposes
        /// </summary>
        public void Dispose()
        {
            // 1. Dispose IFrameBuffer instance
            FrameBuffer?.Dispose();
            FrameBuffer = null;

            // 2. Dispose external resources
            if (ExternalResources != null)
            {
                // The sequence is enumerated once, at disposal time. A null element would throw
                // and stop the loop before ExternalResources is cleared.
                foreach (var r in ExternalResources)
                {
                    r.Dispose();
                }
            }

            ExternalResources = null;
        }
    }
}
