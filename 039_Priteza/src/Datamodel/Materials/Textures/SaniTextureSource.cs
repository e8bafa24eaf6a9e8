/*
 * Texture source for a non-empty name resolved through TextureImageLoader.ResolveSaniTexturePath;
 * the name serves as export name, XML attribute and internal description.
 */
using System;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    public class SaniTextureSource : FileTextureSource
    {
        public string Filename { get; private set; }

        /// <summary>
        /// Null or empty names throw ArgumentException, so FromXml fails when the attribute is
        /// missing.
        /// </summary>
        public SaniTextureSource(string filename)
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

        public static SaniTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            return new SaniTextureSource(filename);
        }

        /// <summary>
        /// The base class keeps only the file name of a rooted value and appends the resolved
        /// extension when it differs.
        /// </summary>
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
            return TextureImageLoader.ResolveSaniTexturePath(Filename);
        }
    }
}
