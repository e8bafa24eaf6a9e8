/*
 * Texture stored in a static basket folder, with an optional original source. Resolution tries the
 * shared basket path, then the current user's basket path, then the original; the original also
 * supplies the export name and is written into XML as original-texture, while RelativeFilename
 * stays the basket name.
 */
using System;
using System.IO;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Datamodel.Materials.Textures
{
    public class StaticBasketFolderTextureSource : FileTextureSource
    {
        private readonly FileTextureSource m_originalSource;
        public string Filename { get; private set; }

        public FileTextureSource OriginalSource
        {
            get { return m_originalSource; }
        }

        public StaticBasketFolderTextureSource(string filename, FileTextureSource originalSource)
        {
            // Null or empty names throw ArgumentException, which a missing attribute in FromXml
            // triggers.
            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentException("filename");
            }
            Filename = filename;
            m_originalSource = originalSource;
        }

        public static StaticBasketFolderTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            FileTextureSource originalSource = info.GetCustomElement("original-texture", (FileTextureSource)null);
            return new StaticBasketFolderTextureSource(filename, originalSource);
        }

        /// <summary>
        /// Keeps the basket-relative name instead of the base's export name.
        /// </summary>
        public override string RelativeFilename
        {
            get
            {
                return Filename;
            }
        }

        protected override string GetPreferredExportFilenameImpl()
        {
            if (m_originalSource != null)
            {
                return m_originalSource.GetPreferredExportFilename();
            }
            return Filename;
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute("filename", Filename);

            if (m_originalSource != null)
            {
                info.AddCustomElement("original-texture", m_originalSource);
            }
        }

        protected override string GetResolvedFilePath()
        {
            // Both candidate paths pass through IOUtils.FixPathEmptySpace before the existence
            // check.
            var filename = IOUtils.FixPathEmptySpace(TextureImageLoader.ResolveStaticBasketFolder(Filename));
            if (File.Exists(filename))
            {
                return filename;
            }

            var currUserFile = IOUtils.FixPathEmptySpace(TextureImageLoader.ResolveCurrentUserStaticBasketFolder(Filename));
            if (File.Exists(currUserFile))
            {
                return currUserFile;
            }

            // Example: neither basket copy exists and an original is set, so its FullPath is used;
            // with no original the result is null and resolution is retried on the next FullPath
            // read.
            if (m_originalSource != null)
            {
                return m_originalSource.FullPath;
            }

            return null;
        }
    }
}
