namespace Priteza.JALRILIO.Graphics
{
    using System;

    using Priteza.JALRILIO.Scene;

    /// <summary>Represents frame stage resources.</summary>
    public interface IFrameStageResources : IDisposable
    {
        /// <summary>Called by render system before any frame processing.<br/>
        /// Represents case when a render target has been changed or might be changed.</summary>
        /// <param name="scene">Scene.</param>
        void RecreateBuffersPerFrame(Scene scene);
    }
}
