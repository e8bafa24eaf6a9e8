/*
 * Texture source for a non-empty name resolved through TextureImageLoader's material library
 * lookup; the name is also the export name, the XML filename attribute and the internal
 * description.
 */
using System;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    public class MaterialLibraryTextureSource : FileTextureSource
    {
        public string Filename { get; private set; }

        /// <summary>
        /// Null or empty names throw ArgumentException, which FromXml hits when the attribute is
        /// absent.
        /// </summary>
        public MaterialLibraryTextureSource(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentException("filename");
            }
            Filename = filename;
        }

        protected override string GetInternalDescription()
        {
            return Filename;
        }

        public static MaterialLibraryTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            return new MaterialLibraryTextureSource(filename);
        }

        protected override string GetPreferredExportFilenameImpl()
        {
            // The base class reduces a rooted name to its file name and fixes the extension
            // against the resolved file.
            return Filename;
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute("filename", Filename);
        }

        protected override string GetResolvedFilePath()
        {
            return TextureImageLoader.ResolveMaterialLibraryTexturePath(Filename);
        }
    }
}
