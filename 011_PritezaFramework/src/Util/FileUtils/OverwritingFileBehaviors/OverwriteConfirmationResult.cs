using System.Linq;

namespace Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors
{
    /// <summary>
    /// Possible result of confirmation, when retrieved from callback OverwriteFileConfirmCallback.
    /// </summary>
    public enum OverwriteConfirmationResult
    {
        // No
        Skip,
        
        // NoToAll
        SkipAll,
        
        // Yes
        Overwrite,
        
        // YesToAll
        OverwriteAll,
        
        // YesToAllOlder
        OverwriteAllOlder,

        /// <summary>
        /// Try the same file again.
        /// </summary>
        Retry,
        
        // Cancel
        CancelOperation
    }
}
