/*
 * Serializable pair made of a region material and its UV affine transform. The serialization
 * constructor and GetObjectData read and write the same two keys, so renaming a key on only one
 * side would break deserialization of stored data.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    [Serializable]
    public class RegionMaterialTransform : ISerializable
    {
        public RegionMaterialTransform(RegionMaterial aMaterial, AffineTransform aUvTransform)
        {
            RegionMaterial = aMaterial;
            UVTransform = aUvTransform;
        }

        /// <summary>
        /// Both properties are set only by the constructors, so an instance is fixed once it is
        /// built.
        /// </summary>
        public RegionMaterial RegionMaterial { get; private set; }

        public AffineTransform UVTransform { get; private set; }

        protected RegionMaterialTransform(SerializationInfo info, StreamingContext context)
        {
            RegionMaterial = (RegionMaterial)info.GetValue("RegionMaterial", typeof(RegionMaterial));
            UVTransform = (AffineTransform)info.GetValue("UVTransform", typeof(AffineTransform));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("RegionMaterial", RegionMaterial);
            info.AddValue("UVTransform", UVTransform);
        }
    }
}
