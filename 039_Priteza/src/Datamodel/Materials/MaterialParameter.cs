/*
 * Binds a parameter descriptor, which supplies the name and default value, to a current value, and
 * provides deep copying, value equality and XML reading and writing. IsDefault, equality and
 * hashing all rely on the value types' own Equals and GetHashCode, and the name always comes from
 * the descriptor. FromXml reads either a single Value element or, when that is absent, three
 * alternative value elements plus a ValueSource attribute that picks one of them. ToXml only ever
 * writes the single Value form.
 */
using System;
using System.Diagnostics;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// Parametr materiálu
    /// </summary>
    [DebuggerDisplay("{Name}; {Value}")]
    public sealed class MaterialParameter : IEquatable<MaterialParameter>, IXmlSerializable
    {
        #region XML

        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ATTRIBUTE_VALUE = "Value";
        private const string XML_ATTRIBUTE_APPLICATION_VALUE = "ApplicationValue";
        private const string XML_ATTRIBUTE_TEMPLATE_VALUE = "TemplateValue";
        private const string XML_ATTRIBUTE_TEMPLATE_VARIATION_VALUE = "TemplateVariationValue";
        private const string XML_ATTRIBUTE_VALUE_SOURCE = "ValueSource";
        #endregion

        /// <summary>
        /// Hodnota
        /// </summary>
        private MaterialParameterValue m_value;

        /// <summary>
        /// Jméno
        /// </summary>
        public string Name
        {
            // Descriptor must be set for this property and for Equals, GetHashCode and ToXml,
            // which all read Name.
            get { return Descriptor.Name; }
        }

        /// <summary>
        /// Popis parametru.
        /// </summary>
        public MaterialParameterDescriptor Descriptor { get; private set; }


        /// <summary>
        /// Wrapper pro hodnotu
        /// </summary>
        public MaterialParameterValue Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// Určuje, zda hodnota odpovídá výchozí hodnotě z popisu parametru.
        /// </summary>
        public bool IsDefault
        {
            // A null Value is never default, because each shown value type's Equals returns false
            // for null, and a descriptor without a default value makes every value non-default.
            get { return Descriptor.DefaultValue != null && Descriptor.DefaultValue.Equals(Value); }
        }



        #region INIT
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="descriptor">popis</param>
        /// <param name="value">hodnota</param>
        internal MaterialParameter(MaterialParameterDescriptor descriptor, MaterialParameterValue value)
        {
            Descriptor = descriptor;
            this.Value = value;
        }


        /// <summary>
        /// Kopírovací konstruktor
        /// </summary>
        /// <param name="parameter">parametr</param>
        internal MaterialParameter(MaterialParameter parameter)
        {
            Descriptor = parameter.Descriptor;

            // Each known value type is recreated from its own data, so the copy shares no value
            // object with the source; a value of any other type, or a null value, leaves the
            // copy's value null.
            this.m_value = null;

            var param = parameter.m_value as MaterialBoolean;
            if (param != null) this.m_value = new MaterialBoolean(param.ValueBoolean);

            var value = parameter.m_value as MaterialColor;
            if (value!=null) this.m_value = new MaterialColor(value.A,value.R,value.G,value.B);

            var value1 = parameter.m_value as MaterialFloat;
            if(value1!=null) this.m_value = new MaterialFloat(value1.ValueFloat);

            var materialString = parameter.m_value as MaterialString;
            if(materialString!=null) this.m_value = new MaterialString(materialString.ValueString);

            var materialTexture = parameter.m_value as MaterialTexture;
            if (materialTexture!=null)
                this.m_value = new MaterialTexture(materialTexture.Source);
        }
        #endregion INIT
        

        /// <summary>
        /// Vrací kopii tohoto objektu.
        /// </summary>
        /// <returns>Vrací kopii tohoto objektu.</returns>
        public MaterialParameter Copy()
        {
            return new MaterialParameter(this);
        }

        public static bool operator ==(MaterialParameter a, MaterialParameter b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // The casts to object keep these null checks from recursing into this operator.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }


            return a.Equals(b);
        }

        public static bool operator !=(MaterialParameter a, MaterialParameter b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type. 
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(MaterialParameter other)
        {
            // Parameters match when their names are equal and their values are either both null or
            // equal by the value type's own Equals.
            if (Name != other.Name)
            {
                return false;
            }

            if (Value == null)
            {
                return other.Value == null;
            }

            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != typeof(MaterialParameter))
            {
                return false;
            }

            return Equals((MaterialParameter)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines value and name with the multiplier 397, using 0 for a null part, so
                // equal parameters hash the same.
                int result = this.Value != null ? this.Value.GetHashCode() : 0;
                result = (result * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
                return result;
            }
        }



        /// <summary>
        /// Filled only by the value-source branch of FromXml, with the application value element
        /// even when another source was selected; ToXml does not write it back.
        /// </summary>
        internal MaterialParameterValue ApplicationParameterValue { get; set; }

        private enum MaterialParameterValueSource
        {
            Default,
            Application,
            Template,
            TemplateVariation,
        }

        #region XML

        /// <summary>
        /// In both branches the descriptor is looked up by name in the material manager's
        /// descriptor library.
        /// </summary>
        public static MaterialParameter FromXml(XmlDeserializationInfo info)
        {
            var name = info.GetStringAttribute(XML_ATTRIBUTE_NAME, string.Empty);
            var value = info.GetCustomElement<MaterialParameterValue>(XML_ATTRIBUTE_VALUE, null);
            MaterialParameter result;
            // A Value element takes precedence, and the value-source elements and attribute are
            // then not read at all.
            if (value != null)
            {
                result = new MaterialParameter(
                    MaterialManager.DescriptorLibrary.GetDescriptorForPossiblyInvalidParameter(name),
                    value);
            }
            else
            {
                MaterialParameterValue applicationValue = info.GetCustomElement<MaterialParameterValue>(XML_ATTRIBUTE_APPLICATION_VALUE, null);
                MaterialParameterValue templateValue = info.GetCustomElement<MaterialParameterValue>(XML_ATTRIBUTE_TEMPLATE_VALUE, null);
                MaterialParameterValue templateVariationValue = info.GetCustomElement<MaterialParameterValue>(XML_ATTRIBUTE_TEMPLATE_VARIATION_VALUE, null);
                // A missing ValueSource attribute falls back to Application.
                MaterialParameterValueSource source = info.GetEnumerationAttribute(XML_ATTRIBUTE_VALUE_SOURCE, MaterialParameterValueSource.Application);
                MaterialParameterValue v = null;
                MaterialParameterDescriptor descriptor = MaterialManager.DescriptorLibrary.GetDescriptorForPossiblyInvalidParameter(name);
                // Picks which stored value becomes current: ValueSource Template makes the
                // TemplateValue element the value, and if that element is missing the parameter
                // ends up with a null value; Default takes the descriptor's default value instead
                // of any element.
                switch (source)
                {
                    case MaterialParameterValueSource.Application:
                        v = applicationValue;
                        break;
                    case MaterialParameterValueSource.Default:
                        v = descriptor.DefaultValue;
                        break;
                    case MaterialParameterValueSource.Template:
                        v = templateValue;
                        break;
                    case MaterialParameterValueSource.TemplateVariation:
                        v = templateVariationValue;
                        break;
                    default:
                        Debug.Assert(false);
                        break;
                }
                result = new MaterialParameter(descriptor, v);
                result.ApplicationParameterValue = applicationValue;
            }
            return result;
        }

        public void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute(XML_ATTRIBUTE_NAME, this.Name);
            // Only Name and Value are written, so a parameter read through the value-source branch
            // is saved back in the single-Value form and loses its other stored values.
            info.AddCustomElement(XML_ATTRIBUTE_VALUE, this.m_value);
        }

        #endregion XML
    }
}
