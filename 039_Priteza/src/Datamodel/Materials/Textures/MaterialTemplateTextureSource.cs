using System.IO;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials.Textures
{
    /// <summary>
    /// Texture in the "Textures" subfolder under MaterialManager.PathToMaterialFolder.
    /// </summary>
    internal sealed class MaterialTemplateTextureSource : FileTextureSource
    {
        private readonly string m_filename;

        public string Filename
        {
            get { return m_filename; }
        }

        public MaterialTemplateTextureSource(string filename)
        {
            m_filename = filename;
        }

        public static MaterialTemplateTextureSource FromXml(XmlDeserializationInfo info)
        {
            string filename = info.GetStringAttribute("filename", null);
            return new MaterialTemplateTextureSource(filename);
        }

        /// <summary>
        /// Reading FullPath here resolves the path when it is not yet known. The base class then
        /// makes the extension match the real file once more.
        /// </summary>
        protected override string GetPreferredExportFilenameImpl()
        {
            // if template filename has no extension use the extension from the real file
            // additionally do not add '.' if one doesn't exist.
            if (!Path.HasExtension(m_filename) && !string.IsNullOrEmpty(FullPath))
            {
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
            // Path.Combine throws on a null name, so a template source made without a name fails
            // when it is resolved.
            return Path.Combine(MaterialManager.PathToMaterialFolder, "Textures", m_filename);
        }
    }
}
