/*
 * Texture copied into a project basket folder, optionally remembering the source it came from.
 * Resolution prefers the basket copy and falls back to the original, which also supplies the
 * export name, while RelativeFilename stays the basket name. The original is nested in XML under
 * original-texture.
 */
using System;
using System.IO;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    public class ProjectBasketFolderTextureSource : FileTextureSource
    {
        private readonly FileTextureSource m_originalSource;
        public string Filename { get; private set; }

        public ProjectBasketFolderTextureSource(string filename, FileTextureSource originalSource)
        {
            // Throws ArgumentException on null or empty, including a missing filename attribute in
            // FromXml.
            if(string.IsNullOrEmpty(filename))
            {
                throw new ArgumentException("filename");
            }
            Filename = filename;
            m_originalSource = originalSource;
        }

        public static ProjectBasketFolderTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            FileTextureSource originalSource = info.GetCustomElement("original-texture", (FileTextureSource)null);
            return new ProjectBasketFolderTextureSource(filename, originalSource);
        }

        /// <summary>
        /// Overrides the base, which would return the export name; here it stays the
        /// basket-relative name even when an original source exists.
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
            if(m_originalSource != null)
            {
                return m_originalSource.GetPreferredExportFilename();
            }
            return Filename;
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute("filename", Filename);

            if(m_originalSource != null)
            {
                info.AddCustomElement("original-texture", m_originalSource);
            }
        }

        protected override string GetResolvedFilePath()
        {
            var filename = TextureImageLoader.ResolveProjectBasketFolder(Filename);

            // Example: the basket file is missing but an original is set, so the original's
            // FullPath is used; with neither, null is returned and FileTextureSource re-resolves
            // on the next FullPath read.
            if(File.Exists(filename))
            {
                return filename;
            }

            if(m_originalSource != null)
            {
                return m_originalSource.FullPath;
            }

            return null;
        }

        public FileTextureSource OriginalSource
        {
            get { return null; }
        }
    }
}
