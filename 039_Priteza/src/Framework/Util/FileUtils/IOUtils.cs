/*
 * Static helpers for file-system paths and files: recursive sizes and file counts, relative and
 * base path computation, backslash normalization, creating a file together with its folders,
 * collision-avoiding copies, file name and extension checks, and character sanitizing.
 * FixPathSlashes is the shared normalizer behind CutTrailingSlash, AppendTrailingSlash,
 * HasExtension and PathsComparer, so all of them treat forward and doubled slashes alike.
 * CopyFileUnique writes through CreateFileAndPath, which creates any missing parent folders first.
 * The two RemoveProhibited methods share one whitelist and differ only in what they put in place
 * of a rejected character.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using File = System.IO.File;

namespace Priteza.Framework.Util.FileUtils
{
    public static class IOUtils
    {
        /// <summary>
        /// Whitelist of uppercase ASCII letters, digits, space and a few punctuation marks; each
        /// input character is uppercased before the lookup, so lowercase ASCII letters pass too.
        /// </summary>
        private const string s_allowedChars = "-.#!|_0123456789ABCDEFGHIJKLMNOPQRSTVUWXYZ ";

        public static long GetDirectorySize(string path)
        {
            return GetDirectorySize(new DirectoryInfo(path));
        }
        public static long GetFileSize(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            return fi.Length;
        }

        /// <summary>
        /// Sums file lengths at this level, then recurses into every subfolder; any access error
        /// from GetFiles or GetDirectories propagates to the caller.
        /// </summary>
        public static long GetDirectorySize(DirectoryInfo d)
        {
            long size = 0;
            foreach (FileInfo fi in d.GetFiles())
            {
                size += fi.Length;
            }
            foreach (DirectoryInfo di in d.GetDirectories())
            {
                size += GetDirectorySize(di);
            }
            return size;
        }

        /// <summary>
        /// Counts files at every depth but not the folders themselves. Example: a folder with 2
        /// files and one subfolder holding 3 files gives 5.
        /// </summary>
        public static int GetObjectsCount(string path)
        {
            int res = 0;

            foreach (string folder in Directory.GetDirectories(path))
                res += GetObjectsCount(folder);

            res += Directory.GetFiles(path).Length;

            return res;
        }

        public static string MakeRelativePath(string absolutePath, string relativeTo)
        {
            absolutePath = Path.GetFullPath(absolutePath);
            relativeTo = Path.GetFullPath(relativeTo);

            // Segments are compared with ordinal, case-sensitive equality after GetFullPath
            // normalization.
            string[] absDirs = absolutePath.Split(Path.DirectorySeparatorChar);
            string[] relDirs = relativeTo.Split(Path.DirectorySeparatorChar);

            // Get the shortest of the two paths
            int len = absDirs.Length < relDirs.Length ? absDirs.Length : relDirs.Length;

            // Use to determine where in the loop we exited
            int lastCommonRoot = -1;
            int index;

            // Find common root
            for (index = 0; index < len; index++)
            {
                if (absDirs[index] != relDirs[index]) break;
                lastCommonRoot = index;
            }

            // If we didn't find a common prefix then return the absolute path
            if (lastCommonRoot == -1)
            {
                return absolutePath;
            }

            // Build up the relative path
            StringBuilder ret = new StringBuilder();

            // Add on the ..
            for (index = lastCommonRoot + 1; index < relDirs.Length; index++)
            {
                if (relDirs[index].Length > 0) ret.Append($"..{Path.DirectorySeparatorChar}");
            }

            // Add on the folders
            for (index = lastCommonRoot + 1; index < absDirs.Length - 1; index++)
            {
                ret.Append($"{absDirs[index]}{Path.DirectorySeparatorChar}");
            }
            // When the absolute path is itself the common prefix, no final segment is appended;
            // against C:\a\b, C:\a gives ..\ and an identical path gives an empty string.
            if (lastCommonRoot < absDirs.Length - 1) ret.Append(absDirs[absDirs.Length - 1]);

            return ret.ToString();
        }

        /// <summary>
        /// Strips relativePath off the end of fullPath, comparing segments case-insensitively, and
        /// returns what is left with a trailing separator. Example: C:\x\y\z with y\z matches z,
        /// then y, leaving C:\x\.
        /// </summary>
        public static string GetPathBase(string fullPath, string relativePath)
        {

            string[] relativeDirs = relativePath.Split(Path.DirectorySeparatorChar);
            string[] fullDirs = fullPath.Split(Path.DirectorySeparatorChar);

            if (relativeDirs.Length == 0)
            {
                return string.Empty;
            }
            if (fullDirs.Length < relativeDirs.Length)
            {
                return string.Empty;
            }
            // The last segments must match or there is no base; the walk below then stops at the
            // first differing segment and keeps everything before that point.
            if (!relativeDirs[relativeDirs.Length - 1].Equals(fullDirs[fullDirs.Length - 1], StringComparison.InvariantCultureIgnoreCase))
            {
                return string.Empty;
            }

            int curFull = fullDirs.Length - 1;
            int curRel = relativeDirs.Length - 1;

            while (curRel >= 0)
            {
                if (!fullDirs[curFull].Equals(relativeDirs[curRel], StringComparison.InvariantCultureIgnoreCase))
                    break;
                curFull--; curRel--;
            }

            // Build up the base path
            StringBuilder ret = new StringBuilder();

            for (int i = 0; i <= curFull; ++i)
            {
                ret.Append($"{fullDirs[i]}{Path.DirectorySeparatorChar}");
            }

            return ret.ToString();

        }


        /// <summary>
        /// Create file by name. Directory is created too if it not presents.
        /// </summary>
        /// <param name="filename">Filename. Could contains prohibited characters.</param>
        /// <returns>Stream of new written file.</returns>
        public static FileStream CreateFileAndPath(string filename)
        {
            filename = Path.GetFullPath(filename);

            // The search starts at index 2 so that a leading \\ is not counted; a full path with
            // no separator beyond that point is rejected.
            int firstSlash = filename.IndexOf(Path.DirectorySeparatorChar, 2);

            if (firstSlash == -1)
                throw new System.FormatException("Filename was not in correct format");

            string rootPath;
            string folders;

            // For a \\ path the root is \\ plus the next segment and its separator; otherwise it
            // is everything up to the first separator, such as C:\.
            if (filename.StartsWith(@"\\"))
            {
                int secondSlash = filename.IndexOf(Path.DirectorySeparatorChar, 2);
                rootPath = filename.Substring(0, secondSlash + 1);
            }
            else
            {
                int secondSlash = filename.IndexOf(Path.DirectorySeparatorChar);
                rootPath = filename.Substring(0, secondSlash + 1);
            }

            folders = filename.Substring(rootPath.Length);
            if (folders[0] == Path.DirectorySeparatorChar)
                folders = folders.Substring(1);

            // Every prefix of folders that ends just before a separator is created in turn, so the
            // last segment, the file name, is never made a directory. Example: C:\a\b\f.txt
            // creates C:\a and C:\a\b.
            firstSlash = folders.IndexOf(Path.DirectorySeparatorChar);
            while (firstSlash != -1)
            {
                string dir = Path.Combine(rootPath, folders.Substring(0, firstSlash));
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                firstSlash = folders.IndexOf(Path.DirectorySeparatorChar, firstSlash + 1);
            }

            // Creates or overwrites the file; the caller owns the returned stream and must dispose
            // it.
            return File.Create(filename);
        }

        /// <summary>
        /// Accepts \\?\, UNC and "X:\" or "X:/" forms, and "/foo" where '/' is the directory
        /// separator (a rooted path on a machine other than Windows). "C:foo", "\foo" and a bare
        /// "C:" return false.
        /// </summary>
        public static bool IsPathRooted(string path)
        {
            if (Path.DirectorySeparatorChar == '/' && path.StartsWith("/"))
                return true;
            if (path.StartsWith(@"\\?\"))
                return true;
            if (path.StartsWith(@"\\"))
                return true;

            // The length check needs the separator after the colon; only ASCII letters count as
            // drive letters.
            if (path.Length > 2)
            {
                var drives= "qwertyuiopasdfghjklzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM";
                if (drives.IndexOf(path[0]) != -1 && path[1] == ':')
                {
                    if (path[2] == '/' || path[2] == '\\')
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes a \\?\ or \\ prefix, turns every / into \, replaces each pair of backslashes
        /// with one in a single pass (so a run of four becomes two), drops a leading \ from
        /// unprefixed paths, then restores the prefix. Example: \\srv//share/x becomes
        /// \\srv\share\x.
        /// </summary>
        public static string FixPathSlashes(string path)
        {
            bool ex = path.StartsWith(@"\\?\");
            bool uno = !ex && path.StartsWith(@"\\");


            string newPath = path;

            if (ex)
                newPath = newPath.Substring(4);
            else if (uno)
                newPath = newPath.Substring(2);

            newPath = newPath.Replace('/', '\\');
            newPath = newPath.Replace(@"\\", @"\");
            if(!ex && !uno && newPath.StartsWith(@"\"))
                newPath = newPath.Substring(1);


            if (ex)
                newPath = @"\\?\" + newPath;
            else if (uno)
                newPath = @"\\" + newPath;

            return newPath;
        }

        /// <summary>
        /// Paths without % are returned unchanged without consulting the environment.
        /// </summary>
        public static string ReplaseEnvironmentVariable(string path)
        {
            if (!path.Contains("%"))
                return path;
            else
                return Environment.ExpandEnvironmentVariables(path);
        }




        /// <summary>
        /// Trims trailing whitespace from each segment, splitting on the main separator first and
        /// then on the alternate one; leading whitespace stays. Example: C:\my dir \a.txt  becomes
        /// C:\my dir\a.txt.
        /// </summary>
        public static string FixPathEmptySpace(string path)
        {
            return RemoveEmptySpace(RemoveEmptySpace(path, Path.DirectorySeparatorChar), Path.AltDirectorySeparatorChar);
        }


        private static string RemoveEmptySpace(string path, char splitter)
        {

            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            string s = path;


            string[] w = s.Split(splitter);
            s = w[0].TrimEnd();
            for (int i = 1; i < w.Length; i++)
            {
                s = s + splitter + w[i].TrimEnd();
            }

            return s;
        }

        /// <summary>
        /// Delete '\' from end and '\\' connections
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string CutTrailingSlash(string path)
        {
            // Normalizing first means at most one trailing backslash remains to remove. Example:
            // C:/a/ becomes C:\a\ and then C:\a.
            path = FixPathSlashes(path);
            if (path.EndsWith(@"\"))
                path = path.Substring(0, path.Length - 1);
            return path;
        }

        /// <summary>
        /// Add '\' and fix double and forward slashes.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string AppendTrailingSlash(string path)
        {
            // Normalizing first avoids doubling an existing trailing slash written as / or \\.
            path = FixPathSlashes(path);
            if (!path.EndsWith(@"\"))
                path = path + @"\";
            return path;
        }



        /// <summary>
        /// Opens the source read-only and keeps its file name; the stream is disposed once the copy
        /// returns.
        /// </summary>
        public static string CopyFileUnique(string sourceFile, string destinationFolder)
        {
            using (FileStream s = File.OpenRead(sourceFile))
                return CopyFileUnique(s, Path.GetFileName(sourceFile), destinationFolder);
        }

      
        /// <summary>
        /// CopyFileUnique uses this to treat an existing target as the same content, which means
        /// that no copy is made.
        /// </summary>
        private static bool AreSame(FileInfo file, Stream sourceFile)
        {
            //in our case it's enough to compare the lengths
            return (file.Length == sourceFile.Length);
        }

        /// <summary>
        /// Returns the path written or reused, or null on IO or argument errors.
        /// </summary>
        public static string CopyFileUnique(Stream sourceFile, string desiredName, string destinationFolder)
        {
            string targetFisleName = Path.Combine(destinationFolder, desiredName);

            try
            {
                FileInfo fi;
                // Each pass tests the current candidate name: a free name receives the copy, a
                // taken one yields a new candidate with '_' before the extension. The loop
                // condition checks the file just found, not the new candidate, so an existing file
                // of equal length is returned as is. Example: report.pdf exists with a different
                // length, so report_.pdf is tried next.
                do
                {
                    fi = new FileInfo(targetFisleName);
                    if (!fi.Exists)
                    {
                        using (FileStream fs = CreateFileAndPath(targetFisleName))
                            sourceFile.CopyTo(fs);
                        return targetFisleName;
                    }
                    else
                    {
                        targetFisleName = Path.GetFileNameWithoutExtension(fi.FullName) + '_';
                        targetFisleName = Path.Combine(Path.GetDirectoryName(fi.FullName),
                                                                 targetFisleName + Path.GetExtension(fi.FullName));
                    }
                } while (!AreSame(fi, sourceFile));
                return fi.FullName;
            }
            catch (IOException)
            {
                return null;
            }
            catch (ArgumentException) //bad path
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps the directory and drops only the last extension, for example C:\x\a.tar.gz becomes
        /// C:\x\a.tar.
        /// </summary>
        public static string GetFullPathWithoutExtension(string path)
        {
            return Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path));

        }

        /// <summary>
        /// Fails when the path has fewer than n segments; otherwise joins the last n. Example:
        /// a\b\c\d with n = 2 gives c\d, and a trailing separator counts as one empty segment.
        /// </summary>
        public static bool TryGetLastPathComponents(string path, int n, out string result)
        {
            result = null;
            string[] components = path.Split(Path.DirectorySeparatorChar);
            if (components.Length < n)
                return false;
            result = Path.Combine(components.Reverse().Take(n).Reverse().ToArray());
            return true;
        }

        // Filenames allowed on MSDN to be opened by CreateFile()
        private static char[] m_invalidCharsMore = {
                                                       '/', '\\', '^', '*', '?', '|', '<', '>', ':'
                                                   };

        /// <summary>
        /// Rejects null or empty names, characters invalid in paths, separators, wildcards, the
        /// colon and pipe, any ".." anywhere, as in a..b, and the single ".".
        /// </summary>
        public static bool IsValidFileName(string name)
        {
            if (string.IsNullOrEmpty(name) ||
                name.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                return false;
            // Given the check below we don't need to check invalid file chars
            if (name.IndexOfAny(m_invalidCharsMore) != -1 ||
                name.IndexOf("..") != -1 ||
                name == ".")
                return false;
            return true;
        }

        /// <summary>
        /// Two paths are equal when they match after FixPathSlashes, ignoring case, so C:/A/b
        /// equals c:\a\B; the hash lowercases the same normalized form so equal paths hash alike.
        /// </summary>
        public static readonly System.Collections.Generic.IEqualityComparer<string> PathsComparer = new PathsComparerClass();
        private class PathsComparerClass:System.Collections.Generic.IEqualityComparer<string>
        {
            bool System.Collections.Generic.IEqualityComparer<string>.Equals(string x, string y)
            {
                return FixPathSlashes(x).Equals(FixPathSlashes(y), StringComparison.OrdinalIgnoreCase);
            }
            int System.Collections.Generic.IEqualityComparer<string>.GetHashCode(string obj)
            {
                return FixPathSlashes(obj).ToLowerInvariant().GetHashCode();
            }
        }

        /// <summary>
        /// Inserts the postfix between name and extension: C:\x\photo.jpg with _small gives
        /// C:\x\photo_small.jpg.
        /// </summary>
        public static string AddPostfixToFilename(string filename, string postfix)
        {
            return Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + postfix + Path.GetExtension(filename));
        }

        public static bool HasExtension(string filename, params string[] extensions)
        {
            if (filename == null)
                throw new ArgumentNullException("filename");
            if (extensions.Any(extension => extension == null))
                throw new ArgumentNullException("extensions");
            // Each wanted extension is lowercased and given a leading dot before the lookup, so
            // JPG and .jpg both match a.Jpg.
            string extension1 = Path.GetExtension(FixPathSlashes(filename));

            if (extension1 == null)
                return extensions.Contains(string.Empty);

            extension1 = extension1.ToLowerInvariant();
            List<string> extensions1 = new List<string>();
            for (int i = 0; i < extensions.Length; ++i)
            {
                string extension = extensions[i];
                extension = extension.ToLowerInvariant();
                if (!extension.StartsWith("."))
                    extension = "." + extension;
                extensions1.Add(extension);
            }

            return extensions1.Contains(extension1);
        }

        /// <summary>
        /// Returns the extension lowercased without its dot, or an empty string when there is none.
        /// </summary>
        public static string GetExtensionWithoutDot(string filename)
        {
            string extension = Path.GetExtension(filename);
            if (string.IsNullOrEmpty(extension))
                return string.Empty;
            return extension.Substring(1).ToLowerInvariant();
        }

        /// <summary>
        /// Only the six listed extensions are accepted; anything else, jpeg included, throws
        /// FormatException.
        /// </summary>
        public static ImageFormat GetImageFormatFromName(string fileName)
        {
            switch (GetExtensionWithoutDot(fileName))
            {
                case "jpg":
                    return ImageFormat.Jpeg;
                case "png":
                    return ImageFormat.Png;
                case "bmp":
                    return ImageFormat.Bmp;
                case "gif":
                    return ImageFormat.Gif;
                case "tiff":
                    return ImageFormat.Tiff;
                case "tif":
                    return ImageFormat.Tiff;
            }
            throw new FormatException("Image format not allowed");

        }


        //remove symbol that can't be showen in crystal in label
        public static string RemoveProhibitedCharsToSpecialSymbol(string str)
        {
            string res = "";
            foreach (var item in str)
            {
                if (s_allowedChars.Contains(item
                                  .ToString(CultureInfo.InvariantCulture)
                                  .ToUpper(CultureInfo.InvariantCulture)))
                {
                    res += item.ToString();
                }
                else
                {
                    res += '_';
                }
            }
            return res;
        }




        /// <summary>
        /// Puts a hex digit in place of each rejected character, taken from a fresh GUID with its
        /// dashes removed and held in md5, so output differs between calls. The digit index follows
        /// the character position modulo 32. Example: in a:b the colon at position 1 becomes
        /// md5[1].
        /// </summary>
        public static string RemoveProhibitedChars(string str)
        {
            string res = "";
            var md5 = Guid.NewGuid().ToString().Replace("-", "");
            int charIndex = 0;
            foreach (var item in str)
            {
                if (s_allowedChars.Contains(item
                                  .ToString(CultureInfo.InvariantCulture)
                                  .ToUpper(CultureInfo.InvariantCulture)))
                {
                    res += item.ToString();
                }
                else
                {
                    res += md5[charIndex];
                }
                charIndex++;
                if (charIndex >= md5.Length)
                    charIndex = 0;
            }
            return res;
        }

    }
}
