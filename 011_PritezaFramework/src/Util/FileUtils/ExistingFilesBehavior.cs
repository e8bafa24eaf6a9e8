namespace Priteza.Framework.Util.FileUtils
{
    /// <summary>
    /// ThrowException is 0 and therefore the default.
    /// </summary>
    public enum ExistingFilesBehavior
    {
        ThrowException,
        PromptUser,
        OverwriteAll,
        OverwriteOlder,
        SkipAll,
        //  Next time, call the callback. This is useful, when VSIF container is compressed. In such case, there is no way to tell, whether the particular entity has been modified just by modification date. The result of overwriting depends on the compression level; if compression level = None, resuls will be causulistic. Otherwise there will be no change at all.
        ExecuteCallback,
        //  Always overwrite, like OverwriteAll.
        Overwrite,
        //  Keep the existing file and write the new one under a free name beside it.
        CreateNewDestinationName,
        //  Always copy over the existing file.
        Copy,
        //  Copy over the existing file only when it is older, like OverwriteOlder.
        CopyIfNewer
    }
}
