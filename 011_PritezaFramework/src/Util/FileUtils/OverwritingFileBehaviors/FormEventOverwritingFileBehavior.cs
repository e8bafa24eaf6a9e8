/*
 * Strategy that hands the overwrite decision to an event-handler callback. It packs the file names
 * and reason into event args, calls the handler synchronously, and returns whatever
 * ConfirmationResult the handler leaves.
 */
using System;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors;

namespace Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors
{
	internal class FormEventOverwritingFileBehavior : AbstractOverwritingFileBehavior
	{
		private readonly EventHandler<FileOverwriteConfirmEventArgs> callback;
		
		public FormEventOverwritingFileBehavior(EventHandler<FileOverwriteConfirmEventArgs> callback)
		{
			if (callback == null)
				throw new ArgumentNullException("callback");

			this.callback = callback;
		}

		protected override OverwriteDecision MakeOverwritingDescisionImpl(string sourceFilename, string destinationFilename, 
							  OverwriteConfirmCallbackReason reason)
		{
			// The destination becomes ExistingFile and the source becomes NewFile; starting at
			// Skip means a handler that sets nothing yields Skip.
			FileOverwriteConfirmEventArgs args = new FileOverwriteConfirmEventArgs
			{
				CallbackReason = reason,
				ExistingFile = destinationFilename,
				NewFile = sourceFilename,
				ConfirmationResult = OverwriteDecision.Skip
			};
			// An exception from the handler propagates out to the caller.
			callback(this, args);
			return args.ConfirmationResult;
		}
	}
}
