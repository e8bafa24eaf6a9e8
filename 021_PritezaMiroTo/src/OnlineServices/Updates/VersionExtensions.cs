using Priteza.CommonInternet.TransferData;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    /// <summary>
    /// Versions as one number, ordered like Version.CompareTo (major, minor, build, revision),
    /// for a quick "is it above" test. Fits major below 9000, minor below 1000, build below
    /// 100000 and revision below 1000000 (a date version's revision is hhmmss).
    /// </summary>
    internal static class VersionExtensions
    {
        public static long ToLong(this Version version)
        {
            if (version == null)
            {
                return 0;
            }
            return (((long)version.Major * 1000 + version.Minor) * 100000 + version.Build) * 1000000 + version.Revision;
        }
    }
}
