using System.IO;
using System.IO.Compression;

namespace TilingFunctionality
{
    /// <summary>The favourites folder packed into a zip file, to be taken to another machine.</summary>
    public static class Favorites
    {
        public static void CreateArchive(string zipFileName, string sourceDirectory)
        {
            if (string.IsNullOrEmpty(zipFileName) || !Directory.Exists(sourceDirectory))
                return;
            if (File.Exists(zipFileName))
                File.Delete(zipFileName);
            ZipFile.CreateFromDirectory(sourceDirectory, zipFileName);
        }
    }
}
