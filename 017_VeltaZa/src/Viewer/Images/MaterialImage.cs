/*
 * Holds a material's surface parameters (diffuse colour, intensities, reflection, gloss, specular,
 * BRDF and parallax settings) and maps each to a named serialization key. Some keys differ from
 * the property names: "Diffuse" for Color, "AmbientIntensity" for Ambient, "EmissiveIntensity" for
 * Emissive. Renaming a key would stop stored data from matching it.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using VeltaZa.Viewer.Serialization;

namespace VeltaZa.Viewer.Images
{
    [Serializable]
    public class MaterialImage : ISerializable
    {
        public Color Color { get; set; }
        public float Ambient { get; set; }
        public float Emissive { get; set; }
        public int Type { get; set; }

        //Environment mapping
        public float Reflection { get; set; }
        public Vector3Image MirrorPlaneNormal { get; set; }

        public float Glossiness { get; set; }
        public float Specular { get; set; }
        public bool Doublesided { get; set; }

        public float Brdf0Degree { get; set; }
        public float Brdf90Degree { get; set; }
        public float BrdfCurve { get; set; }
        public float ParallaxFactor { get; set; }
        public float ClampColorKoef { get; set; }

        public MaterialImage() { }

        /// <summary>
        /// Keys read with info.GetValue are required and throw SerializationException when absent.
        /// Keys read through infoEx each pass a fallback value, such as 0.1 for AmbientIntensity, 1
        /// for Specular and 5 for BrdfCurve.
        /// </summary>
        protected MaterialImage(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            Color = (Color)info.GetValue("Diffuse", typeof(Color));
            Ambient = (float)infoEx.GetValue("AmbientIntensity", 0.1f);
            Emissive = (float)infoEx.GetValue("EmissiveIntensity", 0.0f);
            Type = (int)info.GetValue("Type", typeof(int));

            Reflection = (float)info.GetValue("Reflection", typeof(float));
            MirrorPlaneNormal = (Vector3Image)info.GetValue("MirrorPlaneNormal", typeof(Vector3Image));
            Glossiness = (float)info.GetValue("Glossiness", typeof(float));
            Doublesided = (bool)info.GetValue("Doublesided", typeof(bool));
            Specular = (float)infoEx.GetValue("Specular", 1.0f);
            Brdf0Degree = (float)infoEx.GetValue("Brdf0Degree", 1f);
            Brdf90Degree = (float)infoEx.GetValue("Brdf90Degree", 1f);
            BrdfCurve = (float)infoEx.GetValue("BrdfCurve", 5f);
            ParallaxFactor = (float)infoEx.GetValue("ParallaxFactor", 1.0f);
            ClampColorKoef = (float)infoEx.GetValue("ClampColorKoef", 1.0f);
        }

        /// <summary>
        /// Every property is written, including those read with a fallback, so data written here
        /// always carries all fields.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Diffuse", Color);
            info.AddValue("AmbientIntensity", Ambient);
            info.AddValue("EmissiveIntensity", Emissive);
            info.AddValue("Type", Type);

            info.AddValue("Reflection", Reflection);
            info.AddValue("MirrorPlaneNormal", MirrorPlaneNormal);
            info.AddValue("Glossiness", Glossiness);
            info.AddValue("Specular", Specular);
            info.AddValue("Doublesided", Doublesided);

            info.AddValue("Brdf0Degree", Brdf0Degree);
            info.AddValue("Brdf90Degree", Brdf90Degree);
            info.AddValue("BrdfCurve", BrdfCurve);

            info.AddValue("ParallaxFactor", ParallaxFactor);
            info.AddValue("ClampColorKoef", ClampColorKoef);
        }
    }
}
