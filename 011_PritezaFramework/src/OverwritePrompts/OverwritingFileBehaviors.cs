/*
 * Decides what a file copy does when its destination already exists, is read-only or is hidden,
 * through three handlers derived from AbstractOverwritingFileBehavior. PromptOverwriteHandler asks
 * the user in a dialog and turns the answer into an OverwriteDecision. For an "all" answer it also
 * stores a standing behavior in FileUtilsSettings.Current for that reason only. It then sets
 * ActualExecutor to a handler that does not prompt. SkipOverwriteHandler always answers Skip, and
 * ErrorOverwriteHandler never returns, throwing an IOException instead.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors;

namespace OverwritePrompts {
    class PromptOverwriteHandler : AbstractOverwritingFileBehavior {
        protected override OverwriteDecision MakeOverwritingDescisionImpl(
            string sourceFilename,
            string destinationFilename,
            OverwriteConfirmCallbackReason reason) {
            var overwriteDialog = new PromptOverwriteDialog {
                OverwriteConfirmCallbackReason = reason,
                ExistingFilename               = destinationFilename,
                NewFilename                    = sourceFilename
            };

            // When an active form is set, Invoke runs the modal dialog on that form's UI thread
            // and waits for it to close, so the result read below is already set.
            if (FileUtilsSettings.Current.ActiveForm != null) {
                FileUtilsSettings.Current.ActiveForm.Invoke(
                    new MethodInvoker(
                        () => overwriteDialog.ShowDialog(FileUtilsSettings.Current.ActiveForm)));
            }
            else {
                // Without an owner form, the dialog is shown modally on the calling thread.
                overwriteDialog.ShowDialog();
            }

            // Any result not listed here falls back to Skip.
            switch (overwriteDialog.OverwriteConfirmationResult) {
            case OverwriteConfirmationResult.Skip : return OverwriteDecision.Skip;

            case OverwriteConfirmationResult.SkipAll :
                // Only the setting that matches the reason changes, so SkipAll on a read-only file
                // sets ReadonlyFilesBehavior and leaves ExistingFilesBehavior as it was.
                UpdateBehaviors(reason, ExistingFilesBehavior.SkipAll);
                ActualExecutor = new SkipOverwriteHandler();
                return OverwriteDecision.Skip;

            case OverwriteConfirmationResult.Overwrite : return OverwriteDecision.Overwrite;

            case OverwriteConfirmationResult.OverwriteAll :
                UpdateBehaviors(reason, ExistingFilesBehavior.OverwriteAll);
                ActualExecutor = new OverwriteOverwritingFileBehavior();
                return OverwriteDecision.Overwrite;

            // The file in hand is overwritten whatever its age; only the stored behavior and the
            // new executor use the "older" rule.
            case OverwriteConfirmationResult.OverwriteAllOlder :
                UpdateBehaviors(reason, ExistingFilesBehavior.OverwriteOlder);
                ActualExecutor = new OverwriteOlderOverwritingFileBehavior();
                return OverwriteDecision.Overwrite;

            case OverwriteConfirmationResult.Retry : return OverwriteDecision.Retry;

            case OverwriteConfirmationResult.CancelOperation : return OverwriteDecision.CancelOperation;

            default : return OverwriteDecision.Skip;
            }
        }

        /// <summary>
        /// A reason other than these three leaves every setting unchanged.
        /// </summary>
        private static void UpdateBehaviors(OverwriteConfirmCallbackReason reason, ExistingFilesBehavior behavior) {
            switch (reason) {
            case OverwriteConfirmCallbackReason.FileExists :
                FileUtilsSettings.Current.ExistingFilesBehavior = behavior;
                break;

            case OverwriteConfirmCallbackReason.FileReadonly :
                FileUtilsSettings.Current.ReadonlyFilesBehavior = behavior;
                break;

            case OverwriteConfirmCallbackReason.FileHidden :
                FileUtilsSettings.Current.HiddenFilesBehavior = behavior;
                break;
            }
        }
    }

    class SkipOverwriteHandler : AbstractOverwritingFileBehavior {
        protected override OverwriteDecision MakeOverwritingDescisionImpl(
            string sourceFilename,
            string destinationFilename,
            OverwriteConfirmCallbackReason reason) {
            return OverwriteDecision.Skip;
        }
    }

    class ErrorOverwriteHandler : AbstractOverwritingFileBehavior {
        protected override OverwriteDecision MakeOverwritingDescisionImpl(
            string sourceFilename,
            string destinationFilename,
            OverwriteConfirmCallbackReason reason) {
            var s = string.Empty;

            switch (reason) {
            case OverwriteConfirmCallbackReason.FileExists : {
                s = FrameworkStrings.BT_ERROR_FILE_EXISTS;
                break;
            }

            case OverwriteConfirmCallbackReason.FileReadonly : {
                s = FrameworkStrings.BT_ERROR_FILE_READ_ONLY;
                break;
            }

            case OverwriteConfirmCallbackReason.FileHidden : {
                s = FrameworkStrings.BT_ERROR_FILE_HIDDEN;
                break;
            }
            }

            // The message is the reason's text, a period, a line break and then the destination
            // path; it is thrown for every reason.
            throw (new System.IO.IOException(String.Format("{0}.\n{1}", s, destinationFilename)));
        }
    }
}
