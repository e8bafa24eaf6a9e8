/*
 * Holds a reusable set of material parameter values, the parameter names that applying it leaves
 * alone, and named variations. It moves these onto materials, builds them from materials, and
 * writes them to and reads them from XML. A template is made from a material by
 * GetTemplateFromMaterial or read by FromXml. Apply then clears a material's parameters, restores
 * the excluded ones and writes the template values, and IsAppliedToMaterial checks whether a
 * material still matches. Variations reach the template through the parent link that
 * MaterialTemplateVariationCollection sets. Default values and validity checks come from the
 * descriptor library held by MaterialManager.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Datamodel.Materials
{
    /// <summary>
    /// Values are kept as TemplateParameter entries in a list, so names are not checked for
    /// uniqueness when added; GetParameters and IsAppliedToMaterial build keyed maps and throw
    /// ArgumentException if a name repeats.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public sealed class MaterialTemplate : IXmlSerializable
    {
        public const string XML_ROOT_ELEMENT_TEMPLATE = "material-template";
        private const string XML_ATTRIBUTE_NAME = "Name";
        private const string XML_ATTRIBUTE_IS_SYSTEM = "IsSystem";
        private const string XML_ATTRIBUTE_IS_PUBLIC = "IsPublic";
        private const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        private const string XML_ELEMENT_PARAMETERS = "Parameters";
        private const string XML_ELEMENT_EXCLUDED_PARAMETERS = "ExcludedParameters";
        private const string XML_ELEMENT_VARIATION_LIST = "Variations";
        private const string XML_OWERRIDE_DIFFUSE_COLOR = "OverrideDiffuseColor";
        /// <summary>
        /// Names of material parameters whose values Apply carries over from the target material
        /// and that IsAppliedToMaterial ignores; saved to and loaded from XML with the template.
        /// </summary>
        private readonly List<TemplateExcludedParameter> m_excludedParameters;
        /// <summary>
        /// Values the template writes onto a material, in insertion order; FixTexturePaths moves
        /// replaced texture entries to the end.
        /// </summary>
        private readonly List<TemplateParameter> m_parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialTemplate"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public MaterialTemplate(string name)
        {
            // A new template has no values and no variations, IsPublic true and IsSystem and
            // OverrideDiffuseColor false. It excludes the names Template and Variation, so Apply
            // keeps the material's own values for those two.
            Name = name;
            Description = String.Empty;
            m_parameters = new List<TemplateParameter>();
            m_excludedParameters = new List<TemplateExcludedParameter>();
            m_excludedParameters.Add(new TemplateExcludedParameter("Template"));
            m_excludedParameters.Add(new TemplateExcludedParameter("Variation"));
            Variations = new MaterialTemplateVariationCollection(this);
            IsPublic = true;
        }

        /// <summary>
        /// Read through MaterialManager on each access, so comparisons use whatever library
        /// MaterialManager holds at that moment.
        /// </summary>
        private static MaterialParameterDescriptorLibrary DescriptorLibrary
        {
            get { return MaterialManager.DescriptorLibrary; }
        }

        public MaterialTemplateVariationCollection Variations { get; private set; }

        public string Name { get; private set; }

        public bool IsSystem { get; private set; }

        /// <summary>
        /// Only FromXml sets this, to true when the attribute is missing; templates made by the
        /// constructor or GetTemplateFromMaterial keep false.
        /// </summary>
        public bool OverrideDiffuseColor { get; private set; }

        public bool IsPublic { get; private set; }

        public string Description { get; private set; }

        public string Category { get; set; }

        public string SubCategory { get; set; }

        public Size TexturePhysicalSize { get; set; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        internal Dictionary<string, MaterialParameterValue> GetParameters()
        {
            // Maps each parameter name to its value; Enumerable.ToDictionary throws
            // ArgumentException if two entries share a name.
            return m_parameters.ToDictionary(templateParameter => templateParameter.Name,
                                             templateParameter => templateParameter.Value);
        }

        /// <summary>
        /// Gets the excluded parameters.
        /// </summary>
        internal List<string> GetExcludedParameters()
        {
            // Returns a new list each call, with the constructor's two default names first.
            return m_excludedParameters.Select(excludedParameter => excludedParameter.Name).ToList();
        }

        /// <summary>
        /// Only parameters that are not at their default are stored, so a default-valued parameter
        /// of the source adds nothing to the template.
        /// </summary>
        public static MaterialTemplate GetTemplateFromMaterial(string name, Material material2, Func<MaterialTexture, string> copyTexture)
        {
            // An empty name is rejected with ArgumentNullException, the same as a null one.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            if (material2 == null)
            {
                throw new ArgumentNullException("material2");
            }
            if (copyTexture == null)
            {
                throw new ArgumentNullException("copyTexture");
            }
            var mat = material2.Copy();
            mat.TemplateName = null;
            mat.TemplateVariationName = null;
            var templ = new MaterialTemplate(name);
            foreach (MaterialParameter parameter in mat.Parameters)
            {
                if (!parameter.IsDefault)
                {
                    // Textures are not stored as they are: copyTexture receives the texture and
                    // returns a string, which becomes the path of a new
                    // MaterialTemplateTextureSource; other values are stored unchanged.
                    if (parameter.Value is MaterialTexture)
                    {
                        var t = new MaterialTemplateTextureSource(copyTexture((MaterialTexture) parameter.Value));
                        templ.m_parameters.Add(new TemplateParameter(parameter.Name, new MaterialTexture(t)));
                    }
                    else
                    {
                        templ.m_parameters.Add(new TemplateParameter(parameter.Name, parameter.Value));
                    }
                }
            }
            return templ;
        }

        /// <summary>
        /// Applies the specified material.
        /// </summary>
        /// <param name="material">The material.</param>
        public void Apply(Material material)
        {
            // The material's values for excluded names are saved before Clear removes them; an
            // excluded name the material lacks is simply not restored.
            List<MaterialParameter> excludedParameterse = new List<MaterialParameter>();
            List<string> excludedParameterNames = GetExcludedParameters();
            foreach (MaterialParameter parameter in material.Parameters)
            {
                if (excludedParameterNames.Contains(parameter.Name))
                {
                    excludedParameterse.Add(parameter);
                }
            }
            // Clearing and re-adding drops every parameter that is neither excluded nor set by the
            // template.
            material.Parameters.Clear();
            foreach (MaterialParameter parameter in excludedParameterse)
            {
                material.Parameters[parameter.Name] = parameter.Value;
            }
            // Template values are written after the restored ones, so a template entry whose name
            // is also excluded ends up with the template's value.
            foreach (TemplateParameter templateParameter in m_parameters)
            {
                material.Parameters[templateParameter.Name] = templateParameter.Value;
            }
            // Marks the material as using this template with no variation;
            // MaterialTemplateVariation.Apply sets the variation name after calling this.
            material.TemplateName = Name;
            material.TemplateVariationName = string.Empty;
        }

        /// <summary>
        /// Textures whose Source is null are skipped here, while HasTextures still counts them, so
        /// HasTextures can be true while this list is empty.
        /// </summary>
        public List<ITextureSource> GetTextures()
        {
            var result = new List<ITextureSource>();
            foreach (TemplateParameter param in m_parameters)
            {
                if (param.Value is MaterialTexture)
                {
                    var mtl = (MaterialTexture) param.Value;
                    if (mtl.Source != null)
                    {
                        result.Add(mtl.Source);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The mapping is keyed by parameter name, and its value is the new path. For example, a
        /// mapping from X to a.png replaces the X texture entry with one whose
        /// MaterialTemplateTextureSource points at a.png, and moves it to the end of the list.
        /// </summary>
        public void FixTexturePaths(Dictionary<string, string> mapping)
        {
            // Candidates are gathered first because removing from m_parameters inside its own
            // foreach would throw InvalidOperationException.
            var entrToRemove = new List<TemplateParameter>();
            foreach (TemplateParameter param in m_parameters)
            {
                if (param.Value is MaterialTexture && ((MaterialTexture) param.Value).Source != null)
                {
                    entrToRemove.Add(param);
                }
            }
            foreach (TemplateParameter param in entrToRemove)
            {
                // Texture parameters with no mapping entry keep their current source.
                if (mapping.ContainsKey(param.Name))
                {
                    m_parameters.Remove(param);
                    m_parameters.Add(new TemplateParameter(param.Name, new MaterialTexture(new MaterialTemplateTextureSource(mapping[param.Name]))));
                }
            }
        }

        /// <summary>
        /// After the template names match, compares each parameter, treating a missing template
        /// value the same as one equal to the descriptor default.
        /// </summary>
        public bool IsAppliedToMaterial(Material material)
        {

            if (Name != material.TemplateName)
            {
                return false;
            }

            // map links each template name to its index in m_parameters. Entries are removed as
            // material parameters are matched, so what remains afterwards are template values the
            // material has no parameter for.
            var map = new Dictionary<string, int>();
            foreach (TemplateParameter param in m_parameters)
            {
                map.Add(param.Name, m_parameters.IndexOf(param));
            }
            List<string> excludedParameterNames = GetExcludedParameters();
            foreach (MaterialParameter parameter in material.Parameters)
            {
                // Excluded names never count against a match, whatever value either side holds.
                if (excludedParameterNames.Contains(parameter.Name))
                {
                    map.Remove(parameter.Name);
                    continue;
                }
                MaterialParameterValue templateValue = null;
                if (map.ContainsKey(parameter.Name))
                {
                    templateValue = m_parameters[map[parameter.Name]].Value;
                }
                bool isMaterialDefault = parameter.IsDefault;
                bool isTemplDefault = templateValue == null || templateValue.Equals(DescriptorLibrary[parameter.Name].DefaultValue);
                map.Remove(parameter.Name);
                // For example, the material at default with the template lacking the name passes.
                // The material at default with the template holding a non-default value fails the
                // next check. Both non-default are compared by value.
                if (isMaterialDefault && isTemplDefault)
                {
                    continue;
                }
                if (isMaterialDefault != isTemplDefault)
                {
                    return false;
                }

                if (!parameter.Value.Equals(templateValue))
                {
                    return false;
                }
            }
            // Template values the material has no parameter for pass only if they equal the
            // descriptor default.
            foreach (string key in map.Keys)
            {
                if (!m_parameters[map[key]].Value.Equals(DescriptorLibrary[key].DefaultValue))
                {
                    return false;
                }
            }
            return true;
        }

        public bool HasTextures()
        {
            return m_parameters.Any(templateParameter => templateParameter.Value is MaterialTexture);
        }

        /// <summary>
        /// Writes the attributes, then the excluded-name, parameter and variation lists under the
        /// names FromXml reads back.
        /// </summary>
        public void ToXml(XmlSerializationInfo info)
        {
            info.AddStringAttribute(XML_ATTRIBUTE_NAME, Name);
            info.AddBooleanAttribute(XML_ATTRIBUTE_IS_SYSTEM, IsSystem);
            info.AddBooleanAttribute(XML_ATTRIBUTE_IS_PUBLIC, IsPublic);
            info.AddBooleanAttribute(XML_OWERRIDE_DIFFUSE_COLOR, OverrideDiffuseColor);
            info.AddStringAttribute(XML_ATTRIBUTE_DESCRIPTION, Description);
            info.AddCustomElement(XML_ELEMENT_EXCLUDED_PARAMETERS, new XmlList<TemplateExcludedParameter>(m_excludedParameters));
            info.AddCustomElement(XML_ELEMENT_PARAMETERS, new XmlList<TemplateParameter>(m_parameters));
            info.AddCustomElement(XML_ELEMENT_VARIATION_LIST, new XmlList<MaterialTemplateVariation>(Variations));
        }

        public static MaterialTemplate FromXml(XmlDeserializationInfo info)
        {
            // Missing attributes fall back to an empty name, IsSystem false, IsPublic true and
            // OverrideDiffuseColor true.
            var templ = new MaterialTemplate(info.GetStringAttribute(XML_ATTRIBUTE_NAME, String.Empty));

            foreach (TemplateParameter parameter in info.GetCustomElement(XML_ELEMENT_PARAMETERS, new XmlList<TemplateParameter>()))
            {
                templ.m_parameters.Add(parameter);
            }

            // Names read here are appended after the Template and Variation entries the
            // constructor already added.
            foreach (
                TemplateExcludedParameter parameter in
                    info.GetCustomElement(XML_ELEMENT_EXCLUDED_PARAMETERS, new XmlList<TemplateExcludedParameter>()))
            {
                templ.m_excludedParameters.Add(parameter);
            }

            templ.IsSystem = info.GetBooleanAttribute(XML_ATTRIBUTE_IS_SYSTEM, false);
            templ.IsPublic = info.GetBooleanAttribute(XML_ATTRIBUTE_IS_PUBLIC, true);
            templ.OverrideDiffuseColor = info.GetBooleanAttribute(XML_OWERRIDE_DIFFUSE_COLOR, true);
            templ.Description = info.GetStringAttribute(XML_ATTRIBUTE_DESCRIPTION, String.Empty);
            // Adding through Variations sets each variation's ParentTemplate to this template.
            foreach (MaterialTemplateVariation variation in info.GetCustomElement(XML_ELEMENT_VARIATION_LIST, new XmlList<MaterialTemplateVariation>()))
            {
                templ.Variations.Add(variation);
            }

            // Drops parameters whose name and value type the descriptor library rejects. They are
            // collected first so that m_parameters is not changed while it is being enumerated.
            var itemsForDeletion = new List<TemplateParameter>();
            foreach (TemplateParameter parameter in templ.m_parameters)
            {
                if (!DescriptorLibrary.IsValidParameter(parameter.Name, parameter.Value.GetType()))
                {
                    itemsForDeletion.Add(parameter);
                }
            }

            foreach (TemplateParameter parameter in itemsForDeletion)
            {
                templ.m_parameters.Remove(parameter);
            }

            return templ;
        }

        #region Nested type: TemplateExcludedParameter

        /// <summary>
        /// Wraps one excluded name so it can be written as an XML element; equality and hash go by
        /// Name alone, and a null name hashes to 0.
        /// </summary>
        private sealed class TemplateExcludedParameter : IXmlSerializable
        {
            private const string XML_ATTRIBUTE_NAME = "Name";
            public TemplateExcludedParameter(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }


            public void ToXml(XmlSerializationInfo info)
            {
                info.AddStringAttribute(XML_ATTRIBUTE_NAME, Name);
            }

            public static TemplateExcludedParameter FromXml(XmlDeserializationInfo info)
            {
                return new TemplateExcludedParameter(info.GetStringAttribute(XML_ATTRIBUTE_NAME, String.Empty));
            }
           
            public bool Equals(TemplateExcludedParameter other)
            {
                if (other == null)
                {
                    return false;
                }
                if (ReferenceEquals(this, other))
                {
                    return true;
                }
                // Static object.Equals compares the names with string equality and treats two null
                // names as equal.
                return Equals(other.Name, Name);
            }

            public override bool Equals(Object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }
                if (obj.GetType() != typeof (TemplateExcludedParameter))
                {
                    return false;
                }
                return Equals((TemplateExcludedParameter) obj);
            }

            public override Int32 GetHashCode()
            {
                return (Name == null ? 0 : Name.GetHashCode());
            }
        }

        #endregion
        #region Nested type: TemplateParameter
        /// <summary>
        /// One name and value pair, both fixed at construction, which is why FixTexturePaths
        /// replaces whole entries rather than changing a value.
        /// </summary>
        private sealed class TemplateParameter : IXmlSerializable
        {
            private const string XML_ATTRIBUTE_NAME = "Name";
            private const string XML_ATTRIBUTE_VALUE = "Value";

            public TemplateParameter(string name, MaterialParameterValue value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; private set; }


            public MaterialParameterValue Value { get; private set; }


            public void ToXml(XmlSerializationInfo info)
            {
                info.AddStringAttribute(XML_ATTRIBUTE_NAME, Name);
                info.AddCustomElement(XML_ATTRIBUTE_VALUE, Value);
            }

            public static TemplateParameter FromXml(XmlDeserializationInfo info)
            {
                string name = info.GetStringAttribute(XML_ATTRIBUTE_NAME, String.Empty);

                // A missing Value element yields a null value.
                var value = info.GetCustomElement(XML_ATTRIBUTE_VALUE, (MaterialParameterValue)null);
                return new TemplateParameter(name, value);
            }
        }

        #endregion
    }
}
