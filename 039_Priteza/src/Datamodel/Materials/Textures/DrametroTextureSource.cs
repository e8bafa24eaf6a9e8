/*
 * Texture source keyed by a non-empty name; FileTextureSource caches the resolved path, and the
 * same name is used for export and for XML.
 */
using System;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    /// <summary>
    /// Texture looked up by name through TextureImageLoader.ResolveDrametroTexturePath.
    /// </summary>
    public sealed class DrametroTextureSource : FileTextureSource
    {
        private readonly string m_filename;

        public string Filename
        {
            get { return m_filename; }
        }

        /// <summary>
        /// Null or empty names throw ArgumentException, so FromXml throws when the filename
        /// attribute is missing.
        /// </summary>
        public DrametroTextureSource(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentException("filename");
            }

            m_filename = filename;
        }

        public static DrametroTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            return new DrametroTextureSource(filename);
        }

        protected override string GetPreferredExportFilenameImpl()
        {
            // The stored name itself; the base class strips any rooted directory and appends the
            // resolved file's extension when it differs.
            return m_filename;
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute("filename", m_filename);
        }

        protected override string GetResolvedFilePath()
        {
            return TextureImageLoader.ResolveDrametroTexturePath(m_filename);
        }
    }
}
