/*
 * Texture source whose filename is resolved by TextureImageLoader.ResolveLegacyPath and reused
 * unchanged for export and XML.
 */
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    public class OldVersionFileTextureSource : FileTextureSource
    {
        public string Filename { get; private set; }

        /// <summary>
        /// The name is not checked, so a missing XML attribute leaves it null.
        /// </summary>
        public OldVersionFileTextureSource(string filename)
        {
            Filename = filename;
        }

        public static OldVersionFileTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            return new OldVersionFileTextureSource(filename);
        }

        protected override string GetPreferredExportFilenameImpl()
        {
            return Filename;
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute("filename", Filename);
        }

        protected override string GetResolvedFilePath()
        {
            return TextureImageLoader.ResolveLegacyPath(Filename);
        }
    }
}
