/*
 * Callbacks a Neuray service makes into its client, including completion statistics.
 */
using System;

namespace ValvaLix.Renderers
{
	public interface INeurayRendererClient : IClientBase
	{
		byte[] CheckDongle(byte[] data);

		void NotifyRenderingDone(Guid sceneId, bool wasAborted, Exception error, double imageError, int framesRendered);
	}
}
