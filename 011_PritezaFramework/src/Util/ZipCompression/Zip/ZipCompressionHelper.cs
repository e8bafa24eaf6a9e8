using System.IO;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;

namespace Priteza.Framework.Util.ZipCompression.Zip
{
    /// <summary>
    /// Packs a folder into a zip file and unpacks a zip file into a folder (SharpZipLib's FastZip).
    /// The filters are wildcards as the callers write them ("*.tile;*.xml"); an empty filter or "*"
    /// takes every file or folder.
    /// </summary>
    public class ZipCompressionHelper
    {
        /// <summary>
        /// Whether CreateZip and ExtractZip also take the folders that hold no file.
        /// </summary>
        public bool CreateEmptyDirectories { get; set; }

        /// <summary>
        /// Raised while CreateZip packs a file: the file and how much of it is done (0-100).
        /// </summary>
        public event System.EventHandler<ZipProgressEventArgs> Progress;

        /// <summary>
        /// Zips the files of sourceDirectory (and of its subfolders with recurse) that match fileFilter into
        /// zipFileName, replacing that file, leaving out those with an extension of excludedExtensions (";"-separated,
        /// as ".temp"). With includeRootFolder the entries stand in a folder named as sourceDirectory, as a project
        /// archive holds its project folder. Folders without files get an entry when CreateEmptyDirectories is set.
        /// </summary>
        public void CreateZip(string zipFileName, string sourceDirectory, bool recurse, string excludedExtensions, string fileFilter, bool includeRootFolder)
        {
            FastZipEvents events = new FastZipEvents();
            // Each file's progress is passed on as it is packed (SharpZipLib's FastZip events).
            events.Progress = (sender, e) => Progress?.Invoke(this, new ZipProgressEventArgs(e.Name, e.PercentComplete));
            events.ProgressInterval = System.TimeSpan.FromMilliseconds(200);
            FastZip fastZip = new FastZip(events);
            fastZip.CreateEmptyDirectories = CreateEmptyDirectories;
            string filter = ToRegexFilter(fileFilter), directoryFilter = null;
            if (includeRootFolder)
            {
                // The folder's parent is zipped, its files and folders only those within the folder.
                string folder = Path.GetFullPath(sourceDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string within = "^" + Regex.Escape(folder + Path.DirectorySeparatorChar);
                filter = filter == null ? within : within + filter.Replace(";^", ";" + within).Substring(1);
                directoryFilter = "^" + Regex.Escape(folder) + "($|" + Regex.Escape(Path.DirectorySeparatorChar.ToString()) + ")";
                sourceDirectory = Path.GetDirectoryName(folder);
            }
            if (!string.IsNullOrEmpty(excludedExtensions))
            {
                foreach (string extension in excludedExtensions.Split(';'))
                {
                    filter = (filter == null ? "" : filter + ";") + "-" + Regex.Escape(extension.Trim()) + "$";
                }
            }
            fastZip.CreateZip(zipFileName, sourceDirectory, recurse, filter, directoryFilter);
        }

        /// <summary>
        /// Unpacks every entry of zipFileName into targetDirectory, overwriting files already there.
        /// </summary>
        public void ExtractZip(string zipFileName, string targetDirectory)
        {
            ExtractZip(zipFileName, targetDirectory, null, null);
        }

        /// <summary>
        /// Unpacks the entries of zipFileName that pass the filters into targetDirectory.
        /// </summary>
        public void ExtractZip(string zipFileName, string targetDirectory, string fileFilter, string directoryFilter)
        {
            FastZip fastZip = new FastZip();
            fastZip.CreateEmptyDirectories = CreateEmptyDirectories;
            fastZip.ExtractZip(zipFileName, targetDirectory, FastZip.Overwrite.Always, null, ToRegexFilter(fileFilter), ToRegexFilter(directoryFilter), true);
        }

        /// <summary>
        /// FastZip filters are regular expressions: "*.xml" becomes "^.*\.xml$", patterns stay
        /// separated by ';', and an empty filter or "*" becomes null (no filter).
        /// </summary>
        private static string ToRegexFilter(string wildcards)
        {
            if (string.IsNullOrEmpty(wildcards) || wildcards == "*")
            {
                return null;
            }
            string[] patterns = wildcards.Split(';');
            for (int i = 0; i < patterns.Length; i++)
            {
                patterns[i] = "^" + Regex.Escape(patterns[i].Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            }
            return string.Join(";", patterns);
        }
    }

    public class ZipProgressEventArgs : System.EventArgs
    {
        public ZipProgressEventArgs(string fileName, double percent)
        {
            FileName = fileName;
            Percent = percent;
        }

        public string FileName { get; }

        public double Percent { get; }
    }
}
