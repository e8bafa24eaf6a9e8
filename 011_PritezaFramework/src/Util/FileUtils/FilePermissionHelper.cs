/*
 * Tests whether the process can write to a directory, or to the files in it, by actually opening
 * for write instead of reading access rules. Both checks treat a missing directory as writable.
 * They return false only on UnauthorizedAccessException, and any other exception falls through to
 * true.
 */
using System;
using System.IO;

namespace Priteza.Framework.Util.FileUtils
{
    public class FilePermissionHelper
    {
        public static bool CheckWriteAccessToDirectory(string directoryPath)
        {
            try
            {
                if (!Directory.Exists(directoryPath))
                {
                    // directory doesn't exist
                    return true;
                }

                // Creates a randomly named file with a one-byte buffer and DeleteOnClose, so the
                // probe removes itself when the using block disposes the stream.
                using (File.Create(
                    Path.Combine(directoryPath, Path.GetRandomFileName()),
                    1, FileOptions.DeleteOnClose))
                { }
            }
            catch (System.UnauthorizedAccessException e)
            {
                return false;
            }
            catch { }

            return true;
        }

        public static bool CheckWriteAccessToFileInDirectory(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    return true;
                }
                string[] files = Directory.GetFiles(path);
                foreach (var file in files)
                {
                    // Opening each file for exclusive write and closing it at once tests access
                    // without changing content. A file held open by another process throws
                    // IOException, which ends the loop and returns true.
                    using (FileStream fileStream = File.Open(file, FileMode.Open, FileAccess.Write, FileShare.None)) { }
                }
            }
            catch (System.UnauthorizedAccessException e)
            {
                return false;
            }
            catch { }

            return true;
        }
    }
}
