using System.IO;

namespace Priteza.Framework.Util.FileUtils
{
    /// <summary>
    /// Copies one file, creating the destination folder when it is missing.
    /// </summary>
    public class CopyFileOperation : FileOperation
    {
        private readonly string m_sourceFileName;
        private readonly string m_destinationFileName;
        private readonly bool m_overwrite;

        /// <summary>
        /// Without overwrite, an existing destination file makes Run throw IOException.
        /// </summary>
        public CopyFileOperation(string sourceFileName, string destinationFileName, bool overwrite)
        {
            m_sourceFileName = sourceFileName;
            m_destinationFileName = destinationFileName;
            m_overwrite = overwrite;
        }

        public override void Run()
        {
            string folder = Path.GetDirectoryName(m_destinationFileName);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            // A read-only destination could not be overwritten, so its flag is cleared first.
            if (m_overwrite && File.Exists(m_destinationFileName))
            {
                FileAttributes attributes = File.GetAttributes(m_destinationFileName);
                if ((attributes & FileAttributes.ReadOnly) != 0)
                    File.SetAttributes(m_destinationFileName, attributes & ~FileAttributes.ReadOnly);
            }
            File.Copy(m_sourceFileName, m_destinationFileName, m_overwrite);
        }
    }
}
