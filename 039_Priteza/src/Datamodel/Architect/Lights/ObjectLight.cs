/*
 * Holds the full settings of one light source on an object and turns them into a standalone Light
 * or SpotLight for the datamodel. It also supports value equality, binary serialization and deep
 * cloning. The parameterless constructor fills rendering defaults. The serialization constructor
 * fills the same properties from a stream and falls back to legacy keys when the newer ones are
 * absent. GetObjectData writes both the current and the legacy form of intensity and source
 * radius, and GetHashCode mixes a subset of the properties that Equals compares.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Lights
{
    /// <summary>
    /// The attribute together with ISerializable means the formatter calls GetObjectData when
    /// writing and the private (info, context) constructor when reading, so the two must agree on
    /// key names.
    /// </summary>
    [Serializable]
    public sealed class ObjectLight : DeepCloneable, ICommonLightPropertiesProvider, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// PrimitiveType picks the subtype. Sphere, Geometry and Rectangular all give a plain
        /// Light, Spot gives a SpotLight that also receives Cutoff and Direction, and any other
        /// value throws NotImplementedException. Length, Width, Exponent, Samples and the
        /// temperature pair are not carried over.
        /// </summary>
        public Light CreateDatamodelLight()
        {
            switch (PrimitiveType)
            {
                case PrimitiveType.Sphere:
                case PrimitiveType.Geometry:
                case PrimitiveType.Rectangular:
                    var light = new Light();
                    CopyPropertiesToLight(light);
                    return light;
                case PrimitiveType.Spot:
                    var spotLight = new Lights.SpotLight();
                    CopyPropertiesToLight(spotLight);
                    spotLight.Cutoff = Cutoff;
                    spotLight.Direction = Direction;
                    return spotLight;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Copies the shared subset of settings and marks the target standalone and enabled,
        /// whatever this object's IsEnabled is. Location goes through light.Connector, so the
        /// target must already have a connector.
        /// </summary>
        private void CopyPropertiesToLight(Light light)
        {
            light.IsStandalone = true;
            light.IsStandaloneEnabled = true;
            light.Color = Color;
            light.Connector.Location = Location;
            light.IntensityLumen = IntensityLumen;
            light.Radius = Radius;
            light.SourceRadius = SourceRadius;
            light.SourceLength = SourceLength;
            light.Shadow = Shadow;
            light.IsGiSource = IsGiSource;
            light.IesMap = IesMap;
        }

        /// <summary>
        /// This initializer and the one on IsGiSource default to true, matching the fallbacks used
        /// when these keys are missing from a stream; the parameterless constructor leaves both
        /// alone.
        /// </summary>
        public bool IsVisibleSpecularHighlights { get; set; } = true;

        public bool IsGiSource { get; set; } = true;

        /// <summary>
        /// A new light gets 1600 lumen, white, shadows on, enabled, radius 2500 and shadow quality
        /// 20. Everything not set here keeps its type default, so Visible, IsVisibleToRender and
        /// UseTemperature start false and PrimitiveType starts at the enum's zero value.
        /// </summary>
        public ObjectLight()
        {
            IntensityLumen = 1600d;
            Color = System.Drawing.Color.White;
            Shadow = true;
            IsEnabled = true;
            Radius = 2500;
            ShadowsQuality = 20;
            SourceRadius = Light.DEFAULT_SOURCE_RADIUS;
            Exponent = DEFAULT_EXPONENT;
            Temperature = Light.DEFAULT_TEMPERATURE;
            SourceLength = Light.DEFAULT_SOURCE_LENGTH;
        }

        /// <summary>
        /// Used only by the parameterless constructor; the serialization constructor takes Exponent
        /// straight from the stream.
        /// </summary>
        private const double DEFAULT_EXPONENT = 1;

        /// <summary>
        /// Roll, IsVisibleSpecularHighlights, InternalID and GlobalConnector take no part, so two
        /// lights that differ only there compare equal. IesMap goes through object.Equals, so two
        /// null maps match.
        /// </summary>
        private bool Equals(ObjectLight other)
        {
            return Color.Equals(other.Color) && IntensityLumen.Equals(other.IntensityLumen) &&
                   Shadow.Equals(other.Shadow) && IsEnabled.Equals(other.IsEnabled) &&
                   Visible.Equals(other.Visible) && Radius.Equals(other.Radius) && Length.Equals(other.Length)
                   && Width.Equals(other.Width) &&
                   Location.Equals(other.Location) && PrimitiveType.Equals(other.PrimitiveType) &&
                   Exponent.Equals(other.Exponent) && Direction.Equals(other.Direction) &&
                   Cutoff.Equals(other.Cutoff) && SourceRadius.Equals(other.SourceRadius) &&
                   ShadowsQuality == other.ShadowsQuality && Samples == other.Samples &&
                   IsVisibleToRender == other.IsVisibleToRender && object.Equals(IesMap, other.IesMap) &&
                   UseTemperature == other.UseTemperature
                   && Temperature.Equals(other.Temperature) && SourceLength.Equals(other.SourceLength) &&
                   IsGiSource == other.IsGiSource && IsRecessedSource.Equals(other.IsRecessedSource) &&
                   Square.Equals(other.Square) && IsRecessedSource.Equals(other.IsRecessedSource);
        }

        /// <summary>
        /// Null or any object that is not an ObjectLight gives false; the same reference gives true
        /// before any property is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return (obj is ObjectLight) && Equals((ObjectLight) obj);
        }

        /// <summary>
        /// Folds the properties one by one as hash = hash * 397 XOR next, inside unchecked so
        /// overflow wraps instead of throwing. Every property hashed here is also compared in
        /// Equals, so equal lights always hash alike. Length, Width and Samples are compared but
        /// not hashed, which only raises the chance of collisions.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Color.GetHashCode();
                hashCode = (hashCode * 397) ^ IntensityLumen.GetHashCode();
                hashCode = (hashCode * 397) ^ Shadow.GetHashCode();
                hashCode = (hashCode * 397) ^ IsEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ Visible.GetHashCode();
                hashCode = (hashCode * 397) ^ Radius.GetHashCode();
                hashCode = (hashCode * 397) ^ Location.GetHashCode();
                hashCode = (hashCode * 397) ^ PrimitiveType.GetHashCode();
                hashCode = (hashCode * 397) ^ Exponent.GetHashCode();
                hashCode = (hashCode * 397) ^ Direction.GetHashCode();
                hashCode = (hashCode * 397) ^ Cutoff.GetHashCode();
                hashCode = (hashCode * 397) ^ SourceRadius.GetHashCode();
                // The int is mixed in directly rather than through GetHashCode.
                hashCode = (hashCode * 397) ^ ShadowsQuality;
                hashCode = (hashCode * 397) ^ IsVisibleToRender.GetHashCode();
                // A null map is skipped rather than hashed, in line with object.Equals treating
                // two nulls as equal.
                if (IesMap != null)
                {
                    hashCode = (hashCode * 397) ^ IesMap.GetHashCode();
                }
                hashCode = (hashCode * 397) ^ UseTemperature.GetHashCode();
                hashCode = (hashCode * 397) ^ Temperature.GetHashCode();
                hashCode = (hashCode * 397) ^ SourceLength.GetHashCode();
                hashCode = (hashCode * 397) ^ IsGiSource.GetHashCode();
                hashCode = (hashCode * 397) ^ IsRecessedSource.GetHashCode();
                hashCode = (hashCode * 397) ^ Square.GetHashCode();
                return hashCode;
            }
        }

        public int InternalID => 0;
        /// <summary>
        /// Each read returns a new DefaultConnector, so two reads never give the same reference and
        /// changes to a returned connector are not kept.
        /// </summary>
        public AbstractConnector GlobalConnector => new DefaultConnector();
        public System.Drawing.Color Color { get; set; }
        public double IntensityLumen { get; set; }
        public bool Shadow { get; set; }
        public bool IsEnabled { get; set; }
        public bool Visible { get; set; }
        public double Radius { get; set; }
        public bool EnabledEditRadius { get { return true; } }
        public double Length { get; set; }
        public double Width { get; set; }
        public Point3D Location { get; set; }
        public PrimitiveType PrimitiveType { get; set; }
        public double Exponent { get; set; }
        public Vector3D Direction { get; set; }
        public Vector3D Roll { get; set; }
        public double Cutoff { get; set; }
        public double SourceRadius { get; set; }
        public int ShadowsQuality { get; set; }
        public int Samples { get; set; }
        public bool IsVisibleToRender { get; set; }

        public IesLightMap IesMap { get; set; }
        public bool EnabledSetIesMap { get { return true; } }

        public bool UseTemperature { get; set; }

        public double Temperature { get; set; }

        public double SourceLength { get; set; }

        public bool IsRecessedSource { get; set; }

        /// <summary>
        /// Delegates to the static Light formula using this light's Radius and IntensityLumen.
        /// </summary>
        public double GetFinalRadiusForOld3DEngine()
        {
            return Light.GetFinalRadiusForOld3DEngine(Radius, IntensityLumen);
        }

        public double Square { get; set; }

        /// <summary>
        /// Most keys are read with a fallback value so that streams lacking them still load.
        /// PrimitiveType, Direction, Cutoff, Radius and Exponent are read without an explicit
        /// fallback.
        /// </summary>
        private ObjectLight(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            var infoEx = new SerializationInfoEx(info);
            Color = infoEx.GetValue("Color", System.Drawing.Color.White);
            IsEnabled = infoEx.GetValue("IsEnabled", true);
            Shadow = infoEx.GetValue("Shadow", true);
            Visible = infoEx.GetValue("Visible", false);
            ShadowsQuality = infoEx.GetValue("ShadowsQuality", 20);
            Samples = infoEx.GetValue("Samples", 14);
            Location = infoEx.GetValue("Location", new Point3D());
            PrimitiveType = infoEx.GetValue<Lights.PrimitiveType>("PrimitiveType");
            Direction = infoEx.GetValue<Vector3D>("Direction");
            Roll = infoEx.GetValue("Roll", new Vector3D(0, 0, 0));
            Cutoff = infoEx.GetValue<double>("Cutoff");
            Radius = infoEx.GetValue<double>("Radius");
            Length = (infoEx.GetValue<double>("Length", 0));
            Width = (infoEx.GetValue<double>("Width", 0));
            Exponent = infoEx.GetValue<double>("Exponent");
            IsVisibleToRender = infoEx.GetValue("IsVisibleToRender", true);
            // When SourceRadius is missing, m_shadowSoftness is read (fallback 5) and converted to
            // a source radius by the Light helper.
            if (infoEx.ContainsEntry("SourceRadius"))
                SourceRadius = infoEx.GetValue("SourceRadius", Light.DEFAULT_SOURCE_RADIUS);
            else
            {
                var defaultVal = 5d;
                double legacyShadowSoftness = infoEx.GetValue("m_shadowSoftness", defaultVal);
                SourceRadius = Light.ConvertLegacyShadowSoftnessToSourceRadius(legacyShadowSoftness);
            }
            // When IntensityLumen is missing, Intensity is read as bulb watts (fallback 20), and
            // the converted lumen value is divided by three, e.g. 900 becomes 300.
            if (infoEx.ContainsEntry("IntensityLumen"))
            {
                IntensityLumen = infoEx.GetValue("IntensityLumen", 1600d);
            }
            else
            {
                var watts = (infoEx.GetValue("Intensity", 20d));
                IntensityLumen = Light.ConvertToLumenFromIncandescentLightBulbWatts(watts) / 3;
            }

            // The fallbacks from here on reproduce the values a freshly constructed light has, so
            // a stream without these keys loads like a new light in these properties.
            IesMap = infoEx.GetValue<IesLightMap>("IesMap", default(IesLightMap));
            UseTemperature = infoEx.GetValue("UseTemperature", false);
            Temperature = infoEx.GetValue("Temperature", Light.DEFAULT_TEMPERATURE);
            SourceLength = infoEx.GetValue("SourceLength", Light.DEFAULT_SOURCE_LENGTH);
            IsGiSource = infoEx.GetValue("IsGiSource", true);
            IsRecessedSource = infoEx.GetValue("IsRecessedSource", false);
            IsVisibleSpecularHighlights = infoEx.GetValue("IsVisibleSpecularHighlights", true);
            Square = infoEx.GetValue("Square", 0d);
        }

        /// <summary>
        /// Writes every property under its own name plus two derived legacy keys, Intensity in bulb
        /// watts and m_shadowSoftness. On reading, the legacy keys are used only when
        /// IntensityLumen or SourceRadius is missing, so the converted values are not read back
        /// when the new keys exist.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Color", Color);
            info.AddValue("IntensityLumen", IntensityLumen);
            info.AddValue("Intensity", Light.ConvertToIncandescentLightBulbWattsFromLumen(IntensityLumen));
            info.AddValue("IsEnabled", IsEnabled);
            info.AddValue("Shadow", Shadow);
            info.AddValue("Visible", Visible);
            info.AddValue("SourceRadius", SourceRadius);
            info.AddValue("m_shadowSoftness", Light.ConvertSourceRadiusToLegacyShadowSoftness(SourceRadius));
            info.AddValue("ShadowsQuality", ShadowsQuality);
            info.AddValue("Samples", Samples);
            info.AddValue("Location", Location);
            info.AddValue("PrimitiveType", PrimitiveType);
            info.AddValue("Direction", Direction);
            info.AddValue("Roll", Roll);
            info.AddValue("Cutoff", Cutoff);
            info.AddValue("Radius", Radius);
            info.AddValue("Length", Length);
            info.AddValue("Width", Width);
            info.AddValue("Exponent", Exponent);
            info.AddValue("IsVisibleToRender", IsVisibleToRender);
            info.AddValue("IesMap", IesMap);
            info.AddValue("UseTemperature", UseTemperature);
            info.AddValue("Temperature", Temperature);
            info.AddValue("SourceLength", SourceLength);
            info.AddValue("IsGiSource", IsGiSource);
            info.AddValue("IsRecessedSource", IsRecessedSource);
            info.AddValue("IsVisibleSpecularHighlights", IsVisibleSpecularHighlights);
            info.AddValue("Square", Square);

        }

        /// <summary>
        /// Builds the clone through the private copy constructor, handing mapDict on to the base.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new ObjectLight(this, mapDict);
        }

        /// <summary>
        /// Member-wise copy of every property, including Roll and IsVisibleSpecularHighlights,
        /// which Equals ignores. IesMap is assigned rather than cloned.
        /// </summary>
        private ObjectLight(ObjectLight srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            Color = srcObj.Color;

            IntensityLumen = srcObj.IntensityLumen;
            IsEnabled = srcObj.IsEnabled;
            Shadow = srcObj.Shadow;

            Visible = srcObj.Visible;
            SourceRadius = srcObj.SourceRadius;
            ShadowsQuality = srcObj.ShadowsQuality;
            Samples = srcObj.Samples;
            Location = srcObj.Location;
            PrimitiveType = srcObj.PrimitiveType;
            Direction = srcObj.Direction;
            Roll = srcObj.Roll;
            Cutoff = srcObj.Cutoff;
            Radius = srcObj.Radius;
            Length = srcObj.Length;
            Width = srcObj.Width;
            Exponent = srcObj.Exponent;
            IsVisibleToRender = srcObj.IsVisibleToRender;
            IesMap = srcObj.IesMap;
            UseTemperature = srcObj.UseTemperature;
            Temperature = srcObj.Temperature;
            SourceLength = srcObj.SourceLength;
            IsGiSource = srcObj.IsGiSource;
            IsRecessedSource = srcObj.IsRecessedSource;
            IsVisibleSpecularHighlights = srcObj.IsVisibleSpecularHighlights;
            Square = srcObj.Square;
        }
    }
}
