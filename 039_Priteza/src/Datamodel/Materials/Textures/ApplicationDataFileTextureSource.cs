/*
 * Texture source for a file named relative to application data, resolved through
 * TextureImageLoader the first time FullPath is read and then cached by FileTextureSource. The
 * name is not checked here, so null or empty names are accepted.
 */
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    public sealed class ApplicationDataFileTextureSource : FileTextureSource
    {
        private readonly string m_filename;

        public string Filename
        {
            get { return m_filename; }
        }

        public ApplicationDataFileTextureSource(string filename)
        {
            m_filename = filename;
        }

        public static ApplicationDataFileTextureSource FromXml(XmlDeserializationInfo info)
        {
            // A missing attribute yields null, which this constructor stores without complaint.
            string filename = info.GetStringAttribute("filename", null);
            return new ApplicationDataFileTextureSource(filename);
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
            return TextureImageLoader.ResolveApplicationDataTexturePath(m_filename);
        }

        public override string ToString()
        {
            return "ApplicationDataFileTextureSource: " + m_filename;
        }
    }
}
