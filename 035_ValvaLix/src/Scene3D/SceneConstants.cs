/*
 * Holds global scaling factors and switches for lights, sky and materials as typed properties, and
 * keeps them in three forms: the properties, the item's attribute set, and XML elements.
 * Reflection over the properties marked with the private XmlSerializableProperty attribute drives
 * every copy between these forms, switching on bool, int and float and skipping other types. The
 * scene item stream carries only the attribute set, so WritePropertiesInAttributeSet must run
 * before Write, and ReadPropertiesFromAttributeSet after Read, for the properties and the stream
 * to agree.
 */
using System;
using System.Reflection;
using Priteza.Datamodel.XmlSerialization;
using System.Xml.Serialization;
using IXmlSerializable = Priteza.Datamodel.XmlSerialization.IXmlSerializable;

namespace ValvaLix.Scene3D
{
    /// <summary>
    /// Root element name for XmlSerializer; the marked properties also carry XmlElement, so that
    /// serializer would emit each one as an element named after the property.
    /// </summary>
    [XmlRoot("mental-ray-satellite-constants")]
    public sealed class SceneConstants
        : SceneItem, IXmlSerializable
    {
        /// <summary>
        /// Marker with no members; only its presence on a property matters, and the four reflection
        /// loops copy exactly the properties that carry it.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        class XmlSerializableProperty : Attribute { }

        #region Public Properties

        [XmlSerializableProperty]
        [XmlElement]
        public float PointAndSpotLightsMultiplier { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float ObjectsLightsMultiplier { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float SunLightMultiplier { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float SkyLightMultiplier { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float WorldBoxIntensityMultiplier { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float PortalLightsMultiplier { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float ColorParametersMultiplier { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float DiffuseWightMultiplier { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float LightColorReferenceDistance { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float LightShadowFactor { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float SphereLightRadiusMultiplier { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public bool UseShaderForRefrTransColor { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public bool UsePhotometricShaderForLightColorShader { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public bool UsePhotometricShaderForEmissiveLight { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public bool UseCutoffDistanceForSphereLight { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public bool AmbientOcclusion { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float PhysicalSkyMultiplier { get; set; }

        [XmlSerializableProperty]
        [XmlElement]
        public float MaterialParallaxFactorMultiplier { get; set; }


        #endregion
        #region Constructor

        /// <summary>
        /// Defaults go into the properties only; the attribute set created by the base constructor
        /// stays empty, so ReadPropertiesFromAttributeSet on a fresh instance throws until the
        /// attribute set holds every marked name.
        /// </summary>
        public SceneConstants()
        {
            PointAndSpotLightsMultiplier = 1;
            PortalLightsMultiplier = 60000000;
            ObjectsLightsMultiplier = 1f;
            SunLightMultiplier = 10;
            SkyLightMultiplier = 10;
            WorldBoxIntensityMultiplier = 120000.0f;
            ColorParametersMultiplier = 30000;
            DiffuseWightMultiplier = 1;
            UseShaderForRefrTransColor = true;
            UsePhotometricShaderForLightColorShader = true;
            UsePhotometricShaderForEmissiveLight = true;
            LightColorReferenceDistance = 750;
            LightShadowFactor = 0.05f;
            SphereLightRadiusMultiplier = 1;
            UseCutoffDistanceForSphereLight = true;
            AmbientOcclusion = false;
            PhysicalSkyMultiplier = 1;
            MaterialParallaxFactorMultiplier = 0.02f;
        }

        #endregion
        #region Attribute Handling

        /// <summary>
        /// Copies each marked property from the attribute entry of the same name;
        /// GetBooleanAttribute and GetFloatAttribute throw ArgumentException when the name is
        /// missing or stored as another type, so all 18 marked names must be present with their
        /// exact types, and a float property stored as a double fails.
        /// </summary>
        public void ReadPropertiesFromAttributeSet()
        {
            // GetProperties gives no guaranteed order, which does not matter here because every
            // copy is keyed by property name.
            var attrs = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var attr in attrs)
            {
                if (Attribute.IsDefined(attr, typeof(XmlSerializableProperty)))
                {
                    // Only the Boolean, Int32 and Single type codes are handled; a marked property
                    // of any other type is silently skipped in this loop and the other three.
                    switch (Type.GetTypeCode(attr.PropertyType))
                    {
                        case TypeCode.Boolean:
                            attr.SetValue(this, AttributeSet.GetBooleanAttribute(attr.Name), null);
                            break;
                        case TypeCode.Int32:
                            attr.SetValue(this, AttributeSet.GetIntegerAttribute(attr.Name), null);
                            break;
                        case TypeCode.Single:
                            attr.SetValue(this, (float)AttributeSet.GetFloatAttribute(attr.Name), null);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Stores each marked property under its own name, replacing any existing entry, so running
        /// it twice leaves the same 18 entries.
        /// </summary>
        public void WritePropertiesInAttributeSet()
        {
            var attrs = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var attr in attrs)
            {
                if (Attribute.IsDefined(attr, typeof(XmlSerializableProperty)))
                {
                    switch (Type.GetTypeCode(attr.PropertyType))
                    {
                        case TypeCode.Boolean:
                            AttributeSet.SetAttribute(attr.Name, (bool)attr.GetValue(this, null));
                            break;
                        case TypeCode.Int32:
                            AttributeSet.SetAttribute(attr.Name, (int)attr.GetValue(this, null));
                            break;
                        case TypeCode.Single:
                            AttributeSet.SetAttribute(attr.Name, (float)attr.GetValue(this, null));
                            break;
                    }
                }
            }
        }

        #endregion
        #region SceneItem Overrides

        /// <summary>
        /// Nothing extra is streamed: SceneItem.Read has already restored the attribute set, which
        /// is where these values travel, but the properties stay unchanged until
        /// ReadPropertiesFromAttributeSet is called.
        /// </summary>
        protected override void ReadImpl(SceneItemReader reader)
        {
        }

        /// <summary>
        /// Writes nothing either; the current property values reach the stream only if
        /// WritePropertiesInAttributeSet ran before Write.
        /// </summary>
        protected override void WriteImpl(SceneItemWriter writer)
        {
        }

        #endregion
        #region ISceneItem Members

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.Constants; }
        }

        #endregion

        #region IXmlSerializable Members

        #region XmlDeserialization

        /// <summary>
        /// Builds a new instance with constructor defaults, then for each marked property asks the
        /// XML for the element of that name, passing the current default as the second argument,
        /// and finally mirrors the result into the attribute set so a following Write carries these
        /// values.
        /// </summary>
        public static SceneConstants FromXml(XmlDeserializationInfo info)
        {
            var sc = new SceneConstants();
            var attrs = sc.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var attr in attrs)
            {
                if (Attribute.IsDefined(attr, typeof(XmlSerializableProperty)))
                {
                    switch (Type.GetTypeCode(attr.PropertyType))
                    {
                        case TypeCode.Boolean:
                            attr.SetValue(sc, info.GetBooleanElement(attr.Name, (bool)attr.GetValue(sc, null)), null);
                            break;
                        case TypeCode.Int32:
                            attr.SetValue(sc, info.GetIntegerElement(attr.Name, (int)attr.GetValue(sc, null)), null);
                            break;
                        case TypeCode.Single:
                            attr.SetValue(sc, info.GetFloatElement(attr.Name, (float)attr.GetValue(sc, null)), null);
                            break;
                    }
                }
            }

            // Without this call the attribute set would stay empty, and
            // ReadPropertiesFromAttributeSet on the result would throw.
            sc.WritePropertiesInAttributeSet();

            return sc;
        }

        #endregion
        #region Serialization

        public void ToXml(XmlSerializationInfo info)
        {
            // Unlike the other loops, this one adds DeclaredOnly, which drops properties inherited
            // from SceneItem; those carry no marker, so the same 18 properties are written.
            var attrs = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            foreach (var attr in attrs)
            {
                if (Attribute.IsDefined(attr, typeof(XmlSerializableProperty)))
                {
                    switch (Type.GetTypeCode(attr.PropertyType))
                    {
                        case TypeCode.Boolean:
                            info.AddBooleanElement(attr.Name, (bool)attr.GetValue(this, null));
                            break;
                        case TypeCode.Int32:
                            info.AddIntegerElement(attr.Name, (int)attr.GetValue(this, null));
                            break;
                        case TypeCode.Single:
                            info.AddFloatElement(attr.Name, (float)attr.GetValue(this, null));
                            break;
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
