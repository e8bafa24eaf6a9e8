using System;
using System.Runtime.Serialization;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class Vector4Image : ISerializable
    {
        public Vector4Image(float valueX, float valueY, float valueZ, float valueW)
        {
            X = valueX;
            Y = valueY;
            Z = valueZ;
            W = valueW;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public float W { get; set; }

        protected Vector4Image(SerializationInfo info, StreamingContext context)
        {
            X = (float)info.GetValue("X", typeof(float));
            Y = (float)info.GetValue("Y", typeof(float));
            Z = (float)info.GetValue("Z", typeof(float));
            W = (float)info.GetValue("W", typeof(float));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("X", X);
            info.AddValue("Y", Y);
            info.AddValue("Z", Z);
            info.AddValue("W", W);
        }
    }
}
