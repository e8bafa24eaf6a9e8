/*
 * Holds the twelve tunable values of a physical sky as plain auto-properties, with a single method
 * that assigns their defaults. The parameterless constructor applies those defaults, and the
 * two-argument constructor starts from them before overriding ground color and red-blue shift.
 * Values round-trip through custom ISerializable code under fixed string keys, are copied one by
 * one by the deep-clone constructor, and are folded into a hash in a fixed order.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Lights
{
    [Serializable]
    public class PhysicalSkyProperties : DeepCloneable, ISerializable
    {
        public float Multiplier { get; set; }

        public Color RgbUnitConversion { get; set; }

        public float Haze { get; set; }

        public float RedBlueShift { get; set; }

        public float Saturation { get; set; }

        public float HorizonHeight { get; set; }

        public float HorizonBlur { get; set; }

        public Color GroundColor { get; set; }

        public Color NightColor { get; set; }

        public float SunDiskIntensity { get; set; }

        public float SunDiskScale { get; set; }
        /// <summary>
        /// Member-wise copy: the declared values are floats and Color structs, so the copy holds
        /// its own values, but it bypasses the DeepCloneable path and its mapDict.
        /// </summary>
        public PhysicalSkyProperties Clone() => (PhysicalSkyProperties)MemberwiseClone();

        public float SunGlowIntensity { get; set; }
        
        public PhysicalSkyProperties()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Supplies the defaults used at construction and by PhysicalSky.ResetPropertiesToDefault;
        /// each call overwrites all twelve values.
        /// </summary>
        public void SetDefaultValues()
        {
            Multiplier = 50;
            RgbUnitConversion = Color.FromArgb(81, 81, 81);
            Haze = 0.0f;
            RedBlueShift = 0.2f;
            Saturation = 0.8f;
            HorizonHeight = -0.5f;
            HorizonBlur = 0.7f;
            GroundColor = Color.FromArgb(38, 51, 59);
            NightColor = Color.FromArgb(0, 0, 0);
            SunDiskIntensity = 1;
            SunDiskScale = 4;
            SunGlowIntensity = 0.5f;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the other ten values keep their
        /// defaults.
        /// </summary>
        public PhysicalSkyProperties(Color groundColor, float redBlueShift) : this()
        {
            GroundColor = groundColor;
            RedBlueShift = redBlueShift;
        }

        /// <summary>
        /// The key names here must match the deserialization constructor exactly; Color values are
        /// added boxed as objects.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Multiplier", Multiplier);
            info.AddValue("RgbUnitConversion", (object)RgbUnitConversion);
            info.AddValue("Haze", Haze);
            info.AddValue("RedBlueShift", RedBlueShift);
            info.AddValue("Saturation", Saturation);
            info.AddValue("HorizonHeight", HorizonHeight);
            info.AddValue("HorizonBlur", HorizonBlur);
            info.AddValue("GroundColor", (object)GroundColor);
            info.AddValue("NightColor", (object)NightColor);
            info.AddValue("SunDiskIntensity", SunDiskIntensity);
            info.AddValue("SunDiskScale", SunDiskScale);
            info.AddValue("SunGlowIntensity", SunGlowIntensity);
        }

        /// <summary>
        /// Every key is required, because GetSingle and GetValue throw when an entry is missing, so
        /// data lacking any of the twelve entries fails to load; WorldSphereProperties uses
        /// fallbacks instead.
        /// </summary>
        protected PhysicalSkyProperties(SerializationInfo info, StreamingContext context)
        {
            Multiplier = info.GetSingle("Multiplier");
            RgbUnitConversion = (Color)info.GetValue("RgbUnitConversion", typeof(Color));
            Haze = info.GetSingle("Haze");
            RedBlueShift = info.GetSingle("RedBlueShift");
            Saturation = info.GetSingle("Saturation");
            HorizonHeight = info.GetSingle("HorizonHeight");
            HorizonBlur = info.GetSingle("HorizonBlur");
            GroundColor = (Color)info.GetValue("GroundColor", typeof(Color));
            NightColor = (Color)info.GetValue("NightColor", typeof(Color));
            SunDiskIntensity = info.GetSingle("SunDiskIntensity");
            SunDiskScale = info.GetSingle("SunDiskScale");
            SunGlowIntensity = info.GetSingle("SunGlowIntensity");
        }

        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new PhysicalSkyProperties(this, mapDict);
        }

        protected PhysicalSkyProperties(PhysicalSkyProperties s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            // Copies each value by assignment; all are value types, so nothing is shared with the
            // source.
            this.Multiplier = s.Multiplier;
            this.RgbUnitConversion = s.RgbUnitConversion;
            this.Haze = s.Haze;
            this.RedBlueShift = s.RedBlueShift;
            this.Saturation = s.Saturation;
            this.HorizonHeight = s.HorizonHeight;
            this.HorizonBlur = s.HorizonBlur;
            this.GroundColor = s.GroundColor;
            this.NightColor = s.NightColor;
            this.SunDiskIntensity = s.SunDiskIntensity;
            this.SunDiskScale = s.SunDiskScale;
            this.SunGlowIntensity = s.SunGlowIntensity;
        }

        public override int GetHashCode()
        {
            // Folds the base hash and the twelve values left to right, multiplying the running
            // total by 23 before each addition; in C#'s default unchecked context, overflow wraps
            // silently. Order matters: values a then b give a * 23 + b, and swapping them gives a
            // different result.
            return (((((((((((base.GetHashCode() * 23 + GroundColor.GetHashCode()) * 23 +
                Haze.GetHashCode()) * 23 +
                HorizonBlur.GetHashCode()) * 23 +
                HorizonHeight.GetHashCode()) * 23 +
                Multiplier.GetHashCode()) * 23 +
                NightColor.GetHashCode()) * 23 +
                RgbUnitConversion.GetHashCode()) * 23 +
                RedBlueShift.GetHashCode()) * 23 +
                Saturation.GetHashCode()) * 23 +
                SunDiskIntensity.GetHashCode()) * 23 +
                SunDiskScale.GetHashCode()) * 23 +
                SunGlowIntensity.GetHashCode();
        }
    }
}
