/*
 * Base for textures stored as files on disk: each subclass decides how its name becomes a path and
 * which name to export, and this class caches the resolved path and builds streams, time stamps,
 * equality and export names from it. Reading FullPath triggers resolution the first time.
 * GetStream copies the whole file into memory so no file handle stays open.
 */
using System;
using System.Diagnostics;
using System.IO;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Datamodel.Materials.Textures
{
    [DebuggerDisplay("FullPath: {FullPath}; RelativePath: {RelativeFilename}")]
    public abstract class FileTextureSource : TextureSource<FileTextureSource>
    {

        /// <summary>
        /// Cached result of GetResolvedFilePath; null or whitespace means not yet resolved, so a
        /// failed resolution is retried on every read of FullPath.
        /// </summary>
        private string m_fullPath;
        protected abstract string GetResolvedFilePath();
        protected abstract string GetPreferredExportFilenameImpl();

        public string FullPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(m_fullPath))
                {
                    m_fullPath = GetResolvedFilePath();
                }
                return m_fullPath;
            }
        }

        protected virtual string GetInternalDescription()
        {
            return string.Empty;
        }

        public virtual string RelativeFilename
        {
            get { return GetPreferredExportFilename(); }
        }

        /// <summary>
        /// The generic Equals has already checked that both are the same concrete type, so two
        /// instances are equal when their resolved paths match.
        /// </summary>
        protected override bool EqualsImpl(FileTextureSource other)
        {
            return Equals(FullPath, other.FullPath);
        }

        protected override int GetHashCodeImpl()
        {
            if (FullPath == null)
            {
                // Zero for an unresolved path keeps the hash consistent with Equals, where two
                // null paths compare equal.
                return 0;
            }
            return FullPath.GetHashCode();
        }

        public sealed override string GetPreferredExportFilename()
        {
            string result = GetPreferredExportFilenameImpl();
            // Example: the impl gives C:\Tex\oak and FullPath ends in .JPG; the rooted name
            // becomes oak, the extensions differ, so oak.JPG is returned. If FullPath is null the
            // appended extension is null and the name is left as it is.
            if (IOUtils.IsPathRooted(result))
            {
                result = Path.GetFileName(result);
            }
            var extension = Path.GetExtension(FullPath);
            extension = extension ?? string.Empty;
            if (!extension.Equals(Path.GetExtension(result), StringComparison.InvariantCultureIgnoreCase))
            {
                result += Path.GetExtension(FullPath);
            }
            return result;
        }

        public override Stream GetStream()
        {
            if (string.IsNullOrEmpty(FullPath))
            {
                return null;
            }

            try
            {
                // only open if file exists
                if (!File.Exists(FullPath))
                {
                    return null;
                }
                
                // Copying into a MemoryStream closes the file before returning, and the copy is
                // rewound so callers read from the start.
                using (var fs = File.OpenRead(FullPath))
                {
                    MemoryStream ms = new MemoryStream();
                    fs.CopyTo(ms);
                    ms.Seek(0, SeekOrigin.Begin);
                    return ms;
                }
            }
            catch(IOException)
            {
                // if something went wrong do not handle the problem but invalidate the
                // remembered path and retry
                m_fullPath = null;
                // Second attempt after re-resolving, without the existence check; another
                // IOException gives null, while exceptions other than IOException reach the
                // caller.
                try
                {
                    if (string.IsNullOrEmpty(FullPath))
                    {
                        return null;
                    }
                    using (var fs = File.OpenRead(FullPath))
                    {
                        MemoryStream ms = new MemoryStream();
                        fs.CopyTo(ms);
                        ms.Seek(0, SeekOrigin.Begin);
                        return ms;
                    }
                }
                catch (IOException)
                {
                    return null;
                }
            }
        }

        public override DateTime GetTimeStamp()
        {
            // LastWriteTime is local time; FullPath is passed straight to FileInfo.
            var info = new FileInfo(FullPath);
            return info.LastWriteTime;
        }

        public override string ToString()
        {
            return "FileTextureSource: " + FullPath;
        }
    }
}
