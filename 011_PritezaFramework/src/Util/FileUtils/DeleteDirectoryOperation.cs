using System.IO;

namespace Priteza.Framework.Util.FileUtils
{
    /// <summary>
    /// Deletes a folder with everything in it, either to the recycle bin or for good. A missing
    /// folder is nothing to do.
    /// </summary>
    public class DeleteDirectoryOperation : FileOperation
    {
        private readonly string m_path;
        private readonly bool m_toRecycleBin;

        public DeleteDirectoryOperation(string path, bool toRecycleBin)
        {
            m_path = path;
            m_toRecycleBin = toRecycleBin;
        }

        public override void Run()
        {
            if (!Directory.Exists(m_path))
                return;
            if (m_toRecycleBin)
            {
                Recycler.Delete(m_path);
                return;
            }
            // Read-only files would make the recursive delete fail.
            foreach (string file in Directory.GetFiles(m_path, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(m_path, true);
        }
    }
}
