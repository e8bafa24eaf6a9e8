/*
 * Declares the single callback every renderer client shares: a server-started notice.
 */
using ValvaLix.Renderers;

namespace ValvaLix.Renderers
{
	// This is the interface with the shared methods between any type of client
	public interface IClientBase
	{
		void NotifyServerStarted(string serverPipeName);
	}
}
