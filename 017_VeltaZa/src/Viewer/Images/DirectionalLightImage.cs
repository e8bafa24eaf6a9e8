/*
 * Adds a direction vector to the light image and stores it as one extra entry beside the base
 * light entries.
 */
using System;
using System.Runtime.Serialization;

namespace VeltaZa.Viewer.Images
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification="[Serializable] attribute present on base class")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1036:OverrideMethodsOnComparableTypes")]
    [Serializable]
    public class DirectionalLightImage : LightImage
    {
        public Vector3Image Direction { get; set; }

        /// <summary>
        /// Leaves Direction null; GetObjectData then stores null and the deserializing constructor
        /// reads null back.
        /// </summary>
        public DirectionalLightImage()
        {
        }

        protected DirectionalLightImage(SerializationInfo info, StreamingContext context)
            : base(info,context)
        {
            // The base constructor has already read the colour and attenuation entries; this entry
            // must exist or GetValue throws.
            this.Direction = (Vector3Image)info.GetValue("Direction", typeof(Vector3Image));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base entries go first, so a subclass key must not reuse any key the base writes,
            // such as Diffuse or Enable.
            base.GetObjectData(info, context);
            info.AddValue("Direction", this.Direction);
        }
    }

}
