/*
 * Backup texture for saved group objects: the name is resolved through
 * TextureImageLoader.ResolveSavedGroupObjectTexturePath and used unchanged for export and XML.
 */
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    public class SavedGroupObjectTextureSource : FileTextureSource, IBackupTextureSource
    {
        private readonly string m_filename;

        public string Filename { get { return m_filename; } }

        /// <summary>
        /// The name is not checked, so null from a missing XML attribute is stored.
        /// </summary>
        public SavedGroupObjectTextureSource(string filename)
        {
            m_filename = filename;
        }

        public static SavedGroupObjectTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            return new SavedGroupObjectTextureSource(filename);
        }

        protected override string GetPreferredExportFilenameImpl()
        {
            return m_filename;
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute("filename", m_filename);
        }

        protected override string GetResolvedFilePath()
        {
            return TextureImageLoader.ResolveSavedGroupObjectTexturePath(m_filename);
        }

        /// <summary>
        /// Always null, since this type keeps no original source.
        /// </summary>
        public FileTextureSource OriginalSource
        {
            get { return null; }
        }
    }
}
