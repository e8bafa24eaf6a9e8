namespace Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors
{
    /// <summary>
    /// What to do with overwriting individual file.
    /// </summary>
    public enum OverwriteDecision
    {
        /// <summary>
        /// Don't do anything.
        /// </summary>
        Skip,

        /// <summary>
        /// Write to file.
        /// </summary>
        Overwrite,

        /// <summary>
        /// Retry
        /// </summary>
        Retry,

        /// <summary>
        /// Don't do anything. And stop all other operations of this type.
        /// </summary>
        CancelOperation
    }
}
