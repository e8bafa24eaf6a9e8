/*
 * Reasons for asking overwrite confirmation: the file exists, is read-only, or is hidden.
 */
namespace Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors
{
   public enum OverwriteConfirmCallbackReason
    {
        FileExists,
        FileReadonly,
        FileHidden
    }
}
