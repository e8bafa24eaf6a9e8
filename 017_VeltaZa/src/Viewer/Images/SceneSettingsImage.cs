/*
 * Holds scene-wide display settings and reads them back with a fixed default for every entry that
 * is missing or of another type, so any subset of the six keys loads.
 */
using System;
using System.Runtime.Serialization;
using VeltaZa.Viewer.Serialization;
using System.Drawing;
using VeltaZa.Scene.Settings;

namespace VeltaZa.Viewer.Images
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification="[Serializable] attribute present on base class")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1036:OverrideMethodsOnComparableTypes")]
    [Serializable]
    public class SceneSettingsImage : ISerializable
    {
        public VisualisationQuality VisualisationQuality { get; set; }

        public Color GlobalAmbient { get; set; }

        public Color ClearColor { get; set; }

        public Reflection Reflection { get; set; }

        public Boolean Shadows { get; set; }

        public Single ShadowsDensity { get; set; }

        /// <summary>
        /// Applies none of the deserialization defaults: enums start at their zero value, colours
        /// at Color.Empty, Shadows at false and ShadowsDensity at 0.
        /// </summary>
        public SceneSettingsImage()
        {
        }

        protected SceneSettingsImage(SerializationInfo info, StreamingContext context)
        {
            var infoEx = new SerializationInfoEx(info);
            this.VisualisationQuality = infoEx.GetValue<VisualisationQuality>("VisualisationQuality", VisualisationQuality.Detailed);
            this.GlobalAmbient = infoEx.GetValue<Color>("GlobalAmbient", Color.Black);
            this.ClearColor = infoEx.GetValue<Color>("ClearColor", Color.Gray);
            this.Reflection = infoEx.GetValue<Reflection>("Reflection", Reflection.All);
            // The fallback is the property's current value, which is still false at this point, so
            // a missing entry gives false.
            this.Shadows = infoEx.GetValue<Boolean>("Shadows", this.Shadows);
            // Example: data holding only ClearColor loads with Detailed quality, black ambient,
            // Reflection.All, no shadows and density 0.5.
            this.ShadowsDensity = infoEx.GetValue<Single>("ShadowsDensity", 0.5f);
        }

        /// <summary>
        /// Writes all six keys, so a round trip never falls back to the defaults above.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("VisualisationQuality", this.VisualisationQuality);
            info.AddValue("GlobalAmbient", this.GlobalAmbient);
            info.AddValue("ClearColor", this.ClearColor);
            info.AddValue("Reflection", this.Reflection);
            info.AddValue("Shadows", this.Shadows);
            info.AddValue("ShadowsDensity", this.ShadowsDensity);
        }
    }
}
