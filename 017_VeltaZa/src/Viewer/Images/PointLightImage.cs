using System;
using System.Runtime.Serialization;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class PointLightImage : LightImage
    {
        public Vector3Image Position { get; set; }

        public PointLightImage()
        {
        }

        protected PointLightImage(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Position = (Vector3Image)info.GetValue("Position", typeof(Vector3Image));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Position", Position);
        }
    }
}
