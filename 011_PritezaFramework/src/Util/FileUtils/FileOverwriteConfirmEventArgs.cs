using System;
using Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors;

namespace Priteza.Framework.Util.FileUtils
{
    /// <summary>
    /// Asks a handler whether an existing (or read-only, or hidden) file may be overwritten; the
    /// handler writes its answer into ConfirmationResult.
    /// </summary>
    public class FileOverwriteConfirmEventArgs : EventArgs
    {
        public OverwriteConfirmCallbackReason CallbackReason { get; set; }

        public string ExistingFile { get; set; }

        public string NewFile { get; set; }

        public OverwriteDecision ConfirmationResult { get; set; }
    }
}
