/*
 * Callbacks a mental ray service makes into its client: dongle checks, per-session progress,
 * preview tiles, and completion with an abort flag and any error.
 */
using System;

namespace ValvaLix.Renderers
{
    public interface IMentalRayRendererClient : IClientBase
	{
        // checks dongle
		byte[] CheckDongle(byte[] data);
        
		// notifies that a session has ended
        void NotifyRenderingDone(Guid sceneId, bool wasAborted, Exception error);
		
        // notifies that a session has some progress to report
        void NotifyProgress(Guid id, float progress, string stage);
		
        // notifies that a session has a preview tile to show
        void NotifyPreview(Guid id, int x, int y, int width, int height, byte[] bytes);
    }
}
