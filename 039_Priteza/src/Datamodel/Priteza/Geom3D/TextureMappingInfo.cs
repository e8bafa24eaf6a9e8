/*
 * Holds nine box-mapping parameters: three cube edge sizes, three rotation angles and three
 * translations, which TextureCoordinateBuilder.ApplyBoxMapping reads, with Length, Wight and
 * Height used as the Y, X and Z sizes. It uses custom serialization: GetObjectData writes each
 * value under its property name, and the serialization constructor reads them back by the same
 * keys, so renaming a key in only one place breaks round-tripping.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Priteza.Geom3D
{
    [Serializable] 
    public class TextureMappingInfo: ISerializable
    {
        /// <summary>
        /// Stores values as given with no range checks; Length, Wight and Height become divisors
        /// when texture coordinates are computed, so a zero gives infinite or NaN coordinates.
        /// </summary>
        public TextureMappingInfo(double length, double wight, double height, double rotationX, double rotationY,
            double rotationZ, double translationX, double translationY, double translationZ)
        {
            Length = length;
            Wight = wight;
            Height = height;
            RotationX = rotationX;
            RotationY = rotationY;
            RotationZ = rotationZ;
            TranslationX = translationX;
            TranslationY = translationY;
            TranslationZ = translationZ;
        }

        #region properties

        public double Length { get; set; }
        public double Wight { get; set; }
        public double Height { get; set; }
        public double RotationX { get; set; }
        public double RotationY { get; set; }
        public double RotationZ { get; set; }
        public double TranslationX { get; set; }
        public double TranslationY { get; set; }
        public double TranslationZ { get; set; }

        #endregion

        /// <summary>
        /// The formatter calls this on deserialization; each GetDouble call throws if its key is
        /// missing from the stream.
        /// </summary>
        public TextureMappingInfo(SerializationInfo info, StreamingContext context)
        {
            Length = info.GetDouble("Length");
            Wight = info.GetDouble("Wight");
            Height = info.GetDouble("Height");
            RotationX = info.GetDouble("RotationX");
            RotationY = info.GetDouble("RotationY");
            RotationZ = info.GetDouble("RotationZ");
            TranslationX = info.GetDouble("TranslationX");
            TranslationY = info.GetDouble("TranslationY");
            TranslationZ = info.GetDouble("TranslationZ");
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Length", Length);
            info.AddValue("Wight", Wight);
            info.AddValue("Height", Height);
            info.AddValue("RotationX", RotationX);
            info.AddValue("RotationY", RotationY);
            info.AddValue("RotationZ", RotationZ);
            info.AddValue("TranslationX", TranslationX);
            info.AddValue("TranslationY", TranslationY);
            info.AddValue("TranslationZ", TranslationZ);
        }
    }
}
