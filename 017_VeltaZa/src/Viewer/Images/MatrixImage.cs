using System;
using System.IO;
using System.Runtime.Serialization;

namespace VeltaZa.Viewer.Images
{
    /// <summary>
    /// A 4x4 matrix as stored in the viewer's format, row by row (M11..M14, then M21..M24, ...).
    /// </summary>
    [Serializable]
    public class MatrixImage : ISerializable
    {
        public MatrixImage() { }

        public MatrixImage(float m11, float m12, float m13, float m14,
                           float m21, float m22, float m23, float m24,
                           float m31, float m32, float m33, float m34,
                           float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        public float M11 { get; set; }
        public float M12 { get; set; }
        public float M13 { get; set; }
        public float M14 { get; set; }
        public float M21 { get; set; }
        public float M22 { get; set; }
        public float M23 { get; set; }
        public float M24 { get; set; }
        public float M31 { get; set; }
        public float M32 { get; set; }
        public float M33 { get; set; }
        public float M34 { get; set; }
        public float M41 { get; set; }
        public float M42 { get; set; }
        public float M43 { get; set; }
        public float M44 { get; set; }

        private float[] ToArray()
        {
            return new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        private void FromArray(float[] m)
        {
            M11 = m[0]; M12 = m[1]; M13 = m[2]; M14 = m[3];
            M21 = m[4]; M22 = m[5]; M23 = m[6]; M24 = m[7];
            M31 = m[8]; M32 = m[9]; M33 = m[10]; M34 = m[11];
            M41 = m[12]; M42 = m[13]; M43 = m[14]; M44 = m[15];
        }

        protected MatrixImage(SerializationInfo info, StreamingContext context)
        {
            FromArray((float[])info.GetValue("M", typeof(float[])));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("M", ToArray());
        }

        public void WriteTo(BinaryWriter writer)
        {
            foreach (float value in ToArray())
            {
                writer.Write(value);
            }
        }

        public void ReadFrom(BinaryReader reader)
        {
            var m = new float[16];
            for (int i = 0; i < m.Length; i++)
            {
                m[i] = reader.ReadSingle();
            }
            FromArray(m);
        }
    }
}
