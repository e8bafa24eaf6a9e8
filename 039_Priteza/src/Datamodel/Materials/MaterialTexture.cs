/*
 * Represents a material parameter whose value is a texture source. Two instances are equal when
 * both are MaterialTexture and their sources are equal by object.Equals, which also makes two null
 * sources equal; the hash follows the source's. ToXml writes no texture-info element for a null
 * source, and FromXml reads that absence back as a null source.
 */
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
    public sealed class MaterialTexture : MaterialParameterValue
    {
        private readonly ITextureSource m_textureSource;

        public MaterialTexture(ITextureSource textureSource)
        {
            m_textureSource = textureSource;
        }

        public ITextureSource Source
        {
            get { return m_textureSource; }
        }

        public override int GetHashCode()
        {
            return m_textureSource != null ? m_textureSource.GetHashCode() : 0;
        }

        public override bool Equals(MaterialParameterValue other)
        {
            if (other == null)
            {
                return false;
            }
            if (other.GetType() != GetType())
            {
                return false;
            }
            return Equals(m_textureSource, ((MaterialTexture) other).m_textureSource);
        }

        public static MaterialTexture FromXml(XmlDeserializationInfo info)
        {
            return new MaterialTexture(info.GetCustomElement("texture-info", (TextureSource) null));
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            if (m_textureSource != null)
            {
                info.AddCustomElement("texture-info", m_textureSource);
            }
        }
    }
}
