/*
 * Carries the parameters of a physical sky model as a SkyImage variant, written and read as
 * thirteen named entries. The writer and the deserializing constructor use the same keys. Reading
 * goes through SerializationInfoEx, so absent entries come back as zero or null rather than
 * failing. The abstract base has no state, so neither side involves it.
 */
using System;
using System.Runtime.Serialization;
using VeltaZa.Viewer.Serialization;

namespace VeltaZa.Viewer.Images
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification="[Serializable] attribute present on base class")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1036:OverrideMethodsOnComparableTypes")]
    [Serializable]
    public sealed class PhysicalSkyImage : SkyImage
    {
        /// <summary>
        /// Plain auto-properties with no range checks; whatever values are set are stored and
        /// restored unchanged.
        /// </summary>
        public float Multiplier { get; set; }

        public Vector4Image RgbUnitConversion { get; set; }

        public float Haze { get; set; }

        public float RedBlueShift { get; set; }

        public float Saturation { get; set; }

        public float HorizonHeight { get; set; }

        public float HorizonBlur { get; set; }

        public Vector4Image GroundColor { get; set; }

        public Vector4Image NightColor { get; set; }

        public float SunDiskIntensity { get; set; }

        public float SunDiskScale { get; set; }

        public float SunGlowIntensity { get; set; }

        public Vector3Image SunDirection { get; set; }


        /// <summary>
        /// Leaves every float at 0 and every vector at null until the caller fills them in.
        /// </summary>
        public PhysicalSkyImage()
        {
        }

        protected PhysicalSkyImage(SerializationInfo info, StreamingContext context)
        {
            // The wrapper scans the entries by name; GetValue<T>(name) returns default(T) when a
            // key is missing or its stored value is not a T, so 0 for floats and null for vectors.
            var infoEx = new SerializationInfoEx(info);
            this.Multiplier = infoEx.GetValue<float>("Multiplier");
            this.RgbUnitConversion = infoEx.GetValue<Vector4Image>("RgbUnitConversion");
            this.Haze = infoEx.GetValue<float>("Haze");
            this.RedBlueShift = infoEx.GetValue<float>("RedBlueShift");
            this.Saturation = infoEx.GetValue<float>("Saturation");
            this.HorizonHeight = infoEx.GetValue<float>("HorizonHeight");
            this.HorizonBlur = infoEx.GetValue<float>("HorizonBlur");
            this.GroundColor = infoEx.GetValue<Vector4Image>("GroundColor");
            this.NightColor = infoEx.GetValue<Vector4Image>("NightColor");
            this.SunDiskIntensity = infoEx.GetValue<float>("SunDiskIntensity");
            this.SunDiskScale = infoEx.GetValue<float>("SunDiskScale");
            this.SunGlowIntensity = infoEx.GetValue<float>("SunGlowIntensity");
            // Example: data lacking the SunDirection entry, or holding null there, leaves
            // SunDirection null here without an exception, so consumers must allow for null
            // vectors.
            this.SunDirection = infoEx.GetValue<Vector3Image>("SunDirection");
        }

        /// <summary>
        /// No base call: SkyImage declares this method abstract and contributes no entries of its
        /// own.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Multiplier", this.Multiplier);
            info.AddValue("RgbUnitConversion", this.RgbUnitConversion);
            info.AddValue("Haze", this.Haze);
            info.AddValue("RedBlueShift", this.RedBlueShift);
            info.AddValue("Saturation", this.Saturation);
            info.AddValue("HorizonHeight", this.HorizonHeight);
            info.AddValue("HorizonBlur", this.HorizonBlur);
            info.AddValue("GroundColor", this.GroundColor);
            info.AddValue("NightColor", this.NightColor);
            info.AddValue("SunDiskIntensity", this.SunDiskIntensity);
            info.AddValue("SunDiskScale", this.SunDiskScale);
            info.AddValue("SunGlowIntensity", this.SunGlowIntensity);
            info.AddValue("SunDirection", this.SunDirection);
        }
    }
}
