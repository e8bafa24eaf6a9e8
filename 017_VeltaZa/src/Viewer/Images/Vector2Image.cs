/*
 * A serializable 2D float vector stored under the keys "X" and "Y". ToDx and FromDx copy its
 * components to and from Float2.
 */
using System;
using System.Runtime.Serialization;
using GalmeRel;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class Vector2Image : ISerializable
    {
        /// <summary>
        /// There is no parameterless constructor, so instances come from this constructor, FromDx
        /// or deserialization.
        /// </summary>
        public Vector2Image(float valueX, float valueY)
        {
            X = valueX;
            Y = valueY;
        }

        public float X { get; set; }
        public float Y { get; set; }

        protected Vector2Image(SerializationInfo info, StreamingContext context)
        {
            X = (float)info.GetValue("X", typeof(float));
            Y = (float)info.GetValue("Y", typeof(float));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("X", X);
            info.AddValue("Y", Y);
        }

        /// <summary>
        /// A null argument throws, since X is read without a check.
        /// </summary>
        public static Float2 ToDx(Vector2Image spmV2)
        {
            return new Float2(spmV2.X, spmV2.Y);
        }

        public static Vector2Image FromDx(Float2 dxV2)
        {
            return new Vector2Image(dxV2.X, dxV2.Y);
        }
    }
}
