/*
 * A serializable data holder for a world box: an enabled flag, a center, a size, an int color
 * value and six TextureImage properties. The serialization constructor and GetObjectData use the
 * same ten keys, so a value saved by one is restored by the other.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class WorldBoxImage : ISerializable
    {
        public WorldBoxImage()
        {
        }

        #region ISerializable Members

        /// <summary>
        /// Silences the code-analysis warning about calling members from a constructor, because
        /// this constructor assigns through property setters.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected WorldBoxImage(SerializationInfo info, StreamingContext context)
        {
            // GetValue throws SerializationException when a key is missing. Every key here must
            // therefore match one written by GetObjectData, and renaming a key stops data saved
            // under the old name from loading.
            Enabled = (bool) info.GetValue("Enabled", typeof (bool));
            Center = (Vector3Image) info.GetValue("Center", typeof (Vector3Image));
            Size = (float) info.GetValue("Size", typeof (float));
            Color = (int) info.GetValue("Color", typeof (int));
            PX = (TextureImage) info.GetValue("PX", typeof (TextureImage));
            NX = (TextureImage) info.GetValue("NX", typeof (TextureImage));
            PY = (TextureImage) info.GetValue("PY", typeof (TextureImage));
            NY = (TextureImage) info.GetValue("NY", typeof (TextureImage));
            PZ = (TextureImage) info.GetValue("PZ", typeof (TextureImage));
            NZ = (TextureImage) info.GetValue("NZ", typeof (TextureImage));
        }

        /// <summary>
        /// Each value is stored under its property name; null texture images are stored as null and
        /// come back as null.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Enabled", Enabled);
            info.AddValue("Center", Center);
            info.AddValue("Size", Size);
            info.AddValue("Color", Color);
            info.AddValue("PX", PX);
            info.AddValue("NX", NX);
            info.AddValue("PY", PY);
            info.AddValue("NY", NY);
            info.AddValue("PZ", PZ);
            info.AddValue("NZ", NZ);
        }

        #endregion

        public bool Enabled { get; set; }
        public Vector3Image Center { get; set; }
        public float Size { get; set; }
        public int Color { get; set; }
        public TextureImage PX { get; set; }
        public TextureImage NX { get; set; }
        public TextureImage PY { get; set; }
        public TextureImage NY { get; set; }
        public TextureImage PZ { get; set; }
        public TextureImage NZ { get; set; }
    }
}
