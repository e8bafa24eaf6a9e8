/*
 * Describes a box-shaped sky with six face textures, a centre, a size, a colour and an enabled
 * flag, stored as ten named entries. SceneImage also builds one from a WorldBox entry when a scene
 * has no Sky entry.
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
    public class WorldBoxSkyImage : SkyImage
    {
        public Boolean Enabled { get; set; }

        public Vector3Image Center { get; set; }

        public Single Size { get; set; }

        /// <summary>
        /// Stored as a plain Int32, not a Color, and copied as-is from WorldBoxImage.
        /// </summary>
        public Int32 Color { get; set; }

        /// <summary>
        /// Each face may be null; null is written and read back unchanged.
        /// </summary>
        public TextureImage PX { get; set; }

        public TextureImage NX { get; set; }

        public TextureImage PY { get; set; }

        public TextureImage NY { get; set; }

        public TextureImage PZ { get; set; }

        public TextureImage NZ { get; set; }


        /// <summary>
        /// Leaves all faces and Center null, Size 0 and Enabled false.
        /// </summary>
        public WorldBoxSkyImage()
        { }

        /// <summary>
        /// Uses SerializationInfo.GetValue for every key, so unlike PhysicalSkyImage all ten
        /// entries are required and a missing one throws SerializationException.
        /// </summary>
        protected WorldBoxSkyImage(SerializationInfo info, StreamingContext context)
        {
            this.Enabled = (Boolean)info.GetValue("Enabled", typeof(Boolean));
            this.Center = (Vector3Image)info.GetValue("Center", typeof(Vector3Image));
            this.Size = (Single)info.GetValue("Size", typeof(Single));
            this.Color = (Int32)info.GetValue("Color", typeof(Int32));
            this.PX = (TextureImage)info.GetValue("PX", typeof(TextureImage));
            this.NX = (TextureImage)info.GetValue("NX", typeof(TextureImage));
            this.PY = (TextureImage)info.GetValue("PY", typeof(TextureImage));
            this.NY = (TextureImage)info.GetValue("NY", typeof(TextureImage));
            this.PZ = (TextureImage)info.GetValue("PZ", typeof(TextureImage));
            this.NZ = (TextureImage)info.GetValue("NZ", typeof(TextureImage));
        }

        /// <summary>
        /// Key names here must match the constructor one for one; no base call is made because
        /// SkyImage writes nothing.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Enabled", this.Enabled);
            info.AddValue("Center", this.Center);
            info.AddValue("Size", this.Size);
            info.AddValue("Color", this.Color);
            info.AddValue("PX", this.PX);
            info.AddValue("NX", this.NX);
            info.AddValue("PY", this.PY);
            info.AddValue("NY", this.NY);
            info.AddValue("PZ", this.PZ);
            info.AddValue("NZ", this.NZ);
        }
    }
}
