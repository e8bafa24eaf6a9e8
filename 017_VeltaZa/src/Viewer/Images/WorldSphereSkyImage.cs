/*
 * Serializable settings for a sky drawn as a sphere: an enabled flag, a center, a scale and one
 * texture, saved and restored under the same four keys.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class WorldSphereSkyImage : SkyImage
    {
        public WorldSphereSkyImage()
        {
        }

        #region ISerializable Members

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected WorldSphereSkyImage(SerializationInfo info, StreamingContext context)
        {
            // Each key must match a name written by GetObjectData below; a missing key makes
            // GetValue throw SerializationException.
            IsEnabled = (bool) info.GetValue("IsEnabled", typeof (bool));
            Center = (Vector3Image) info.GetValue("Center", typeof (Vector3Image));
            Scale = (float) info.GetValue("Scale", typeof (float));
            Texture = (TextureImage) info.GetValue("Texture", typeof (TextureImage));
        }

        /// <summary>
        /// Overrides the SkyImage version and writes only this class's four values, which are
        /// exactly the keys the serialization constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("IsEnabled", IsEnabled);
            info.AddValue("Center", Center);
            info.AddValue("Scale", Scale);
            info.AddValue("Texture", Texture);
        }

        #endregion

        public bool IsEnabled { get; set; }
        public Vector3Image Center { get; set; }
        public float Scale { get; set; }
        public TextureImage Texture { get; set; }
    }
}
