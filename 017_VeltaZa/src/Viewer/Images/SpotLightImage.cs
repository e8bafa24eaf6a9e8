/*
 * Extends LightImage with a spot light's position, direction and inner and outer cone angles,
 * adding four keys to whatever the base class serializes.
 */
using System;
using System.Runtime.Serialization;
using VeltaZa.Viewer.Serialization;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class SpotLightImage : LightImage
    {
        public Vector3Image Position { get; set; }

        public Vector3Image Direction { get; set; }

        public float InnerConeAngle { get; set; }

        public float OuterConeAngle { get; set; }

        public SpotLightImage()
        {
        }

        /// <summary>
        /// The base constructor runs first and reads its own keys from the same info, so these four
        /// names must not clash with keys that LightImage uses.
        /// </summary>
        protected SpotLightImage(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Position = (Vector3Image)info.GetValue("Position", typeof(Vector3Image));
            Direction = (Vector3Image)info.GetValue("Direction", typeof(Vector3Image));
            InnerConeAngle = (float)info.GetValue("InnerConeAngle", typeof(float));
            OuterConeAngle = (float)info.GetValue("OuterConeAngle", typeof(float));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Position", Position);
            info.AddValue("Direction", Direction);
            info.AddValue("InnerConeAngle", InnerConeAngle);
            info.AddValue("OuterConeAngle", OuterConeAngle);
        }
    }
}
