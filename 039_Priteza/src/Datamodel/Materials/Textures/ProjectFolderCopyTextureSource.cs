/*
 * Backup copy of a texture in the project folder, optionally tied to the source it was copied
 * from. Resolution uses the original's file while it still exists and only then the project folder
 * copy, the reverse order of the basket sources; the original is saved in XML as original-texture.
 */
using System;
using System.IO;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    public sealed class ProjectFolderCopyTextureSource : FileTextureSource, IBackupTextureSource
    {
        private readonly string m_filename;
        private readonly FileTextureSource m_textureSource;

        public string Filename
        {
            get { return m_filename; }
        }

        public FileTextureSource OriginalSource
        {
            get { return m_textureSource; }
        }

        public ProjectFolderCopyTextureSource(string filename, FileTextureSource textureSource)
        {
            // Null and empty names both throw ArgumentNullException.
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentNullException("filename");

            m_filename = filename;
            m_textureSource = textureSource;
        }

        /// <summary>
        /// No original source: OriginalSource is null and resolution always goes to the project
        /// folder.
        /// </summary>
        public ProjectFolderCopyTextureSource(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentNullException("filename");

            m_filename = filename;
        }

        public static ProjectFolderCopyTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            FileTextureSource originalSource = info.GetCustomElement("original-texture", (FileTextureSource)null);
            return new ProjectFolderCopyTextureSource(filename, originalSource);
        }

        protected override string GetPreferredExportFilenameImpl()
        {
            // Drops the prefix plus the following separator: Data\TileImages is 15 characters, so
            // removing 16 turns Data\TileImages\oak.jpg into oak.jpg; the TextureImages case
            // removes 19 the same way. The prefix tests ignore case.
            if (m_filename.StartsWith(@"Data\TileImages", StringComparison.OrdinalIgnoreCase))
            {
                return m_filename.Remove(0, 16);
            }
            if (m_filename.StartsWith(@"Data\TextureImages", StringComparison.OrdinalIgnoreCase))
            {
                return m_filename.Remove(0, 19);
            }
            return m_filename;
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute("filename", m_filename);

            if (m_textureSource != null)
            {
                info.AddCustomElement("original-texture", m_textureSource);
            }
        }

        protected override string GetResolvedFilePath()
        {
            // Reading the original's FullPath may resolve and cache its own path.
            if (m_textureSource != null && File.Exists(m_textureSource.FullPath))
            {
                return m_textureSource.FullPath;
            }

            return TextureImageLoader.ResolvePathInProjectFolder(m_filename);
        }
    }
}
