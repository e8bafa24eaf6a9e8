/*
 * Extends Material with a MaterialDetails object that supplies the name and texture size and
 * mirrors reflectivity as a whole percentage. Two handlers keep these in step: a Reflectivity
 * change on Parameters sets Details.Reflection, and a Reflection change on the details sets
 * Reflectivity. m_sycronizingReflectivity is set during each update so the change it causes is not
 * echoed back. Details are attached either through the Details setter, which also pushes the
 * details' percentage into Reflectivity, or through SetDetailsWithoutReflectionSync, used when
 * copying or loading so the stored Reflectivity stays as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// A class that holds material information for a scene region.
    /// </summary>
    [Serializable]
    public sealed class RegionMaterial : Material
    {
        private const string DEFAULT_DESCRIPTION = "REGION";
        /// <summary>
        /// True while one side of the reflectivity mirror is being written, so the handler on the
        /// other side does nothing.
        /// </summary>
        private bool m_sycronizingReflectivity;
        private MaterialDetails m_details;

        #region Constructors
        public RegionMaterial() 
        {
            // The Details setter below writes Reflectivity, which raises this handler, and the
            // guard flag makes it skip that write.
            Parameters.PropertyChanged += Parameters_PropertyChanged;
            Details = new MaterialDetails();
            if (string.IsNullOrWhiteSpace(Description))
            {
                Description = DEFAULT_DESCRIPTION;
            }
        }

        public RegionMaterial(Color color)
            : base(color)
        {
            Details = new MaterialDetails();
            Parameters.PropertyChanged += Parameters_PropertyChanged;
            if (string.IsNullOrWhiteSpace(Description))
            {
                Description = DEFAULT_DESCRIPTION;
            }
        }

        public RegionMaterial(Material material)
            : base(material)
        {
            // Details are derived from the source, with Reflection as Reflectivity rounded to a
            // percentage: 0.456 gives 46 here, while the change handlers truncate, so setting
            // 0.456 later gives 45.
            Details = new MaterialDetails { Name = material.Name, Reflection = (int)Math.Round(material.Reflectivity * 100), Size = material.TextureSize };
            // The handler is attached only when the source reports one assigned; otherwise later
            // Reflectivity changes are not mirrored into Details.
            if (material.IsPropertyChangeHandlerAssigned())
            {
                Parameters.PropertyChanged += Parameters_PropertyChanged;
            }
            if (string.IsNullOrWhiteSpace(Description))
            {
                Description = DEFAULT_DESCRIPTION;
            }
        }

        public RegionMaterial(RegionMaterial material)
            : base(material)
        {
            if (material.IsPropertyChangeHandlerAssigned())
            {
                Parameters.PropertyChanged += Parameters_PropertyChanged;
            }
            // The source's details are attached through Clone without syncing, so the Reflectivity
            // copied by the base constructor is kept even when it differs from Details.Reflection.
            SetDetailsWithoutReflectionSync(material.Details.Clone());
            if (string.IsNullOrWhiteSpace(Description))
            {
                Description = DEFAULT_DESCRIPTION;
            }
        }
        #endregion

        private void Parameters_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Truncates: Reflectivity 0.456 sets Reflection to 45.
            if (e.PropertyName == "Reflectivity" && !m_sycronizingReflectivity)
            {
                m_sycronizingReflectivity = true;

                if (m_details != null)
                {
                    m_details.Reflection = (int)(Reflectivity * 100);
                }

                m_sycronizingReflectivity = false;
            }
        }

        void OnDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Reflection" && !m_sycronizingReflectivity)
            {
                m_sycronizingReflectivity = true;
                // Reflection 45 becomes Reflectivity 0.45.
                Reflectivity = Details.Reflection / 100f; 
                m_sycronizingReflectivity = false;
            }
        }

        #region Overrides of Material
        public override Material Copy()
        {
            return new RegionMaterial(this);
        }

        public override object Clone()
        {
            return Copy();
        }

        /// <summary>
        /// Detaches from the old details, then sets Reflectivity from the new details' percentage
        /// with the guard on, so Parameters_PropertyChanged does not write it back before the
        /// handler is attached to the new details.
        /// </summary>
        public MaterialDetails Details
        {
            get { return m_details; }
            set 
            {
                if (m_details != null)
                {
                    m_details.PropertyChanged -= OnDetails_PropertyChanged;
                }
                m_details = value;
                m_sycronizingReflectivity = true;
                Reflectivity = m_details.Reflection/100f;
                m_sycronizingReflectivity = false;

                if (m_details != null)
                {
                    m_details.PropertyChanged += OnDetails_PropertyChanged;                    
                }
            }
        }
        
        /// <summary>
        /// Held in Details, as Name is, so replacing Details also replaces the texture size and
        /// name.
        /// </summary>
        public override SizeF TextureSize
        {
            get { return Details.Size; }
            set { Details.Size = value; }
        }

        public override String Name
        {
            get { return Details.Name; }
            set { Details.Name = value; }
        }
        #endregion

        #region Overrides of Material
        
        /// <summary>
        /// Requires a RegionMaterial with equal base state and equal details, where two null
        /// details count as equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            RegionMaterial other = obj as RegionMaterial;
            if (other == null)
            {
                return false;
            }
            if (!base.Equals(obj))
            {
                return false;
            }
            if (!Equals((Material)other)) 
            {
                return false;
            }
            if ((Details == null) ^ (other.Details == null)) 
            {
                return false;
            }
            if (Details != null && !Details.Equals(other.Details))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            return (base.GetHashCode() * 397) ^ (m_details != null ? m_details.GetHashCode() : 0);
        }
        #endregion
        
        #region Overrides of Material

        /// <summary>
        /// Name is read from Details, so the new material's name is copied there after the base
        /// assigns the parameters.
        /// </summary>
        public override void AssignOnlyParameters(Material newMaterial)
        {
            base.AssignOnlyParameters(newMaterial);
            if (Details != null)
            {
                Details.Name = newMaterial.Name;
            }
        }
        
        #endregion

        private const string DetailsXMLNodeName = "Details";
        /// <summary>
        /// Hides Material.FromXml: the base data become a RegionMaterial through the Material
        /// constructor, and its derived details are then replaced by a stored Details element, if
        /// there is one, without touching Reflectivity.
        /// </summary>
        public static new RegionMaterial FromXml(XmlDeserializationInfo info)
        {
            RegionMaterial material = new RegionMaterial(Material.FromXml(info));

            MaterialDetails details = 
                info.GetCustomElement(DetailsXMLNodeName, typeof(MaterialDetails)) as MaterialDetails;

            if (details != null)
            {
                material.SetDetailsWithoutReflectionSync(details);
            }

            return material;
        }

        public override void ToXml(XmlSerializationInfo info)
        {
            base.ToXml(info);
            info.AddCustomElement(DetailsXMLNodeName, Details);
        }

        /// <summary>
        /// Stored details are attached without syncing. If none were stored, new details are set
        /// through the setter, which takes Reflectivity from them. A byte array under
        /// m_textureData, when present, becomes the diffuse map through a MemoryStream.
        /// </summary>
        private RegionMaterial(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SetDetailsWithoutReflectionSync((MaterialDetails)info.GetValue("m_details", typeof(MaterialDetails)));

            Parameters.PropertyChanged += Parameters_PropertyChanged;

            if (m_details == null)
            {
                Details = new MaterialDetails();
            }
            if (SerializationUtils.ContainsField(info, "m_textureData"))
            {
                byte[] data = (byte[])info.GetValue("m_textureData", typeof(byte[]));
                if (data != null)
                {
                    DiffuseMap = new MemoryTextureSource(new MemoryStream(data));
                }
            }
        }

        /// <summary>
        /// Adds the details to the base data under the name the deserialization constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_details", m_details);
        }
        /// <summary>
        /// Moves the Reflection handler to the new details and leaves Reflectivity unchanged; a
        /// null argument leaves the material without details.
        /// </summary>
        private void SetDetailsWithoutReflectionSync(MaterialDetails details)
        {
            if (m_details != null)
            {
                m_details.PropertyChanged -= OnDetails_PropertyChanged;
            }

            m_details = details;

            if (m_details != null)
            {
                m_details.PropertyChanged += OnDetails_PropertyChanged;
            }
        }
    }
}
