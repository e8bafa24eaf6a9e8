namespace Priteza.MiroTo.OnlineServices
{
    /// <summary>
    /// Codes the sharing service answers an upload permission request with, besides 10 (allowed)
    /// and 40 (the user's disk space is full). In steps of ten like the service's other codes.
    /// </summary>
    public enum UploadErrorCodes
    {
        SupportTimeHasExpired = 20,
        ReachedMaxElementUploads = 30,
        UploadVersionRestrictedItem = 50,
        UploadVersionRestricted = 60,
        RestrictedVersion = 70,
        UploadPermissionDeniedByAdmin = 80
    }
}
