/*
 * Strategy that always answers Overwrite, ignoring both file names and the reason.
 */
using Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors;

namespace Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors
{
	internal class OverwriteOverwritingFileBehavior : AbstractOverwritingFileBehavior
	{
		protected override OverwriteDecision MakeOverwritingDescisionImpl(string sourceFilename, string destinationFilename, OverwriteConfirmCallbackReason reason)
		{
			return OverwriteDecision.Overwrite;
		}
	}
}
