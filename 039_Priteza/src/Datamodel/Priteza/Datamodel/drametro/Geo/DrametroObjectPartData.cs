/*
 * Captures a geometry ID together with the material values read from a Material's Definition
 * (name, template name, transparency, shininess, diffuse and emissive colors) and exposes them
 * read-only. The type implements ISerializable by hand. GetObjectData writes each field under the
 * field's own name, and the protected constructor reads the values back with the same keys, so the
 * two lists must stay in step.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Drametro.Geo;

namespace Priteza.Datamodel.Priteza.Datamodel.drametro.Geo
{
    [Serializable]
    public class DrametroObjectPartData : ISerializable
    {
        private Color m_materialEmissive;
        private Color m_materialDiffuse;
        private double m_materialShininess;
        private double m_materialTransparency;
        private uint m_geometryID;
        private string m_materialName;
        private string m_materialTemplateName;

        public Color MaterialEmissive => m_materialEmissive;
        public Color MaterialDiffuse => m_materialDiffuse;
        public double MaterialShininess => m_materialShininess;
        public double MaterialTransparency => m_materialTransparency;
        public uint GeometryID => m_geometryID;
        public string MaterialName => m_materialName;
        public string MaterialTemplateName => m_materialTemplateName;

        /// <summary>
        /// Copies the definition values when the object is built. Later reads use the stored
        /// fields, not the Material passed in.
        /// </summary>
        public DrametroObjectPartData(uint geometryId, Material material)
        {
            m_geometryID = geometryId;
            m_materialName = material.Definition.Name;
            m_materialTemplateName = material.Definition.TemplateName;
            m_materialTransparency = material.Definition.Transparency;
            m_materialShininess = material.Definition.Shininess;
            m_materialDiffuse = material.Definition.Diffuse;
            m_materialEmissive = material.Definition.Emissive;
        }

        /// <summary>
        /// Deserialization constructor called by the formatter. Keys come from nameof on the
        /// fields, so renaming a field changes its key, and data written under the old name will no
        /// longer be found.
        /// </summary>
        protected DrametroObjectPartData(SerializationInfo info, StreamingContext context)
        {
            m_geometryID = (uint)info.GetValue(nameof(m_geometryID), typeof(uint));
            m_materialName = (string)info.GetValue(nameof(m_materialName), typeof(string));
            m_materialTemplateName = (string)info.GetValue(nameof(m_materialTemplateName), typeof(string));
            m_materialTransparency = (double)info.GetValue(nameof(m_materialTransparency), typeof(double));
            m_materialShininess = (double)info.GetValue(nameof(m_materialShininess), typeof(double));
            m_materialDiffuse = (Color)info.GetValue(nameof(m_materialDiffuse), typeof(Color));
            m_materialEmissive = (Color)info.GetValue(nameof(m_materialEmissive), typeof(Color));
        }

        /// <summary>
        /// Virtual so a derived type can add its own values. An override needs to call this method
        /// so the seven base keys are still written.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(m_geometryID), m_geometryID);
            info.AddValue(nameof(m_materialName), m_materialName);
            info.AddValue(nameof(m_materialTemplateName), m_materialTemplateName);
            info.AddValue(nameof(m_materialTransparency), m_materialTransparency);
            info.AddValue(nameof(m_materialShininess), m_materialShininess);
            info.AddValue(nameof(m_materialDiffuse), m_materialDiffuse);
            info.AddValue(nameof(m_materialEmissive), m_materialEmissive);
        }
    }
}
