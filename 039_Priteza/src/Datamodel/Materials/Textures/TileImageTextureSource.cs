/*
 * Texture source for a non-empty tile image name resolved through
 * TextureImageLoader.ResolveTileTexturePath, with an export name that borrows the resolved file's
 * extension when the stored name has none.
 */
using System;
using System.IO;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    public sealed class TileImageTextureSource : FileTextureSource
    {
        private readonly string m_filename;

        public string Filename
        {
            get { return m_filename; }
        }

        /// <summary>
        /// Null or empty names throw ArgumentException, so FromXml fails when the attribute is
        /// missing.
        /// </summary>
        public TileImageTextureSource(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentException("filename");
            }

            m_filename = filename;
        }

        protected override string GetInternalDescription()
        {
            return Filename;
        }

        public static TileImageTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            return new TileImageTextureSource(filename);
        }

        protected override string GetPreferredExportFilenameImpl()
        {
            // if template filename has no extension use the extension from the real file
            // additionally do not add '.' if one doesn't exist.
            if (!Path.HasExtension(m_filename) && !string.IsNullOrEmpty(FullPath))
            {
                // Example: the name oak resolving to a path ending in oak.jpg exports as oak.jpg;
                // the base method then sees matching extensions and adds nothing. Reading FullPath
                // here may trigger resolution.
                return m_filename + Path.GetExtension(FullPath);
            }
            // otherwise just use the extension saved in the filename
            return m_filename;
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute("filename", m_filename);
        }

        protected override string GetResolvedFilePath()
        {
            return TextureImageLoader.ResolveTileTexturePath(m_filename);
        }
    }
}
