/*
 * Strategy that overwrites only when the destination's last write time is strictly earlier than
 * the source's; equal times or a newer destination give Skip.
 */
using System;
using System.IO;
using Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors;

namespace Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors
{
	internal class OverwriteOlderOverwritingFileBehavior : AbstractOverwritingFileBehavior
	{
		protected override OverwriteDecision MakeOverwritingDescisionImpl(string sourceFilename, string destinationFilename, OverwriteConfirmCallbackReason reason)
		{
			DateTime sourceTime = File.GetLastWriteTime(sourceFilename);
			// A missing destination reports a very early default time, so it counts as older.
			if (File.GetLastWriteTime(destinationFilename) < sourceTime)
			{
				return OverwriteDecision.Overwrite;
			}
			return OverwriteDecision.Skip;
		}
	}
}
