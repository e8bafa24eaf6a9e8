/*
 * Base for overwrite-decision strategies, where an instance can pass the decision on to another
 * instance through ActualExecutor. The public entry point follows that chain and runs the last
 * instance's implementation.
 */
namespace Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors
{
	internal abstract class AbstractOverwritingFileBehavior
	{
		protected AbstractOverwritingFileBehavior() { ActualExecutor = this; }

		public OverwriteDecision MakeOverwritingDescision(string sourceFilename, string destinationFilename, OverwriteConfirmCallbackReason reason)
		{
			// Caches the end of the chain so later calls skip the intermediate links; the chain
			// must end at an instance that points to itself.
			ActualExecutor = ResolveActualExecutor();

			return ActualExecutor.MakeOverwritingDescisionImpl(sourceFilename, destinationFilename, reason);
		}

		protected AbstractOverwritingFileBehavior ActualExecutor { get; set; }

		private AbstractOverwritingFileBehavior ResolveActualExecutor()
		{
			if (ActualExecutor == this)
			{
				return this;
			}

			return ActualExecutor.ResolveActualExecutor();
		}

		protected abstract OverwriteDecision MakeOverwritingDescisionImpl(string sourceFilename, string destinationFilename, OverwriteConfirmCallbackReason reason);
	}
}
