/*
 * Texture backed by a file the user picked, stored as a rooted path that is used directly as the
 * resolved path, the XML attribute and the raw export name.
 */
using System;
using System.IO;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Datamodel.Materials.Textures
{
    public sealed class UserImageTextureSource : FileTextureSource
    {
        private readonly string m_filename;

        public string Filename
        {
            get { return m_filename; }
        }

        public UserImageTextureSource(string filename)
        {
            // Only rooted paths are accepted, so FromXml throws ArgumentException when the
            // attribute holds a relative path.
            if (!IOUtils.IsPathRooted(filename))
            {
                throw new ArgumentException("Path must be rooted.");
            }

            m_filename = filename;
        }

        public static UserImageTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            return new UserImageTextureSource(filename);
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute("filename", m_filename);
        }

        protected override string GetResolvedFilePath()
        {
            return m_filename;
        }


        protected override string GetPreferredExportFilenameImpl()
        {
            // The base method reduces this rooted path to its file name, e.g. C:\Pics\wood.png
            // exports as wood.png.
            return m_filename;
        }
    }
}
