/*
 * Stores a named set of parameter overrides layered over a parent template. Apply runs the parent
 * template's Apply and then writes the overrides, so a variation value wins over the template's
 * for the same name, and it records the variation name on the material. ParentTemplate is set by
 * MaterialTemplateVariationCollection when the variation is added to a template's Variations, and
 * Apply and IsAppliedToMaterial depend on it. Outside this assembly instances come from FromXml,
 * because the constructor is internal. Variations compare equal by name and by their set of
 * overrides, regardless of order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.XmlSerialization;
using System.Diagnostics;

namespace Priteza.Datamodel.Materials
{
    [DebuggerDisplay("{Name}")]
    public sealed class MaterialTemplateVariation : IXmlSerializable, IEquatable<MaterialTemplateVariation>
    {
        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ELEMENT_PARAMETERS_LIST = "Parameters";
        private const string XML_ATTRIBUTE_IS_PUBLIC = "IsPublic";

        /// <summary>
        /// Overrides in the order they were read from XML; names are not checked for uniqueness.
        /// </summary>
        private readonly List<TemplateVariationParameter> m_parameters;

        /// <summary>
        /// Gets/sets the name of variation.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        public bool IsPublic { get; private set; }

        /// <summary>
        /// The setter is internal so that MaterialTemplateVariationCollection can assign the owning
        /// template on insert or replace.
        /// </summary>
        public MaterialTemplate ParentTemplate { get; internal set; }

        internal MaterialTemplateVariation(string name)
        {
            Name = name;
            IsPublic = true;
            m_parameters = new List<TemplateVariationParameter>();
        }

        public void Apply(Material material)
        {
            ParentTemplate.Apply(material);
            foreach (TemplateVariationParameter parameter in m_parameters)
            {
                material.Parameters[parameter.Name] = parameter.Value;
            }
            material.TemplateVariationName = Name;
        }

        /// <summary>
        /// Checks only the names this variation overrides, each of which must hold an equal value
        /// in material.Parameters. Other parameters and the template name are ignored, and a
        /// variation with no overrides matches any material.
        /// </summary>
        public bool AssociativeEquals(Material material)
        {
            foreach (TemplateVariationParameter parameter in m_parameters)
            {
                if (!material.Parameters[parameter.Name].Equals(parameter.Value))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Rebuilds the expected state: a copy of the material gets this variation applied, then
        /// takes back the material's own values for excluded names the descriptor library contains.
        /// The result must then equal the material as a whole.
        /// </summary>
        public bool IsAppliedToMaterial(Material material)
        {
            if (Name != material.TemplateVariationName)
            {
                return false;
            }
            var testMat = new Material(material);
            Apply(testMat);
            foreach (string excludedParameter in ParentTemplate.GetExcludedParameters())
            {
                if (MaterialManager.DescriptorLibrary.Contains(excludedParameter))
                {
                    testMat.Parameters[excludedParameter] = material.Parameters[excludedParameter];
                }
            }
            return testMat.Equals(material);
        }

        /// <summary>
        /// Missing attributes give an empty name and IsPublic true; a missing parameter list gives
        /// no overrides.
        /// </summary>
        public static MaterialTemplateVariation FromXml(XmlDeserializationInfo info)
        {
            string name = info.GetStringAttribute(XML_ATTRIBUTE_NAME, string.Empty);

            bool isPublic = info.GetBooleanAttribute(XML_ATTRIBUTE_IS_PUBLIC, true);

            XmlList<TemplateVariationParameter> parameters = info.GetCustomElement(XML_ELEMENT_PARAMETERS_LIST, new XmlList<TemplateVariationParameter>());

            var result = new MaterialTemplateVariation(name) { IsPublic = isPublic };
            foreach (TemplateVariationParameter parameter in parameters)
            {
                result.m_parameters.Add(parameter);
            }
            return result;
        }

        public void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute(XML_ATTRIBUTE_NAME, Name);
            info.AddBooleanAttribute(XML_ATTRIBUTE_IS_PUBLIC, IsPublic);
            XmlList<TemplateVariationParameter> parameters = new XmlList<TemplateVariationParameter>();
            parameters.AddRange(m_parameters);
            info.AddCustomElement(XML_ELEMENT_PARAMETERS_LIST, parameters);
        }

        /// <summary>
        /// For example, {A=1, B=2} equals {B=2, A=1}, because the counts match and each name is
        /// found in the other list with an equal value; a different name, value or count fails.
        /// </summary>
        public bool Equals(MaterialTemplateVariation other)
        {
            if (Name != other.Name)
            {
                return false;
            }
            if (m_parameters.Count != other.m_parameters.Count)
            {
                return false;
            }
            foreach (TemplateVariationParameter parameter in m_parameters)
            {
                string name = parameter.Name;
                TemplateVariationParameter otherParameter =
                    other.m_parameters.FirstOrDefault(templateVariationParameter => templateVariationParameter.Name == name);
                if (otherParameter == null)
                {
                    return false;
                }
                if (!otherParameter.Value.Equals(parameter.Value))
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(MaterialTemplateVariation))
            {
                return base.Equals(obj);
            }
            return Equals((MaterialTemplateVariation)obj);
        }

        public override int GetHashCode()
        {
            // Uses only the name and parameter count, so variations that are Equal hash alike
            // regardless of parameter order.
            return ((Name != null ? Name.GetHashCode() : 0) * 397) ^ (m_parameters != null ? m_parameters.Count : 0);
        }

        #region Nested type: TemplateVariationParameter

        /// <summary>
        /// Public setters let FromXml fill it with an object initializer; a missing Value element
        /// leaves Value null.
        /// </summary>
        private sealed class TemplateVariationParameter : IXmlSerializable
        {
            private const string XML_ATTRIBUTE_NAME = "Name";
            private const string XML_ATTRIBUTE_VALUE = "Value";
            public string Name { get; set; }
            public MaterialParameterValue Value { get; set; }


            public static TemplateVariationParameter FromXml(XmlDeserializationInfo info)
            {
                string name = info.GetStringAttribute(XML_ATTRIBUTE_NAME, string.Empty);

                var value = info.GetCustomElement(XML_ATTRIBUTE_VALUE, (MaterialParameterValue)null);

                var result = new TemplateVariationParameter { Name = name, Value = value };
                return result;
            }

            public void ToXml(XmlSerializationInfo info)
            {
                info.AddStringAttribute(XML_ATTRIBUTE_NAME, Name);
                info.AddCustomElement(XML_ATTRIBUTE_VALUE, Value);
            }
        }

        #endregion
    }
}
