/*
 * Holds one light's colour, three attenuation terms and two flags, and round-trips them through
 * binary serialization as named entries; subclasses extend both the deserializing constructor and
 * GetObjectData, calling the base first.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using VeltaZa.Viewer.Serialization;

namespace VeltaZa.Viewer.Images
{
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification="[Serializable] attribute present on base class")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1036:OverrideMethodsOnComparableTypes")]
    [Serializable]
    public class LightImage : ISerializable
    {
        public Color Color { get; set; }

        public Single LinearAttenuation { get; set; }

        public Single ConstAttenuation { get; set; }

        public Single QuadraticAttenuation { get; set; }

        public Boolean Enable { get; set; }

        public Boolean ShadowSource { get; set; }

        public LightImage()
        {
        }


        /// <summary>
        /// Every entry except ShadowSource is required: a missing one makes GetValue throw and the
        /// whole object fails to load.
        /// </summary>
        protected LightImage(SerializationInfo info, StreamingContext context)
        {
            // The colour is stored under the key Diffuse, not Color; this line and GetObjectData
            // must both keep that name for saved data to load.
            this.Color = (System.Drawing.Color)info.GetValue("Diffuse", typeof(System.Drawing.Color));
            this.LinearAttenuation = (float)info.GetValue("LinearAttenuation", typeof(float));
            this.ConstAttenuation = (float)info.GetValue("ConstAttenuation", typeof(float));
            this.QuadraticAttenuation = (float) info.GetValue("QuadraticAttenuation", typeof (float));
            this.Enable = (bool) info.GetValue("Enable", typeof (bool));
            // Data without a ShadowSource entry makes GetValue throw; the empty catch swallows
            // that and leaves the flag at its default false.
            try
            {
                this.ShadowSource = (bool)info.GetValue("ShadowSource", typeof(bool));
            }
            catch { }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Diffuse", this.Color);
            info.AddValue("LinearAttenuation", this.LinearAttenuation);
            info.AddValue("ConstAttenuation", this.ConstAttenuation);
            info.AddValue("QuadraticAttenuation", this.QuadraticAttenuation);
            info.AddValue("Enable", this.Enable);
            // Always written, so anything saved by this method loads without reaching the catch
            // above.
            info.AddValue("ShadowSource", ShadowSource);
        }
    }

}
